/*
 * Builds and maintains the detail page for one stored location in a Sense list control, and
 * handles that page's check-all and delete actions. The builder fills an empty more item with an
 * on/off toggle, an icon combo listing "weldelio_*.png" files from \windows, a comment box read
 * from HKCU\Software\WeldeLio\Names\<location>, action buttons, and one checkbox for each cell and
 * Wi-Fi registry value tied to that location. The delete handlers gather the checked checkboxes,
 * delete the matching registry values, then remove and dispose those items. After that they empty
 * the more item and cycle ShowParent/ShowChildren. Shared state is the form's registry key fields,
 * the `_itmCounter` divider counter and `temp_img`. Each handler reads
 * `senseListCtrl.ParentFocusedItem` as the more item to act on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Threading;
using System.Drawing.Imaging;
using System.IO;
using StedySoft.SenseSDK;
using StedySoft.SenseSDK.DrawingCE.SenseAPIs;
using StedySoft.SenseSDK.DrawingCE;
using Microsoft.WindowsCE.Forms;
using Microsoft.Win32;
using static VelriTro.frmListDemo;

namespace WeldeLio
{
    public partial class frmListDemo : Form
    {
        #region Private Members        

        #region Methods for private actions

        /// <summary>
        /// Populates the given more item only once; a null item is ignored. The location name is
        /// everything after the first 12 characters of the item's Name, so a Name shorter than 12
        /// characters makes Substring throw.
        /// </summary>
        private void erzeugeGrundausstattungMainMoreLocationName(ref SensePanelMoreItem itmMore)
        {
            if (itmMore != null)
            {
                // Existing children mean the page was already built, so reopening it adds no
                // duplicates. The delete handlers clear Children so that this guard lets the page
                // be rebuilt.
                if (itmMore.Children.Count > 0) return;
                // A Name made of 12 prefix characters followed by "Home" yields "Home". This value
                // is also the suffix of every child item name and the registry subkey name.
                var strendofitemname = itmMore.Name.Substring(12);
                senseHeaderCtrl.Text = strendofitemname;
                
                // `_itmCounter` is shared across builds and post-incremented, so each divider gets
                // a distinct name. The "0#" format pads to at least two digits: 7 gives "07", 123
                // gives "123".
                itmMore.Children.Add(new SensePanelDividerItem("DividerItem" + (_itmCounter++).ToString("0#"), strendofitemname + " " + lang.Get("IDLC_SETTINGS")));

                //Eine OnOff-Auswahl
                var itmOnOff = new SensePanelOnOffItem("OnOffActive" + strendofitemname);
                // The height is doubled so both the primary and the secondary text lines fit.
                itmOnOff.Height = itmOnOff.Height * 2;
                itmOnOff.ButtonAnimation = _buttonAnimation;
                itmOnOff.ProcessEntireButton = _processEntireButton;
                itmOnOff.PrimaryText = lang.Get("IDLC_ACTIVE");
                itmOnOff.Enabled = true;
                itmOnOff.Status = ItemStatus.On;
                itmOnOff.SecondaryText = lang.Get("IDLC_LOCATIONRECOGNITION");
                // Sets a placeholder thumbnail first; the icon stored for this location replaces
                // it further down once the registry has been read.
                this.temp_img = GetCHTLAppImage("unknown");
                itmOnOff.Thumbnail = temp_img;



                itmMore.Children.Add(itmOnOff);


                //icon selection
                var itm_ComboIconFiles = new SensePanelComboItem("ComboIconFiles" + strendofitemname);
                itm_ComboIconFiles.LabelText = lang.Get("IDLC_ICONFOR") + " " + strendofitemname;
                String path_chtl = "\\windows";
                // GetFullPath of "\windows\weldelio_" reduces to the "\windows" directory. The
                // file pattern "weldelio_*.png" then lists the candidate icon files there.
                string[] iconfiles = Directory.GetFiles(Path.GetDirectoryName(Path.GetFullPath(path_chtl + "\\weldelio_")), Path.GetFileName(path_chtl + "\\weldelio_*.png"));
                

            
                string strtempname = "";
                
                foreach (string iconfile in iconfiles) 
                {
                    try
                    {
                        // The short name runs from the last underscore to ".png".
                        // "\windows\weldelio_my_home.png" gives "home.png", then "home". A name
                        // whose extension is not the exact lowercase ".png" makes LastIndexOf
                        // return -1. Substring then throws and the empty catch skips that file.
                        strtempname = iconfile.Substring(iconfile.LastIndexOf("_") + 1);
                        strtempname = strtempname.Substring(0, strtempname.LastIndexOf(".png"));
                        // Each combo entry pairs the short icon name with the full file path.
                        itm_ComboIconFiles.Items.Add(new SensePanelComboItem.Item(strtempname, iconfile));
                    }
                    catch { }
                }
                try
                {
                    // Throws when no icon file was found; the catch leaves the combo without a
                    // selection.
                    itm_ComboIconFiles.SelectedIndex = 0;
                }
                catch { 
                
                }
                

                String strIconId = "";
                {
                    {
                        strIconId = "";
                        try
                        {
                            // CreateSubKey opens the per-location key, or creates it if it is
                            // missing. A missing "ComboIconFiles" value falls back to "unknown".
                            var regkeyLocationNames = Registry.CurrentUser.CreateSubKey(@"Software\WeldeLio\Names\" + strendofitemname);
                            strIconId = (string)regkeyLocationNames.GetValue("ComboIconFiles", "unknown");
                            regkeyLocationNames.Close();
                        }
                        catch { strIconId = "unknown"; }
                        try
                        {
                            // Selects the stored icon by its short name and shows the same icon as
                            // the toggle thumbnail. If that throws, the code retries with
                            // "unknown", and after that with the first combo entry and the
                            // "unknown" image.
                            itm_ComboIconFiles.SelectedText = strIconId;
                            this.temp_img = GetCHTLAppImage(strIconId);
                            itmOnOff.Thumbnail = temp_img;

                        }
                        catch { 
                            try
                            {
                                itm_ComboIconFiles.SelectedText = "unknown";
                                this.temp_img = GetCHTLAppImage("unknown");
                                itmOnOff.Thumbnail = temp_img;
                            }
                            catch { itm_ComboIconFiles.SelectedIndex = 0;
                                  this.temp_img = GetCHTLAppImage("unknown");
                                  itmOnOff.Thumbnail = temp_img;
                            }
                        }
                    }
                }
                // The handler is attached only after the initial selection has been made, so it is
                // not subscribed while the stored icon is being restored.
                itm_ComboIconFiles.OnSelectedIndexChanged += new SensePanelComboItem.SelectedIndexChangedEventHandler(OnComboIconFilesIndexChanged);
                itmMore.Children.Add(itm_ComboIconFiles);



                var itm_TextBoxLocoComment = new SensePanelTextboxItem("TextLocoComment" + strendofitemname);
                itm_TextBoxLocoComment.LayoutSytle = SenseTexboxLayoutStyle.Auto;
                itm_TextBoxLocoComment.LabelWidth = 25;
                itm_TextBoxLocoComment.ShowSeparator = false;
                itm_TextBoxLocoComment.LabelText = lang.Get("IDLC_COMMENTFORTHISLOCATION");
                try
                {
                    // Reads the stored comment from the same per-location key; a missing value
                    // gives an empty text box.
                    var regkeyLocationNames = Registry.CurrentUser.CreateSubKey(@"Software\WeldeLio\Names\" + strendofitemname);
                    itm_TextBoxLocoComment.Text = (string)regkeyLocationNames.GetValue("TextLocoComment", "");
                    regkeyLocationNames.Close();
                }
                catch { itm_TextBoxLocoComment.Text = ""; }

                itmMore.Children.Add(itm_TextBoxLocoComment);



                itmMore.Children.Add(new SensePanelDividerItem("DividerItem" + (_itmCounter++).ToString("0#"), lang.Get("IDLC_ADDITIONALOPTIONS")));
                var itm_TextBoxLocoRenameName = new SensePanelTextboxItem("TextLocoRenameName" + strendofitemname);
                itm_TextBoxLocoRenameName.LayoutSytle = SenseTexboxLayoutStyle.Auto;
                itm_TextBoxLocoRenameName.LabelWidth = 25;
                itm_TextBoxLocoRenameName.ShowSeparator = false;
                itm_TextBoxLocoRenameName.LabelText = lang.Get("IDLC_NEWLOCATIONNAME");
                
                // The rename box starts empty on every build; only the button handler reads it.
                itm_TextBoxLocoRenameName.Text = "";

                itmMore.Children.Add(itm_TextBoxLocoRenameName);

                var btnRenameThisLocation = new SensePanelButtonItem("ButtonRenameThisLocation" + strendofitemname);
                btnRenameThisLocation.Enabled = true;
                btnRenameThisLocation.Text = lang.Get("IDLC_RENAMETHISLOCATION") + ": " + strendofitemname;
                btnRenameThisLocation.Visible = true;
                btnRenameThisLocation.OnClick += new SensePanelButtonItem.ClickEventHandler(OnClickRenameThisLocation);
                // Integer scaling to 11/15 of the default height: 45 becomes 33, and 50 becomes 36
                // because the remainder is dropped.
                btnRenameThisLocation.Height = btnRenameThisLocation.Height * 11 / 15;
                btnRenameThisLocation.ShowSeparator = false;
                itmMore.Children.Add(btnRenameThisLocation);


                var btnDeleteThisLocation = new SensePanelButtonItem("ButtonDeleteThisLocation" + strendofitemname);
                btnDeleteThisLocation.Enabled = true;
                btnDeleteThisLocation.Text = lang.Get("IDLC_DELETETHISLOCATION") + ": " + strendofitemname;
                btnDeleteThisLocation.Visible = true;
                btnDeleteThisLocation.OnClick += new SensePanelButtonItem.ClickEventHandler(OnClickDeleteThisLocation);
                btnDeleteThisLocation.Height = btnDeleteThisLocation.Height * 11 / 15;
                btnDeleteThisLocation.ShowSeparator = false;
                itmMore.Children.Add(btnDeleteThisLocation);


                var btnAddCheckedCellsToXCellList = new SensePanelButtonItem("ButtonAddCheckedCellsToXCellList" + strendofitemname);
                btnAddCheckedCellsToXCellList.Enabled = true;
                btnAddCheckedCellsToXCellList.Text = lang.Get("IDLC_ADDCHECKEDCELLSTOXCELLLIST");
                btnAddCheckedCellsToXCellList.Visible = true;
                btnAddCheckedCellsToXCellList.OnClick += new SensePanelButtonItem.ClickEventHandler(OnClickAddCheckedCellsToXCellList);
                btnAddCheckedCellsToXCellList.Height = btnAddCheckedCellsToXCellList.Height * 11 / 15;
                btnAddCheckedCellsToXCellList.ShowSeparator = false;
                itmMore.Children.Add(btnAddCheckedCellsToXCellList);



                // The label set here is provisional; it is replaced after the lists are built,
                // depending on which kinds of records were found.
                var btnDeleteCheckedCellsOfThisLocation = new SensePanelButtonItem("ButtonDeleteCheckedCellsOfThisLocation" + strendofitemname);
                btnDeleteCheckedCellsOfThisLocation.Enabled = true;
                btnDeleteCheckedCellsOfThisLocation.Text = lang.Get("IDLC_DELETECHECKEDCELLSANDWIFI");
                btnDeleteCheckedCellsOfThisLocation.Visible = true;
                btnDeleteCheckedCellsOfThisLocation.OnClick += new SensePanelButtonItem.ClickEventHandler(OnClickDeleteCheckedCellsOfThisLocation);
                btnDeleteCheckedCellsOfThisLocation.Height = btnDeleteCheckedCellsOfThisLocation.Height * 11 / 15;
                btnDeleteCheckedCellsOfThisLocation.ShowSeparator = false;
                itmMore.Children.Add(btnDeleteCheckedCellsOfThisLocation);



                //Einen Divider
                itmMore.Children.Add(new SensePanelDividerItem("DividerItem" + (_itmCounter++).ToString("0#"), strendofitemname + ": " + lang.Get("IDLC_CELLIDLISTHANDLING")));


                //
                //check checkboxes with celltower id(s) and to delete them
                //
                int cellnr = 0;
                String valLocationCHTSLoc = "";
                String valLoconame = "";
                String valLocotimestamp = "";
                // Each value in the location key names a cell, with data of the form
                // "<location>:<timestamp>". Values without a colon, or starting with "0-", are
                // skipped and get no checkbox.
                foreach (string regkeyValueName in regkeyWeldeLioLocation.GetValueNames())
                {
                    valLocationCHTSLoc = (string)regkeyWeldeLioLocation.GetValue(regkeyValueName, "");
                    if ((valLocationCHTSLoc.Contains((":")) && (!valLocationCHTSLoc.StartsWith("0-"))))
                    {
                        {
                            {

                                try
                                {
                                    // Contains(":") was already checked, so IndexOf finds a colon
                                    // here. The location part is compared case-insensitively, so
                                    // "home" and "Home" both match the page for "Home".
                                    valLoconame = valLocationCHTSLoc.Substring(0, valLocationCHTSLoc.IndexOf(":"));
                                }
                                catch { valLoconame = ""; }

                                //Muss der Moreliste bekannt sein...
                                if (valLoconame.Equals(strendofitemname, StringComparison.CurrentCultureIgnoreCase))
                                {

                                    // Everything after the first colon is the timestamp, expected
                                    // in the "yyyyMMdd;HHmmss" form parsed below.
                                    valLocotimestamp = valLocationCHTSLoc.Substring(valLocationCHTSLoc.IndexOf(":") + 1);

                                    // The running `cellnr` keeps the names unique. The
                                    // "CheckLocoCell" prefix is what
                                    // OnClickDeleteCheckedCellsOfThisLocation matches on.
                                    var itmCheckLocationCell = new SensePanelCheckboxItem("CheckLocoCell" + strendofitemname + cellnr.ToString());
                                    itmCheckLocationCell.ButtonAnimation = _buttonAnimation;
                                    itmCheckLocationCell.ProcessEntireButton = _processEntireButton;
                                    // PrimaryText holds the exact registry value name, which the
                                    // delete handler passes to DeleteValue; changing this text
                                    // would leave the delete handler without the value name.
                                    itmCheckLocationCell.PrimaryText = regkeyValueName;

                                    String strxcelled = "";
                                    // A non-empty value under the same name in the XCell key
                                    // appends an "XCell" note to the secondary text.
                                    strxcelled = (string)regkeyWeldeLioXCell.GetValue(regkeyValueName, "");
                                    String strxcelledinfo = "";
                                    if (strxcelled != "")
                                    {
                                        strxcelledinfo = " (" + lang.Get("IDLC_XCELL") + ")";
                                    }
                                    DateTime dateLocaTimestamp;
                                    try
                                    {
                                        // If the timestamp does not match the exact format, the
                                        // raw timestamp text is shown instead.
                                        dateLocaTimestamp = DateTime.ParseExact(valLocotimestamp, "yyyyMMdd;HHmmss", null);
                                        itmCheckLocationCell.SecondaryText = dateLocaTimestamp.ToString() + strxcelledinfo;
                                    }
                                    catch
                                    {
                                        itmCheckLocationCell.SecondaryText = valLocotimestamp + strxcelledinfo;
                                        dateLocaTimestamp = DateTime.Now;
                                    }

                                    // Every record checkbox starts unchecked, so a delete acts
                                    // only on boxes the user checks afterwards.
                                    itmCheckLocationCell.Status = ItemStatus.Off;


                                    try
                                    {
                                        itmMore.Children.Add(itmCheckLocationCell);
                                    }
                                    catch { }
                                    // Counts the cells added for this location; the counts are
                                    // used for the delete button label at the end.
                                    cellnr += 1;
                                }
                            }
                        }
                    }
                }

                itmMore.Children.Add(new SensePanelDividerItem("DividerItem" + (_itmCounter++).ToString("0#"), strendofitemname + ": " + lang.Get("IDLC_WIFIIDLISTHANDLING")));

                int wifinr = 0;
                String valLocationWeldeLioWlan = "";
                String valLoconamewlan = "";
                String valLocotimestampwlan = "";
                String regkeyValueNameOnly = "";
                String regkeyValueNameWlan = "";
                foreach (string regkeyValueNameC in regkeyWeldeLioLocationWlan.GetValueNames())
                {
                    // Wi-Fi value names have the form "<name>;;<address>", split at the first
                    // ";;". "NET;;AA" gives the name "NET" and the address "AA". Names without
                    // ";;" are skipped.
                    if (regkeyValueNameC.Contains(";;"))
                    {
                        regkeyValueNameOnly = regkeyValueNameC.Substring(0, regkeyValueNameC.IndexOf(";;"));
                        regkeyValueNameWlan = regkeyValueNameC.Substring(regkeyValueNameC.IndexOf(";;") + 2);
                        valLocationWeldeLioWlan = (string)regkeyWeldeLioLocationWlan.GetValue(regkeyValueNameC, "");
                        // Wi-Fi data uses the same "<location>:<timestamp>" form, but has no "0-"
                        // exclusion.
                        if ((valLocationWeldeLioWlan.Contains(":")))
                        {
                            {
                                {

                                    try
                                    {
                                        valLoconamewlan = valLocationWeldeLioWlan.Substring(0, valLocationWeldeLioWlan.IndexOf(":"));
                                    }
                                    catch { valLoconamewlan = ""; }

                                    //Muss der Moreliste bekannt sein...
                                    if (valLoconamewlan.Equals(strendofitemname, StringComparison.CurrentCultureIgnoreCase))
                                    {
                                        valLocotimestampwlan = valLocationWeldeLioWlan.Substring(valLocationWeldeLioWlan.IndexOf(":") + 1);

                                        var itmCheckLocationWifi = new SensePanelCheckboxItem("CheckLocoWifi" + strendofitemname + wifinr.ToString());
                                        itmCheckLocationWifi.ButtonAnimation = _buttonAnimation;
                                        itmCheckLocationWifi.ProcessEntireButton = _processEntireButton;
                                        itmCheckLocationWifi.PrimaryText = regkeyValueNameOnly;
                                        // The delete handler rebuilds the full value name as
                                        // PrimaryText + ";;" + Tag, so both parts must stay as
                                        // split here.
                                        itmCheckLocationWifi.Tag = regkeyValueNameWlan;//this gives the mac-address

                                        DateTime dateLocaTimestampwlan;
                                        try
                                        {
                                            // Uses the same parse as for cells, with the same
                                            // raw-text fallback when the format does not match.
                                            dateLocaTimestampwlan = DateTime.ParseExact(valLocotimestampwlan, "yyyyMMdd;HHmmss", null);
                                            itmCheckLocationWifi.SecondaryText = dateLocaTimestampwlan.ToString();
                                        }
                                        catch
                                        {
                                            itmCheckLocationWifi.SecondaryText = valLocotimestampwlan;
                                            dateLocaTimestampwlan = DateTime.Now;
                                        }


                                        itmCheckLocationWifi.Status = ItemStatus.Off;


                                        try
                                        {
                                            itmMore.Children.Add(itmCheckLocationWifi);
                                        }
                                        catch { }
                                        wifinr += 1;
                                    }
                                }
                            }
                        }
                    }
                }

                // Both kinds present gives the combined label. No cells gives the Wi-Fi label,
                // which also covers the case of no records at all. Cells only gives the cell
                // label.
                if ((wifinr > 0) && (cellnr > 0))
                {
                    btnDeleteCheckedCellsOfThisLocation.Text = lang.Get("IDLC_DELETECHECKEDCELLSANDWIFI");
                }
                else
                {
                    if (cellnr == 0)
                    {
                        btnDeleteCheckedCellsOfThisLocation.Text = lang.Get("IDLC_DELETECHECKEDWIFI");
                    }
                    else
                    {
                        btnDeleteCheckedCellsOfThisLocation.Text = lang.Get("IDLC_DELETECHECKEDCELLS");
                    }
                }

            }
        }



        /// <summary>
        /// Sets every child whose name starts with "CheckItemRecord" to the toggled status. The
        /// focused parent item is cast to a more item; if it is not one, the cast gives null and
        /// the Children access throws.
        /// </summary>
        void OnCheckCheckAllStatusChanged(object Sender, ItemStatus Status)
        {
            senseListCtrl.BeginUpdate();
            SensePanelMoreItem itmTheMoreItem = (senseListCtrl.ParentFocusedItem as SensePanelMoreItem);
            SenseListControl.ISenseListItem itmOfExistance;
            SensePanelCheckboxItem subItmChecking = null;
            // The child count is read once; the loop does not add or remove children.
            for (int cnt = itmTheMoreItem.Children.Count, c = 0; c < cnt; c++)
            {
                try
                {
                    itmOfExistance = itmTheMoreItem.Children.ElementAt(c);
                }
                catch { itmOfExistance = null; }
                if ((itmOfExistance != null) && (itmOfExistance.Name.StartsWith("CheckItemRecord")))
                {
                    subItmChecking = (itmOfExistance as SensePanelCheckboxItem);
                    if (Status == ItemStatus.On)
                    {
                        subItmChecking.Status = ItemStatus.On;
                    }
                    else
                    {
                        subItmChecking.Status = ItemStatus.Off;
                    }
                }
            }
            // After EndUpdate, the Update, layout and Begin/End sequence forces a repaint. The
            // method ends with EndUpdate, so the Begin/End calls stay balanced.
            senseListCtrl.EndUpdate();
            senseListCtrl.Update();
            senseListCtrl.SuspendLayout();
            senseListCtrl.ResumeLayout();
            senseListCtrl.BeginUpdate();
            senseListCtrl.EndUpdate();
        }



        /// <summary>
        /// Deletes the checked "CheckItemRecord" entries from the record registry key and from the
        /// list, after a Yes/No confirmation.
        /// </summary>
        void OnClickDeleteRecordedCells(object Sender)
        {
            senseListCtrl.BeginUpdate();
            var strTextBoxMessageboxdeleteallitemsproceed = lang.Get("IDLC_DELETEALLCHECKEDCELLSPROCEED");
            // Answering No ends the update that was begun above before returning, so the list
            // control is not left in update mode.
            if (SenseMessageBox.Show(strTextBoxMessageboxdeleteallitemsproceed, "WeldeLio", SenseMessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No)
            {
                senseListCtrl.EndUpdate();
                return;
            }
            senseListCtrl.EndUpdate();
            senseListCtrl.BeginUpdate();
            SensePanelMoreItem itmTheMoreItem = (senseListCtrl.ParentFocusedItem as SensePanelMoreItem);
            String itemname = "";
            SenseListControl.ISenseListItem itmOfExistance;
            SensePanelCheckboxItem subItmChecking = null;
            int cnt = itmTheMoreItem.Children.Count;
            int c = 0;
            bool blnRefreshActive = false;
            // Items to remove are collected first and removed after the loop. Removing them inside
            // the loop would shift the indices that ElementAt relies on, while `cnt` stays fixed.
            List<SenseListControl.ISenseListItem> liststoobedeleted = new List<SenseListControl.ISenseListItem>();
            for (; c < cnt; c++)
            {
                try
                {
                    itmOfExistance = itmTheMoreItem.Children.ElementAt(c);
                }
                catch { itmOfExistance = null; }
                if ((itmOfExistance != null) && (itmOfExistance.Name.StartsWith("CheckItemRecord")))
                {
                    subItmChecking = (itmOfExistance as SensePanelCheckboxItem);
                    if (subItmChecking.Status == ItemStatus.On)
                    {

                        itemname = subItmChecking.PrimaryText;

                        // The false argument makes DeleteValue silent when the value is already
                        // missing.
                        regkeyWeldeLioRecord.DeleteValue(itemname, false);

                        liststoobedeleted.Add(itmOfExistance);

                        blnRefreshActive = true;
                    }
                }
            }

            // The list is refreshed only if at least one item was deleted; otherwise only the
            // final EndUpdate runs.
            if (blnRefreshActive)
            {
                for (int itemtobedeleted = 0; itemtobedeleted < liststoobedeleted.Count; itemtobedeleted++)
                {
                    // Each item is removed from the children before it is disposed.
                    itmTheMoreItem.Children.Remove(liststoobedeleted.ElementAt(itemtobedeleted));
                    liststoobedeleted.ElementAt(itemtobedeleted).Dispose();
                }
                liststoobedeleted.Clear();

                // Ends the current update to repaint, then begins a new one, which the EndUpdate
                // at the bottom closes.
                senseListCtrl.EndUpdate();
                senseListCtrl.Update();
                senseListCtrl.SuspendLayout();
                senseListCtrl.ResumeLayout();
                senseListCtrl.BeginUpdate();

                // Switches to the parent view, empties the more item's children and shows the
                // children again, with pauses between the steps. Failures of either view switch
                // are ignored.
                Thread.Sleep(500);
                try
                {
                    senseListCtrl.ShowParent();
                }
                catch { }
                itmTheMoreItem.Children.Clear();
                Thread.Sleep(500);
                try
                {
                    senseListCtrl.ShowChildren();
                }
                catch { ; }
                Thread.Sleep(100);
            }

            senseListCtrl.EndUpdate();

        }

        /// <summary>
        /// Deletes the checked cell and Wi-Fi checkboxes of the open location page. Each one is
        /// removed from its registry key: cells by value name, Wi-Fi by value name joined with the
        /// address in Tag.
        /// </summary>
        void OnClickDeleteCheckedCellsOfThisLocation(object Sender)
        {
            senseListCtrl.BeginUpdate();
            var strTextBoxMessageboxdeleteallitemsproceed = lang.Get("IDLC_DELETEALLCHECKEDCELLSANDWIFIPROCEED");
            // Answering No closes the pending update before returning.
            if (SenseMessageBox.Show(strTextBoxMessageboxdeleteallitemsproceed, "WeldeLio", SenseMessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No)
            {
                senseListCtrl.EndUpdate();
                return;
            }
            senseListCtrl.EndUpdate();
            senseListCtrl.BeginUpdate();
            SensePanelMoreItem itmTheMoreItem = (senseListCtrl.ParentFocusedItem as SensePanelMoreItem);
            String itemname = "";
            String itemhandle = "";
            SenseListControl.ISenseListItem itmOfExistance;
            SensePanelCheckboxItem subItmChecking = null;
            int cnt = itmTheMoreItem.Children.Count;
            int c = 0;
            bool blnRefreshActive = false;
            // Collected for removal after the scan, so the index-based loop over the fixed count
            // stays valid.
            List<SenseListControl.ISenseListItem> liststoobedeleted = new List<SenseListControl.ISenseListItem>();
            for (; c < cnt; c++)
            {
                try
                {
                    itmOfExistance = itmTheMoreItem.Children.ElementAt(c);
                }
                catch { itmOfExistance = null; }
                if ((itmOfExistance != null) && ((itmOfExistance.Name.StartsWith("CheckLocoCell")) || (itmOfExistance.Name.StartsWith("CheckLocoWifi"))))
                {
                    subItmChecking = (itmOfExistance as SensePanelCheckboxItem);
                    if (subItmChecking.Status == ItemStatus.On)
                    {

                        if (itmOfExistance.Name.StartsWith("CheckLocoCell")) //delete cell
                        {
                            itemname = subItmChecking.PrimaryText;
                            // Cell checkboxes carry the registry value name directly in
                            // PrimaryText.
                            regkeyWeldeLioLocation.DeleteValue(itemname, false);
                        }
                        else //but with wifi, the PrimaryName needs to be taken together with Tag
                        {
                            itemname = subItmChecking.PrimaryText;
                            // This rebuilds the "<name>;;<address>" value name that was split when
                            // the page was built.
                            itemname += ";;" + subItmChecking.Tag.ToString();
                            regkeyWeldeLioLocationWlan.DeleteValue(itemname, false);
                        }

                        liststoobedeleted.Add(itmOfExistance);

                        blnRefreshActive = true;
                    }
                }
            }

            if (blnRefreshActive)
            {
                try
                {
                    // If the executable exists, it is started with "-callbyLoco_2". Disposing the
                    // Process object releases only the local handle. The one-second wait gives the
                    // started program time to run. Any failure here is ignored and the removal
                    // below still happens.
                    String strTempCHTLAPP = "\\windows\\TORREROLoca.exe";
                    if (File.Exists(strTempCHTLAPP))
                    {
                        System.Diagnostics.Process procNewCHTL = new System.Diagnostics.Process();
                        System.Diagnostics.ProcessStartInfo infoNewCHTL = new System.Diagnostics.ProcessStartInfo(strTempCHTLAPP, "-callbyLoco_2");
                        procNewCHTL.StartInfo = infoNewCHTL;
                        procNewCHTL.Start();
                        procNewCHTL.Dispose();
                        Thread.Sleep(1000);
                    }
                }
                catch { ; }
                for (int itemtobedeleted = 0; itemtobedeleted < liststoobedeleted.Count; itemtobedeleted++)
                {
                    // Removes and disposes the deleted checkboxes, in the order they were found.
                    itmTheMoreItem.Children.Remove(liststoobedeleted.ElementAt(itemtobedeleted));
                    liststoobedeleted.ElementAt(itemtobedeleted).Dispose();
                }
                liststoobedeleted.Clear();

                senseListCtrl.EndUpdate();
                senseListCtrl.Update();
                senseListCtrl.SuspendLayout();
                senseListCtrl.ResumeLayout();
                senseListCtrl.BeginUpdate();

                Thread.Sleep(500);
                try
                {
                    senseListCtrl.ShowParent();
                }
                catch { }
                // Clearing the children makes erzeugeGrundausstattungMainMoreLocationName pass its
                // Count guard, so the page can be rebuilt without the deleted entries. Errors from
                // the view switches are ignored.
                itmTheMoreItem.Children.Clear();
                Thread.Sleep(500);
                try
                {
                    senseListCtrl.ShowChildren();
                }
                catch { ; }
                Thread.Sleep(100);
            }
            // Closes the update that is still open on every path; any exception from it is
            // swallowed.
            try
            {
                senseListCtrl.EndUpdate();
            }
            catch { ; }
        }

        #endregion //Methods for private actions

        #endregion //Private Members
    }

}
