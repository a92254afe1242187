/*
 * Handlers on the main form change the stored list of locations, the XCell list and the
 * per-location reminders, then reset the list control so it redraws. Each handler opens a batch
 * with senseListCtrl.BeginUpdate and closes it with EndUpdate on every path, early returns
 * included. The focused SensePanelMoreItem is the working page, and its Children hold the buttons,
 * text boxes and check boxes that are read. Changes go to registry keys held in form fields, or to
 * keys opened by path under CurrentUser. Afterwards the page's children are cleared and ShowParent
 * or ShowChildren is called to refresh the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Text.RegularExpressions;

using StedySoft.SenseSDK.DrawingCE.SenseAPIs;
using StedySoft.SenseSDK;
using ISenseListItem = StedySoft.SenseSDK.SenseListControl.ISenseListItem;

namespace WeldeLio
{
    public partial class frmListDemo : Form
    {
        /// <summary>
        /// Renames a location in the registry, then ends the program so the new name is loaded on
        /// the next start. The location name and its text box come from the clicked button's name.
        /// For example, a button named "HomeButtonRenameThisLocation" gives the location "Home" and
        /// the text box "HomeTextLocoRenameName".
        /// </summary>
        private void OnClickRenameThisLocation(object Sender)
        {
            senseListCtrl.BeginUpdate();
            SensePanelButtonItem paramButtonRenameThisLocation = Sender as SensePanelButtonItem;
            var moreCurrentLoco = senseListCtrl.ParentFocusedItem as SensePanelMoreItem;
            string parentloconame = moreCurrentLoco.Name;
            string loconame = paramButtonRenameThisLocation.Name.Replace("ButtonRenameThisLocation", "");
            string newlocationtextitemidentifier = "";
            string newlocationname = "";
            SensePanelTextboxItem textnewloconame = null;
            newlocationtextitemidentifier = paramButtonRenameThisLocation.Name.Replace("ButtonRenameThisLocation", "TextLocoRenameName");
            try
            {
                // Single throws if there is no child with this name or more than one. The catch
                // below then ends the update batch and quits without changing anything.
                ISenseListItem newlocationtextitem = moreCurrentLoco.Children.Single(i => i.Name == newlocationtextitemidentifier);
                textnewloconame = newlocationtextitem as SensePanelTextboxItem;
                if (textnewloconame == null)
                {
                    senseListCtrl.EndUpdate();
                    return;
                }
                newlocationname = textnewloconame.Text;
            }
            catch
            {
                senseListCtrl.EndUpdate();
                return;
            }

            // The character class rejects any apostrophe, dot, comma, backslash, asterisk, slash,
            // angle bracket, colon, semicolon, double quote or question mark. The doubled escaping
            // becomes one literal backslash in the pattern. The colon matters because stored
            // location values use it as a separator.
            bool findIllegalChars = Regex.IsMatch(newlocationname, "['.',',','\\\\','*','/','<','>',':',';','\"','?']");                                        
            // A valid name has none of those characters and is 2 to 25 characters long. Anything
            // else shows a message and leaves the registry unchanged.
            if (!findIllegalChars && newlocationname.Length >= 2 && newlocationname.Length <= 25)
            {
            }
            else
            {
                var text0 = lang.Get("IDLC_WRONGLENGTHORSOMECHARSARENOTALLOWED");
                DialogResult mbstill = SenseMessageBox.Show(text0, "WeldeLio", SenseMessageBoxButtons.OK);
                senseListCtrl.EndUpdate();
                return;
            }
            string text = loconame + "->" + newlocationname + " " + lang.Get("IDLC_WILLBERENAMEDNEEDCHTSREASSIGNAREYOUSURE");
            DialogResult mb = SenseMessageBox.Show(text, "WeldeLio", SenseMessageBoxButtons.YesNo);
            if (mb == DialogResult.No)
            {
                senseListCtrl.EndUpdate();
                return;
            }
            // Closes the batch opened for the dialogs and starts a new one for the registry and
            // list changes.
            senseListCtrl.EndUpdate();

            senseListCtrl.BeginUpdate();

            // Each value here holds a string of the form "location:rest", keyed by cell. Only the
            // location prefix is replaced, so "Home:abc" renamed to "Office" becomes "Office:abc".
            // The match ignores case, so "home:abc" is changed too.
            string[] names = regkeyWeldeLioLocation.GetValueNames();
            foreach (string name in names)
            {
                string l = (string)regkeyWeldeLioLocation.GetValue(name, "");
                if (l.StartsWith(loconame + ":", StringComparison.CurrentCultureIgnoreCase))
                {
                    l = newlocationname + l.Substring(loconame.Length);
                    regkeyWeldeLioLocation.SetValue(name, l);
                }
            }
            // The Wlan key holds values in the same "location:rest" form and is rewritten the same
            // way.
            string[] namesWlan = regkeyWeldeLioLocationWlan.GetValueNames();
            foreach (string name in namesWlan)
            {
                string l = (string)regkeyWeldeLioLocationWlan.GetValue(name, "");
                if (l.StartsWith(loconame + ":", StringComparison.CurrentCultureIgnoreCase))
                {
                    l = newlocationname + l.Substring(loconame.Length);
                    regkeyWeldeLioLocationWlan.SetValue(name, l);
                }
            }
            try
            {
                // Moves the list back to the parent level before the page's own entry is removed
                // from the list.
                senseListCtrl.ShowParent();
            }
            catch
            {
            }
            moreCurrentLoco.Children.Clear();
            Thread.Sleep(500);
            senseListCtrl.RemoveItem(parentloconame);
            try
            {
                moreCurrentLoco.Dispose();
            }
            catch
            {
            }
            try
            {
                regkeyWeldeLioNames.Flush();
                Thread.Sleep(500);
                // Copies every value of the old location subkey into a new subkey and keeps each
                // value kind. Nested subkeys are not copied. The old subkey is then deleted
                // without an error if it is missing. Any failure in this block is ignored, so the
                // copy can stop partway through.
                RegistryKey regkeyNewLoco = regkeyWeldeLioNames.CreateSubKey(newlocationname);
                RegistryKey regkeyOldLoco = regkeyWeldeLioNames.OpenSubKey(loconame);
                foreach (string valuename in regkeyOldLoco.GetValueNames())
                {
                    object value = regkeyOldLoco.GetValue(valuename);
                    RegistryValueKind kind = regkeyOldLoco.GetValueKind(valuename);
                    regkeyNewLoco.SetValue(valuename, value, kind);
                }
                regkeyOldLoco.Close();
                regkeyNewLoco.Close();
                Thread.Sleep(200);
                regkeyWeldeLioNames.DeleteSubKey(loconame, false);
            }
            catch
            {
            }

            RegistryKey regkeyLocoReminder = null;
            try
            {
                // Drops any reminder stored under the old name instead of moving it. DeleteSubKey
                // with true throws when the subkey is missing, and the catch only closes the key.
                regkeyLocoReminder = Registry.CurrentUser.CreateSubKey("Software\\WeldeLio\\LocoReminder\\");
                regkeyLocoReminder.DeleteSubKey(loconame, true);
                try { regkeyLocoReminder.Close(); }
                catch { }
            }
            catch
            {
                try { regkeyLocoReminder.Close(); }
                catch { }
            }
            RegistryKey regkeyLocationEvents = null;
            try
            {
                regkeyLocationEvents = Registry.CurrentUser.CreateSubKey("Software\\VelriTro\\LocationEvents\\");
                string[] valuenamesCHTS = regkeyLocationEvents.GetValueNames();
                foreach (string valname in valuenamesCHTS)
                {
                    try
                    {
                        // Removes the two assignment values whose names end in the old location
                        // name, compared without regard to case. A new assignment under the new
                        // name is not written here.
                        if (String.Compare(valname, "zacass_assigned" + loconame, true) == 0
                        || String.Compare(valname, "zacass_OnOffLocationassigned" + loconame, true) == 0)
                        {
                            regkeyLocationEvents.DeleteValue(valname);
                        }
                    }
                    catch
                    {
                    }
                }
                try { regkeyLocationEvents.Close(); }
                catch { }
            }
            catch
            {
                try { regkeyLocationEvents.Close(); }
                catch { }
            }
            Thread.Sleep(200);
            // Ends the batch, then runs an update and a layout pass, with an empty Begin/End pair
            // so the control is left with no batch open.
            senseListCtrl.EndUpdate();
            this.senseListCtrl.Update();
            this.senseListCtrl.SuspendLayout();
            this.senseListCtrl.ResumeLayout();
            senseListCtrl.BeginUpdate();
            senseListCtrl.EndUpdate();
            var text1 = lang.Get("IDLC_RENAMEDPLZRESTARTLOCO");
            DialogResult mb1 = SenseMessageBox.Show(text1, "WeldeLio", SenseMessageBoxButtons.OK);
            // Ends the application straight after the message, so nothing after the rename runs in
            // this session.
            Application.Exit();
        }
        #region  Fkt.Delete-remove.....................

        /// <summary>
        /// Deletes a location everywhere it is stored: its cell mappings in both location keys, its
        /// list entry and in-memory lists, its Names subkey, its reminder and its assignment
        /// values. The location name is the clicked button's name with the
        /// "ButtonDeleteThisLocation" suffix removed.
        /// </summary>
        private void OnClickDeleteThisLocation(object Sender)
        {
            senseListCtrl.BeginUpdate();
            SensePanelButtonItem paramButtonDeleteThisLocation = Sender as SensePanelButtonItem;
            var moreCurrentLoco = senseListCtrl.ParentFocusedItem as SensePanelMoreItem;
            string parentloconame = moreCurrentLoco.Name;
            string loconame = paramButtonDeleteThisLocation.Name.Replace("ButtonDeleteThisLocation", "");
            var text = lang.Get("IDLC_LOCATION") + ": " + loconame + " " + lang.Get("IDLC_WILLBEDELETEDAREYOUSURE");
            DialogResult mb = SenseMessageBox.Show(text, "WeldeLio", SenseMessageBoxButtons.YesNo);
            if (mb == DialogResult.No)
            {
                senseListCtrl.EndUpdate();
                return;
            }
            senseListCtrl.EndUpdate();
            senseListCtrl.BeginUpdate();

            // Removes every cell mapping whose value begins with "location:", ignoring case.
            // DeleteValue with false does not throw if the value is already gone.
            string[] names = regkeyWeldeLioLocation.GetValueNames();
            foreach (string name in names)
            {
                string l = (string)regkeyWeldeLioLocation.GetValue(name, "");
                if (l.StartsWith(loconame + ":", StringComparison.CurrentCultureIgnoreCase))
                {
                    regkeyWeldeLioLocation.DeleteValue(name, false);
                }
            }
            string[] namesWlan = regkeyWeldeLioLocationWlan.GetValueNames();
            foreach (string name in namesWlan)
            {
                string l = (string)regkeyWeldeLioLocationWlan.GetValue(name, "");
                if (l.StartsWith(loconame + ":", StringComparison.CurrentCultureIgnoreCase))
                {
                    regkeyWeldeLioLocationWlan.DeleteValue(name, false);
                }
            }


            try
            {
                // If the executable exists at this path, it starts with the "-callbyLoco_1"
                // argument. It is not waited on: the process object is disposed at once and the
                // thread sleeps a fixed 1.5 seconds. Any failure is ignored.
                string exePath = "\\windows\\TORREROLoca.exe";
                if (File.Exists(exePath))
                {
                    System.Diagnostics.Process pa = new System.Diagnostics.Process();
                    System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo(exePath, "-callbyLoco_1");
                    pa.StartInfo = psi;
                    pa.Start();
                    pa.Dispose();
                    Thread.Sleep(1500);
                }
            }
            catch { }

            try { senseListCtrl.ShowParent(); }
            catch { }
            moreCurrentLoco.Children.Clear();
            Thread.Sleep(500);
            senseListCtrl.RemoveItem(parentloconame);
            // Keeps locoNameList and globalMainMoreItemList in step with the removed entry.
            // SaveOneXCell and DeleteOneXCell look pages up in globalMainMoreItemList.
            locoNameList.Remove(loconame);
            globalMainMoreItemList.Remove(moreCurrentLoco);
            try { moreCurrentLoco.Dispose(); }
            catch { }



            try
            {
                regkeyWeldeLioNames.Flush();
                Thread.Sleep(500);
                // DeleteSubKey with true throws if the subkey is missing or has subkeys of its
                // own. In that case the catch tries further ways to remove it.
                regkeyWeldeLioNames.DeleteSubKey(loconame, true);
            }
            catch
            {
                try
                {
                    regkeyWeldeLioNames.Flush();
                    Thread.Sleep(200);
                    // Opens the location's Names subkey by its full path and deletes its values
                    // one by one, skipping any that fail. It then tries to delete the subkey
                    // again.
                    RegistryKey rKeyLocoParameter = Registry.CurrentUser.CreateSubKey("Software\\WeldeLio\\Names\\" + loconame);
                    string[] valuenames = rKeyLocoParameter.GetValueNames();
                    foreach (string valuename in valuenames)
                    {
                        try
                        {
                            rKeyLocoParameter.DeleteValue(valuename);
                        }
                        catch
                        {
                        }
                    }
                    try
                    {
                        regkeyWeldeLioNames.Flush();
                        regkeyWeldeLioNames.DeleteSubKey(loconame, true);
                    }
                    catch
                    {
                        // If the retry fails, the key handle opened here is closed before a last
                        // attempt. Any failure of that attempt is ignored.
                        try { rKeyLocoParameter.Close(); }
                        catch { }
                        try
                        {
                            regkeyWeldeLioNames.Flush();
                            regkeyWeldeLioNames.DeleteSubKey(loconame, true);
                            regkeyWeldeLioNames.Flush();
                        }
                        catch { }
                    }
                    try { rKeyLocoParameter.Close(); }
                    catch { }
                }
                catch { }
            }



            RegistryKey regkeyLocoReminder = null;
            try
            {
                regkeyLocoReminder = Registry.CurrentUser.CreateSubKey("Software\\WeldeLio\\LocoReminder\\");
                // Removes the location's reminder subkey. A missing subkey throws, and the catch
                // only closes the key.
                regkeyLocoReminder.DeleteSubKey(loconame, true);
                try { regkeyLocoReminder.Close(); }
                catch { }
            }
            catch
            {
                try { regkeyLocoReminder.Close(); }
                catch { }
            }

            RegistryKey rKeyLocoParameterCHTSSumm = null;
            try
            {
                rKeyLocoParameterCHTSSumm = Registry.CurrentUser.CreateSubKey("Software\\VelriTro\\LocationEvents\\");
                string[] valuenamesCHTS = rKeyLocoParameterCHTSSumm.GetValueNames();
                foreach (string valuename in valuenamesCHTS)
                {
                    try
                    {
                        // Deletes the two assignment values for this location, compared without
                        // regard to case. A failure on one value does not stop the loop.
                        if (String.Compare(valuename, "zacass_assigned" + loconame, true) == 0
                            || String.Compare(valuename, "zacass_OnOffLocationassigned" + loconame, true) == 0)
                        {
                            rKeyLocoParameterCHTSSumm.DeleteValue(valuename);
                        }
                    }
                    catch
                    {
                    }
                }
                try { rKeyLocoParameterCHTSSumm.Close(); }
                catch { }
            }
            catch
            {
                try { rKeyLocoParameterCHTSSumm.Close(); }
                catch { }
            }



            Thread.Sleep(200);
            senseListCtrl.EndUpdate();
            this.senseListCtrl.Update();
            this.senseListCtrl.SuspendLayout();
            this.senseListCtrl.ResumeLayout();
            senseListCtrl.BeginUpdate();
            senseListCtrl.EndUpdate();

        }

        /// <summary>
        /// Deletes the checked XCell entries on the current page from the XCell key, removes their
        /// check boxes and rebuilds the page. A check box's PrimaryText is the registry value name
        /// it stands for.
        /// </summary>
        private void OnClickDeleteCheckedXCells(object Sender)
        {
            senseListCtrl.BeginUpdate();
            string text1 = lang.Get("IDLC_DELETECHECKEDXCELLS") + ". " + lang.Get("IDLC_PROCEED");
            DialogResult mbone = SenseMessageBox.Show(text1, "WeldeLio", SenseMessageBoxButtons.YesNo);
            if (mbone == DialogResult.No)
            {
                senseListCtrl.EndUpdate();
                return;
            }
            senseListCtrl.EndUpdate();

            senseListCtrl.BeginUpdate();
            var moreCurrentLoco = senseListCtrl.ParentFocusedItem as SensePanelMoreItem;
            string settingstring = "";
            ISenseListItem si = null;
            SensePanelCheckboxItem ci = null;
            int it = moreCurrentLoco.Children.Count;
            int ij;
            bool change = false;
            List<StedySoft.SenseSDK.SenseListControl.ISenseListItem> checkedItems = new List<StedySoft.SenseSDK.SenseListControl.ISenseListItem>();
            // The count is read once before the loop. Items are only collected here and removed in
            // the second loop, so the indices used by ElementAt stay valid during the scan.
            for (ij = 0; ij < it; ij++)
            {
                try
                {
                    si = moreCurrentLoco.Children.ElementAt(ij);
                }
                catch
                {
                    si = null;
                }
                // Only children whose names begin with "CheckXCell" are handled. The other
                // children of the page, such as buttons, are skipped.
                if (si != null && si.Name.StartsWith("CheckXCell"))
                {
                    ci = si as SensePanelCheckboxItem;

                    if (ci.Status == ItemStatus.Checked)
                    {
                        settingstring = ci.PrimaryText;
                        // Passing false means a value that is already missing causes no error.
                        regkeyWeldeLioXCell.DeleteValue(settingstring, false);
                        checkedItems.Add(si);
                        change = true;
                    }
                }
            }
            if (change)
            {
                // Each collected item is taken out of the page and then disposed.
                for (int iu = 0; iu < checkedItems.Count; iu++)
                {
                    moreCurrentLoco.Children.Remove(checkedItems.ElementAt(iu));
                    checkedItems.ElementAt(iu).Dispose();
                }
                checkedItems.Clear();
                senseListCtrl.EndUpdate();
                this.senseListCtrl.Update();
                this.senseListCtrl.SuspendLayout();
                this.senseListCtrl.ResumeLayout();
                senseListCtrl.BeginUpdate();
                Thread.Sleep(500);
                // Goes to the parent level, clears the page's children and shows the children
                // again, so the page is rebuilt from the registry without the deleted entries.
                try { senseListCtrl.ShowParent(); }
                catch { }
                moreCurrentLoco.Children.Clear();
                Thread.Sleep(500);
                try { senseListCtrl.ShowChildren(); }
                catch { }
                Thread.Sleep(100);
            }
            senseListCtrl.EndUpdate();
        }
        #endregion
        #region  FKT.ADD.
        /// <summary>
        /// Toggles the current tower id in the XCell key. An id with no stored value is added with
        /// a timestamp. An id that already has a value is removed after the user confirms, and
        /// answering No leaves it in place.
        /// </summary>
        private void OnClickAddCellToXCellList(object Sender)
        {
            var moreCurrentLoco = senseListCtrl.ParentFocusedItem as SensePanelMoreItem;
            senseListCtrl.BeginUpdate();
            string curcircleloconame = "";
            string valuesave = "";
            bool add = true;
            // GetValue returns the default "" when the value is missing, and this empty string is
            // what marks the id as not yet in the list.
            string currentvalue = (string)regkeyWeldeLioXCell.GetValue(curLocationTowerId, "");
            if (currentvalue == "") add = true;
            else
            {
                add = false;
                string text0 = lang.Get("IDLC_DELETECELLSTOBENOMORETREATEDASXCELL") + "?";
                DialogResult mb0 = SenseMessageBox.Show(text0, "WeldeLio", SenseMessageBoxButtons.YesNo);
                if (mb0 == DialogResult.No)
                {
                    senseListCtrl.EndUpdate();
                    return;
                }
            }
            // The stored value is the local time as eight date digits, a semicolon and six time
            // digits.
            valuesave = DateTime.Now.ToString("yyyyMMdd;HHmmss");
            //CircleIdent
            curcircleloconame = curLocationTowerId;
            if (add)
            {
                SaveOneXCell(curcircleloconame, valuesave);
            }
            else
            {
                DeleteOneXCell(curcircleloconame);
            }
            {
                // The confirmation and refresh run after both the add and the remove. The page's
                // children are cleared so they are built again the next time the page is shown.
                string text2 = lang.Get("IDLC_XCELLLIST") + " " + lang.Get("IDLC_UPDATED");
                DialogResult mbtwo = SenseMessageBox.Show(text2, "WeldeLio", SenseMessageBoxButtons.OK);
                senseListCtrl.EndUpdate();
                this.senseListCtrl.Update();
                this.senseListCtrl.SuspendLayout();
                this.senseListCtrl.ResumeLayout();
                senseListCtrl.BeginUpdate();
                Thread.Sleep(100);
                try { senseListCtrl.ShowParent(); }
                catch { }
                moreCurrentLoco.Children.Clear();
                senseListCtrl.EndUpdate();
            }
        }
        /// <summary>
        /// Adds every checked cell on the page to the XCell key. All of them get the same
        /// timestamp, taken once before the loop.
        /// </summary>
        private void OnClickAddCheckedCellsToXCellList(object Sender)
        {
            senseListCtrl.BeginUpdate();
            string text1 = lang.Get("IDLC_ADDALLCHECKEDCELLSTOXCELLLIST") + ". " + lang.Get("IDLC_PROCEED");
            DialogResult mbone = SenseMessageBox.Show(text1, "WeldeLio", SenseMessageBoxButtons.YesNo);
            if (mbone == DialogResult.No)
            {
                senseListCtrl.EndUpdate();
                return;
            }
            senseListCtrl.EndUpdate();

            senseListCtrl.BeginUpdate();
            var moreCurrentLoco = senseListCtrl.ParentFocusedItem as SensePanelMoreItem;
            bool onetrue = false;
            string settingstring = "";
            string valuesave = DateTime.Now.ToString("yyyyMMdd;HHmmss");
            ISenseListItem si = null;
            SensePanelCheckboxItem ci = null;
            int it = moreCurrentLoco.Children.Count;
            int ij;
            bool change = false;
            // Iterates a copy of the children, because ShowParent is called partway through the
            // loop. The copy and the count are taken before that call, so later changes to
            // Children do not affect the scan.
            List<ISenseListItem> childItems = moreCurrentLoco.Children.ToList();
            for (ij = 0; ij < it; ij++)
            {
                try
                {
                    si = childItems.ElementAt(ij);
                }
                catch
                {
                    si = null;
                }
                // Only check boxes whose names begin with "CheckLocoCell" are read. Their
                // PrimaryText is the cell id passed to SaveOneXCell.
                if (si != null && si.Name.StartsWith("CheckLocoCell"))
                {
                    ci = si as SensePanelCheckboxItem;

                    if (ci.Status == ItemStatus.Checked)
                    {
                        // The first checked item switches the list to the parent level once.
                        // onetrue keeps later checked items from doing it again.
                        if (onetrue == false)
                        {
                            onetrue = true;
                            try { senseListCtrl.ShowParent(); Thread.Sleep(200); }
                            catch { }
                        }


                        settingstring = ci.PrimaryText;                        
                        SaveOneXCell(settingstring, valuesave);
                        change = true;
                    }
                }
            }

            // When nothing was checked, the page is left as it is and only the open batch is
            // closed.
            if (change)
            {
                senseListCtrl.EndUpdate();
                this.senseListCtrl.Update();
                this.senseListCtrl.SuspendLayout();
                this.senseListCtrl.ResumeLayout();
                senseListCtrl.BeginUpdate();
                try
                {
                    moreCurrentLoco.Children.Clear();
                }
                catch { }
                Thread.Sleep(500);
                try { senseListCtrl.ShowChildren(); }
                catch { }
                Thread.Sleep(100);
            }
            try
            {
                senseListCtrl.EndUpdate();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Saves a reminder for the location chosen in the combo box. It writes a subkey named
        /// after the location, with "active" set to 1 as a DWORD and the trimmed text as a string.
        /// </summary>
        private void OnClickButtonRemindMe(object Sender)
        {
            var moreCurrentLoco = senseListCtrl.ParentFocusedItem as SensePanelMoreItem;
            senseListCtrl.BeginUpdate();
            string theloconame = "";
            string thetext = "";
            // Single throws if the page has no child with this name or has more than one. That
            // throw is not caught here.
            ISenseListItem bItem = moreCurrentLoco.Children.Single(i => i.Name == "ComboReminderLocoNames");
            SensePanelComboItem comboname = bItem as SensePanelComboItem;
            if (comboname != null)
            {
                theloconame = comboname.SelectedText;
                ISenseListItem cItem = moreCurrentLoco.Children.Single(i => i.Name == "TextNewLocoReminder");
                SensePanelTextboxItem textboxreminder = cItem as SensePanelTextboxItem;
                if (textboxreminder != null)
                {
                    thetext = textboxreminder.Text.Trim();
                    // A text shorter than 3 characters after trimming is rejected with a message,
                    // and nothing is written.
                    if (thetext.Length < 3)
                    {
                        string text0 = lang.Get("IDLC_PLZENTERASTEXTATLEASTTSIGNS");
                        DialogResult mbone = SenseMessageBox.Show(text0, "WeldeLio", SenseMessageBoxButtons.OK);
                        senseListCtrl.EndUpdate();
                        return;
                    }
                    // CreateSubKey opens the location's subkey if it exists, so saving again
                    // overwrites the earlier reminder text.
                    RegistryKey regkeyReminderOfLoco = regkeyWeldeLioLocoReminder.CreateSubKey(theloconame);
                    regkeyReminderOfLoco.SetValue("active", 1, RegistryValueKind.DWord);
                    regkeyReminderOfLoco.SetValue("text", thetext, RegistryValueKind.String);
                    regkeyReminderOfLoco.Close();
                }
            }
            senseListCtrl.EndUpdate();
            this.senseListCtrl.Update();
            this.senseListCtrl.SuspendLayout();
            this.senseListCtrl.ResumeLayout();
            senseListCtrl.BeginUpdate();

            Thread.Sleep(100);
            try { senseListCtrl.ShowParent(); }
            catch { }
            moreCurrentLoco.Children.Clear();
            senseListCtrl.EndUpdate();
            Thread.Sleep(100);
            // When the form was opened only for a location reminder, saving closes the form,
            // disposes the list and ends the application. Otherwise the page is shown again.
            if (isParameterOnlyLocoReminder)
            {
                try
                {
                    base.OnClosed(null);
                    try
                    {
                        senseListCtrl.Dispose();
                    }
                    catch
                    {
                    }
                    Application.Exit();
                }
                catch
                {
                }
            }
            else
            {
                try
                {
                    senseListCtrl.ShowChildren();
                }
                catch
                {
                }
            }
        }
        #endregion
        #region  FKT.ADD.
        /// <summary>
        /// Turns off every checked reminder on the page. Each reminder's subkey is kept, but
        /// "active" is set to 0 and "text" is emptied, rather than the subkey being deleted.
        /// </summary>
        private void OnClickButtonDeleteCheckedLocoReminders(object Sender)
        {
            var moreCurrentLoco = senseListCtrl.ParentFocusedItem as SensePanelMoreItem;
            senseListCtrl.BeginUpdate();
            string text1 = lang.Get("IDLC_DELETECHECKEDREMINDERS") + " - " + lang.Get("IDLC_PROCEED");
            DialogResult mbone = SenseMessageBox.Show(text1, "WeldeLio", SenseMessageBoxButtons.YesNo);
            if (mbone == DialogResult.No)
            {
                senseListCtrl.EndUpdate();
                return;
            }
            senseListCtrl.EndUpdate();


            senseListCtrl.BeginUpdate();
            bool onetrue = false;
            ISenseListItem si = null;
            SensePanelCheckboxItem ci  = null;
            int it = moreCurrentLoco.Children.Count;
            int ij;
            bool change = false;
            for (ij = 0; ij < it; ij++)
            {
                try
                {
                    si = moreCurrentLoco.Children.ElementAt(ij);
                }
                catch
                {
                    si = null;
                }
                // Only check boxes whose names begin with "CheckItemReminder" are handled. Their
                // PrimaryText is the location name that the reminder subkey is named after.
                if (si != null && si.Name.StartsWith("CheckItemReminder"))
                {
                    ci = si as SensePanelCheckboxItem;

                    if (ci.Status == ItemStatus.Checked)
                    {
                        // As in the add handler, the list switches to the parent level once, on
                        // the first checked item.
                        if (onetrue == false)
                        {
                            onetrue = true;
                            try { senseListCtrl.ShowParent(); Thread.Sleep(200); }
                            catch { }
                        }
                        string settingstring = ci.PrimaryText;
                        RegistryKey regkeyReminderOfLoco = regkeyWeldeLioLocoReminder.CreateSubKey(settingstring);
                        regkeyReminderOfLoco.SetValue("active", 0, RegistryValueKind.DWord);
                        regkeyReminderOfLoco.SetValue("text", "", RegistryValueKind.String);
                        regkeyReminderOfLoco.Close();
                        change = true;
                    }
                }
            }

            if (change)
            {
                senseListCtrl.EndUpdate();
                this.senseListCtrl.Update();
                this.senseListCtrl.SuspendLayout();
                this.senseListCtrl.ResumeLayout();
                senseListCtrl.BeginUpdate();
                try
                {                    
                    moreCurrentLoco.Children.Clear();                    
                }
                catch { }
                Thread.Sleep(500);
                try { senseListCtrl.ShowChildren(); }
                catch { }
                Thread.Sleep(100);
            }
            try
            {
                senseListCtrl.EndUpdate();
            }
            catch
            {
            }
        }


        #endregion
        
       
        /// <summary>
        /// Copies the clicked reminder into the edit fields. PrimaryText becomes the combo box's
        /// selected location and SecondaryText becomes the reminder text, so the reminder can be
        /// changed and saved again with the RemindMe button.
        /// </summary>
        private void OnCheckReminderClickEvent(object Sender)
        {
            senseListCtrl.BeginUpdate();

            SensePanelComboItem comboname = null;
            SensePanelTextboxItem textboxreminder = null;
            SensePanelCheckboxItem checkItemReminder = Sender as SensePanelCheckboxItem;
            var moreCurrentLoco = senseListCtrl.ParentFocusedItem as SensePanelMoreItem;
            ISenseListItem bItem = moreCurrentLoco.Children.Single(i => i.Name == "ComboReminderLocoNames");
            ISenseListItem cItem = moreCurrentLoco.Children.Single(i => i.Name == "TextNewLocoReminder");
            comboname = bItem as SensePanelComboItem;
            textboxreminder = cItem as SensePanelTextboxItem;
            string item1text = checkItemReminder.PrimaryText;
            string item2text = checkItemReminder.SecondaryText;
            try
            {
                // Setting the fields can fail, for example if a cast above gave null. A failure is
                // ignored, and the batch is still closed below.
                comboname.SelectedText = item1text;
                textboxreminder.Text = item2text;
            }
            catch
            {
            }
            try
            {
                senseListCtrl.EndUpdate();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Stores the cell id with its timestamp in the XCell key. It then clears the children of
        /// the hidden XCell item and of the main page for the cell's location. Both pages are
        /// rebuilt when they are next shown.
        /// </summary>
        private void SaveOneXCell(string cellid, string adddatum)
        {
            SensePanelMoreItem senseItem = null;
            regkeyWeldeLioXCell.SetValue(cellid, adddatum);
            this.itmMainInvisibleXCell.Children.Clear();
            string loconame = "";            
            // The location value has the form "location:rest". The text before the first colon
            // gives the location name, so "Home:abc" gives "Home", and the page searched for is
            // "MainLocoName" followed by that name. A cell with no location mapping skips the page
            // lookup.
            loconame = (string)regkeyWeldeLioLocation.GetValue(cellid, "");
            if (loconame != "")
            {
                loconame = loconame.Substring(0, loconame.IndexOf(":"));
                Int32 iCnt = this.globalMainMoreItemList.Count();
                
                // Looks through the pages in globalMainMoreItemList for the first one with a
                // matching name. If none matches, no page is cleared.
                foreach (SensePanelMoreItem i in this.globalMainMoreItemList)
                {
                    if (i.Name == "MainLocoName" + loconame)
                    {
                        senseItem = i;
                        break;
                    }
                }
                if (senseItem != null)
                {
                    try
                    {
                        senseItem.Children.Clear();
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Works the same way as SaveOneXCell, but removes the cell id from the XCell key. Passing
        /// false to DeleteValue means a missing value causes no error. The same two pages are
        /// cleared so they drop the entry when shown again.
        /// </summary>
        private void DeleteOneXCell(string cellid)
        {
            SensePanelMoreItem senseItem = null;
            regkeyWeldeLioXCell.DeleteValue(cellid, false);
            this.itmMainInvisibleXCell.Children.Clear();
            string loconame = "";            
            loconame = (string)regkeyWeldeLioLocation.GetValue(cellid, "");
            if (loconame != "")
            {
                loconame = loconame.Substring(0, loconame.IndexOf(":"));
                Int32 iCnt = this.globalMainMoreItemList.Count();
                
                foreach (SensePanelMoreItem i in this.globalMainMoreItemList)
                {
                    if (i.Name == "MainLocoName" + loconame)
                    {
                        senseItem = i;
                        break;
                    }
                }
                if (senseItem != null)
                {
                    try
                    {
                        senseItem.Children.Clear();
                    }
                    catch
                    {
                    }
                }
            }            
        }
    }
}
