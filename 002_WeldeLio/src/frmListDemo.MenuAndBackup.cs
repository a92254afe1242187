/*
 * Backs up, restores and prunes the program's registry settings, and drives the menu buttons that
 * reach these actions. A backup flattens registry subkeys under the current user into a plain text
 * .loco file in a folder on the storage card: SaveLocoRegFile is called three times to write the
 * root key, then append the Names and LocoReminder subkeys. LoadLocoRegFiles reverses this. It
 * deletes the existing subkey trees, reopens the form's shared registry key fields and replays the
 * file line by line. Restore ends by starting an external helper once and exiting the application,
 * and the exit menu does the same. The form-wide flag globalLocaZumSchlussSchonGerufen keeps that
 * helper from being started twice.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using System.IO;
using System.Linq;
using System.Threading;

using StedySoft.SenseSDK;
using StedySoft.SenseSDK.DrawingCE.SenseAPIs;

using Microsoft.Win32;




namespace WeldeLio
{
    public partial class frmListDemo : Form
    {
        /// <summary>
        /// Small wrapper over two user32 calls, so the form can force the desktop window to
        /// repaint.
        /// </summary>
        public class Win32API
        {
            [DllImport("user32.dll", CharSet = CharSet.Auto)]
            public static extern IntPtr GetDesktopWindow();
            [DllImport("user32.dll", CharSet = CharSet.Auto)]
            public static extern bool UpdateWindow(IntPtr wnd);

            /// <summary>
            ///  RedrawWindow
            /// </summary>
            public static void UpdateDesktop()
            {
                // UpdateWindow only repaints what is already invalid, so this has an effect only
                // when part of the desktop has been marked dirty.
                UpdateWindow(GetDesktopWindow());
            }
        }

        #region Init

        /// <summary>
        /// Verschiebung
        /// </summary>
        private void sip_EnabledChanged(object sender, EventArgs e)
        {
            // Any failure here, for example no focused item, is swallowed, so the list just stays
            // where it is.
            try
            {
                // When the input panel opens, a focused textbox row may be hidden behind it. The
                // shift applied is kept in _sipOffset so the later close event can undo exactly
                // that amount.
                if (sip.Enabled)
                {
                    SenseListControl.ISenseListItem item = senseListCtrl.FocusedItem;

                    // This code only moves rows that are being edited 
                    Rectangle bounds = item.ClientRectangle;

                    // Convert bounds to screen coords
                    bounds.Offset(0, senseListCtrl.Bounds.Top);

                    // Only textbox rows are moved; other item kinds leave _sipOffset at its
                    // current value.
                    if (item is SensePanelTextboxItem)
                    {

                        if (bounds.Bottom > sip.VisibleDesktop.Height)
                        {
                            // Example: visible desktop height 188 and row bottom 240 give an
                            // offset of 52, and the list is scrolled up by 52 pixels.
                            _sipOffset = Math.Abs(sip.VisibleDesktop.Height - bounds.Bottom);

                            senseListCtrl.ScrollList(-_sipOffset);
                            senseListCtrl.Invalidate();
                        }
                    }

                }
                else
                {
                    // On close, the list scrolls back by the stored offset and the offset is
                    // cleared, so a second close does nothing.
                    if (!_sipOffset.Equals(0))
                    {
                        senseListCtrl.ScrollList(_sipOffset);
                        senseListCtrl.Invalidate();
                    }
                    _sipOffset = 0;
                }

            }
            catch
            {

            }
        }



        #endregion

        #region mnu

        private void mnuExit_Click(object sender, EventArgs e)
        {
            // The same menu button is either an exit or a back button, depending on its current
            // caption, checked against the localized exit text and the literal "Exit".
            if (mnuExit.Text.Equals(nameLangExit) || mnuExit.Text.Equals("Exit"))
            {
                // The external helper is started at most once per run; the flag is also set by the
                // restore path.
                if (!globalLocaZumSchlussSchonGerufen)
                {
                    try
                    {
                        string lcaname = "\\windows\\TORREROLoca.exe";
                        if (File.Exists(lcaname))
                        {
                            // The helper is started with a single command-line argument and is not
                            // waited on beyond a short sleep, which gives it time to start before
                            // the application exits.
                            System.Diagnostics.Process showProcess = new System.Diagnostics.Process();
                            System.Diagnostics.ProcessStartInfo startInf = new System.Diagnostics.ProcessStartInfo(lcaname, "-callbyLoco_5");
                            showProcess.StartInfo = startInf;
                            showProcess.Start();
                            System.Threading.Thread.Sleep(100);          // minimum zulassen
                        }
                        // The flag is set even when the helper file does not exist, so the
                        // existence check is not repeated.
                        globalLocaZumSchlussSchonGerufen = true;
                    }
                    catch
                    {
                    }
                }

                // eigentliches Beenden

                System.ComponentModel.CancelEventArgs esx = e as System.ComponentModel.CancelEventArgs;
                // The form's Closing handler is run by hand before Application.Exit, so that its
                // shutdown work happens on this path too.
                frmListDemo_Closing(sender, esx);

                try
                {
                    senseListCtrl.Dispose();
                }
                catch
                { }
                Application.Exit();
            }
            else
            {
                // zurück zum Hauptmenü

                try
                {
                    // For any other caption the button only steps the list back one menu level.
                    senseListCtrl.ShowParent();
                }
                catch
                {
                }
            }
        }

        #endregion

        #region Background and Restore Settings
        /// <summary>
        /// Focusing the hidden parent item and then calling ShowChildren opens that item's child
        /// page as a submenu. The XCell and LocoReminder handlers below use the same pattern.
        /// </summary>
        private void mnuBackupRestoreSettings_Click(object sender, EventArgs e)   // öffnen der Untermenüs
        {
            senseListCtrl.FocusedItem = itmMainInvisibleBackupRestoreSettings;
            try
            {
                senseListCtrl.ShowChildren();
            }
            catch
            { }
        }
        /// <summary>
        /// Writes a backup file. A null Sender means an automatic backup named after the weekday;
        /// otherwise the name comes from the visible textbox, and the result is reported to the
        /// user.
        /// </summary>
        private void OnClickBackupSettings(Object Sender)
        {
            bool blFirstBackupAfterSetup = false;
            // stufe records how far the method got; on failure a manual backup shows it as the
            // error number. Example: if the Single lookup of the filename textbox throws, stufe is
            // still 3 and the message ends in 3.
            int stufe = 1;
            try
            {
                SensePanelMoreItem sensePanelMoreItem = null;
                SensePanelTextboxItem senseTextbox = null;

                string strSDCard = "";
                // CreateSubKey opens the shared settings key, or creates it if it is missing, so
                // reading SDCard does not fail on a fresh device; the default is the usual storage
                // card root.
                Microsoft.Win32.RegistryKey reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\VelriTro");
                stufe = 2;    // Registry lesen sDCard Setting
                string dateinameAbsolut = "";
                // BeginUpdate is matched by the EndUpdate after the catch, so it runs whether or
                // not the backup fails.
                senseListCtrl.BeginUpdate();
                strSDCard = (string)reg.GetValue("SDCard", @"\Storage Card\");
                reg.Close();
                stufe = 3;
                string dateiname = "";
                if (Sender == null)   // automatische Sicherung erfolgt, also unsichtbare Liste holen
                {
                    try
                    {
                        // A non-zero zNewInstalled value marks the first automatic backup after
                        // installation. It is cleared at once so only that one run keeps a copy of
                        // the previous file.
                        int newinstalled = (int)regkeyWeldeLio.GetValue("zNewInstalled", 0);
                        if (newinstalled != 0)
                        {
                            try
                            { regkeyWeldeLio.SetValue("zNewInstalled", 0); }
                            catch { }
                            blFirstBackupAfterSetup = true;
                        }
                    }
                    catch { }
                    DateTime today = DateTime.Now;
                    DayOfWeek week = today.DayOfWeek;
                    // Naming by weekday gives a rotating set of seven automatic backups; each one
                    // overwrites the file from the same weekday a week earlier. Saturday is the
                    // default case.
                    switch (week)
                    {
                        case DayOfWeek.Sunday:
                            dateiname = lang.Get("IDSM_SUNDAY");
                            break;
                        case DayOfWeek.Monday:
                            dateiname = lang.Get("IDSM_MONDAY");
                            break;
                        case DayOfWeek.Tuesday:
                            dateiname = lang.Get("IDSM_TUESDAY");
                            break;
                        case DayOfWeek.Wednesday:
                            dateiname = lang.Get("IDSM_WEDNESDAY");
                            break;
                        case DayOfWeek.Thursday:
                            dateiname = lang.Get("IDSM_THURSDAY");
                            break;
                        case DayOfWeek.Friday:
                            dateiname = lang.Get("IDSM_FRIDAY");
                            break;
                        default:
                            dateiname = lang.Get("IDSM_SATURDAY");
                            break;
                    }
                }
                else    // manuell gesichert und sichtbare Liste holen
                {
                    sensePanelMoreItem = senseListCtrl.ParentFocusedItem as SensePanelMoreItem;
                    // Single throws unless exactly one child has this name, which sends control to
                    // the error message.
                    SenseListControl.ISenseListItem itemSettings =
                      sensePanelMoreItem.Children.Single(i => i.Name == "TextInvisibleSettingsFilename");
                    stufe = 4;
                    senseTextbox = itemSettings as SensePanelTextboxItem;
                    dateiname = senseTextbox.Text;
                }
                stufe = 5;
                // The full path is the SD card path plus a fixed folder and the prefix Loco_.
                // Example: a textbox text of abc gives ...\Loco_abc.loco. A name shorter than 2
                // characters, including an empty one, falls back to Loco_generic.
                dateinameAbsolut = strSDCard + "_VelriTro\\Loco_";
                if (dateiname.Length < 2)
                { dateinameAbsolut += "Loco_generic"; }
                else
                { dateinameAbsolut += dateiname; }
                stufe = 7;
                if (blFirstBackupAfterSetup)
                {
                    stufe = 8;
                    try
                    {
                        // Before the first post-install backup overwrites an older file, that file
                        // is copied aside with the _before_Reinstall suffix; a missing source file
                        // is ignored.
                        File.Copy(dateinameAbsolut + @".loco", dateinameAbsolut + @"_before_Reinstall.loco", true);
                    }
                    catch { }
                }

                stufe = 9;
                dateinameAbsolut = dateinameAbsolut + @".loco";

                try
                {
                    if (File.Exists(dateinameAbsolut))
                    {
                        // The old file is removed so that mode 0 below starts from an empty file.
                        File.Delete(dateinameAbsolut);
                    }
                }
                catch { }

                stufe = 10;
                // The order is required: mode 0 creates the file from the root key, and modes 1
                // and 2 then append Names and LocoReminder. If modes 1 or 2 ran first they would
                // find no file and fall back to an overwrite.
                SaveLocoRegFile(dateinameAbsolut, 0);
                stufe = 11;
                SaveLocoRegFile(dateinameAbsolut, 1);
                stufe = 12;
                SaveLocoRegFile(dateinameAbsolut, 2);
                stufe = 14;
                if (Sender != null)
                {
                    string head = lang.Get("IDLC_SETTINGSSAVED") + ": " + senseTextbox.Text;
                    SenseMessageBox.Show(head, "WeldeLio", SenseMessageBoxButtons.OK);
                    stufe = 20;
                    // After a manual save, the new name is added as the last combo entry and
                    // selected, so restore can pick it right away. Names shorter than 2 characters
                    // were saved as generic and are not added.
                    if (senseTextbox.Text.Length > 1)
                    {
                        // und als neuer Combobox Eintag am bisher letzten Platz hinzufügen		
                        SenseListControl.ISenseListItem itemCombo =
                          sensePanelMoreItem.Children.Single(i => i.Name == "ComboBackupFilesLoco");
                        SensePanelComboItem senseComboBox;
                        senseComboBox = itemCombo as SensePanelComboItem;
                        stufe = 21;
                        senseComboBox.Items.Add(new SensePanelComboItem.Item(senseTextbox.Text, "a"));
                        stufe = 22;
                        senseComboBox.SelectedText = senseTextbox.Text;
                    }
                }
            }
            catch
            {
                // Automatic backups fail silently; only manual ones report the step number.
                if (Sender != null)
                {
                    string head = lang.Get("IDLC_SAVEOFSETTINGSFAILEDERRORNR") + " " + stufe.ToString();
                    SenseMessageBox.Show(head, "WeldeLio", SenseMessageBoxButtons.OK);

                }

            }
            senseListCtrl.EndUpdate();
            if (Sender != null)
            {
                try
                {
                    senseListCtrl.ShowParent();
                }
                catch
                {
                }
            }
        }


        /// <summary>
        /// Restores the settings from the backup chosen in the combo box and then always ends the
        /// application, unless the user answers No at the prompt.
        /// </summary>
        private void OnClickRestoreBackupSettings(Object Sender)  // only on Main-Menu.!
        {
            int stufe = 1;
            string head = "";
            try
            {

                head = lang.Get("IDLC_REALLYWANTTOOVERRIDECURRENTLOCOSETTINGS") + "?";
                if (SenseMessageBox.Show(head, lang.Get("WELDELIO"), SenseMessageBoxButtons.YesNo) == DialogResult.No)
                {
                    try
                    {
                        senseListCtrl.ShowParent();
                    }
                    catch
                    {
                    }
                    return;
                }

                stufe = 4;
                SensePanelComboItem senseComboBox = null;

                string strSDCard = "";
                Microsoft.Win32.RegistryKey reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\VelriTro");
                stufe = 5;
                string dateinameAbsolut = "";
                senseListCtrl.BeginUpdate();
                strSDCard = (string)reg.GetValue("SDCard", @"\Storage Card\");
                reg.Close();
                stufe = 6;
                SensePanelMoreItem sensePanelMoreItem;
                sensePanelMoreItem = senseListCtrl.ParentFocusedItem as SensePanelMoreItem;			// ParentFocusedItem
                SenseListControl.ISenseListItem itemCombo =
                  sensePanelMoreItem.Children.Single(i => i.Name == "ComboBackupFilesLoco");
                senseComboBox = itemCombo as SensePanelComboItem;
                stufe = 7;

                stufe = 8;

                stufe = 10;

                // The file name is built the same way as in OnClickBackupSettings, from the
                // combo's selected text.
                dateinameAbsolut = strSDCard + "_VelriTro\\Loco_" + senseComboBox.SelectedText + ".loco";

                try
                {
                    // stufe above 100 marks a restore failure. A missing file gives 105 and skips
                    // loading. If the existence check itself throws, stufe is 100, which still
                    // counts as allowed to load.
                    if (!File.Exists(dateinameAbsolut))
                    {
                        stufe = 105;
                    }
                }
                catch
                {
                    stufe = 100;
                }
                if (stufe<=100)
                {
                    try
                    {
                        // An exception here sets 126. Failures inside LoadLocoRegFiles itself are
                        // handled there and do not reach this catch.
                        LoadLocoRegFiles(dateinameAbsolut);
                        head = lang.Get("IDLC_SETTINGSRESTOREDPLEASERESTARTLOCO");
                        SenseMessageBox.Show(head, "WeldeLio", SenseMessageBoxButtons.OK);
                    }
                    catch
                    {
                        stufe = 126;
                    }
                }
                if (stufe > 100)
                {
                    head = lang.Get("IDLC_RESTOREFAILEDERRORNR") + stufe.ToString();
                    SenseMessageBox.Show(head, "WeldeLio", SenseMessageBoxButtons.OK);
                }

                //  zum Schluss noch TORREROLoca die neue Basis übergeben
                if (!globalLocaZumSchlussSchonGerufen && stufe <= 100)
                {
                    try
                    {
                        string lcaname = "\\windows\\TORREROLoca.exe";
                        if (File.Exists(lcaname))
                        {
                            System.Diagnostics.Process showProcess = new System.Diagnostics.Process();
                            System.Diagnostics.ProcessStartInfo startInf = new System.Diagnostics.ProcessStartInfo(lcaname, "-callbyLoco_4");
                            showProcess.StartInfo = startInf;
                            showProcess.Start();
                            System.Threading.Thread.Sleep(100);          // minimum zulassen
                        }
                        globalLocaZumSchlussSchonGerufen = true;
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
                head = lang.Get("IDLC_RESTOREFAILEDERRORNR") + stufe.ToString();
                SenseMessageBox.Show(head, "WeldeLio", SenseMessageBoxButtons.OK);
            }
            senseListCtrl.EndUpdate();
            try
            {
                // globalExitZuMachen is set before the list is disposed, and the application exits
                // on every path after the confirmation, even after an error message.
                globalExitZuMachen = true;
                senseListCtrl.Dispose();
            }
            catch
            {
            }
            Application.Exit();
        }


        /// <summary>
        /// Deletes backup files in the backup folder that are more than 14 whole days old, after
        /// the user confirms, and reports how many were deleted.
        /// </summary>
        private void OnClickDeleteOlderStoredSettings(Object Sender)
        {
            try
            {
                string head;
                head = lang.Get("IDLC_REALLYWANTTODELETEALLOLDERBACKUPS") + "?";
                if (SenseMessageBox.Show(head, lang.Get("WELDELIO"), SenseMessageBoxButtons.YesNo) == DialogResult.No)
                {
                    return;                                                  // dann wars das
                }


                Microsoft.Win32.RegistryKey reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\VelriTro");
                string meinSDCard = (string)reg.GetValue("SDCard", @"\Storage Card\");
                reg.Close();
                meinSDCard += @"_VelriTro";
                // Appending \Loco_ and splitting it again gives the backup folder as the directory
                // and Loco_*.loco as the search pattern.
                string[] files = System.IO.Directory.GetFiles(Path.GetDirectoryName(meinSDCard + @"\Loco_"), Path.GetFileName(meinSDCard + @"\Loco_*.loco"));
                DateTime jetzt = DateTime.Now;
                TimeSpan verglTime;

                int iZaehlerdelfiles = 0;
                foreach (string sFile in files)
                {
                    try
                    {
                        FileInfo fi = new FileInfo(sFile);
                        DateTime dt = fi.CreationTime;

                        try
                        {
                            verglTime = jetzt - dt;
                            // TimeSpan.Days counts whole days only. Example: 15 days 2 hours gives
                            // 15 and the file is deleted; 14 days 23 hours gives 14 and it is
                            // kept.
                            if (verglTime.Days > 14)
                            {
                                try
                                {
                                    // Each file is handled in its own try, so one locked or
                                    // unreadable file does not stop the rest, and the counter
                                    // counts only successful deletes.
                                    fi.Delete();
                                    iZaehlerdelfiles++;
                                }
                                catch { }
                            }
                        }
                        catch { }
                    }
                    catch { }
                }
                try
                {
                    head = iZaehlerdelfiles.ToString() + " " + lang.Get("IDLC_FILESDELETED");
                    SenseMessageBox.Show(head, "WeldeLio", SenseMessageBoxButtons.OK);
                }
                catch
                {
                }
            }
            catch { }
        }
        #endregion

        #region xcell
        private void mnuXCellList_Click(object sender, EventArgs e)   // öffnen der Untermenüs
        {
            senseListCtrl.FocusedItem = itmMainInvisibleXCell;
            try
            {
                senseListCtrl.ShowChildren();
            }
            catch
            { }
        }

        /// <summary>
        /// Deletes the .txt location-change logs in the logging folder whose creation time is more
        /// than one whole day ago, after confirmation.
        /// </summary>
        private void OnClickDeleteAllOlderLogFiles(Object Sender)
        {
            try
            {
                string head;
                head = lang.Get("IDLC_ALLLOGFILESWHICHOLDERWILLDEL") + lang.Get("IDLC_PROCEED");
                if (SenseMessageBox.Show(head, lang.Get("WELDELIO"), SenseMessageBoxButtons.YesNo) == DialogResult.No)
                {
                    return;                                                  // dann wars das
                }


                Microsoft.Win32.RegistryKey reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\VelriTro");
                string meinSDCard = (string)reg.GetValue("SDCard", @"\Storage Card\");
                reg.Close();
                meinSDCard += @"_VelriTro\Logging\WeldeLio_LocationChanges";
                // If the logging folder does not exist, GetFiles throws, and the outer catch ends
                // the method without any message.
                string[] files = System.IO.Directory.GetFiles(meinSDCard, @"*.txt");
                DateTime jetzt = DateTime.Now;
                TimeSpan verglTime;

                int iZaehlerdelfiles = 0;
                foreach (string sFile in files)
                {
                    try
                    {
                        FileInfo fi = new FileInfo(sFile);
                        DateTime dt = fi.CreationTime;

                        try
                        {
                            verglTime = jetzt - dt;
                            // Days > 1 means at least two whole days. Example: 1 day 23 hours
                            // gives 1, so the file is kept.
                            if (verglTime.Days > 1)
                            {
                                try
                                {
                                    fi.Delete();
                                    iZaehlerdelfiles++;
                                }
                                catch { }
                            }
                        }
                        catch { }
                    }
                    catch { }
                }
                try
                {
                    head = iZaehlerdelfiles.ToString() + " " + lang.Get("IDLC_FILESDELETED");
                    SenseMessageBox.Show(head, "WeldeLio", SenseMessageBoxButtons.OK);
                }
                catch
                {
                }

            }
            catch { }
        }
        #endregion
        private void mnuLocoReminder_Click(object sender, EventArgs e)   // öffnen der Untermenüs
        {
            senseListCtrl.FocusedItem = itmMainInvisibleLocoReminder;
            try
            {
                senseListCtrl.ShowChildren();
            }
            catch
            { }
        }




        #region Helper Methods
        /// <summary>
        /// Dumps one registry key's subkeys and their values into the backup file. Mode 0
        /// overwrites from the root key, mode 1 appends the Names subkey, mode 2 appends the
        /// LocoReminder subkey.
        /// </summary>
        private void SaveLocoRegFile(string locodatei, int pleaseappendhomesubs)
        {
            StreamWriter recreg = null;
            string fHerkunft = "";
            // Modes 2 and 1 fall back to mode 0 when the file does not exist yet. The mode 0 block
            // then also resets the source to the root key, so a fresh file always starts with the
            // root dump.
            if (pleaseappendhomesubs == 2)
            {
                fHerkunft = "Software\\WeldeLio\\LocoReminder";        // sys params
                if (!File.Exists(locodatei))
                {
                    pleaseappendhomesubs = 0;
                }
                else { recreg = File.AppendText(locodatei); }
                // dann muß es überschrieben werden
            }

            if (pleaseappendhomesubs == 1)
            {
                fHerkunft = "Software\\WeldeLio\\Names";              // namen der Routen
                if (!File.Exists(locodatei))
                {
                    pleaseappendhomesubs = 0;
                }
                else { recreg = File.AppendText(locodatei); }
                // dann muß es überschrieben werden
            }

            if (pleaseappendhomesubs == 0)                   // neues oder bestehendes file überschreiben
            {
                fHerkunft = "Software\\WeldeLio";
                try
                {
                    if (File.Exists(locodatei))
                    { File.Delete(locodatei); }
                }
                catch { }
                recreg = File.CreateText(locodatei);
            }

            Microsoft.Win32.RegistryKey rkey = null;
            // CreateSubKey creates the source key if it is missing, so an empty section is written
            // as nothing rather than failing.
            Microsoft.Win32.RegistryKey regkeyRead = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(fHerkunft);
            if (regkeyRead == null)
            {
                recreg.Close(); if (rkey != null) { rkey.Close(); }; if (regkeyRead != null) { regkeyRead.Close(); }
                return;
            }
            string keyname1 = "";
            int intvalue = 0;
            string strvalue = "";
            string[] subKeys = regkeyRead.GetSubKeyNames();
            // Each subkey becomes a header line -HKCU\<path>\<subkey>, followed by name and value
            // line pairs. Only one level is written: values on the source key itself and deeper
            // subkeys are not included in that mode's dump.
            foreach (string subKeyName in subKeys)
            {
                keyname1 = "-HKCU\\" + fHerkunft + "\\" + subKeyName;      // Pfad zu diesem subkey
                recreg.WriteLine(keyname1);
                rkey = regkeyRead.CreateSubKey(subKeyName);
                if (rkey != null)
                {
                    string[] subsubKeys = rkey.GetValueNames();
                    foreach (string subsubKeyName in subsubKeys)
                    {
                        // DWORD values are written as d plus their signed decimal value, for
                        // example d5 or d-3. Strings are written as s plus their text. Any other
                        // value kind is skipped.
                        if (rkey.GetValueKind(subsubKeyName) == RegistryValueKind.DWord)
                        {
                            intvalue = (int)rkey.GetValue(subsubKeyName);
                            recreg.WriteLine(subsubKeyName);
                            strvalue = @"d" + System.Convert.ToString(intvalue);
                            recreg.WriteLine(@strvalue);
                        }
                        else if (rkey.GetValueKind(subsubKeyName) == RegistryValueKind.String)
                        {
                            recreg.WriteLine(subsubKeyName);
                            strvalue = @"s" + (string)rkey.GetValue(subsubKeyName);
                            recreg.WriteLine(@strvalue);
                        }
                    }

                    rkey.Close();
                }
            }
            recreg.Close();
            if (rkey != null) { rkey.Close(); }
            if (regkeyRead != null) { regkeyRead.Close(); }
        }


        /// <summary>
        /// Reads a .loco file written by SaveLocoRegFile back into the registry. It first deletes
        /// the existing subkey trees under Names and the root key, so the result matches the backup
        /// and not a mix of old and new.
        /// </summary>
        private void LoadLocoRegFiles(string locodatei)    // delete all subkeys below Software\\WeldeLio & ... Names, then import
        {
            Microsoft.Win32.RegistryKey rkey;
            StreamReader recreg = null;
            if (!File.Exists(locodatei))
            {
                return;
            }
            // A failed open is retried once after half a second. If the retry also fails,
            // locodatei is set to null as a signal and the method returns without changing the
            // registry.
            try
            {
                recreg = File.OpenText(locodatei);
            }
            catch
            {
                try
                {
                    Thread.Sleep(500);                                             // ev. noch vom flush 0,5 und auf seite caller ev. auch noch

                    recreg = File.OpenText(locodatei);
                }
                catch
                {
                    locodatei = null;
                }
            }
            if (locodatei == null) { return; }

            try
            {
                // The form's shared key handles are closed before their trees are deleted, and
                // they are reopened below. Code elsewhere that uses these fields depends on that
                // reopen.
                regkeyWeldeLioLocation.Close();         // erstmal schließen falls offen - wir wollen ja auch alten subkeys weghaben zunächst
                regkeyWeldeLioRecord.Close();
                regkeyWeldeLioNames.Close();
                regkeyWeldeLioCurrentWlan.Close();
                regkeyWeldeLioLocationWlan.Close();
                regkeyWeldeLioSettings.Close();
            }
            catch { }

            if (File.Exists(locodatei))
            {
                // lade begin ##################################################
                try
                {
                    // Pass 1 clears the subkeys under Names and pass 2 clears every subkey of the
                    // root key, which includes Names itself. Each delete is tried on its own so
                    // one failure does not stop the others.
                    for (int alleSchluessel = 1; alleSchluessel <= 2; alleSchluessel++)
                    {
                        if (alleSchluessel == 1)
                        {
                            rkey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\WeldeLio\Names");
                        }
                        else
                        {
                            rkey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\WeldeLio");
                        }
                        if (rkey != null)
                        {
                            string[] subKeys = rkey.GetSubKeyNames();
                            foreach (string subKeyName in subKeys)
                            {
                                try
                                { rkey.DeleteSubKeyTree(subKeyName); }
                                catch { }
                            }
                            rkey.Flush();
                            Thread.Sleep(5);
                            rkey.Close();
                        }
                    }
                }
                catch { }
                //lade ende ##################################################
            }

            // lade begin ##################################################
            // reopen regkeys, da wegen delete zuvor schon mal geschlossen sind:
            try
            {
                regkeyWeldeLioLocation = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\WeldeLio\Location");
                regkeyWeldeLioRecord = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\WeldeLio\Record");
                regkeyWeldeLioNames = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\WeldeLio\Names");
                regkeyWeldeLioCurrentWlan = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\WeldeLio\CurrentWlan");
                regkeyWeldeLioLocationWlan = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\WeldeLio\LocationWlan");
                regkeyWeldeLioSettings = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\WeldeLio\Settings");
            }
            catch { }
            // lade ende ##################################################

            Microsoft.Win32.RegistryKey rkey2 = null;
            string actualKeyname = "";
            string StrSubName = "";
            int intvalue = 0;
            uint uintvalue = 0;
            Int64 int64value = 0;
            bool bolD0nS1 = false;
            string strvalue = "";
            string currentRegPathHKC1orHKL2 = "";

            try
            {
                // The file is read as a small state machine. A line starting with - selects the
                // target key, and every other non-empty line is a value name whose value is on the
                // next line. Value lines that come before any header are skipped.
                while ((strvalue = recreg.ReadLine()) != null)
                {
                    if (strvalue != "")
                    {

                        if (strvalue.StartsWith(@"-"))
                            {
                            if (rkey2 != null) { rkey2.Close(); }
                            // Substring(6) strips the six-character -HKCU\ or -HKLM\ prefix.
                            // Example: -HKCU\Software\X\Y gives Software\X\Y, which is opened or
                            // created under the matching hive.
                            currentRegPathHKC1orHKL2 = strvalue.Substring(6);

                            if (strvalue.StartsWith(@"-HKLM"))
                            {
                                rkey2 = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(currentRegPathHKC1orHKL2);
                            }
                            else
                            {
                                rkey2 = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(currentRegPathHKC1orHKL2);
                            }
                        }
                        else
                        {
                            if (rkey2 != null)
                            {
                                actualKeyname = strvalue;
                                strvalue = recreg.ReadLine();
                                if (strvalue != null)
                                {
                                    StrSubName = strvalue.Substring(1);

                                    if (strvalue.StartsWith(@"d"))
                                    {
                                        if (!bolD0nS1) // kein falsches Zahlenformat, typbez. im file
                                        {
                                            // Negative numbers go through Int64 and are cast to
                                            // int, so d-3 is stored as DWORD -3.
                                            if (StrSubName.StartsWith(@"-"))
                                            {
                                                try
                                                {
                                                    int64value = System.Convert.ToInt64(StrSubName);
                                                    rkey2.SetValue(actualKeyname, (int)int64value, RegistryValueKind.DWord);
                                                }
                                                catch
                                                {
                                                }
                                            }
                                            else
                                            {

                                                try
                                                {
                                                    // Values above int.MaxValue overflow Int32 and are
                                                    // parsed as UInt32 instead, then cast to int.
                                                    // Example: d4294967295 is stored as DWORD -1, which
                                                    // holds the same 32 bits. If the UInt32 parse also
                                                    // fails, the import stops and the error message
                                                    // appears.
                                                    intvalue = System.Convert.ToInt32(StrSubName);
                                                    rkey2.SetValue(actualKeyname, intvalue, RegistryValueKind.DWord);
                                                }
                                                catch
                                                {
                                                    uintvalue = System.Convert.ToUInt32(StrSubName);
                                                    rkey2.SetValue(actualKeyname, (int)uintvalue, RegistryValueKind.DWord);

                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        try
                                        {
                                            // Any prefix other than d is stored as a string
                                            // without its first character, so s-prefixed lines
                                            // restore their text.
                                            rkey2.SetValue(actualKeyname, StrSubName, RegistryValueKind.String);
                                        }
                                        catch
                                        { }
                                    }
                                }
                            }
                        }
                    }

                }
            }
            catch
            {
                try
                {
                    // The message names the last value name, value text and key path that were
                    // read, which locates where the import stopped; values written before that
                    // point stay in the registry.
                    string head = lang.Get("IDLC_SETTINGSLOADERRORAT") + " " + actualKeyname + " " + StrSubName + " " + currentRegPathHKC1orHKL2;
                    SenseMessageBox.Show(head, "WeldeLio", SenseMessageBoxButtons.OK);
                }
                catch
                {
                }
            }

            try
            {
                recreg.Close();
                if (rkey2 != null) { rkey2.Close(); }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns the display name for a profile. An explicit registry entry wins; otherwise a
        /// per-language default is used, and otherwise the name is returned unchanged.
        /// </summary>
        private string gibMirAliasProfil(string profilNameOrg)
        {
            string ergebnis = profilNameOrg;

            string loaddaten;
            string profilNameUC = profilNameOrg.ToUpper();

            try
            {
                // OpenSubKey returns null when the settings key is missing. The resulting
                // exception lands in the catch, which falls back to the original name.
                RegistryKey regkeyVelriTro = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\VelriTro\Settings");
                loaddaten = (string)regkeyVelriTro.GetValue("SettingsTextProfileName" + profilNameOrg, "0");
                regkeyVelriTro.Close();
                // The value "0" (the default when the entry is absent) and values containing
                // -NULL- both count as unset.
                if ((loaddaten == "0") || (loaddaten.Contains(@"-NULL-")))
                {
                    string langkey = "IDP_DEFAULT_1STLINE_" + profilNameUC;
                    loaddaten = lang.Get(langkey);
                    // Example: profile home with no registry entry looks up
                    // IDP_DEFAULT_1STLINE_HOME. If the language table returns that key unchanged,
                    // "0" or -NULL-, the result is home.
                    if ((loaddaten == "0") || (loaddaten == langkey) || (loaddaten.Contains(@"-NULL-")))
                    {
                        ergebnis = profilNameOrg;
                    }
                    else
                    {
                        ergebnis = loaddaten;               // Aliasname pro Sprache
                    }
                }
                else
                {
                    ergebnis = loaddaten;                  // eindeutiges vorhandensein eines registry felds mit der Bezeichnung überschreibt auch Sprachaliasse
                }
            }
            catch
            {
                ergebnis = profilNameOrg;
            }
            return ergebnis;
        }
        #endregion


        #region Recorded Locations
        /// <summary>
        /// Predicates that match list items by Name; they have the same form as the lambdas passed
        /// to Single elsewhere in this file.
        /// </summary>
        private static bool IsRecordedLocationListCombo(SenseListControl.ISenseListItem i)
        { return i.Name == "ComboRecordedLocationList"; }

        private static bool IsNewLocationNameTextbox(SenseListControl.ISenseListItem i)
        { return i.Name == "TextRecordedNewLocationName"; }



        #endregion
    }
}
