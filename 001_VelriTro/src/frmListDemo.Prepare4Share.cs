/*
 * These handlers build and remove a sharing-preparation section inside the focused expandable
 * panel of the list control. They also copy one profile's registry values onto another and assign
 * locations to profiles. Each handler wraps its changes in BeginUpdate and EndUpdate on
 * senseListCtrl. Several then redraw by showing the parent and, after a half-second pause, showing
 * the children again. State carried between calls lives in form fields such as
 * prepare4ShareLoaded, _itmCounter and temp_img, and in values under the current user's
 * Software\VelriTro registry key. Panel items are found by exact Name with Single, so each name
 * must occur once among the focused panel's children.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.IO;
using System.Threading;
using Microsoft.Win32;
using StedySoft.SenseSDK;
using StedySoft.SenseSDK.DrawingCE;

namespace VelriTro
{
    public partial class frmListDemo : Form
    {
        /// <summary>
        /// Handles a status change of the share-preparation checkbox. Switching off asks for
        /// confirmation: Yes clears the whole panel and resets the loaded flag, and No sets the
        /// checkbox back to On. Switching on does nothing if the section is already loaded.
        /// Otherwise it hides the default save buttons, adjusts the layout name and notes, and
        /// appends a save button, a source combo, optional wallpaper checkboxes and XML-driven
        /// items.
        /// </summary>
        private void OnCheckShowPrepare4ShareStatusChanged(object Sender,ItemStatus senderstatus)
        {
            // This BeginUpdate is matched by an EndUpdate on each of the return paths below.
            senseListCtrl.BeginUpdate();
            SensePanelCheckboxItem senderitem = Sender as SensePanelCheckboxItem;
            
            // The cast uses as, and the code below relies on the focused parent being a more-item
            // with a Children collection.
            SensePanelMoreItem parent = senseListCtrl.ParentFocusedItem as SensePanelMoreItem;
            string prepare4sharemessage;
            if (senderstatus == ItemStatus.Off)
            {
                // we switch off, so we ask
                prepare4sharemessage = lang.Get("IDCM_WILLRESETALLCHANGESOFPREPARE4SHARE");
                if (SenseAPIs.SenseMessageBox.Show(prepare4sharemessage, "CHTS",
                    SenseMessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    try
                    {
                        // Closes the update opened at the top and opens a new one around
                        // ShowParent, the clear and ShowChildren, so the list is re-shown after
                        // its children are removed.
                        senseListCtrl.EndUpdate();
                        senseListCtrl.BeginUpdate();
                        try { senseListCtrl.ShowParent(); }
                        catch { }
                        // delete prepare4share buttons 
                        parent.Children.Clear();
                        // Clearing removed every child, including the hidden default buttons and
                        // text boxes, so resetting the flag lets the next switch-on run the full
                        // build again.
                        prepare4ShareLoaded = false;
                        try { senseListCtrl.ShowChildren(); }
                        catch { }
                        senseListCtrl.EndUpdate();
                    }
                    catch { try { senseListCtrl.EndUpdate(); } catch { } }
                }
                else
                {
                    // we cancel
                    senderitem.Status = ItemStatus.On;
                    // Cancelling only restores the checkbox to On; the panel's children are left
                    // as they were.
                    senseListCtrl.EndUpdate();
                }
                // Both the confirmed and the cancelled switch-off end here, so nothing below runs
                // when the status is Off.
                return;
            }
             
            // only if we are swithing ON, does the following code make sense
            if (prepare4ShareLoaded)
            {
                // Guards against a second set of share controls being appended; the flag is set
                // only after every item below has been added.
                senseListCtrl.EndUpdate();
                return;
            }
            
            // hide default buttons
            SensePanelButtonItem buttonitem = null;
            #region hide buttons
            // Single throws when a name matches zero or several children, so each lookup has its
            // own empty catch and a missing button simply stays as it was.
            try
            {
                buttonitem = (SensePanelButtonItem) parent.Children.Single(
                    i => i.Name == "ButtonSaveInvisible");
                buttonitem.Visible = false ;
                // The button is also given a height of 0, alongside being made invisible.
                buttonitem.Height = 0;
            }
            catch { }

            try
            {
                buttonitem = (SensePanelButtonItem)parent.Children.Single(
                    i => i.Name == "ButtonSaveExtendedInvisible");
                buttonitem.Visible = false;
                buttonitem.Height = 0;
            }
            catch { }
            try
            {
                buttonitem = (SensePanelButtonItem)parent.Children.Single(
                    i => i.Name == "ButtonSaveFullSenseInvisible");
                buttonitem.Visible = false;
                buttonitem.Height = 0;
            }
            catch { }
            try
            {
                buttonitem = (SensePanelButtonItem)parent.Children.Single(
                    i => i.Name == "ButtonSaveFullThemeInvisible");
                buttonitem.Visible = false;
                buttonitem.Height = 0;
            }
            catch { }
            #endregion hide buttons
            // change the default name
            SensePanelTextboxItem textboxtitle = null;
            // The layout title becomes the localized short label, an underscore and today's date
            // in the current culture's short format, and it is then limited to 22 characters.
            try
            {
                textboxtitle = (SensePanelTextboxItem)parent.Children.Single(
                    i => i.Name == "TextInvisibleLayoutName");
                if (textboxtitle != null)
                {
                    DateTime dt = DateTime.Now;
                    textboxtitle.Text = lang.Get("IDCM_PREPARE4SHARESHORT") + "_" + dt.ToShortDateString();
                    textboxtitle.LabelText = lang.Get("IDCM_NAMEOFNEWLAYOUT");
                    // MaxLength is set after Text is assigned, so it applies to later editing of
                    // the text.
                    textboxtitle.MaxLength = 22;
                }
            }
            catch { }
            SensePanelTextboxItem temptextboxitem = null;
            try
            {
                temptextboxitem = (SensePanelTextboxItem)parent.Children.Single(
                    i => i.Name == "TextInvisibleLayoutNotes");
                if (temptextboxitem != null)
                {
                    // The localized share label is appended after a space to whatever notes text
                    // is already present.
                    temptextboxitem.Text = temptextboxitem.Text + " " + lang.Get("IDCM_PREPARE4SHARE");
                }

            }
            catch { }

            SensePanelCheckboxItem checkbox1 = null;

            
            #region Add Save Button
            // add save button
            SensePanelButtonItem buttonitemnew = new SensePanelButtonItem("ButtonSavePrepare4Share");
            // The new save button is the one visible save action while the four default save
            // buttons are hidden.
            buttonitemnew.Enabled = true;
            
            buttonitemnew.Text = lang.Get("IDCM_SAVETHEME") + " " + lang.Get("IDCM_PREPARE4SHARE");
            buttonitemnew.LabelText = lang.Get("IDCM_SAVEWITHALLSHARINGOPTIONS");
            // Clicking this button runs OnClickSaveManilaFiles, which reads the options built
            // below.
            buttonitemnew.OnClick += OnClickSaveManilaFiles;
            parent.Children.Add(buttonitemnew);
            #endregion Add Save Button

            #region Add Combo of Layouts
            // add combo layout sources
            parent.Children.Add(new SensePanelDividerItem("DividerItem" + (_itmCounter++).ToString("0#"),
                lang.Get("IDCM_SOURCEDIR") + " " + lang.Get("IDCM_PREPARE4SHARE")));
            // The combo lists layout sources; its first entry is always the localized original
            // option, whose value is "windows".
            SensePanelComboItem comboitemP4S = new SensePanelComboItem("ComboLayoutSourcesPrepare4Share");
            // CreateSubKey opens the key or creates it if missing; when there is no SDCard value,
            // the default storage-card path is used.
            RegistryKey regkeySDCard = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\VelriTro");
            string strSDCard = (string)regkeySDCard.GetValue("SDCard", "\\Storage Card\\");

            // The key is closed as soon as the path is read.
            regkeySDCard.Close();
            comboitemP4S.Items.Add(
                new SensePanelComboItem.Item(lang.Get("IDCM_WINDOWSORIGINAL"),
                "windows"));
            comboitemP4S.LabelText = lang.Get("IDCM_DEFINEDIFFERENTSOURCE");
            // With the default path this gives "\Storage Card\_VelriTro". Taking the directory of
            // its full path leaves the card root, which is the folder searched below.
            strSDCard = strSDCard + "_VelriTro";
            string[] filenames = new string[0];
            // The filter keeps an entry only when the text after "\CHTSLayout_" (12 characters)
            // has no further backslash. Any exception leaves the array empty, so the combo then
            // holds only the original option.
            try { filenames = Array.FindAll(Directory.GetDirectories(Path.GetDirectoryName(Path.GetFullPath(strSDCard)), "_VelriTro\\CHTSLayout_*"), d => !d.Substring(d.IndexOf(@"\CHTSLayout_") + 12).Contains(@"\")); }
            catch { }
            string newlayoutname = "";
            foreach (string file in filenames)
            {
                try
                {
                    // Strips everything up to and including "\CHTSLayout_", for example
                    // "...\CHTSLayout_Blue" becomes "Blue".
                    newlayoutname = file.Substring(file.IndexOf(@"\CHTSLayout_") + 12);
                    // Every found layout gets the value "a", so only the display text tells these
                    // entries apart.
                    comboitemP4S.Items.Add(
                        new SensePanelComboItem.Item(newlayoutname, "a"));
                }
                catch
                { }
            }
            // Index 0 is the original option added first, so that option is selected by default.
            try { comboitemP4S.SelectedIndex = 0; }
            catch { }
            parent.Children.Add(comboitemP4S);
            #endregion Add Combo of Layouts

            #region Add Checkbox Options
            // The wallpaper options are added only when dwBetaMode is exactly 1. Of the four
            // checkboxes, only the home-tab one starts On.
            if (dwBetaMode == 1)
            {
                // Divider names combine a prefix with _itmCounter formatted as "0#", so 3 becomes
                // "DividerItem03" and 12 becomes "DividerItem12". The post-increment keeps names
                // distinct across calls.
                parent.Children.Add(new SensePanelDividerItem("DividerItem" + (_itmCounter++).ToString("0#"),
                    lang.Get("IDCM_WALLPAPERS") + " " + lang.Get("IDCM_PREPARE4SHARE")));
                checkbox1 = new SensePanelCheckboxItem("CheckPrepare4ShareSaveCurrentWallpaper");
                // Each checkbox copies the form-wide animation and entire-button settings so that
                // it behaves like the other list items.
                checkbox1.ButtonAnimation = _buttonAnimation;
                checkbox1.ProcessEntireButton = _processEntireButton;
                checkbox1.PrimaryText = lang.Get("IDCM_DISABLEWALLSCHEDULING");
                checkbox1.SecondaryText = lang.Get("IDCM_DISABLESWALLPAPERCHANGEFORTARGETPROFILE");
                checkbox1.Enabled = true;
                checkbox1.Status = ItemStatus.Off;
                parent.Children.Add(checkbox1);
                // add checkbox wallpaper home
                checkbox1 = new SensePanelCheckboxItem("CheckPrepare4ShareSaveCurrentWallpaperHomeTab");
                checkbox1.ButtonAnimation = _buttonAnimation;
                checkbox1.ProcessEntireButton = _processEntireButton;
                checkbox1.PrimaryText = lang.Get("IDCM_SAVECURRENTWALLOF") + " " + lang.Get("IDCM_HOMETAB");
                checkbox1.SecondaryText = lang.Get("IDCM_WILLBESHOWNINTARGETLAYOUT");
                checkbox1.Enabled = true;
                checkbox1.Status = ItemStatus.On;
                parent.Children.Add(checkbox1);

                // add checkbox wallpaper forelayer
                checkbox1 = new SensePanelCheckboxItem("CheckPrepare4ShareSaveCurrentWallpaperForelayer");
                checkbox1.ButtonAnimation = _buttonAnimation;
                checkbox1.ProcessEntireButton = _processEntireButton;
                checkbox1.PrimaryText = lang.Get("IDCM_SAVECURRENTWALLOF") + " " + lang.Get("IDWM_FORELAYERPORTRAIT");
                checkbox1.SecondaryText = lang.Get("IDCM_WILLBESHOWNINTARGETLAYOUT");
                checkbox1.Enabled = true;
                checkbox1.Status = ItemStatus.Off;
                parent.Children.Add(checkbox1);
                checkbox1 = new SensePanelCheckboxItem("CheckPrepare4ShareSaveCurrentWallpaperAll");
                checkbox1.ButtonAnimation = _buttonAnimation;
                checkbox1.ProcessEntireButton = _processEntireButton;
                checkbox1.PrimaryText = lang.Get("IDCM_SAVEALLCURRENTWALLPAPERS");
                checkbox1.SecondaryText = lang.Get("IDCM_WILLBESHOWNINTARGETLAYOUT");
                checkbox1.Enabled = true;
                checkbox1.Status = ItemStatus.Off;
                parent.Children.Add(checkbox1);

            }


            #endregion Add Checkbox Options

            #region Add XML Buttons
            // This divider heads the XML items, and it is added whether or not the beta wallpaper
            // options were.
            parent.Children.Add(new SensePanelDividerItem("DividerItem" + (_itmCounter++).ToString("0#"),
                lang.Get("IDCM_XMLFILES")));
            // The remaining items are appended by FillFromManilaXML, which is given the panel by
            // reference together with the section key.
            FillFromManilaXML(ref parent,"prepareprepare4share", 1,false);
            #endregion Add XML Buttons
            // The flag is set only once all items have been added, so the early return above
            // blocks any later duplicate build.
            prepare4ShareLoaded = true;
            
            try
            {
                // Redraw sequence: end the update, repaint, show the parent with layout suspended,
                // then show the children again.
                senseListCtrl.EndUpdate();
                senseListCtrl.Update();
            }
            catch { }
            try { senseListCtrl.SuspendLayout(); }
            catch { }
            try { senseListCtrl.ShowParent(); }
            catch { }
            try { senseListCtrl.ResumeLayout(); }
            catch { }
            try { 
                // The 500 ms sleep runs on the calling thread, so the form does not respond during
                // the pause before the children are shown.
                Thread.Sleep(500);
                senseListCtrl.ShowChildren(); }
            catch { }
            // This BeginUpdate only pairs with the unconditional EndUpdate that follows, leaving
            // no update open when the handler returns.
            try { senseListCtrl.BeginUpdate(); }
            catch { }
            senseListCtrl.EndUpdate();
        }
        #region OnClickButtonCopyProfile
        /// <summary>
        /// Copies every value from the source profile's registry key onto the destination profile's
        /// key after deleting the destination's values. When the keep-times checkbox is On, values
        /// whose names contain StartTime, EndTime or OnOff plus a weekday are neither deleted nor
        /// copied, so the destination keeps its own schedule. Afterwards it rebuilds the
        /// destination's menu items and prepends a note to the information panel.
        /// </summary>
        private void OnClickButtonCopyProfile(object Sender)
        {
            senseListCtrl.BeginUpdate();
            SensePanelComboItem comboitem = null;
            SensePanelComboItem comboitem2 = null;
            SensePanelCheckboxItem checkboxitem = null;
            // DontCopyTm stays true unless the checkbox is explicitly Off.
            bool DontCopyTm = true;

            SensePanelMoreItem parent = senseListCtrl.ParentFocusedItem as SensePanelMoreItem;
            // Find the selected combobox names
            comboitem = (SensePanelComboItem)parent.Children.Single(
                i => i.Name == "ComboProfileNamesSource");
            comboitem2 = (SensePanelComboItem)parent.Children.Single(
                i => i.Name == "ComboProfileNamesDest");
            checkboxitem = (SensePanelCheckboxItem)parent.Children.Single(
                            i => i.Name == "CheckDontCopyTm");
            // With DontCopyTm true, schedule values are filtered out in both the delete loop and
            // the copy loop.
            if (checkboxitem.Status == ItemStatus.Off) { DontCopyTm = false; }

            string comboitemtext = comboitem.SelectedText;
            string comboitem2text = comboitem2.SelectedText;
            string comboitemvalue = (string)comboitem.SelectedValue;
            string comboitem2value = (string)comboitem2.SelectedValue;
            // Profiles are compared by display text; if the same profile is chosen on both sides,
            // nothing is changed.
            if (comboitemtext == comboitem2text)
            {
                // nothing to do in this case
                senseListCtrl.EndUpdate();
                return;
            }
            // Message
            string thismessage = lang.Get("IDS_QUESTCOPY") + " " +
                comboitemtext + " " +
                lang.Get("IDS_QUESTCOPY2") +
                " " + comboitem2text + " " +
                lang.Get("IDC_PROCEED") + "?";
            if (SenseAPIs.SenseMessageBox.Show(thismessage, lang.Get("CHTS"), SenseMessageBoxButtons.YesNo)
                == DialogResult.No)
            {
                senseListCtrl.EndUpdate();
                return;
            }
            // copy registry
            RegistryKey srckey = null;
            RegistryKey destKey = null;
            // CreateSubKey creates either key if it is missing, so an empty source simply copies
            // nothing.
            srckey = Registry.CurrentUser.CreateSubKey("Software\\VelriTro\\" +
                            comboitemvalue);
            destKey = Registry.CurrentUser.CreateSubKey("Software\\VelriTro\\" +
                comboitem2value);
            // Copy setting
            string Fthisentry = "";
            bool Fisok = true;
            // Delete destination
            try
            {
                // Deleting first means values that exist only at the destination are gone after
                // the copy, except the schedule values kept by the filter.
                string[] FullValueNames = destKey.GetValueNames();
                foreach (string FthisValue in FullValueNames)
                {
                    Fisok = true;
                    if (DontCopyTm)
                    {
                        if (FthisValue.Contains("StartTime") ||
                            FthisValue.Contains("EndTime"))
                        {
                            Fisok = false;
                        }
                        else if (FthisValue.Contains("OnOffMonday") ||
                            FthisValue.Contains("OnOffTuesday") ||
                            FthisValue.Contains("OnOffWednesday") ||
                            FthisValue.Contains("OnOffThursday") ||
                            FthisValue.Contains("OnOffFriday") ||
                            FthisValue.Contains("OnOffSaturday") ||
                            FthisValue.Contains("OnOffSunday"))
                        {
                            Fisok = false;
                        }
                    }
                    if (Fisok)
                    {
                        try { destKey.DeleteValue(FthisValue); }
                        catch { }
                    }

                }
            }
            catch { }

            // copy setting to dest
            foreach (string FthisValueName in srckey.GetValueNames())
            {
                try
                {
                    Fthisentry = "";
                    object Fthisvalue = srckey.GetValue(FthisValueName);
                    RegistryValueKind FthisvalueKind = srckey.GetValueKind(FthisValueName);
                    // A name that starts with the source profile value (case-insensitive) gets
                    // that prefix replaced by the destination value in upper case. For example,
                    // source "work" and destination "home" turn "WorkColor" into "HOMEColor".
                    // Other names are copied unchanged.
                    if (FthisValueName.StartsWith(comboitemvalue,
                        StringComparison.InvariantCultureIgnoreCase))
                    {
                        // replace prefix in name
                        string restofstring = "";
                        restofstring = FthisValueName.Substring(comboitemvalue.Length);
                        Fthisentry = comboitem2value.ToUpper() + restofstring;
                    }
                    else
                    {
                        Fthisentry = FthisValueName;
                    }

                    // The schedule filter is checked on the renamed name, which is the name that
                    // would be written.
                    Fisok = true;
                    if (DontCopyTm)
                    {
                        if (Fthisentry.Contains("StartTime") ||
                            Fthisentry.Contains("EndTime"))
                        {
                            Fisok = false;
                        }
                        else if (Fthisentry.Contains("OnOffMonday") ||
                            Fthisentry.Contains("OnOffTuesday") ||
                            Fthisentry.Contains("OnOffWednesday") ||
                            Fthisentry.Contains("OnOffThursday") ||
                            Fthisentry.Contains("OnOffFriday") ||
                            Fthisentry.Contains("OnOffSaturday") ||
                            Fthisentry.Contains("OnOffSunday"))
                        {
                            Fisok = false;
                        }
                    }
                    if (Fisok)
                    {
                        // The value is written with its original kind, so a DWord or multi-string
                        // keeps its type at the destination.
                        try { destKey.SetValue(Fthisentry, Fthisvalue, FthisvalueKind); }
                        catch { }
                    }



                }
                catch { }
            }
            // Both keys are closed before the menu is rebuilt from the stored settings.
            srckey.Close();
            destKey.Close();
            // Copy Setting completed


            // Remove Items SubMenuMainDes
            try
            {
                // The destination's top menu item is named "Main" plus its profile value. If it is
                // not found, the cast or the Children access throws and the whole removal block is
                // skipped.
                SensePanelMoreItem lo = senseListCtrl["Main" + comboitem2value] as SensePanelMoreItem;
                SenseListControl.ISenseListItem ldel = null;
                SensePanelMoreItem innerMore = null;
                // Count is read once; nothing is removed inside the loop, so each index stays
                // valid. A failing ElementAt is treated as null.
                int Count = lo.Children.Count;
                for (int i = 0; i < Count; i++)
                {
                    try { ldel = lo.Children.ElementAt(i); }
                    catch { ldel = null; }
                    // Children whose names start with "Child" are emptied and disposed before the
                    // outer list is cleared.
                    if (ldel != null && ldel.Name.StartsWith("Child"))
                    {
                        try
                        {
                            innerMore = ldel as SensePanelMoreItem;
                            innerMore.Children.Clear();
                            innerMore.Dispose();
                        }
                        catch { }
                    }
                }
                // The child list is emptied here, and SaveCHTSSettingsMain on the next line is
                // called with the sender, by reference, to fill the destination's menu again.
                lo.Children.Clear();
            }
            catch { }
            // Fill Items SubMenuMainDes
            SaveCHTSSettingsMain(ref Sender);
            // Change information in CopyCHTLSettings
            string newText = lang.Get("IDS_SOURCEPROFILE") + " " + comboitemtext + " " + lang.Get("IDS_COPIED") +
                " " + lang.Get("IDS_QUESTCOPY2") + " " + comboitem2text + ".";

            // Single throws if the information panel is missing, and that exception is not caught
            // in this handler.
            SenseListControl.ISenseListItem itemInfo = parent.Children.Single(
                i => i.Name == "PanelCopyProfileInformation");

            SensePanelItem panelInfo = itemInfo as SensePanelItem;
            string panelproperty = panelInfo.SecondaryText;
            // "-" is the placeholder text; otherwise the newest message is placed first, followed
            // by spaces and a line break, then the earlier text.
            if (panelproperty == "-") { panelproperty = newText; }
            else
            {
                panelproperty = newText + "   \n" + panelproperty;
            }
            panelInfo.SecondaryText = panelproperty;

            try { senseListCtrl.EndUpdate(); }
            catch { }

        }
        #endregion

        #region OnClickButtonAssignLocationToProfile
        /// <summary>
        /// Links the selected location to the selected profile. Under LocationEvents it looks for a
        /// value named "assignedaliasloc" plus a suffix whose data matches the location text
        /// case-insensitively; it reuses that suffix or creates one from the current time. The
        /// suffix names an on/off item in the panel. If the profile value is "&lt;nothing&gt;",
        /// that item is removed; otherwise its secondary text is updated, or a new item is added.
        /// </summary>
        private void OnClickButtonAssignLocationToProfile(object Sender)
        {
            senseListCtrl.BeginUpdate();
            SensePanelComboItem comboLoco = null;
            SensePanelComboItem comboProfiles = null;

            SensePanelMoreItem parent = senseListCtrl.ParentFocusedItem as SensePanelMoreItem;
            // Find the selected combobox names
            comboLoco = (SensePanelComboItem)parent.Children.Single(
                i => i.Name == "ComboLocoLocations");
            comboProfiles = (SensePanelComboItem)parent.Children.Single(
                            i => i.Name == "ComboLocoProfileNames");
            string comboLocotext = comboLoco.SelectedText;
            string comboProfilestext = comboProfiles.SelectedText;
            string ThisProfile = "";
            // CreateSubKey creates the LocationEvents key if it does not exist, so GetValueNames
            // then returns an empty list.
            RegistryKey baseRegistryKey =
                Microsoft.Win32.Registry.CurrentUser.CreateSubKey(
        "Software\\VelriTro\\LocationEvents");
            string[] registryvaluenames = baseRegistryKey.GetValueNames();
            bool FalreadyExistsInAssignment = false;
            string altname = "";
            string thisvalue = "";
            foreach (string thisvaluename in registryvaluenames)
            {
                // The prefix test ignores case, and the loop stops at the first value whose data
                // matches the location text.
                if (thisvaluename.StartsWith("assignedaliasloc",
                    StringComparison.InvariantCultureIgnoreCase))
                {
                    thisvalue = (string)baseRegistryKey.GetValue(thisvaluename, "");
                    if (String.Compare(thisvalue, comboLocotext, true) == 0)
                    {
                        FalreadyExistsInAssignment = true;
                        // Removes the prefix to leave the suffix, for example "assignedaliaslocX1"
                        // gives "X1".
                        altname = thisvaluename.Replace("assignedaliasloc", "");
                        break;
                    }
                }
            }
            string TheOnOffName = "";
            if (FalreadyExistsInAssignment)
            {
                // assignment is already there
                TheOnOffName = "OnOffLocationassignedtoloc" + altname;
            }
            else
            {
                // must add assignment
                altname = DateTime.Now.ToString("yyyyMMddHHmmss");
                // A new assignment stores the location text under "assignedaliasloc" plus a
                // 14-digit time suffix running from year to second.
                baseRegistryKey.SetValue("assignedaliasloc" + altname, comboLocotext);
                TheOnOffName = "OnOffLocationassignedtoloc" + altname;
            }
            baseRegistryKey.Close();

            #region if onoff already exists, change SubTitle or in case of nothing remove it
            // Choosing "<nothing>" removes the location's on/off item from the panel. The registry
            // assignment written above stays in place.
            if ((string)comboProfiles.SelectedValue == "<nothing>")
            {
                SenseListControl.ISenseListItem ldeletethis = null;
                // Here i holds the starting child count and a is the index. After a removal, later
                // indexes can run past the end; ElementAt then throws, and the catch turns that
                // into null.
                for (int i = parent.Children.Count, a = 0; a < i; a++)
                {
                    try { ldeletethis = parent.Children.ElementAt(a); }
                    catch { ldeletethis = null; }
                    if (ldeletethis != null && ldeletethis.Name == TheOnOffName)
                    {
                        try
                        {
                            parent.Children.Remove(ldeletethis);
                        }
                        catch { }
                        // update
                        try
                        {
                            // The same redraw sequence as above: end the update, repaint, re-show
                            // the parent and, after 500 ms, refocus the panel and show its
                            // children again.
                            senseListCtrl.EndUpdate();
                            senseListCtrl.Update();
                        }
                        catch { }
                        try { senseListCtrl.SuspendLayout(); }
                        catch { }
                        try { senseListCtrl.ShowParent(); }
                        catch { }
                        try { senseListCtrl.ResumeLayout(); }
                        catch { }
                        try
                        {
                            Thread.Sleep(500);
                            senseListCtrl.FocusedItem = parent;
                            senseListCtrl.ShowChildren();
                        }
                        catch { }
                        // Reopens an update, which the EndUpdate after the branches closes.
                        try { senseListCtrl.BeginUpdate(); }
                        catch { }

                    }
                }
            }
            else
            {
                // assign location
                SenseListControl.ISenseListItem ldeletethis = null;
                SensePanelOnOffItem ldeletethisonoff = null;
                int count = parent.Children.Count;
                bool alreadyexists = false;
                for (int i = 0; i < count; i++)
                {
                    try { ldeletethis = parent.Children.ElementAt(i); }
                    catch { ldeletethis = null; }
                    if (ldeletethis != null && ldeletethis.Name == TheOnOffName)
                    {
                        // The search stops at the first child whose name equals the on/off name,
                        // leaving ldeletethis on that child.
                        alreadyexists = true;
                        break;
                    }
                }
                // If the item does not already exists, we have to add it
                if (alreadyexists)
                {
                    // onoff already exists, changer subtitle
                    ldeletethisonoff = ldeletethis as SensePanelOnOffItem;
                    // An existing item only gets the new profile name as its secondary text; its
                    // status and thumbnail are left as they are.
                    ldeletethisonoff.SecondaryText = comboProfilestext;
                }
                else
                {
                    // Any exception while building the item skips adding it, but the redraw below
                    // still runs.
                    try
                    {
                        // Icon of Profile
                        RegistryKey thisRegistryKeyLoco = null;
                        string thisiconfile = "";

                        // Add
                        SensePanelOnOffItem onoffloco = new SensePanelOnOffItem(
                            "OnOffLocationassignedtoloc" + altname);
                        onoffloco.ButtonAnimation = _buttonAnimation;
                        onoffloco.ProcessEntireButton = _processEntireButton;
                        onoffloco.PrimaryText = comboLocotext;
                        onoffloco.Enabled = true;
                        onoffloco.Status = ItemStatus.On;
                        onoffloco.SecondaryText = comboProfilestext;
                        // Integer arithmetic scales the height by 14/11, for example 55 becomes
                        // 770 / 11 = 70.
                        onoffloco.Height = onoffloco.Height * 14 / 11;
                        thisRegistryKeyLoco = Registry.CurrentUser.CreateSubKey("Software\\WeldeLio\\Names\\" + comboLocotext);
                        // The icon file comes from the location's entry under a per-location names
                        // key, with a fixed fallback text when the value is absent. The image is
                        // kept in the temp_img field before it is set as the thumbnail.
                        thisiconfile = (string)thisRegistryKeyLoco.GetValue
                            ("ComboIconFiles", "nichterkannt");
                        thisRegistryKeyLoco.Close();
                        temp_img =
                            GetSmallerCHTLAppImage(thisiconfile);
                        onoffloco.Thumbnail = temp_img;
                        parent.Children.Add(onoffloco);

                    }
                    catch { }
                    // update
                    try
                    {
                        senseListCtrl.EndUpdate();
                        senseListCtrl.Update();
                    }
                    catch { }
                    try { senseListCtrl.SuspendLayout(); }
                    catch { }
                    try { senseListCtrl.ShowParent(); }
                    catch { }
                    try { senseListCtrl.ResumeLayout(); }
                    catch { }
                    try
                    {
                        Thread.Sleep(500);
                        senseListCtrl.FocusedItem = parent;
                        senseListCtrl.ShowChildren();
                    }
                    catch { }
                    try { senseListCtrl.BeginUpdate(); }
                    catch { }

                }
            }
            // Closes the BeginUpdate opened at the top of the handler, or the one reopened inside
            // the branch that ran.
            try
            {
                senseListCtrl.EndUpdate();
                senseListCtrl.Update();
            }
            catch { }
            #endregion if onoff already exists, change SubTitle or in case of nothing remove it
        }
        #endregion OnClickButtonAssignLocationToProfile

        #region General Thingys
        /// <summary>
        /// The combo's request-action handler ignores its arguments. It forces a full garbage
        /// collection and then waits for pending finalizers before returning.
        /// </summary>
        private void ComboRequestActionHandler(SenseListControl.ISenseListItem sender, SenseListControl.RequestActionEventArgs e)
        {
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();
        }
        #endregion

    }
}
