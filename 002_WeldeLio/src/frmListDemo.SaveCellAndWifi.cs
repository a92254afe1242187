/*
 * Stores the current cell id, or each checked found-Wifi entry, in the registry under a location
 * name the user picks, and refreshes the found-Wifi data. OnClickSaveCell and OnClickSaveFoundWifi
 * read the name from a combo or a textbox in the focused parent item and check it. They then pass
 * each id to SaveOneCell or SaveOneWifi. Those methods write "name:timestamp" under the id and
 * make sure a top-level SensePanelMoreItem named "MainLocoName" + name exists. That item must be
 * in both senseListCtrl and globalMainMoreItemList, and locoNameList and regkeyWeldeLioNames must
 * stay in step with it. OnClickUpdateFoundWifi starts an external executable, polls a registry
 * flag until it finishes or times out, and then rebuilds the focused item's children. These
 * methods share the form's registry keys and the list control's BeginUpdate/EndUpdate state, and
 * several of them block the UI thread with Thread.Sleep.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using StedySoft.SenseSDK;
using StedySoft.SenseSDK.DrawingCE;
using System.Windows.Forms;

using Microsoft.Win32;
using System.Text.RegularExpressions;


namespace WeldeLio
{
    public partial class frmListDemo : Form
    {
        /// <summary>
        /// Click handler for the cell save buttons. The button's Name chooses the source of the
        /// location name. A typed name must pass the character and length check. Both paths then
        /// need a usable name and a current cell id before SaveOneCell runs with back2Children
        /// false.
        /// </summary>
        private void OnClickSaveCell(Object Sender)
        {
            // Sender must be a SensePanelButtonItem, because guiButton.Name is read without a null
            // check.
            SensePanelButtonItem guiButton = Sender as SensePanelButtonItem;

            // The focused parent item holds the combo and textbox children that are searched by
            // name below.
            SensePanelMoreItem parentSensePanelMoreItem = senseListCtrl.ParentFocusedItem as SensePanelMoreItem;
            string recordedLocationName = "";
            string recordedCellID = "";
            string recordDatum = "";

            if (guiButton.Name == "ButtonSaveLocationToComboName")
            {
                // Single requires exactly one child with this name. Zero or several matches throw,
                // and this handler does not catch that.
                SenseListControl.ISenseListItem senseListItemLocationList = parentSensePanelMoreItem.Children.Single(i => i.Name == "ComboSingleLocationList");
                SensePanelComboItem panelComboboxLocationList = senseListItemLocationList as SensePanelComboItem;

                if (panelComboboxLocationList != null)
                {
                    // A name chosen from the combo skips the illegal-character and length check,
                    // because that check only runs on the textbox path.
                    recordedLocationName = panelComboboxLocationList.SelectedText;
                }
            }
            else
            {
                SenseListControl.ISenseListItem senseListItemLocationName = parentSensePanelMoreItem.Children.Single(i => i.Name == "TextSingleNewLocationName");
                SensePanelTextboxItem panelTextboxLocationName = senseListItemLocationName as SensePanelTextboxItem;
                if (panelTextboxLocationName != null)
                {
                    recordedLocationName = panelTextboxLocationName.Text;
                }

                // The pattern rejects any name that contains a single quote, period, comma,
                // backslash, asterisk, slash, angle bracket, colon, semicolon, double quote or
                // question mark. Keeping colon out matters because the stored value is split at
                // its first ':' to recover the name.
                bool findIllegalCharsLocationName = Regex.IsMatch(recordedLocationName, @"['\.\,'\\\*/<>:;""\?]");                
                // Accepted length is 2 to 25 characters inclusive, so "A" fails and "AB" passes.
                if ((findIllegalCharsLocationName == true) || (recordedLocationName.Length < 2) || (recordedLocationName.Length > 25))
                {
                    string popupText = lang.Get("IDLC_WRONGLENGTHORSOMECHARSARENOTALLOWED");
                    DialogResult resultUserInput = SenseAPIs.SenseMessageBox.Show(popupText, "WeldeLio", SenseMessageBoxButtons.OK);
                    senseListCtrl.EndUpdate();
                    return;
                }
            }

            // On the combo path this refuses a selection shorter than two characters or one that
            // begins with '<', and asks the user to choose a name.
            if ((recordedLocationName.Length < 2) || recordedLocationName.StartsWith("<"))
            {
                string popupText = lang.Get("IDLC_PLEASECHOOSENAMEFORLOCATION");
                SenseAPIs.SenseMessageBox.Show(popupText, "WeldeLio", SenseMessageBoxButtons.OK);
                return;
            }

            // The timestamp uses the format "yyyyMMdd;HHmmss". The same format string is used
            // later to parse it back for display.
            recordDatum = System.DateTime.Now.ToString("yyyyMMdd;HHmmss");

            // curLocationTowerId is read once here. A value shorter than two characters or
            // starting with '?' counts as no active cell.
            recordedCellID = curLocationTowerId;

            if ((recordedCellID.Length < 2) || recordedCellID.StartsWith("?"))
            {
                string popupText = lang.Get("IDLC_NOCELLIDACTIVE");
                SenseAPIs.SenseMessageBox.Show(popupText, "WeldeLio", SenseMessageBoxButtons.OK);
                return;
            }
            // A name starting with '?' is dropped silently, with no message.
            if (recordedLocationName.StartsWith("?"))
            {
                return;
            }

            // The bool result is not used here, so a declined overwrite simply ends the click.
            SaveOneCell(recordedCellID, recordedLocationName, recordDatum, false, Sender);
        }
        /// <summary>
        /// Saves one cell id under a location name and keeps the UI in step. It returns false only
        /// when the user declines to overwrite an id already stored under another name, and true in
        /// every other case. That includes the case where the id was already stored under the same
        /// name, in which nothing new is written. The registry value format is
        /// "locationname:recorddatum". With back2Children true, the list returns to the child view
        /// after a new name item is added.
        /// </summary>
        private bool SaveOneCell(string cellid, string locationname, string recorddatum, bool back2Children, Object Sender)
        {
            // Holds the top-level item for the location name. It is either created here or found
            // later, and a non-null value is what allows the registry write.
            SensePanelMoreItem mainLocationNameLocationMoreItem                  = null;
            // Set when the user agrees to replace an existing entry. It later decides whether the
            // record list's checkbox text is updated.
            bool overWritten = false;

            bool isSaved = false;
            // Every value name under this key is a stored cell id, so a linear scan finds an
            // existing entry for cellid.
            string[] locationList = regkeyWeldeLioLocation.GetValueNames();
            foreach (string savedCellID in locationList)
            {
                if (savedCellID == cellid)
                {
                    string savedLocationDataValue = (string)regkeyWeldeLioLocation.GetValue(savedCellID, "");
                    // The id is already stored under this same name, so there is no prompt and the
                    // later write is skipped because the value is not empty. This prefix test is
                    // case-sensitive, while the name lookup further down ignores case.
                    if (savedLocationDataValue.StartsWith(locationname + ":") == true)
                    {
                        break;
                    }
                    string savedLocationName;
                    try
                    {
                        // Takes the text before the first ':', so a stored value "Home:..." gives
                        // "Home". If there is no ':', IndexOf returns -1 and Substring throws, and
                        // the catch falls back to the whole value.
                        savedLocationName = savedLocationDataValue.Substring(0, savedLocationDataValue.IndexOf(":"));
                    }
                    catch
                    {
                        savedLocationName = savedLocationDataValue;
                    }
                    string popupText = lang.Get("IDLC_THISLOCATIONALREADYEXISTSAS") + ": " + savedLocationName + " = " + cellid + ". " + lang.Get("IDLC_OVERWRITE") + "?";
                    DialogResult resultUserInput = SenseAPIs.SenseMessageBox.Show(popupText, "WeldeLio", SenseMessageBoxButtons.YesNo);
                    if (resultUserInput == DialogResult.Yes)
                    {
                        overWritten = true;
                        // The old value is deleted so the later empty-value check passes and the
                        // new name is written in its place.
                        regkeyWeldeLioLocation.DeleteValue(cellid);
                        try
                        {
                            SensePanelMoreItem mainLocationNameMoreItem = null;
                            int countMoreList = globalMainMoreItemList.Count();
                            foreach (SensePanelMoreItem moreElement in globalMainMoreItemList)
                            {
                                // Finds the old name's top-level item by the "MainLocoName" prefix
                                // convention and empties its children, so it no longer lists this
                                // id.
                                if (moreElement.Name == ("MainLocoName" + savedLocationName))
                                {
                                    mainLocationNameMoreItem = moreElement;
                                    break;
                                }
                            }
                            if ((mainLocationNameMoreItem != null) && (mainLocationNameMoreItem.Children.Count() > 0))
                            {
                                mainLocationNameMoreItem.Children.Clear();
                            }
                        }
                        catch { }
                        break;
                    }
                    else
                    {
                        // The user declined, so nothing is changed and the caller gets false.
                        return false;
                    }
                }
            }

		    // Matches the new name against the known names without regard to case. On a match, the
		    // stored spelling replaces the argument, so typing "home" when "Home" exists files
		    // under "Home".
		    bool locationNameAlreadyExists = false;
            foreach (string namelocaluser in locoNameList)
            {
    
                int resultcompare = (String.Compare(namelocaluser, locationname, true));
                if (resultcompare == 0)
                {
                    locationNameAlreadyExists = true;
                    locationname = namelocaluser;
                    break;
                }
            }
            // A new name gets a list entry, a registry subkey, and a top-level SensePanelMoreItem.
            // The item is added to the control and also to globalMainMoreItemList, which the
            // lookups in this file search by Name.
            if (!locationNameAlreadyExists)
            {
                locoNameList.Add(locationname);
                regkeyWeldeLioNames.CreateSubKey(locationname);

                SensePanelMoreItem mainLocationNameMoreItem = new SensePanelMoreItem("MainLocoName" + locationname);
                mainLocationNameMoreItem.ButtonAnimation = this._buttonAnimation;
                mainLocationNameMoreItem.ProcessEntireButton = this._processEntireButton;
                mainLocationNameMoreItem.PrimaryText = locationname;
                mainLocationNameMoreItem.OnClick += new SensePanelMoreItem.ClickEventHandler(OnClickShowKind);
                try
                {
                    // The item is added after ShowParent, so the control is in its top-level view
                    // when AddItem runs. Failures of ShowParent are ignored.
                    senseListCtrl.ShowParent();
                }
                catch { }
                senseListCtrl.AddItem(mainLocationNameMoreItem);
                globalMainMoreItemList.Add(mainLocationNameMoreItem);
                try
                {
                    // The item is passed by ref, so the called method can replace it. The local is
                    // then the one remembered for the rest of this method.
                    erzeugeGrundausstattungMainMoreLocationName(ref mainLocationNameMoreItem);
                }
                catch { }
                mainLocationNameLocationMoreItem = mainLocationNameMoreItem;
            }
            // The 300 ms pause comes before switching the control back to the child view, and it
            // blocks the UI thread.
            if (back2Children == true)
            {
                System.Threading.Thread.Sleep(300);
                try
                {
                    senseListCtrl.ShowChildren();
                }
                catch { }
            }

            // The name existed already, so its item has to be located instead of created. The
            // control's indexer is tried first, then globalMainMoreItemList by Name.
            if (mainLocationNameLocationMoreItem == null)
            {
                try
                {
                    try
                    {
                        mainLocationNameLocationMoreItem = senseListCtrl["MainLocoName" + locationname] as SensePanelMoreItem;
                    }
                    catch
                    {
                        mainLocationNameLocationMoreItem = null;
                    }
                    if (mainLocationNameLocationMoreItem == null)
                    {
                        int countMoreList = globalMainMoreItemList.Count();
                        foreach (SensePanelMoreItem moreElement in globalMainMoreItemList)
                        {
                            if (moreElement.Name == ("MainLocoName" + locationname))
                            {
                                mainLocationNameLocationMoreItem = moreElement;
                                break;
                            }
                        }
                    }
                    try
                    {
                        // The found item is passed by ref, so a replacement from this call is what
                        // gets written and cleared below.
                        erzeugeGrundausstattungMainMoreLocationName(ref mainLocationNameLocationMoreItem);
                    }
                    catch { }
                }
                catch { 
                    if (!locationNameAlreadyExists)
                    {
                        locoNameList.Add(locationname);
                    }
                    regkeyWeldeLioNames.CreateSubKey(locationname);
                    
                    SensePanelMoreItem mainLocationNameMoreItem = new SensePanelMoreItem("MainLocoName" + locationname);
                    mainLocationNameMoreItem.ButtonAnimation = this._buttonAnimation;
                    mainLocationNameMoreItem.ProcessEntireButton = this._processEntireButton;
                    mainLocationNameMoreItem.PrimaryText = locationname;
                    mainLocationNameMoreItem.OnClick += new SensePanelMoreItem.ClickEventHandler(OnClickShowKind);
                    try
                    {
                        senseListCtrl.ShowParent();
                    }
                    catch { }
                    senseListCtrl.AddItem(mainLocationNameMoreItem);
                    globalMainMoreItemList.Add(mainLocationNameMoreItem);
                    try
                    {
                        erzeugeGrundausstattungMainMoreLocationName(ref mainLocationNameMoreItem);
                    }
                    catch { }
                    mainLocationNameLocationMoreItem = mainLocationNameMoreItem;
                }
            }

            // An empty value means there was no entry for this id, or the overwrite removed it. A
            // value kept under the same name skips the write.
            string savedLocationData = (string)regkeyWeldeLioLocation.GetValue(cellid, "");
            if (savedLocationData == "")
            {
                // The value is written only when an item for the name was found or created. Its
                // children are then cleared so they do not keep showing their old entries.
                if (mainLocationNameLocationMoreItem != null)
                {
                    regkeyWeldeLioLocation.SetValue(cellid, locationname + ":" + recorddatum);
                    isSaved = true;
                    mainLocationNameLocationMoreItem.Children.Clear();
                }
                try
                {
                    // After an overwrite from a button whose Name contains
                    // "ButtonSaveRecordedLocation", the matching checkbox under "MainLocoModeCell"
                    // gets its second line rewritten. If Sender is not a SensePanelButtonItem,
                    // reading Name throws, and the outer catch absorbs it.
                    if (overWritten == true)
                    {
                        SensePanelButtonItem buttonPressed = (Sender as SensePanelButtonItem);

                        if (buttonPressed.Name.Contains("ButtonSaveRecordedLocation"))
                        {
                            SensePanelMoreItem recordedCellIDMoreItem = null;

                            int countMoreList = globalMainMoreItemList.Count();
                            foreach (SensePanelMoreItem moreElement in globalMainMoreItemList)
                            {
                                if (moreElement.Name == ("MainLocoModeCell"))
                                {
                                    recordedCellIDMoreItem = moreElement;
                                    break;
                                }
                            }
                            if (recordedCellIDMoreItem != null)
                            {
                                SenseListControl.ISenseListItem listItemCheckedItem = null;
                                SensePanelCheckboxItem panelCheckboxItemChecked = null;

                                int count = recordedCellIDMoreItem.Children.Count;
                                for (int i = 0; i < count; i++)
                                {
                                    try
                                    {
                                        // ElementAt may throw when the index is past the end of
                                        // the children. The catch turns that into null so the loop
                                        // carries on.
                                        listItemCheckedItem = recordedCellIDMoreItem.Children.ElementAt(i);
                                    }
                                    catch
                                    {
                                        listItemCheckedItem = null;
                                    }
                                    if ((listItemCheckedItem != null) && listItemCheckedItem.Name.StartsWith("CheckItemRecord"))
                                    {
                                        panelCheckboxItemChecked = listItemCheckedItem as SensePanelCheckboxItem;
                                        if (panelCheckboxItemChecked.PrimaryText == cellid)
                                        {
                                            try
                                            {
                                                try
                                                {
                                                    // The stored "yyyyMMdd;HHmmss" text is parsed with
                                                    // the current culture and shown in that culture's
                                                    // default date format. If parsing fails, the raw
                                                    // text is shown. The location name is then added in
                                                    // parentheses.
                                                    panelCheckboxItemChecked.SecondaryText = System.DateTime.ParseExact(recorddatum, "yyyyMMdd;HHmmss", null).ToString();
                                                }
                                                catch
                                                {
                                                    panelCheckboxItemChecked.SecondaryText = recorddatum;
                                                }
                                                panelCheckboxItemChecked.SecondaryText = panelCheckboxItemChecked.SecondaryText + " (" + locationname + ")";
                                            }
                                            catch { }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch { }
            }

            // Records are only removed after a real write, and only when the setting
            // "OnOffRemoveRecordedFromRecordListAfterAdd" is 1. A missing value counts as 0.
            if (isSaved == true)
            {
                int rememberDeleteChecked    = (int)regkeyWeldeLioSettings.GetValue("OnOffRemoveRecordedFromRecordListAfterAdd", 0);

                if (rememberDeleteChecked == 1)
                {
                    try
                    {
                        // Deletes the id from the record key. If the value is missing, DeleteValue
                        // throws and the outer catch skips the UI removal.
                        regkeyWeldeLioRecord.DeleteValue(cellid);
                        try
                        {
                            SensePanelMoreItem recordedCellIDMoreItem = null;

                            int countMoreList = globalMainMoreItemList.Count();
                            foreach (SensePanelMoreItem moreElement in globalMainMoreItemList)
                            {
                                if (moreElement.Name == ("MainLocoModeCell"))
                                {
                                    recordedCellIDMoreItem = moreElement;
                                    break;
                                }
                            }
                            if (recordedCellIDMoreItem != null)
                            {
                                SenseListControl.ISenseListItem listItemCheckedItem = null;
                                SensePanelCheckboxItem panelCheckboxItemChecked = null;

                                int count = recordedCellIDMoreItem.Children.Count;
                                // count is taken once before the loop. After a removal the list is
                                // shorter, so later ElementAt calls past its end throw and are
                                // treated as null.
                                for (int i = 0; i < count; i++)
                                {
                                    try
                                    {
                                        listItemCheckedItem = recordedCellIDMoreItem.Children.ElementAt(i);
                                    }
                                    catch
                                    {
                                        listItemCheckedItem = null;
                                    }
                                    if ((listItemCheckedItem != null) && listItemCheckedItem.Name.StartsWith("CheckItemRecord"))
                                    {
                                        panelCheckboxItemChecked = listItemCheckedItem as SensePanelCheckboxItem;
                                        if (panelCheckboxItemChecked.PrimaryText == cellid)
                                        {
                                            try
                                            {
                                                recordedCellIDMoreItem.Children.Remove(listItemCheckedItem);
                                                listItemCheckedItem.Dispose();
                                                // The checkbox is disposed after removal. The
                                                // EndUpdate, Update, SuspendLayout, ResumeLayout and
                                                // BeginUpdate calls then redraw the list while
                                                // leaving it in the updating state.
                                                senseListCtrl.EndUpdate();
                                                senseListCtrl.Update();
                                                senseListCtrl.SuspendLayout();
                                                senseListCtrl.ResumeLayout();
                                                senseListCtrl.BeginUpdate();
                                            }
                                            catch { }
                                        }
                                    }
                                }
                            }
                        }
                        catch { }
                    }
                    catch { }
                }
            }
            // If the hard-coded executable exists, it is started with "-callbyLoco" and not waited
            // for. Only the Process wrapper is disposed, followed by a 100 ms pause. Any failure
            // is ignored.
            try
            {
                string exePath = @"\windows\TORREROLoca.exe";
                if (File.Exists(exePath))
                {
                    Process proc = new Process();
                    ProcessStartInfo startinfo = new ProcessStartInfo(exePath, "-callbyLoco");
                    proc.StartInfo = startinfo;
                    proc.Start();
                    proc.Dispose();
                    System.Threading.Thread.Sleep(100);
                }
            }
            catch { }
            // This point is reached on every path except a declined overwrite, including when
            // nothing was written.
            return true;
        }


        /// <summary>
        /// Click handler for the found-Wifi save buttons. It resolves and checks a location name,
        /// saves every checked "CheckItemFoundWifi" child of the focused item through SaveOneWifi,
        /// then clears that item's children and shows the child view again.
        /// </summary>
        private void OnClickSaveFoundWifi(Object Sender)
        {
            SensePanelButtonItem guiButton = Sender as SensePanelButtonItem;
            SensePanelMoreItem parentSensePanelMoreItem = senseListCtrl.ParentFocusedItem as SensePanelMoreItem;
            string newWifiLocationName = "";
            string newFoundWifiWPI   = "";
            string newFoundWifiId = "";

            // This button name means the name comes from the combo. Any other button name means it
            // comes from the textbox. Single throws unless exactly one child has the looked-up
            // name.
            if (guiButton.Name == "ButtonSaveFoundWifiLocationsToComboName")
            {
                SenseListControl.ISenseListItem senseListItemLocationList = parentSensePanelMoreItem.Children.Single(i => i.Name == "ComboFoundWifiLocationList");
                SensePanelComboItem panelComboboxLocationList = senseListItemLocationList as SensePanelComboItem;

                if (panelComboboxLocationList != null)
                {
                    newWifiLocationName = panelComboboxLocationList.SelectedText;
                }
            }
            else
            {
                SenseListControl.ISenseListItem senseListItemLocationName = parentSensePanelMoreItem.Children.Single(i => i.Name == "TextFoundWifiNewLocationName");
                SensePanelTextboxItem panelTextboxLocationName = senseListItemLocationName as SensePanelTextboxItem;
                if (panelTextboxLocationName != null)
                {
                    newWifiLocationName = panelTextboxLocationName.Text;
                }
            }

            // Unlike the cell handler, both the combo and the textbox name go through the
            // character and 2-to-25 length check.
            bool findIllegalCharsLocationName = Regex.IsMatch(newWifiLocationName, @"['\.\,'\\\*/<>:;""\?]");

            if ((findIllegalCharsLocationName == true) || (newWifiLocationName.Length < 2) || (newWifiLocationName.Length > 25))
            {
                string popupText = lang.Get("IDLC_WRONGLENGTHORSOMECHARSARENOTALLOWED");
                DialogResult resultUserInput = SenseAPIs.SenseMessageBox.Show(popupText, "WeldeLio", SenseMessageBoxButtons.OK);
                senseListCtrl.EndUpdate();
                return;
            }

            if ((newWifiLocationName.Length < 2) || newWifiLocationName.StartsWith("<"))
            {
                string popupText = lang.Get("IDLC_PLEASECHOOSENAMEFORLOCATION");
                SenseAPIs.SenseMessageBox.Show(popupText, "WeldeLio", SenseMessageBoxButtons.OK);
                return;
            }
            // A name starting with '?' ends the click with no message.
            if (newWifiLocationName.StartsWith("?"))
            {
                return;
            }

            SenseListControl.ISenseListItem senseListItemCheckedItem = null;
            SensePanelCheckboxItem panelCheckboxItemChecked = null;

            // The child count is taken once. ElementAt failures become null, so a changed child
            // list does not stop the loop.
            int count = parentSensePanelMoreItem.Children.Count;
            for (int i = 0; i < count; i++)
            {
                try
                {
                    senseListItemCheckedItem = parentSensePanelMoreItem.Children.ElementAt(i);
                }
                catch
                {
                    senseListItemCheckedItem = null;
                }
                if ((senseListItemCheckedItem != null) && senseListItemCheckedItem.Name.StartsWith("CheckItemFoundWifi"))
                {
                    panelCheckboxItemChecked = senseListItemCheckedItem as SensePanelCheckboxItem;
                    // Only checkboxes whose status is On are saved, and each one is saved
                    // separately.
                    if (panelCheckboxItemChecked.Status == ItemStatus.On)
                    {
                        newFoundWifiWPI      = panelCheckboxItemChecked.PrimaryText;
                        // The Wifi id joins the checkbox's PrimaryText and its string Tag with
                        // ";;". PrimaryText "X" and Tag "Y" give "X;;Y", which is the value name
                        // looked up in regkeyWeldeLioCurrentWlan and later stored in
                        // regkeyWeldeLioLocationWlan.
                        newFoundWifiId       = newFoundWifiWPI + ";;" + (panelCheckboxItemChecked.Tag as string);
                        string foundWifiDatum        = (string)regkeyWeldeLioCurrentWlan.GetValue(newFoundWifiId, "");
                        
                        // An id beginning with '?' shows the no-Wifi message and ends the whole
                        // handler, so checked items after it are not saved.
                        if ((newFoundWifiId.Length < 2) || newFoundWifiId.StartsWith("?"))
                        {
                            string popupText = lang.Get("IDLC_NOWIFIIDACTIVE");
                            SenseAPIs.SenseMessageBox.Show(popupText, "WeldeLio", SenseMessageBoxButtons.OK);
                            return;
                        }

                        try
                        {
                            // Keeps only the text before "((", so "A((B" becomes "A". Without
                            // "((", Substring throws and the full value is kept.
                            foundWifiDatum = foundWifiDatum.Substring(0, foundWifiDatum.IndexOf("(("));
                        }
                        catch { }

                        // back2Children is true, so each save switches back to the child view
                        // after a 300 ms pause. The bool result is ignored.
                        SaveOneWifi(newFoundWifiId, newWifiLocationName, foundWifiDatum, true, Sender);
                    }
                }
            }

            // The control is redrawn and then left in BeginUpdate before the parent and child
            // views are switched.
            senseListCtrl.EndUpdate();
            senseListCtrl.Update();
            senseListCtrl.SuspendLayout();
            senseListCtrl.ResumeLayout();
            senseListCtrl.BeginUpdate();

            System.Threading.Thread.Sleep(500);
            try
            {
                senseListCtrl.ShowParent();
            }
            catch { }
            // The parent item's children are cleared while the top-level view is shown, with 500
            // ms pauses on each side of the switch back to ShowChildren.
            parentSensePanelMoreItem.Children.Clear();
            System.Threading.Thread.Sleep(500);
            try
            {
                senseListCtrl.ShowChildren();
            }
            catch { }
            System.Threading.Thread.Sleep(100);

            // EndUpdate closes the BeginUpdate left open by the refresh sequence above.
            senseListCtrl.EndUpdate();
        }
        /// <summary>
        /// Wifi counterpart of SaveOneCell, working on regkeyWeldeLioLocationWlan with ids of the
        /// form "text;;tag". It returns false only when the user declines an overwrite. Unlike the
        /// cell path, the value is written whenever the id has no value, even if no name item was
        /// found, and the record list is never touched.
        /// </summary>
        private bool SaveOneWifi(string wifiid, string locationname, string founddatum, bool back2Children, Object Sender)
        {
            SensePanelMoreItem mainLocationNameLocationMoreItem = null;
            bool overWritten = false;

            string[] locationWifiList = regkeyWeldeLioLocationWlan.GetValueNames();
            foreach (string savedWifiId in locationWifiList)
            {
                if (savedWifiId == wifiid)
                {
                    string savedLocationDataValue = (string)regkeyWeldeLioLocationWlan.GetValue(savedWifiId, "");
                    if (savedLocationDataValue.StartsWith(locationname + ":") == true)
                    {
                        break;
                    }
                    string savedLocationName;
                    try
                    {
                        savedLocationName = savedLocationDataValue.Substring(0, savedLocationDataValue.IndexOf(":"));
                    }
                    catch
                    {
                        savedLocationName = savedLocationDataValue;
                    }
                    string foundWifiWPI;
                    try
                    {
                        // The dialog shows only the part of the id before ";;", so "X;;Y" is shown
                        // as "X". Without ";;", Substring throws and the whole id is shown.
                        foundWifiWPI = savedWifiId.Substring(0, savedWifiId.IndexOf(";;"));
                    }
                    catch
                    {
                        foundWifiWPI = savedWifiId;
                    }
                    string popupText = lang.Get("IDLC_THISLOCATIONALREADYEXISTSAS") + ": " + savedLocationName + " = " + foundWifiWPI + ". " + lang.Get("IDLC_OVERWRITE") + "?";
                    DialogResult resultUserInput = SenseAPIs.SenseMessageBox.Show(popupText, "WeldeLio", SenseMessageBoxButtons.YesNo);
                    if (resultUserInput == DialogResult.Yes)
                    {
                        overWritten = true;
                        // Deleting the old value lets the later empty check pass, so the new name
                        // is written.
                        regkeyWeldeLioLocationWlan.DeleteValue(wifiid);
                        try
                        {
                            SensePanelMoreItem mainLocationNameMoreItem = null;
                            int countMoreList = globalMainMoreItemList.Count();
                            foreach (SensePanelMoreItem moreElement in globalMainMoreItemList)
                            {
                                if (moreElement.Name == ("MainLocoName" + savedLocationName))
                                {
                                    mainLocationNameMoreItem = moreElement;
                                    break;
                                }
                            }
                            if ((mainLocationNameMoreItem != null) && (mainLocationNameMoreItem.Children.Count() > 0))
                            {
                                mainLocationNameMoreItem.Children.Clear();
                            }
                        }
                        catch { }
                        break;
                    }
                    else
                    {
                        return false;
                    }
                }
            }

		    // Case-insensitive name lookup. On a match the existing spelling is adopted, exactly
		    // as in SaveOneCell.
		    bool locationNameAlreadyExists = false;
            foreach (string namelocaluser in locoNameList)
            {
    
                int resultcompare = (String.Compare(namelocaluser, locationname, true));
                if (resultcompare == 0)
                {
                    locationNameAlreadyExists = true;
                    locationname = namelocaluser;
                    break;
                }
            }
            // A new name gets a list entry, a names subkey, and a top-level item that is added
            // while the control shows its parent view.
            if (!locationNameAlreadyExists)
            {
                locoNameList.Add(locationname);
                regkeyWeldeLioNames.CreateSubKey(locationname);

                SensePanelMoreItem mainLocationNameMoreItem = new SensePanelMoreItem("MainLocoName" + locationname);
                mainLocationNameMoreItem.ButtonAnimation = this._buttonAnimation;
                mainLocationNameMoreItem.ProcessEntireButton = this._processEntireButton;
                mainLocationNameMoreItem.PrimaryText = locationname;
                mainLocationNameMoreItem.OnClick += new SensePanelMoreItem.ClickEventHandler(OnClickShowKind);
                try
                {
                    senseListCtrl.ShowParent();
                }
                catch { }
                senseListCtrl.AddItem(mainLocationNameMoreItem);
                globalMainMoreItemList.Add(mainLocationNameMoreItem);
                try
                {
                    erzeugeGrundausstattungMainMoreLocationName(ref mainLocationNameMoreItem);
                }
                catch { }
                mainLocationNameLocationMoreItem = mainLocationNameMoreItem;
            }
            // OnClickSaveFoundWifi passes true, so every saved Wifi entry costs another 300 ms
            // pause before the child view is shown.
            if (back2Children == true)
            {
                System.Threading.Thread.Sleep(300);
                try
                {
                    senseListCtrl.ShowChildren();
                }
                catch { }
            }

            // For an existing name, the item is looked up through the control's indexer, then
            // through globalMainMoreItemList. It is then passed by ref to the same setup method.
            if (mainLocationNameLocationMoreItem == null)
            {
                try
                {  
                    try
                    {
                        mainLocationNameLocationMoreItem = senseListCtrl["MainLocoName" + locationname] as SensePanelMoreItem;
                    }
                    catch
                    {
                        mainLocationNameLocationMoreItem = null;
                    }

                    if (mainLocationNameLocationMoreItem == null)
                    {
                        int countMoreList = globalMainMoreItemList.Count();
                        foreach (SensePanelMoreItem moreElement in globalMainMoreItemList)
                        {
                            if (moreElement.Name == ("MainLocoName" + locationname))
                            {
                                mainLocationNameLocationMoreItem = moreElement;
                                break;
                            }
                        }
                    }
                    try
                    {
                        erzeugeGrundausstattungMainMoreLocationName(ref mainLocationNameLocationMoreItem);
                    }
                    catch { }
                }
                catch { 
                    if (!locationNameAlreadyExists)
                    {
                        locoNameList.Add(locationname);
                    }
                    regkeyWeldeLioNames.CreateSubKey(locationname);
                    
                    SensePanelMoreItem mainLocationNameMoreItem = new SensePanelMoreItem("MainLocoName" + locationname);
                    mainLocationNameMoreItem.ButtonAnimation = this._buttonAnimation;
                    mainLocationNameMoreItem.ProcessEntireButton = this._processEntireButton;
                    mainLocationNameMoreItem.PrimaryText = locationname;
                    mainLocationNameMoreItem.OnClick += new SensePanelMoreItem.ClickEventHandler(OnClickShowKind);
                    try
                    {
                        senseListCtrl.ShowParent();
                    }
                    catch { }
                    senseListCtrl.AddItem(mainLocationNameMoreItem);
                    globalMainMoreItemList.Add(mainLocationNameMoreItem);
                    try
                    {
                        erzeugeGrundausstattungMainMoreLocationName(ref mainLocationNameMoreItem);
                    }
                    catch { }                   
                    mainLocationNameLocationMoreItem = mainLocationNameMoreItem;
                }
            }

            string savedLocationData = (string)regkeyWeldeLioLocationWlan.GetValue(wifiid, "");
            if (savedLocationData == "")
            {
                // The write here does not depend on finding an item for the name. Only the
                // clearing of children needs one.
                regkeyWeldeLioLocationWlan.SetValue(wifiid, locationname + ":" + founddatum);
                if (mainLocationNameLocationMoreItem != null)
                {
                    mainLocationNameLocationMoreItem.Children.Clear();
                }
                try
                {
                    // After an overwrite from a button whose Name contains
                    // "ButtonSaveFoundWifiLocations", the checkbox under "MainLocoModeWifi" with
                    // the same "PrimaryText;;Tag" id gets its second line set to the date and the
                    // name.
                    if (overWritten == true)
                    {
                        SensePanelButtonItem buttonPressed = (Sender as SensePanelButtonItem);

                        if (buttonPressed.Name.Contains("ButtonSaveFoundWifiLocations"))
                        {
                            SensePanelMoreItem foundWifiMoreItem = null;

                            int countMoreList = globalMainMoreItemList.Count();
                            foreach (SensePanelMoreItem moreElement in globalMainMoreItemList)
                            {
                                if (moreElement.Name == ("MainLocoModeWifi"))
                                {
                                    foundWifiMoreItem = moreElement;
                                    break;
                                }
                            }
                            if (foundWifiMoreItem != null)
                            {
                                SenseListControl.ISenseListItem listItemCheckedItem = null;
                                SensePanelCheckboxItem panelCheckboxItemChecked = null;

                                int count = foundWifiMoreItem.Children.Count;
                                for (int i = 0; i < count; i++)
                                {
                                    try
                                    {
                                        listItemCheckedItem = foundWifiMoreItem.Children.ElementAt(i);
                                    }
                                    catch
                                    {
                                        listItemCheckedItem = null;
                                    }
                                    if ((listItemCheckedItem != null) && listItemCheckedItem.Name.StartsWith("CheckItemFoundWifi"))
                                    {
                                        panelCheckboxItemChecked = listItemCheckedItem as SensePanelCheckboxItem;
                                        if ((panelCheckboxItemChecked.PrimaryText + ";;" + (panelCheckboxItemChecked.Tag as string)) == wifiid)
                                        {
                                            try
                                            {
                                                try
                                                {
                                                    // founddatum is the text trimmed at "((" by the
                                                    // caller. If it does not match "yyyyMMdd;HHmmss",
                                                    // the raw text is shown.
                                                    panelCheckboxItemChecked.SecondaryText = System.DateTime.ParseExact(founddatum, "yyyyMMdd;HHmmss", null).ToString();
                                                }
                                                catch
                                                {
                                                    panelCheckboxItemChecked.SecondaryText = founddatum;
                                                }
                                                panelCheckboxItemChecked.SecondaryText = panelCheckboxItemChecked.SecondaryText + " (" + locationname + ")";
                                            }
                                            catch { }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch { }
            }
            // Starts the same hard-coded executable with "-callbyLoco" if it exists, without
            // waiting. Errors are ignored.
            try
            {
                string exePath = @"\windows\TORREROLoca.exe";
                if (File.Exists(exePath))
                {
                    Process proc = new Process();
                    ProcessStartInfo startinfo = new ProcessStartInfo(exePath, "-callbyLoco");
                    proc.StartInfo = startinfo;
                    proc.Start();
                    proc.Dispose();
                    System.Threading.Thread.Sleep(100);
                }
            }
            catch { }
            return true;
        }

        /// <summary>
        /// Refreshes found-Wifi data by running an external executable and waiting on the registry
        /// value "wlan.updated". While it runs, the button shows a wait text and
        /// regkeyWeldeLioCurrentWlan stays closed. Afterwards the key is reopened and the focused
        /// item's children are cleared and shown again.
        /// </summary>
        private void OnClickUpdateFoundWifi(Object Sender)
        {
            senseListCtrl.BeginUpdate();
            SensePanelButtonItem guiButton = Sender as SensePanelButtonItem;
            SensePanelMoreItem moreItem = senseListCtrl.ParentFocusedItem as SensePanelMoreItem;

            // moreItem must be non-null, because its Name is read here without a check.
            string moreItemKey = moreItem.Name;

            // The button's text is saved and restored after the external run, which can take up to
            // about 21 seconds.
            string save_Text = guiButton.Text;
            guiButton.Text = lang.Get("IDLC_PLEASEWAITUPDATINGWIFI");
            try
            {
                // The wait text is drawn before the blocking work starts, and the control is then
                // left in BeginUpdate.
                senseListCtrl.EndUpdate();
            }
            catch { }
          
            senseListCtrl.Update();
            senseListCtrl.SuspendLayout();
            senseListCtrl.ResumeLayout();
            senseListCtrl.BeginUpdate();

            // The field stays closed until it is reassigned near the end of this method, so
            // nothing in between may read through it.
            regkeyWeldeLioCurrentWlan.Close();
          
            try
            {
                string exePath = @"\windows\ZendeDex.exe";
                if (File.Exists(exePath))
                {
                    // The flag is cleared to 0 before the start. The loop below treats any
                    // non-zero value as done, and a missing value also counts as done because the
                    // default is 1.
                    regkeyWeldeLio.SetValue("wlan.updated", 0);
                    Process proc = new Process();
                    ProcessStartInfo startinfo = new ProcessStartInfo(exePath, "-callbyLoco_1");
                    proc.StartInfo = startinfo;
                    proc.Start();
                    // Waits up to 11000 ms for the process to exit. If the flag is still 0, it
                    // polls up to ten times at 1000 ms intervals, so the worst case is about 21
                    // seconds.
                    proc.WaitForExit(11000);
                    proc.Dispose();
                    int wlanupdated = (int)regkeyWeldeLio.GetValue("wlan.updated", 1);
                    if (wlanupdated == 0)
                    {
                        for (int i = 0; i < 10; i++)
                        {
                            System.Threading.Thread.Sleep(1000);
                            wlanupdated = (int)regkeyWeldeLio.GetValue("wlan.updated", 1);
                            if (wlanupdated != 0)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            catch { }

            try
            {
                senseListCtrl.EndUpdate();
            }
            catch { }

            // The original button text is restored whether or not the update finished.
            guiButton.Text = save_Text;
            try
            {
                // Only when this value is 0 is the hardware "WiFi" value under HKLM
                // System\State\Hardware polled. A missing value defaults to 1, which skips the
                // poll.
                int wifiwasAlreadyon     = (int)regkeyManila.GetValue("CHTI.CHTL.WifiWasAlreadyOn", 1);
                if (wifiwasAlreadyon == 0)
                {
                    RegistryKey regkeyWifi1 = Registry.LocalMachine.CreateSubKey(@"System\State\Hardware");
                    int checkwifi1 = (int)regkeyWifi1.GetValue("WiFi", 0);
                    // Waits while the value is above 6. It rereads at most five times, each after
                    // 729 ms, so the wait is at most 3645 ms. The last reread is not tested again.
                    for (int i = 0; i < 5; i++)
                    {
                        if (checkwifi1 <= 6)
                        {
                            break;
                        }
                        System.Threading.Thread.Sleep(729);
                        checkwifi1 = (int)regkeyWifi1.GetValue("WiFi", 0);
                    }
                    try
                    {
                        regkeyWifi1.Close();
                    }
                    catch { }
                }
            }
            catch { }
            try
            {
                // Set to 0 on every run, whatever value it had before.
                regkeyManila.SetValue("CHTI.CHTL.WifiWasAlreadyOn", 0);
            }
            catch { }
            try
            {
                senseListCtrl.BeginUpdate();
            }
            catch { }
            // The 800 ms pauses around BeginUpdate, EndUpdate and ShowParent block the UI thread
            // while the control moves to its parent view.
            System.Threading.Thread.Sleep(800);
            try
            {
                senseListCtrl.EndUpdate();
            }
            catch { }
            try
            {
                senseListCtrl.ShowParent();
            }
            catch { }
            System.Threading.Thread.Sleep(800);
            // Reopens the key closed above. CreateSubKey opens the key if it exists and creates it
            // if not, so later reads of this field get a valid handle.
            regkeyWeldeLioCurrentWlan = Registry.CurrentUser.CreateSubKey(@"Software\WeldeLio\CurrentWlan");
            try
            {
                // The focused item's children are emptied while the parent view is shown, before
                // ShowChildren switches back.
                moreItem.Children.Clear();
                System.Threading.Thread.Sleep(300);
                senseListCtrl.BeginUpdate();
            }
            catch { }
            try
            {
                senseListCtrl.ShowChildren();
            }
            catch { }
            try
            {
                senseListCtrl.EndUpdate();
            }
            catch { }
            // Final redraw sequence. The closing EndUpdate leaves the control out of the update
            // state.
            senseListCtrl.Update();
            senseListCtrl.SuspendLayout();
            senseListCtrl.ResumeLayout();
            senseListCtrl.BeginUpdate();
            senseListCtrl.EndUpdate();
        }
    }
}
