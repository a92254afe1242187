/*
 * Builds the child rows of a settings list entry the first time that entry is expanded, choosing
 * which rows to build from the entry's Name. For each setting, the code reads the current value
 * from registry keys held by the form. If a value is missing, it writes the default back. It then
 * creates the matching on/off, combo, numeric, textbox or button control and attaches its change
 * or click handler. Some pages also read stored data and turn each entry into a checkbox row:
 * backup files on the storage card, recorded cell IDs, the current Wi-Fi scan, X-cell entries and
 * reminders. Form fields are shared across all pages: _itmCounter for divider names,
 * globalComboHeight and similar fields for control heights, and temp_img for thumbnails.
 */
using System;
using Microsoft.WindowsCE.Forms;
using StedySoft.SenseSDK;
using ISenseListItem = StedySoft.SenseSDK.SenseListControl.ISenseListItem;
using StedySoft.SenseSDK.DrawingCE.SenseAPIs;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;
using static VelriTro.frmListDemo;

namespace WeldeLio
{
    public partial class frmListDemo : Form
    {
        /// <summary>
        /// Handler run before an expandable entry shows its children. Cancel is never assigned
        /// here, so expansion always goes ahead; the method only fills item.Children when that list
        /// is still empty.
        /// </summary>
        private void OnBeforeShowItemChildren(StedySoft.SenseSDK.SenseListControl.ISenseListItem Sender, ref bool Cancel)
        {
            // Sender must be a SensePanelMoreItem. The 'as' cast gives null for any other type,
            // and the Children access below would then throw a NullReferenceException.
            SensePanelMoreItem item = Sender as SensePanelMoreItem;

            // Because of this guard, each entry's rows are built once per form lifetime. Without
            // it, every expansion would append a second copy of every row. It also means values
            // shown on a page reflect the registry as it was when the page was first opened.
            if (item.Children.Count > 0) {
                // children already created, nothing to do
                return;
            }
            // The initial values are overwritten straight away. Both flags are read here with a
            // default of 1, so a missing value counts as enabled. The (int) cast needs a DWORD
            // value; a string stored under this name would throw InvalidCastException and stop the
            // whole page build.
            int onoffAtCell = 1;
            // onoffAtCell is read only once, before the switch. The Settings page uses it to
            // collapse every cell-specific row when it is 0. Toggling the switch later does not
            // re-show or re-hide rows on a page that is already built.
            onoffAtCell = (int)regkeyWeldeLioSettings.GetValue("OnOffEnableAtAllCell", 1);
            int onoffAtWifi = 0;
            // onoffAtWifi plays the same role for the Wi-Fi rows on the Settings page: 0 hides the
            // Wi-Fi update rate, reception, timing and power rows.
            onoffAtWifi = (int)regkeyWeldeLioSettings.GetValue("OnOffEnableAtAllWifi", 1); 
            // Scratch value reused by every page for each registry read. Each read replaces it, so
            // no page depends on a value left by another.
            int regValue = 0;

            #region Display Page "MainLocoLocoName"
            // Names starting with "MainLocoName" are built by
            // erzeugeGrundausstattungMainMoreLocationName instead of the switch. The item is
            // passed by ref. Returning here also skips the header text assignment below.
            if (item.Name.StartsWith("MainLocoName")) { // -2
                erzeugeGrundausstattungMainMoreLocationName(ref item);
                return;
            }
            #endregion

            // Runs for every entry that reaches the switch, including names that match no case.
            senseHeaderCtrl.Text = "WeldeLio";

            // Matches the exact entry name. A name with no case adds no children, so
            // Children.Count stays 0 and the guard above lets the next expansion run through this
            // path again.
            switch (item.Name.ToString()) {

                #region Display Page "Backup / Restore Settings"
                // Backup/restore page. It has three parts: a filename box with a backup button, a
                // combo of existing backup files with a restore button, and two cleanup buttons.
                case "MainInvisibleBackupRestoreSettings": // -3
                    // Divider names are "DividerItem" plus the post-incremented form counter
                    // formatted "0#". This gives at least two digits, so 7 becomes "DividerItem07"
                    // and 123 becomes "DividerItem123". Every divider built on any page gets a
                    // distinct name.
                    item.Children.Add(new SensePanelDividerItem("DividerItem" + (_itmCounter++).ToString("0#"), lang.Get("IDLC_BACKUPCURRENTSETTINGS")));

                    #region pane where to backup things
                    // The date and the time in the default filename are taken from this single
                    // instant, so they cannot straddle a minute change.
                    DateTime dt = System.DateTime.Now;
                    SensePanelTextboxItem itmTextInvisibleSettingsFilename = new SensePanelTextboxItem("TextInvisibleSettingsFilename");
                    itmTextInvisibleSettingsFilename.LayoutSytle = SenseTexboxLayoutStyle.Horizontal;
                    itmTextInvisibleSettingsFilename.LabelWidth = 30;
                    itmTextInvisibleSettingsFilename.ShowSeparator = false;
                    itmTextInvisibleSettingsFilename.LabelText = lang.Get("IDLC_NAMEOFSETTINGSFILE");
                    string ipTextstring = "";
                    // The default filename is the localized prefix followed by the short date, "_"
                    // and the short time. The next four replacements remove characters that cannot
                    // appear in a file name.
                    ipTextstring = lang.Get("IDLC_BACKUP") + dt.ToShortDateString();
                    ipTextstring += "_" + dt.ToShortTimeString();
                    // Trace with a culture giving "12/05/2010" and "17:13":
                    // "<prefix>12/05/2010_17:13" becomes "<prefix>12-05-2010_17.13". Slashes and
                    // backslashes become "-", and colons and commas become ".".
                    ipTextstring = ipTextstring.Replace("/", "-");
                    ipTextstring = ipTextstring.Replace(@"\", "-");
                    ipTextstring = ipTextstring.Replace(":", ".");
                    ipTextstring = ipTextstring.Replace(",", ".");
                    // Limits how many characters the user can type into the filename box.
                    itmTextInvisibleSettingsFilename.MaxLength = 30;
                    itmTextInvisibleSettingsFilename.Text = ipTextstring;
                    item.Children.Add(itmTextInvisibleSettingsFilename);
                    #endregion

                    #region button to start backup
                    // Backup button. Clicking it runs OnClickBackupSettings; the filename textbox
                    // above sits next to it on the same page.
                    SensePanelButtonItem itmButtonInvisibleBackupSettings = new SensePanelButtonItem("ButtonBackupInvisibleSettings");

                    itmButtonInvisibleBackupSettings.Enabled = true;
                    itmButtonInvisibleBackupSettings.Text = lang.Get("IDLC_BACKUPSETTINGS");
                    itmButtonInvisibleBackupSettings.LabelText = lang.Get("IDLC_BACKUPCURRENTSETTINGS");
                    itmButtonInvisibleBackupSettings.OnClick += new SensePanelButtonItem.ClickEventHandler(OnClickBackupSettings);

                    item.Children.Add(itmButtonInvisibleBackupSettings);
                    #endregion

                    #region restore items (display whats their but offer only "last" one
                    // Second section of the page: restoring from one of the existing backup files.
                    item.Children.Add(new SensePanelDividerItem("DividerItem" + (_itmCounter++).ToString("0#"), lang.Get("IDLC_RESTORESETTINGS")));

                    #region new combobox to combine similar backups
                    SensePanelComboItem ComboBackupFilesLoco = new StedySoft.SenseSDK.SensePanelComboItem("ComboBackupFilesLoco");
                    // Records the combo's default height before anything changes it. Each page
                    // that builds a combo overwrites this form field with that page's value.
                    globalComboHeight = ComboBackupFilesLoco.Height;

                    // CreateSubKey opens the key, or creates it when it is absent, under
                    // HKEY_CURRENT_USER. The key is closed right after the one read, and the
                    // default path is used when no "SDCard" value exists.
                    RegistryKey regkeyTemp = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\VelriTro");
                    string tempPath = (string)regkeyTemp.GetValue("SDCard", @"\Storage Card\");
                    regkeyTemp.Close();
                    // "_VelriTro" is appended with no separator, so the stored SDCard path must
                    // end in a backslash. The default gives "\Storage Card\_VelriTro".
                    tempPath += @"_VelriTro";

                    // Path.GetDirectoryName(tempPath + "\Loco_") is tempPath itself, and
                    // Path.GetFileName(tempPath + "\Loco_*.loco") is the search pattern
                    // "Loco_*.loco". If the folder does not exist, an empty array is used and the
                    // combo gets no entries.
                    string[] backupFilesInFolder = Directory.Exists(Path.GetDirectoryName(tempPath + @"\Loco_")) ? System.IO.Directory.GetFiles(Path.GetDirectoryName(tempPath + @"\Loco_"), Path.GetFileName(tempPath + @"\Loco_*.loco")) : new string[0];
                    string tempChoice = "";

                    // Each match becomes a combo entry holding only the part between "Loco_" and
                    // ".loco". Every entry carries the same value "a", so entries can be told
                    // apart only by their text.
                    foreach (string str in backupFilesInFolder) {
                        try {
                            // The +6 skips the final backslash and the five characters of "Loco_".
                            // For "\Storage Card\_VelriTro\Loco_Work1.loco", this gives
                            // "Work1.loco", and the next line cuts it to "Work1". A name that
                            // fails either Substring is dropped silently by the empty catch.
                            tempChoice = str.Substring(str.LastIndexOf(@"\") + 6);
                            tempChoice = tempChoice.Substring(0, tempChoice.LastIndexOf(".loco"));
                            ComboBackupFilesLoco.Items.Add(new SensePanelComboItem.Item(tempChoice, "a"));
                        }
                        catch {
                        }
                    }

                    // If setting index 0 throws, for example when no backup file was found, the
                    // exception is swallowed and the combo is added with no selection.
                    try {
                        ComboBackupFilesLoco.SelectedIndex = 0;
                    }
                    catch { }

                    // The change handler is attached only after the initial selection. Setting
                    // SelectedIndex above therefore cannot trigger
                    // OnComboBackupFilesLocoIndexChanged while the page is still being built.
                    ComboBackupFilesLoco.OnSelectedIndexChanged += new SensePanelComboItem.SelectedIndexChangedEventHandler(OnComboBackupFilesLocoIndexChanged);
                    item.Children.Add(ComboBackupFilesLoco);

                    // lets try to find out date of backups (upper right -> below the combo)
                    try {
                        // Rebuilds the full path of the selected backup,
                        // "<SDCard>_VelriTro\Loco_<name>.loco", and shows that file's date in the
                        // combo label. This SDCard path comes from regkeyCHTS, not from the
                        // Software\VelriTro key read above.
                        string combotext = "";
                        combotext = ComboBackupFilesLoco.SelectedText;
                        string fileCheck = "";
                        string storagePath = (string)regkeyCHTS.GetValue("SDCard", @"\Storage Card\");

                        fileCheck = storagePath + "_VelriTro"+@"\Loco_" + combotext + ".loco";

                        // When the file does not exist, the label is left unset; only an exception
                        // in this block produces the "---" text.
                        if (File.Exists(fileCheck)) {
                            FileInfo f = new FileInfo(fileCheck);
                            // Despite the variable name, this is the file's creation time, not its
                            // last write time. That value becomes the displayed backup date.
                            DateTime lastmod = f.CreationTime;

                            ComboBackupFilesLoco.LabelText = lang.Get("IDLC_DATEOFBACKUP") + ": " + lastmod.ToShortDateString() + " " + lastmod.ToShortTimeString();
                        }
                    }
                    catch {
                        // Any exception while reading the selection, the registry or the file info
                        // ends up here, and the label then shows the placeholder instead of a
                        // date.
                        ComboBackupFilesLoco.LabelText = lang.Get("IDLC_DATEOFBACKUP") + ": ---";
                    }

                    // Restore button. Its label is the localized note that restoring needs a
                    // restart, and a click runs OnClickRestoreBackupSettings.
                    SensePanelButtonItem itmButtonInvisibleStoredSettings = new SensePanelButtonItem("ButtonRestoreInvisibleStoredSettings");

                    itmButtonInvisibleStoredSettings.Enabled = true;
                    itmButtonInvisibleStoredSettings.Text = lang.Get("IDLC_RESTORECHOSENSETTINGS");
                    itmButtonInvisibleStoredSettings.LabelText = lang.Get("IDLC_RESTORESEETINGSNEEDSRESTART");
                    itmButtonInvisibleStoredSettings.OnClick += new SensePanelButtonItem.ClickEventHandler(OnClickRestoreBackupSettings);

                    item.Children.Add(itmButtonInvisibleStoredSettings);
                    #endregion
                    #endregion

                    #region cleaning up (deleting Settings, Log-Files)
                    // Third section: buttons that delete old stored settings and log files.
                    item.Children.Add(new SensePanelDividerItem("DividerItem" + (_itmCounter++).ToString("0#"), lang.Get("IDLC_CLEANINGUPOUTDATEDFILES")));

                    #region delete stored settings older 30 days

                    // Button that runs OnClickDeleteOlderStoredSettings. Its label text comes
                    // entirely from the language table.
                    SensePanelButtonItem itmButtonClean30Days = new SensePanelButtonItem("ButtonDeleteAllOlderStoredSettings");

                    itmButtonClean30Days.Enabled = true;
                    itmButtonClean30Days.Text = lang.Get("IDLC_DELETEOLDSTOREDSETTINGS");
                    itmButtonClean30Days.LabelText = lang.Get("IDLC_DELETEOLDSETTINGSTEXT");
                    itmButtonClean30Days.OnClick += new SensePanelButtonItem.ClickEventHandler(OnClickDeleteOlderStoredSettings);

                    item.Children.Add(itmButtonClean30Days);

                    #endregion

                    #region deleting Log-Files of chscan_scanner
                    SensePanelButtonItem itmButtonCleanLogs = new SensePanelButtonItem("ButtonDeleteAllOlderLogFiles");

                    itmButtonCleanLogs.Enabled = true;
                    itmButtonCleanLogs.Text = lang.Get("IDLC_DELETEOLDLOGFILES");
                    // tempPath is reused for the log folder,
                    // "<SDCard>_VelriTro\Logging\WeldeLio_LocationChanges". The folder is shown in
                    // the label so the user sees which folder the button clears.
                    tempPath = (string)regkeyCHTS.GetValue("SDCard", @"\Storage Card\");
                    tempPath = tempPath + "_VelriTro"+ @"\Logging\WeldeLio_LocationChanges";
                    itmButtonCleanLogs.LabelText = lang.Get("IDLC_DELETELOGSIN") + " " + tempPath;
                    itmButtonCleanLogs.OnClick += new SensePanelButtonItem.ClickEventHandler(OnClickDeleteAllOlderLogFiles);

                    item.Children.Add(itmButtonCleanLogs);

                    #endregion
                    #endregion
                    break;
                #endregion

                #region Display Page "Location"
                // Location page for the current cell tower curLocationTowerId. The user can attach
                // the tower to an existing name or a new name, or toggle its X-cell entry.
                case "MainLocoLocation": // -4
                    item.Children.Add(new SensePanelDividerItem("DividerItem" + (_itmCounter++).ToString("0#"), lang.Get("IDLC_INFORMATION")));

                    SensePanelItem itmPanelInformationCurLoc = new SensePanelItem("PanelInformationCurLoc");

                    itmPanelInformationCurLoc.ButtonAnimation = _buttonAnimation;
                    // The info panel is 86 pixels tall on VGA screens and 60 otherwise.
                    itmPanelInformationCurLoc.Height = _isVGA() ? 86 : 60;// 84
                    itmPanelInformationCurLoc.SecondaryText = lang.Get("IDLC_CURLOCINFO");
                    itmPanelInformationCurLoc.SecondaryTextAlignment = SenseFont.PanelTextAlignment.Left;

                    item.Children.Add(itmPanelInformationCurLoc);

                    // The divider shows the tower id that both save buttons on this page will
                    // store.
                    item.Children.Add(new SensePanelDividerItem("DividerItem" + (_itmCounter++).ToString("0#"), lang.Get("IDLC_SAVECURRENTCELL") + " " + curLocationTowerId));

                    SensePanelComboItem itmSingleLocationList = new StedySoft.SenseSDK.SensePanelComboItem("ComboSingleLocationList");
                    // Index 0 is always this placeholder, with value "unknown". Every real name
                    // from locoNameList gets the value "-", so the value separates "nothing
                    // chosen" from a real choice.
                    itmSingleLocationList.Items.Add(new SensePanelComboItem.Item("<" + lang.Get("IDLC_NOTHINGCHOSEN") + ">", "unknown"));
                    globalComboHeight = itmSingleLocationList.Height;

                    // Names appear in the order locoNameList already has; nothing is sorted here.
                    foreach (string s in locoNameList) {
                        itmSingleLocationList.Items.Add(new SensePanelComboItem.Item(s, "-"));
                    }
                    itmSingleLocationList.LabelText = lang.Get("IDLC_CHOOSEEXISTINGNAME") + ":";

                    // show current location or else set it
                    string resTempName = (string)regkeyWeldeLioLocation.GetValue(curLocationTowerId, "");
                    // regkeyWeldeLioLocation stores, per tower id, a string whose text before the
                    // first ':' is the location name. A missing entry reads as "" and selects the
                    // placeholder.
                    if (resTempName == "") {
                        itmSingleLocationList.SelectedIndex = 0;
                    }
                    else {
                        // Example: a stored "Home:..." gives "Home", which is then selected by
                        // text. A value with no ':' makes IndexOf return -1, so Substring throws.
                        // That exception, or any other from the SelectedText assignment, falls
                        // back to the placeholder.
                        try {
                            resTempName = resTempName.Substring(0, resTempName.IndexOf(":"));
                            itmSingleLocationList.SelectedText = resTempName;
                        }
                        catch {
                            itmSingleLocationList.SelectedIndex = 0;
                        }
                    }
                    // As with the backup combo, the handler is attached after the initial
                    // selection, so restoring the stored name does not run
                    // OnComboSingleLocationListValueChanged.
                    itmSingleLocationList.OnSelectedIndexChanged += new SensePanelComboItem.SelectedIndexChangedEventHandler(OnComboSingleLocationListValueChanged);
                    itmSingleLocationList.ShowSeparator = false;
                    item.Children.Add(itmSingleLocationList);

                    // Saves the tower to the name chosen in the combo above. The button text ends
                    // in "---" when built, and the label shows the tower id.
                    SensePanelButtonItem itmButtonSaveLocationToComboName = new StedySoft.SenseSDK.SensePanelButtonItem("ButtonSaveLocationToComboName");
                    itmButtonSaveLocationToComboName.Enabled = true;
                    itmButtonSaveLocationToComboName.Text = lang.Get("IDLC_SAVETO") + " ---";
                    itmButtonSaveLocationToComboName.LabelText = lang.Get("IDLC_SAVECELL") + ": " + curLocationTowerId;
                    itmButtonSaveLocationToComboName.Visible = true;
                    // Both save buttons on this page are wired to the same OnClickSaveCell
                    // handler.
                    itmButtonSaveLocationToComboName.OnClick += new SensePanelButtonItem.ClickEventHandler(OnClickSaveCell);
                    item.Children.Add(itmButtonSaveLocationToComboName);

                    item.Children.Add(new SensePanelDividerItem("DividerItem" + (_itmCounter++).ToString("0#"), lang.Get("IDLC_SAVETONEWLOCATION")));

                    // Textbox for a new location name, starting empty. The second save button
                    // below uses the same OnClickSaveCell handler.
                    SensePanelTextboxItem itmSingleNewLocationName = new StedySoft.SenseSDK.SensePanelTextboxItem("TextSingleNewLocationName");
                    itmSingleNewLocationName.LayoutSytle = SenseTexboxLayoutStyle.Horizontal;
                    itmSingleNewLocationName.LabelWidth = 25;
                    itmSingleNewLocationName.ShowSeparator = false;
                    itmSingleNewLocationName.LabelText = lang.Get("IDLC_ENTERNEWNAMEFORLOCO");
                    itmSingleNewLocationName.Text = "";
                    item.Children.Add(itmSingleNewLocationName);

                    SensePanelButtonItem itmButtonSaveLocationToTextName = new StedySoft.SenseSDK.SensePanelButtonItem("ButtonSaveLocationToTextName");
                    itmButtonSaveLocationToTextName.Enabled = true;
                    itmButtonSaveLocationToTextName.Text = lang.Get("IDLC_SAVETONEWLOCATION");
                    itmButtonSaveLocationToTextName.LabelText = lang.Get("IDLC_SAVECELL") + ": " + curLocationTowerId;
                    itmButtonSaveLocationToTextName.Visible = true;
                    itmButtonSaveLocationToTextName.OnClick += new SensePanelButtonItem.ClickEventHandler(OnClickSaveCell);
                    item.Children.Add(itmButtonSaveLocationToTextName);

                    item.Children.Add(new SensePanelDividerItem("DividerItem" + (_itmCounter++).ToString("0#"), lang.Get("IDLC_ADDITIONALOPTIONS")));

                    SensePanelButtonItem buttonAddCurrentCellToXCell = new StedySoft.SenseSDK.SensePanelButtonItem("ButtonAddCurrentCellToXCell");
                    buttonAddCurrentCellToXCell.Enabled = true;

                    // An empty or missing X-cell entry for this tower makes the button read "add";
                    // any stored value makes it read "remove". Both states use
                    // OnClickAddCellToXCellList. The text reflects the registry only at build
                    // time, since this page is built once.
                    string xCellSaveName = (string)regkeyWeldeLioXCell.GetValue(curLocationTowerId, "");
                    if (xCellSaveName == "") {
                        buttonAddCurrentCellToXCell.Text = lang.Get("IDLC_ADDCELLTOXCELLLIST");
                        buttonAddCurrentCellToXCell.LabelText = lang.Get("IDLC_ADDTOXCELL") + ": " + curLocationTowerId;
                    }
                    else {
                        buttonAddCurrentCellToXCell.Text = lang.Get("IDLC_REMOVECELLFROMXCELLLIST");
                        buttonAddCurrentCellToXCell.LabelText = lang.Get("IDLC_REMOVEFROMXCELL") + ": " + curLocationTowerId;
                    }
                    buttonAddCurrentCellToXCell.Visible = true;
                    buttonAddCurrentCellToXCell.OnClick += new SensePanelButtonItem.ClickEventHandler(OnClickAddCellToXCellList);
                    item.Children.Add(buttonAddCurrentCellToXCell);
                    break;
                #endregion

                #region Display Page "Modes"
                // Cell mode page. It has the mode combo (off, lookup, record), save controls for
                // recorded cells, and a checkbox list of every recorded cell.
                case "MainLocoModeCell":// -5
                    item.Children.Add(new SensePanelDividerItem("DividerItem" + (_itmCounter++).ToString("0#"), lang.Get("IDLC_LOCATIONMODES")));

                    #region combobox to select mode: off, lookup, record
                    SensePanelComboItem itmComboCellMode = new StedySoft.SenseSDK.SensePanelComboItem("ComboCellMode");
                    globalComboHeight = itmComboCellMode.Height;
                    // Unlike the name combos, this handler is attached before the items and the
                    // initial SelectedValue are set. Any change event the control raises for that
                    // assignment therefore reaches OnComboCellModeChanged while the page is being
                    // built.
                    itmComboCellMode.OnSelectedIndexChanged += new SensePanelComboItem.SelectedIndexChangedEventHandler(OnComboCellModeChanged);
                    itmComboCellMode.LabelText = lang.Get("IDLC_CELLLOCATIONMODE");

                    // Item values "0", "1" and "2" match the stored integer converted to a string,
                    // which is how the saved mode is found below.
                    itmComboCellMode.Items.Add(new SensePanelComboItem.Item(lang.Get("IDLC_OFF"), "0"));
                    itmComboCellMode.Items.Add(new SensePanelComboItem.Item(lang.Get("IDLC_LOOKUPMODE"), "1"));
                    itmComboCellMode.Items.Add(new SensePanelComboItem.Item(lang.Get("IDLC_RECORDMODE"), "2"));

                    // 99 serves as the "missing" marker. A missing value is written back as 0
                    // (off), so the first opening persists the default. A stored 99 is treated the
                    // same way and reset to 0.
                    regValue = (int)regkeyWeldeLioSettings.GetValue("ComboCellMode", 99);
                    if (regValue == 99) { regkeyWeldeLioSettings.SetValue("ComboCellMode", 0); regValue = 0; }

                    string resCellMode = regValue.ToString();
                    // A stored number with no matching item, such as 7, falls back to "0" if the
                    // SelectedValue assignment throws.
                    try {
                        itmComboCellMode.SelectedValue = resCellMode;
                    }
                    catch {
                        itmComboCellMode.SelectedValue = "0";
                    }

                    item.Children.Add(itmComboCellMode);
                    #endregion

                    item.Children.Add(new SensePanelDividerItem("DividerItem" + (_itmCounter++).ToString("0#"), lang.Get("IDLC_SAVERECORDEDCELLS")));

                    #region Combobox to chose saved cell lists
                    SensePanelComboItem itmRecordedLocationList = new StedySoft.SenseSDK.SensePanelComboItem("ComboRecordedLocationList");
                    // Same layout as the location page: the placeholder at index 0, then every
                    // name with value "-".
                    itmRecordedLocationList.Items.Add(new SensePanelComboItem.Item("<" + lang.Get("IDLC_NOTHINGCHOSEN") + ">", "unknown"));

                    foreach (string s in locoNameList) {
                        itmRecordedLocationList.Items.Add(new SensePanelComboItem.Item(s, "-"));
                    }

                    itmRecordedLocationList.LabelText = lang.Get("IDLC_CHOOSEEXISTINGNAME") + ":";
                    // Index 0 always exists here because the placeholder was added first, so no
                    // try is needed.
                    itmRecordedLocationList.SelectedIndex = 0;

                    // Attached after the initial selection, so building the page does not call
                    // OnComboRecordedLocationListValueChanged.
                    itmRecordedLocationList.OnSelectedIndexChanged += new SensePanelComboItem.SelectedIndexChangedEventHandler(OnComboRecordedLocationListValueChanged);
                    itmRecordedLocationList.ShowSeparator = false;
                    item.Children.Add(itmRecordedLocationList);

                    #endregion

                    #region write down the checked recorded cells to a chosed cell list
                    // Saves the checked recorded cells to the name chosen in the combo. Both save
                    // buttons in this section run OnClickSaveRecordedCells.
                    SensePanelButtonItem itmButtonSaveRecordedLocationsToComboName = new StedySoft.SenseSDK.SensePanelButtonItem("ButtonSaveRecordedLocationsToComboName");
                    itmButtonSaveRecordedLocationsToComboName.Enabled = true;
                    itmButtonSaveRecordedLocationsToComboName.Text = lang.Get("IDLC_SAVECHECKEDCELLSTO") + " ---";
                    itmButtonSaveRecordedLocationsToComboName.LabelText = lang.Get("IDLC_SAVETOCHOSENLOCATION");
                    itmButtonSaveRecordedLocationsToComboName.Visible = true;
                    itmButtonSaveRecordedLocationsToComboName.OnClick += new SensePanelButtonItem.ClickEventHandler(OnClickSaveRecordedCells);
                    item.Children.Add(itmButtonSaveRecordedLocationsToComboName);
                    #endregion

                    #region give a new name / load again alter name into the textbox select if switching combobox
                    item.Children.Add(new SensePanelDividerItem("DividerItem" + (_itmCounter++).ToString("0#"), lang.Get("IDLC_SAVETONEWLOCATION")));

                    // Textbox for a new name. The button after it saves the checked recorded cells
                    // under that name through the same handler.
                    SensePanelTextboxItem itmRecordedNewLocationName = new StedySoft.SenseSDK.SensePanelTextboxItem("TextRecordedNewLocationName");
                    itmRecordedNewLocationName.LayoutSytle = SenseTexboxLayoutStyle.Horizontal;
                    itmRecordedNewLocationName.LabelWidth = 25;
                    itmRecordedNewLocationName.ShowSeparator = false;
                    itmRecordedNewLocationName.LabelText = lang.Get("IDLC_ENTERNEWNAMEFORLOCO");
                    itmRecordedNewLocationName.Text = "";
                    item.Children.Add(itmRecordedNewLocationName);

                    SensePanelButtonItem itmButtonSaveRecordedLocationsToTextName = new StedySoft.SenseSDK.SensePanelButtonItem("ButtonSaveRecordedLocationsToTextName");
                    itmButtonSaveRecordedLocationsToTextName.Enabled = true;
                    itmButtonSaveRecordedLocationsToTextName.Text = lang.Get("IDLC_SAVECHECKEDCELLSTONEWNAME");
                    itmButtonSaveRecordedLocationsToTextName.LabelText = lang.Get("IDLC_SAVETONEWLOCATION");
                    itmButtonSaveRecordedLocationsToTextName.Visible = true;
                    itmButtonSaveRecordedLocationsToTextName.OnClick += new SensePanelButtonItem.ClickEventHandler(OnClickSaveRecordedCells);
                    item.Children.Add(itmButtonSaveRecordedLocationsToTextName);
                    #endregion

                    // erzeuge listmenü
                    item.Children.Add(new SensePanelDividerItem("DividerItem" + (_itmCounter++).ToString("0#"), lang.Get("IDLC_RECORDEDCELLS")));

                    #region pane in which there is every recorded cell if it is checked
                    #region checkbox to invert all checks
                    // Starts checked, matching the initial state of every recorded cell row below,
                    // and its changes go to OnCheckCheckAllStatusChanged.
                    SensePanelCheckboxItem checkCheckAll = new StedySoft.SenseSDK.SensePanelCheckboxItem("checkCheckAll");
                    checkCheckAll.ButtonAnimation = _buttonAnimation;
                    checkCheckAll.ProcessEntireButton = _processEntireButton; //123654
                    checkCheckAll.PrimaryText = lang.Get("IDLC_CHECKUNCHECKALL");
                    checkCheckAll.Status = ItemStatus.Check;
                    // globalCheckboxHeight keeps the default checkbox height before this item is
                    // shrunk. The next line scales the item to 5/7 with integer division, so 56
                    // becomes 40.
                    globalCheckboxHeight = checkCheckAll.Height;
                    checkCheckAll.Height = checkCheckAll.Height*5/7; // force
                    checkCheckAll.OnStatusChanged += new SensePanelCheckboxItem.StatusEventHandler(OnCheckCheckAllStatusChanged);
                    item.Children.Add(checkCheckAll);
                    #endregion
                    #region display all recorded cells, connect to their location if exists
                    // Each value name under regkeyWeldeLioRecord is a recorded cell id, and its
                    // value is expected to be a timestamp. Each row is named
                    // "CheckItemRecord<counter>", with counter starting at 1.
                    string[] valueNames = regkeyWeldeLioRecord.GetValueNames();
                    int counter = 1;

                    foreach (string s in valueNames) {
                        // delete old "dummies" (I was able to produce them only by hand editing Registry!) begin with 0-... -> are deleted now
                        if (s.StartsWith("0-")) {
                            try {
                                regkeyWeldeLioRecord.DeleteValue(s);
                            }
                            catch { }
                            counter++;
                            continue;
                        }

                        string val = (string)regkeyWeldeLioRecord.GetValue(s, "");
                        DateTime t = new DateTime();

                        SensePanelCheckboxItem checkItemRecord = new StedySoft.SenseSDK.SensePanelCheckboxItem("CheckItemRecord" + counter.ToString());
                        checkItemRecord.ButtonAnimation = _buttonAnimation;
                        checkItemRecord.ProcessEntireButton = _processEntireButton; //123654
                        checkItemRecord.PrimaryText = s;
                        try {
                            // "yyyyMMdd;HHmmss" parses, for example, "20101205;171357" as 5
                            // December 2010 17:13:57. The null provider means the current culture,
                            // which also formats the result. A value in any other format is shown
                            // raw by the catch.
                            t = DateTime.ParseExact(val, @"yyyyMMdd;HHmmss", null);
                            checkItemRecord.SecondaryText = t.ToString();
                        }
                        catch {
                            checkItemRecord.SecondaryText = val;
                        }
                        // "netdrin" is only a marker for "no location entry". When the cell has a
                        // location, the name before ':' is appended in parentheses. If there is no
                        // ':', the Substring exception is swallowed and the whole stored value is
                        // appended.
                        string tempResultExists = (string)regkeyWeldeLioLocation.GetValue(s, "netdrin");
                        if (tempResultExists != @"netdrin") {

                            try {
                                tempResultExists = tempResultExists.Substring(0, tempResultExists.IndexOf(':'));
                            }
                            catch {
                            }
                            checkItemRecord.SecondaryText += @" (" + tempResultExists + @")";
                        }

                        // Every recorded cell starts checked, so the save and delete buttons act
                        // on all of them unless the user unchecks some.
                        checkItemRecord.Status = ItemStatus.Check;
                        item.Children.Add(checkItemRecord);
                        counter++;
                    }
                    #endregion
                    #endregion

                    item.Children.Add(new SensePanelDividerItem("DividerItem" + (_itmCounter++).ToString("0#"), lang.Get("IDLC_ADDITIONALOPTIONS")));

                    // Delete button for the checked recorded cells, handled by
                    // OnClickDeleteRecordedCells.
                    SensePanelButtonItem itmButtonDeleteRecordedLocations = new StedySoft.SenseSDK.SensePanelButtonItem("ButtonDeleteSelectedRecordedLocations");
                    itmButtonDeleteRecordedLocations.Enabled = true;
                    itmButtonDeleteRecordedLocations.Text = lang.Get("IDLC_DELETESELECTEDRECORDEDCELLS");
                    itmButtonDeleteRecordedLocations.LabelText = lang.Get("IDLC_DELETESELECTEDCELLS");
                    itmButtonDeleteRecordedLocations.Visible = true;
                    itmButtonDeleteRecordedLocations.OnClick += new SensePanelButtonItem.ClickEventHandler(OnClickDeleteRecordedCells);
                    item.Children.Add(itmButtonDeleteRecordedLocations);
                    break;
                #endregion


                #region Display Page "Modes"
                // Wi-Fi mode page. It has the mode combo, save controls, an update button and a
                // checkbox list of the current scan, with the strongest access point pre-checked.
                case "MainLocoModeWifi": // -6

                    item.Children.Add(new SensePanelDividerItem("DividerItem" + (_itmCounter++).ToString("0#"), lang.Get("IDLC_LOCATIONMODES")));

                    #region combobox to select mode: off, lookup, record
                    SensePanelComboItem itmComboWifiMode = new SensePanelComboItem("ComboWifiMode");
                    globalComboHeight = itmComboWifiMode.Height;
                    // Attached before the items and the initial value, as on the cell mode page,
                    // so OnComboWifiModeChanged may see the initial SelectedValue assignment.
                    itmComboWifiMode.OnSelectedIndexChanged += new SensePanelComboItem.SelectedIndexChangedEventHandler(OnComboWifiModeChanged);
                    itmComboWifiMode.LabelText = lang.Get("IDLC_WIFILOCATIONMODE");

                    itmComboWifiMode.Items.Add(new SensePanelComboItem.Item(lang.Get("IDLC_OFF"), "0"));
                    itmComboWifiMode.Items.Add(new SensePanelComboItem.Item(lang.Get("IDLC_LOOKUPMODE"), "1"));
                    // Values "0", "1" and "2". The third option is lookup used only together with
                    // the X-cell list.
                    itmComboWifiMode.Items.Add(new SensePanelComboItem.Item(lang.Get("IDLC_LOOKUPMODEIFXCELL"), "2"));

                    // Same pattern as the cell mode: 99 marks a missing value, which is saved as 0
                    // and shown as "off".
                    regValue = (int)regkeyWeldeLioSettings.GetValue("ComboWifiMode", 99);
                    if (regValue == 99) { regkeyWeldeLioSettings.SetValue("ComboWifiMode", 0); regValue = 0; }

                    string resWifiMode = regValue.ToString();
                    // A stored value with no matching item falls back to "0" if the assignment
                    // throws.
                    try {
                        itmComboWifiMode.SelectedValue = resWifiMode;
                    }
                    catch { 
                    itmComboWifiMode.SelectedValue = "0";
                    }

                    item.Children.Add(itmComboWifiMode);
                    #endregion

                    item.Children.Add(new SensePanelDividerItem("DividerItem" + (_itmCounter++).ToString("0#"), lang.Get("IDLC_SAVEFOUNDWIFI")));

                    #region Combobox to chose saved wifi lists
                    // Placeholder at index 0, then every name from locoNameList with value "-".
                    // Index 0 is selected before the handler is attached.
                    SensePanelComboItem itmFoundWifiLocationList = new StedySoft.SenseSDK.SensePanelComboItem("ComboFoundWifiLocationList");
                    itmFoundWifiLocationList.Items.Add(new SensePanelComboItem.Item("<" + lang.Get("IDLC_NOTHINGCHOSEN") + ">", "unknown"));

                    foreach (string s in locoNameList) {
                        itmFoundWifiLocationList.Items.Add(new SensePanelComboItem.Item(s, "-"));
                    }
                    itmFoundWifiLocationList.LabelText = lang.Get("IDLC_CHOOSEEXISTINGNAME") + ":";
                    itmFoundWifiLocationList.SelectedIndex = 0;

                    itmFoundWifiLocationList.OnSelectedIndexChanged += new SensePanelComboItem.SelectedIndexChangedEventHandler(OnComboFoundWifiLocationListValueChanged);
                    itmFoundWifiLocationList.ShowSeparator = false;
                    item.Children.Add(itmFoundWifiLocationList);

                    #endregion

                    #region write down the checked found wifi to a chosed wifi list
                    // Saves the checked access points to the chosen name. Both save buttons in
                    // this section use OnClickSaveFoundWifi.
                    SensePanelButtonItem itmButtonSaveFoundWifiLocationsToComboName = new StedySoft.SenseSDK.SensePanelButtonItem("ButtonSaveFoundWifiLocationsToComboName");
                    itmButtonSaveFoundWifiLocationsToComboName.Enabled = true;
                    itmButtonSaveFoundWifiLocationsToComboName.Text = lang.Get("IDLC_SAVECHECKEDWIFITO") + " ---";
                    itmButtonSaveFoundWifiLocationsToComboName.LabelText = lang.Get("IDLC_SAVETOCHOSENLOCATION");
                    itmButtonSaveFoundWifiLocationsToComboName.Visible = true;
                    itmButtonSaveFoundWifiLocationsToComboName.OnClick += new SensePanelButtonItem.ClickEventHandler(OnClickSaveFoundWifi);
                    item.Children.Add(itmButtonSaveFoundWifiLocationsToComboName);
                    #endregion

                    #region give a new name / load again alter name into the textbox select if switching combobox
                    item.Children.Add(new SensePanelDividerItem("DividerItem" + (_itmCounter++).ToString("0#"), lang.Get("IDLC_SAVETONEWLOCATION")));

                    // Textbox for a new name. The button below saves the checked access points
                    // under it.
                    SensePanelTextboxItem itmFoundWifiNewLocationName = new StedySoft.SenseSDK.SensePanelTextboxItem("TextFoundWifiNewLocationName");
                    itmFoundWifiNewLocationName.LayoutSytle = SenseTexboxLayoutStyle.Horizontal;
                    itmFoundWifiNewLocationName.LabelWidth = 25;
                    itmFoundWifiNewLocationName.ShowSeparator = false;
                    itmFoundWifiNewLocationName.LabelText = lang.Get("IDLC_ENTERNEWNAMEFORLOCO");
                    itmFoundWifiNewLocationName.Text = "";
                    item.Children.Add(itmFoundWifiNewLocationName);

                    SensePanelButtonItem itmButtonSaveFoundWifiLocationsToTextName = new StedySoft.SenseSDK.SensePanelButtonItem("ButtonSaveFoundWifiLocationsToTextName");
                    itmButtonSaveFoundWifiLocationsToTextName.Enabled = true;
                    itmButtonSaveFoundWifiLocationsToTextName.Text = lang.Get("IDLC_SAVECHECKEDWIFITONEWNAME");
                    itmButtonSaveFoundWifiLocationsToTextName.LabelText = lang.Get("IDLC_SAVETONEWLOCATION");
                    itmButtonSaveFoundWifiLocationsToTextName.Visible = true;
                    itmButtonSaveFoundWifiLocationsToTextName.OnClick += new SensePanelButtonItem.ClickEventHandler(OnClickSaveFoundWifi);
                    item.Children.Add(itmButtonSaveFoundWifiLocationsToTextName);
                    #endregion

                    // erzeuge listmenü
                    item.Children.Add(new SensePanelDividerItem("DividerItem" + (_itmCounter++).ToString("0#"), lang.Get("IDLC_FOUNDWIFI")));

                    #region button to check all every X seconds

                    // Button that runs OnClickUpdateFoundWifi to show the access points currently
                    // seen. The list below is built from the registry as it is when the page
                    // opens.
                    SensePanelButtonItem itmButtonUpdateFoundWifi = new StedySoft.SenseSDK.SensePanelButtonItem("ButtonUpdateFoundWifi");
                    itmButtonUpdateFoundWifi.Enabled = true;
                    itmButtonUpdateFoundWifi.Text = lang.Get("IDLC_UPDATEWIFINOW");
                    itmButtonUpdateFoundWifi.LabelText = lang.Get("IDLC_SHOWCURRENTWIFIACCESSPOINTS");
                    itmButtonUpdateFoundWifi.Visible = true;
                    itmButtonUpdateFoundWifi.OnClick += new SensePanelButtonItem.ClickEventHandler(OnClickUpdateFoundWifi);
                    item.Children.Add(itmButtonUpdateFoundWifi);
                    #endregion

                    #region pane in which there is every found wifi if it is checked
                    #region display all found wifi cells, connect to their location if exists
                    // Each value name under regkeyWeldeLioCurrentWlan is "<name>;;<rest>", and its
                    // value holds a timestamp followed by per-BSSID strength markers. The
                    // variables below are declared outside the loop and reused for each access
                    // point.
                    string[] currentWlanValueNames = regkeyWeldeLioCurrentWlan.GetValueNames();
                    int counterCurrentWLAN = 1;
                    string tempCheckWLANName = "";
                    string tempCheckWLANAdress = "";
                    int tempCheckWLANStrength = 0;
                    // Strengths are stored as magnitudes without the minus sign, so a smaller
                    // number means a stronger signal. Starting at 100 lets any nonzero average
                    // below 100 become the first candidate for strongest.
                    int tempCheckWLANStrengthLowest = 100;
                    int BSIDCalc=0;
                    // Stays null if no row produces a usable nonzero average; then no row is
                    // pre-checked.
                    SensePanelCheckboxItem strongestFoundWifi = null;
                    int strengthCalcOut=0, strengthCalcOutDivider=0;
                    string tempcalcDate="";
                    string tempCalc = "0";
                    string tempSingleStrength = "";
                    
                    foreach (string s in currentWlanValueNames) {
                        // Dummies alle löschen!
                        if (s.Length<=11) {
                            try {
                                regkeyWeldeLioCurrentWlan.DeleteValue(s);
                            }
                            catch { }
                            counterCurrentWLAN++;
                            continue;
                        }

                        string val = (string)regkeyWeldeLioCurrentWlan.GetValue(s, @"");
                        DateTime t = new DateTime();

                        // Rows are named "CheckItemFoundWifi<n>", with n starting at 1 and
                        // counting every value name, including deleted ones.
                        SensePanelCheckboxItem checkItemFoundWifi = new StedySoft.SenseSDK.SensePanelCheckboxItem("CheckItemFoundWifi" + counterCurrentWLAN.ToString());
                        checkItemFoundWifi.ButtonAnimation = _buttonAnimation;
                        checkItemFoundWifi.ProcessEntireButton = _processEntireButton; //123654

                        // Splits the value name at the first ";;": text before it becomes the row
                        // title, and everything after it becomes the Tag.
                        // "Cafe;;00:11:22:33:44:55;;x" gives the title "Cafe" and the Tag
                        // "00:11:22:33:44:55;;x". The +2 skips the two delimiter characters.
                        try
                        {
                            // formerly it was like: wifiInfo.Add(strNameSSID + ";;" + strMACAdressBSSID + ";;" + strCreateKeyName, strReceptionSSID);
                            tempCheckWLANName = s.Substring(0, s.IndexOf(@";;"));
                            tempCheckWLANAdress = s.Substring(s.IndexOf(@";;")+2);
                        }
                        catch { }
                        checkItemFoundWifi.PrimaryText = tempCheckWLANName;
                        // The row's Tag holds the part after the first ";;", separate from the
                        // displayed name.
                        checkItemFoundWifi.Tag = tempCheckWLANAdress;

                        // The value is split at the first "((": the part before it is the
                        // timestamp, and the part from "((" on holds the strength markers. Without
                        // "((", IndexOf returns -1, both Substring calls throw, and both catches
                        // fall back to the whole value.
                        try {
                            // now with average strength and different BSSIDs, formerly just the strength, will be  "052(0)-075(1)-060(2)-072(3)" (average) for "20101205;171357((0))-0000072" (1 BSSID)

                            try
                            {
                                // search for first '(('
                                // here in 'tempcalcDate', now it is the DateTime
                                tempcalcDate = val.Substring(0, val.IndexOf(@"(("));
                            }
                            catch { 
                                // formerly it was like: 5
                                tempcalcDate = val;
                            }

                            try
                            {
                                // search for first '(('
                                // here in 'tempCalc', now it is stuff with ((1))-
                                tempCalc = val.Substring(val.IndexOf(@"(("));
                            }
                            catch { 
                                tempCalc = val;
                            }

                            // The sum, the divisor and the marker index are reset for each access
                            // point, so averages never mix between rows.
                            BSIDCalc = 0;
                            strengthCalcOut = 0;
                            strengthCalcOutDivider = 0;

                            // Looks for the markers "((0))-" through "((5))-", so at most six
                            // BSSIDs count. Only the first occurrence of each marker is used. Each
                            // marker is six characters long, and the two characters right after it
                            // are read as that BSSID's strength.
                            for (int i = 0; i < 6; i++)
                            {
                                // returns the start index of the first occurrence of the specified "((1))-" in the current instance
                                BSIDCalc = tempCalc.IndexOf(@"((" + i.ToString() + @"))-");

                                if (BSIDCalc != -1)
                                {
                                    // since I search for hyphen as starting point I have to count from that position
                                    tempSingleStrength = tempCalc.Substring(BSIDCalc + 6, 2);
                                    // Trace: for the tail "((0))-72((1))-60", marker 0 is at index
                                    // 0 and Substring(6,2) gives "72"; marker 1 is at 8 and
                                    // Substring(14,2) gives "60". The sum is 132 over 2, an
                                    // average of 66. A non-numeric pair makes Convert.ToInt32
                                    // throw, and the outer catch then shows the raw value.
                                    strengthCalcOut = strengthCalcOut + System.Convert.ToInt32(tempSingleStrength);
                                    strengthCalcOutDivider = strengthCalcOutDivider + 1;
                                }
                            }

                            // calculate average strength
                            try
                            {
                                // Integer division truncates, so 133 over 2 gives 66. With no
                                // markers found, the divisor is 0, the DivideByZeroException lands
                                // in the catch, and the strength becomes 0.
                                tempCheckWLANStrength = strengthCalcOut / strengthCalcOutDivider;
                                // A zero average is never chosen as strongest. The strict < keeps
                                // the earlier row when two averages tie. The candidate is set
                                // before the date is parsed, so a row whose date fails to parse
                                // can still be pre-checked.
                                if (tempCheckWLANStrength != 0 && tempCheckWLANStrength < tempCheckWLANStrengthLowest)
                                {
                                    strongestFoundWifi = checkItemFoundWifi;
                                    tempCheckWLANStrengthLowest = tempCheckWLANStrength;
                                }
                            }
                            catch
                            {
                                tempCheckWLANStrength = 0;
                            }

                            // If the date part does not match "yyyyMMdd;HHmmss", the exception
                            // skips the text below, and the catch shows the raw value instead.
                            t = DateTime.ParseExact(tempcalcDate, @"yyyyMMdd;HHmmss", null);
                            // to avoid "0" is shown
                            checkItemFoundWifi.SecondaryText = "-" + tempCheckWLANStrength.ToString() + lang.Get("IDLC_DECIBLESHORT") + ", " + t.ToString();
                        }
                        catch {
                            // formerly could have been "0000072-052dBm"
                            checkItemFoundWifi.SecondaryText = val;
                        }
                        // Same lookup as for recorded cells, but against
                        // regkeyWeldeLioLocationWlan and keyed by the full value name. "netdrin"
                        // again marks "no location", and the name before ':' is appended in
                        // parentheses.
                        string tempResultExistsWlan = (string)regkeyWeldeLioLocationWlan.GetValue(s, @"netdrin");
                        if (tempResultExistsWlan != @"netdrin")
                        {

                            try
                            {
                                tempResultExistsWlan = tempResultExistsWlan.Substring(0, tempResultExistsWlan.IndexOf(':'));
                            }
                            catch
                            {
                            }
                            checkItemFoundWifi.SecondaryText += @" (" + tempResultExistsWlan + @")";
                        }

                        // Every access point starts unchecked; only the strongest one is checked
                        // after the loop.
                        checkItemFoundWifi.Status = ItemStatus.Uncheck;
                        item.Children.Add(checkItemFoundWifi);
                        counterCurrentWLAN++;
                    }

                    // check the strongest found wifi
                    if (strongestFoundWifi != null)
                    {
                        // After the loop, only the row with the lowest nonzero average is switched
                        // to checked. An exception from that assignment is swallowed.
                        try
                        {
                            strongestFoundWifi.Status = ItemStatus.Check;
                        }
                        catch { }
                    }

                    #endregion
                    #endregion
                    break;
                #endregion

                #region Display Page "Settings"
                // Settings page. It holds the recognition methods and their priority, the cell
                // service, general switches, and cell and Wi-Fi timing options. Cell- or
                // Wi-Fi-specific rows are collapsed when the matching flag read at the top is 0.
                case "MainLocoSettings":// -7

                    #region recoginition prio
                    item.Children.Add(new SensePanelDividerItem("DividerItem" + (_itmCounter++).ToString("0#"), lang.Get("IDLC_LOCATIONRECOGNITIONMETHODS")));
                    // Counts how many recognition methods (cell, Wi-Fi) are currently on. The
                    // priority combo is only meaningful, and only shown, when both are on.
                    int counterOnOff = 0;
                    SensePanelOnOffItem itmOnOffEnableAtAllCell = new StedySoft.SenseSDK.SensePanelOnOffItem("OnOffEnableAtAllCell");
                    // globalOnOffHeight records the default on/off item height, taken from the
                    // first such item.
                    globalOnOffHeight = itmOnOffEnableAtAllCell.Height;
                    itmOnOffEnableAtAllCell.ButtonAnimation = _buttonAnimation;
                    itmOnOffEnableAtAllCell.ProcessEntireButton = _processEntireButton; //123654
                    itmOnOffEnableAtAllCell.PrimaryText = lang.Get("IDLC_CELLUPPER");
                    itmOnOffEnableAtAllCell.Enabled = true;

                    // Here the default is written as 1 when missing, which agrees with the default
                    // of 1 used for onoffAtCell at the top.
                    regValue = (int)regkeyWeldeLioSettings.GetValue("OnOffEnableAtAllCell", 99);
                    if (regValue == 99) { regkeyWeldeLioSettings.SetValue("OnOffEnableAtAllCell", 1); regValue = 1; }

                    // Only exactly 1 counts as on; any other stored number shows the switch off
                    // and does not count toward counterOnOff.
                    if (regValue == 1) {
                        itmOnOffEnableAtAllCell.Status = ItemStatus.Check;
                        counterOnOff++;
                    }
                    else {
                        itmOnOffEnableAtAllCell.Status = ItemStatus.Uncheck;
                    }
                    itmOnOffEnableAtAllCell.SecondaryText = lang.Get("IDLC_USECELLASLOCATIONRECOGNITION");
                    itmOnOffEnableAtAllCell.OnStatusChanged += new SensePanelOnOffItem.StatusEventHandler(OnOnOffEnableAtAllCellChanged);
                    item.Children.Add(itmOnOffEnableAtAllCell);

                    // on / off scanner on wifi
                    SensePanelOnOffItem itmOnOffEnableAtAllWifi = new StedySoft.SenseSDK.SensePanelOnOffItem("OnOffEnableAtAllWifi");
                    // Wi-Fi recognition switch, built and counted the same way as the cell switch.
                    itmOnOffEnableAtAllWifi.ButtonAnimation = _buttonAnimation;
                    itmOnOffEnableAtAllWifi.ProcessEntireButton = _processEntireButton; //123654
                    itmOnOffEnableAtAllWifi.PrimaryText = lang.Get("IDLC_WIFI");
                    itmOnOffEnableAtAllWifi.Enabled = true;

                    // A missing value is saved as 1, matching the default used for onoffAtWifi at
                    // the top of the method.
                    regValue = (int)regkeyWeldeLioSettings.GetValue("OnOffEnableAtAllWifi", 99);
                    if (regValue == 99) { regkeyWeldeLioSettings.SetValue("OnOffEnableAtAllWifi", 1); regValue = 1; }

                    if (regValue == 1) {
                        itmOnOffEnableAtAllWifi.Status = ItemStatus.Check;
                        counterOnOff++;
                    }
                    else {
                        itmOnOffEnableAtAllWifi.Status = ItemStatus.Uncheck;
                    }
                    itmOnOffEnableAtAllWifi.SecondaryText = lang.Get("IDLC_USEWIFIASLOCATIONRECOGNITION");
                    itmOnOffEnableAtAllWifi.OnStatusChanged += new SensePanelOnOffItem.StatusEventHandler(OnOnOffEnableAtAllWifiChanged);
                    item.Children.Add(itmOnOffEnableAtAllWifi);

                    SensePanelComboItem itmComboRecognitionMethodPrio = new SensePanelComboItem("ComboRecognitionMethodPrio");
                    itmComboRecognitionMethodPrio.OnSelectedIndexChanged += new SensePanelComboItem.SelectedIndexChangedEventHandler(OnComboRecognitionMethodPrioChanged);
                    itmComboRecognitionMethodPrio.LabelText = lang.Get("IDLC_RECOGNITIONPRIORIZATION");

                    // Value "1" prefers cell and "2" prefers Wi-Fi; a missing value is saved as 1.
                    itmComboRecognitionMethodPrio.Items.Add(new SensePanelComboItem.Item(lang.Get("IDLC_PREFER") + " " + lang.Get("IDLC_CELLUPPER"), "1"));
                    itmComboRecognitionMethodPrio.Items.Add(new SensePanelComboItem.Item(lang.Get("IDLC_PREFER") + " " + lang.Get("IDLC_WIFI"), "2"));

                    // globalComboHeight is overwritten again with this page's combo height.
                    globalComboHeight = itmComboRecognitionMethodPrio.Height;
                    regValue = (int)regkeyWeldeLioSettings.GetValue("ComboRecognitionMethodPrio", 99);
                    if (regValue == 99) { regkeyWeldeLioSettings.SetValue("ComboRecognitionMethodPrio", 1); regValue = 1; }

                    string resRecognitionMethodPrio = regValue.ToString();
                    // A stored value other than 1 or 2 falls back to "1" if the assignment throws.
                    try {
                        itmComboRecognitionMethodPrio.SelectedValue = resRecognitionMethodPrio;
                    }
                    catch {
                        itmComboRecognitionMethodPrio.SelectedValue = "1";
                    }
                    // With at most one method enabled, the combo is collapsed to height 0 and made
                    // invisible, but it is still added to the children. The other code can still
                    // find it by name.
                    if (counterOnOff <=1 ) { itmComboRecognitionMethodPrio.Height = 0; itmComboRecognitionMethodPrio.Visible = false; }
                    item.Children.Add(itmComboRecognitionMethodPrio);
                    #endregion

                    #region GSM / CDMA services
                    // Chooses how cell localisation is done. The item values are "5", "9" and
                    // "10", and a missing setting is saved as 5.
                    SensePanelComboItem itmComboGSMCDMAService= new SensePanelComboItem("ComboGSMCDMAService");
                    itmComboGSMCDMAService.OnSelectedIndexChanged += new SensePanelComboItem.SelectedIndexChangedEventHandler(OnComboGSMCDMAServiceChanged);
                    itmComboGSMCDMAService.LabelText = lang.Get("IDLC_USEDWAYFORCELLLOCALIZATION");

                    itmComboGSMCDMAService.Items.Add(new SensePanelComboItem.Item(lang.Get("IDLC_GSM") +" " + lang.Get("IDLC_WITHORIGINALLOCOWAY"), "5"));
                    itmComboGSMCDMAService.Items.Add(new SensePanelComboItem.Item(lang.Get("IDLC_GSM") +" "+ lang.Get("IDLC_WITHMACHCELLSERVICE"), "9"));
                    itmComboGSMCDMAService.Items.Add(new SensePanelComboItem.Item(lang.Get("IDLC_CDMA") + " " + lang.Get("IDLC_WITHMACHCELLSERVICE"), "10"));

                    globalComboHeight = itmComboGSMCDMAService.Height;
                    regValue = (int)regkeyWeldeLioSettings.GetValue("ComboGSMCDMAService", 99);
                    if (regValue == 99) { regkeyWeldeLioSettings.SetValue("ComboGSMCDMAService", 5); regValue = 5; }

                    string resGSMCDMAService= regValue.ToString();
                    // A stored number that matches no item falls back to "5" if the assignment
                    // throws.
                    try {
                        itmComboGSMCDMAService.SelectedValue = resGSMCDMAService;
                    }
                    catch {
                        itmComboGSMCDMAService.SelectedValue = "5";
                    }
                    item.Children.Add(itmComboGSMCDMAService);
                    #endregion

                    // unknown handling
                    SensePanelOnOffItem itmOnOffDontShowUnknownLocation = new StedySoft.SenseSDK.SensePanelOnOffItem("OnOffDontShowUnknownLocation");
                    // Switch whose change goes to OnOnOffDontShowUnknownLocationChanged. A missing
                    // value is saved as 0, so it starts off.
                    itmOnOffDontShowUnknownLocation.ButtonAnimation = _buttonAnimation;
                    itmOnOffDontShowUnknownLocation.ProcessEntireButton = _processEntireButton; //123654
                    itmOnOffDontShowUnknownLocation.PrimaryText = lang.Get("IDLC_DONTSHOWUNKNOWNLOCATION");
                    itmOnOffDontShowUnknownLocation.Enabled = true;

                    regValue = (int)regkeyWeldeLioSettings.GetValue("OnOffDontShowUnknownLocation", 99);
                    if (regValue == 99) { regkeyWeldeLioSettings.SetValue("OnOffDontShowUnknownLocation", 0); regValue = 0; }

                    // As with every switch on this page, only a stored 1 shows as checked.
                    if (regValue == 1) {
                        itmOnOffDontShowUnknownLocation.Status = ItemStatus.Check;
                    }
                    else {
                        itmOnOffDontShowUnknownLocation.Status = ItemStatus.Uncheck;
                    }
                    itmOnOffDontShowUnknownLocation.SecondaryText = lang.Get("IDLC_TEXTDONTSHOWUNKNOWNLOCATION");
                    itmOnOffDontShowUnknownLocation.OnStatusChanged += new SensePanelOnOffItem.StatusEventHandler(OnOnOffDontShowUnknownLocationChanged);
                    item.Children.Add(itmOnOffDontShowUnknownLocation);

                    // record everything so we can check / reproduce everything ;-)
                    SensePanelOnOffItem itmOnOffLogLocChanges = new StedySoft.SenseSDK.SensePanelOnOffItem("OnOffLogLocChanges");
                    // Location-change logging switch. A missing value is saved as 0 (off).
                    itmOnOffLogLocChanges.ButtonAnimation = _buttonAnimation;
                    itmOnOffLogLocChanges.ProcessEntireButton = _processEntireButton; //123654
                    itmOnOffLogLocChanges.PrimaryText = lang.Get("IDLC_LOGLOCATIONCHANGES");
                    itmOnOffLogLocChanges.Enabled = true;

                    regValue = (int)regkeyWeldeLioSettings.GetValue("OnOffLogLocChanges", 99);
                    if (regValue == 99) { regkeyWeldeLioSettings.SetValue("OnOffLogLocChanges", 0); regValue = 0; }

                    if (regValue == 1) {
                        itmOnOffLogLocChanges.Status = ItemStatus.Check;
                    }
                    else {
                        itmOnOffLogLocChanges.Status = ItemStatus.Uncheck;
                    }
                    itmOnOffLogLocChanges.SecondaryText = lang.Get("IDLC_WRITESLOGFILESFORCHANGES");
                    itmOnOffLogLocChanges.OnStatusChanged += new SensePanelOnOffItem.StatusEventHandler(OnOnOffLogLocChangesChanged);
                    item.Children.Add(itmOnOffLogLocChanges);

                    // globally allowed activation to detect any location
                    SensePanelOnOffItem itmOnOffLocationActivation = new StedySoft.SenseSDK.SensePanelOnOffItem("OnOffLocationActivation");
                    // Master switch for location detection, changed through
                    // OnOnOffLocationActivationChanged.
                    itmOnOffLocationActivation.ButtonAnimation = _buttonAnimation;
                    itmOnOffLocationActivation.ProcessEntireButton = _processEntireButton; //123654
                    itmOnOffLocationActivation.PrimaryText = lang.Get("IDLC_LOCATIONACTIVATION");
                    itmOnOffLocationActivation.Enabled = true;

                    // on by default
                    regValue = (int)regkeyWeldeLioSettings.GetValue("OnOffLocationActivation", 99);
                    // A missing value is written back as 1.
                    if (regValue == 99) { regkeyWeldeLioSettings.SetValue("OnOffLocationActivation", 1); regValue = 1; }

                    if (regValue == 1) {
                        itmOnOffLocationActivation.Status = ItemStatus.Check;
                    }
                    else {
                        itmOnOffLocationActivation.Status = ItemStatus.Uncheck;
                    }
                    itmOnOffLocationActivation.SecondaryText = lang.Get("IDLC_LOCOISALLOWEDTODETECTLOCATIONS");
                    itmOnOffLocationActivation.OnStatusChanged += new SensePanelOnOffItem.StatusEventHandler(OnOnOffLocationActivationChanged);
                    item.Children.Add(itmOnOffLocationActivation);

                    // erzeuge listmenü
                    item.Children.Add(new SensePanelDividerItem("DividerItem" + (_itmCounter++).ToString("0#"), lang.Get("IDLC_LOOKUPSETTINGS") + "/" + lang.Get("IDLC_RECORDSETTINGS") + " (" + lang.Get("IDLC_CELLUPPER") + ")"));

                    #region cell
                    // Minimum cell update interval for lookup mode. Item values are seconds, from
                    // "20" to "600", with "0" for automatic.
                    SensePanelComboItem itmComboLookupCellUpdateRate = new SensePanelComboItem("ComboLookupCellUpdateRate");
                    itmComboLookupCellUpdateRate.OnSelectedIndexChanged += new SensePanelComboItem.SelectedIndexChangedEventHandler(OnComboLookupCellUpdateRateChanged);
                    itmComboLookupCellUpdateRate.LabelText = lang.Get("IDLC_MINIMUMCELLUPDATEWHILELOOKUP");

                    itmComboLookupCellUpdateRate.Items.Add(new SensePanelComboItem.Item(lang.Get("IDLC_AUTOMATIC"), "0")); // 60 seconds if moving, 30 minudes if not moving
                    itmComboLookupCellUpdateRate.Items.Add(new SensePanelComboItem.Item("20 " + lang.Get("IDLC_SECONDS"), "20")); 
                    itmComboLookupCellUpdateRate.Items.Add(new SensePanelComboItem.Item("40 " + lang.Get("IDLC_SECONDS"), "40")); 
                    itmComboLookupCellUpdateRate.Items.Add(new SensePanelComboItem.Item("1 " + lang.Get("IDC_MINUTE"), "60"));
                    itmComboLookupCellUpdateRate.Items.Add(new SensePanelComboItem.Item("2 " + lang.Get("IDC_MINUTES"), "120"));
                    itmComboLookupCellUpdateRate.Items.Add(new SensePanelComboItem.Item("3 " + lang.Get("IDC_MINUTES"), "180"));
                    itmComboLookupCellUpdateRate.Items.Add(new SensePanelComboItem.Item("4 " + lang.Get("IDC_MINUTES"), "240"));
                    itmComboLookupCellUpdateRate.Items.Add(new SensePanelComboItem.Item("5 " + lang.Get("IDC_MINUTES"), "300"));
                    itmComboLookupCellUpdateRate.Items.Add(new SensePanelComboItem.Item("10 " + lang.Get("IDC_MINUTES"), "600"));

                    regValue = (int)regkeyWeldeLioSettings.GetValue("ComboLookupCellUpdateRate", 99);
                    // A missing value is saved as 0 (automatic).
                    if (regValue == 99) { regkeyWeldeLioSettings.SetValue("ComboLookupCellUpdateRate", 0); regValue = 0; }

                    string resLookupCellUpdateRate = regValue.ToString();
                    // A value with no matching item, such as 90, falls back to "0" if the
                    // assignment throws.
                    try {
                        itmComboLookupCellUpdateRate.SelectedValue = resLookupCellUpdateRate;
                    }
                    catch {
                        itmComboLookupCellUpdateRate.SelectedValue = "0";
                    }
                    // Collapsed and hidden, but still added, when cell recognition was off as read
                    // at the top of this method.
                    if (onoffAtCell == 0) { itmComboLookupCellUpdateRate.Height = 0; itmComboLookupCellUpdateRate.Visible = false; }
                    item.Children.Add(itmComboLookupCellUpdateRate);

                    // Same choices and second values as the lookup rate, used for record mode and
                    // stored under its own name.
                    SensePanelComboItem itmComboRecordCellUpdateRate = new SensePanelComboItem("ComboRecordCellUpdateRate");
                    itmComboRecordCellUpdateRate.OnSelectedIndexChanged += new SensePanelComboItem.SelectedIndexChangedEventHandler(OnComboRecordCellUpdateRateChanged);
                    itmComboRecordCellUpdateRate.LabelText = lang.Get("IDLC_CELLUPDATEWHILERECORD");

                    itmComboRecordCellUpdateRate.Items.Add(new SensePanelComboItem.Item(lang.Get("IDLC_AUTOMATIC"), "0")); // 60 seconds if moving, 30 minudes if not moving
                    itmComboRecordCellUpdateRate.Items.Add(new SensePanelComboItem.Item("20 " + lang.Get("IDLC_SECONDS"), "20"));
                    itmComboRecordCellUpdateRate.Items.Add(new SensePanelComboItem.Item("40 " + lang.Get("IDLC_SECONDS"), "40")); 
                    itmComboRecordCellUpdateRate.Items.Add(new SensePanelComboItem.Item("1 " + lang.Get("IDC_MINUTE"), "60"));
                    itmComboRecordCellUpdateRate.Items.Add(new SensePanelComboItem.Item("2 " + lang.Get("IDC_MINUTES"), "120"));
                    itmComboRecordCellUpdateRate.Items.Add(new SensePanelComboItem.Item("3 " + lang.Get("IDC_MINUTES"), "180"));
                    itmComboRecordCellUpdateRate.Items.Add(new SensePanelComboItem.Item("4 " + lang.Get("IDC_MINUTES"), "240"));
                    itmComboRecordCellUpdateRate.Items.Add(new SensePanelComboItem.Item("5 " + lang.Get("IDC_MINUTES"), "300"));
                    itmComboRecordCellUpdateRate.Items.Add(new SensePanelComboItem.Item("10 " + lang.Get("IDC_MINUTES"), "600"));

                    regValue = (int)regkeyWeldeLioSettings.GetValue("ComboRecordCellUpdateRate", 99);
                    // A missing value is saved as 0 (automatic).
                    if (regValue == 99) { regkeyWeldeLioSettings.SetValue("ComboRecordCellUpdateRate", 0); regValue = 0; }

                    string resRecordCellUpdateRate = regValue.ToString();
                    try {
                        itmComboRecordCellUpdateRate.SelectedValue = resRecordCellUpdateRate;
                    }
                    catch {
                        itmComboRecordCellUpdateRate.SelectedValue = "0";
                    }
                    // Hidden when cell recognition is off, like the lookup rate above.
                    if (onoffAtCell == 0) { itmComboRecordCellUpdateRate.Height = 0; itmComboRecordCellUpdateRate.Visible = false; }
                    item.Children.Add(itmComboRecordCellUpdateRate);
                    #endregion

                    #region wifi
                    item.Children.Add(new SensePanelDividerItem("DividerItem" + (_itmCounter++).ToString("0#"), lang.Get("IDLC_LOOKUPSETTINGS") + " ("+lang.Get("IDLC_WIFI")+")"));

                    // Usual Wi-Fi update interval in lookup mode. Item values are seconds: 300 is
                    // 5 minutes, 1800 is 30 minutes, and 10800 is 3 hours.
                    SensePanelComboItem itmComboLookupWifiUpdateRate = new SensePanelComboItem("ComboLookupWifiUpdateRate");
                    itmComboLookupWifiUpdateRate.OnSelectedIndexChanged += new SensePanelComboItem.SelectedIndexChangedEventHandler(OnComboLookupWifiUpdateRateChanged);
                    itmComboLookupWifiUpdateRate.LabelText = lang.Get("IDLC_USUALWIFIUPDATEWHILELOOKUP");

                    itmComboLookupWifiUpdateRate.Items.Add(new SensePanelComboItem.Item("5 " + lang.Get("IDC_MINUTE"), "300"));
                    itmComboLookupWifiUpdateRate.Items.Add(new SensePanelComboItem.Item("10 " + lang.Get("IDC_MINUTES"), "600"));
                    itmComboLookupWifiUpdateRate.Items.Add(new SensePanelComboItem.Item("15 " + lang.Get("IDC_MINUTES"), "900"));
                    itmComboLookupWifiUpdateRate.Items.Add(new SensePanelComboItem.Item("20 " + lang.Get("IDC_MINUTES"), "1200"));
                    itmComboLookupWifiUpdateRate.Items.Add(new SensePanelComboItem.Item("30 " + lang.Get("IDC_MINUTES"), "1800"));
                    itmComboLookupWifiUpdateRate.Items.Add(new SensePanelComboItem.Item("45 " + lang.Get("IDC_MINUTES"), "2700"));
                    itmComboLookupWifiUpdateRate.Items.Add(new SensePanelComboItem.Item("60 " + lang.Get("IDC_MINUTES"), "3600"));
                    itmComboLookupWifiUpdateRate.Items.Add(new SensePanelComboItem.Item("90 " + lang.Get("IDC_MINUTES"), "5400"));
                    itmComboLookupWifiUpdateRate.Items.Add(new SensePanelComboItem.Item("2 " + lang.Get("IDC_HOURS"), "7200"));
                    itmComboLookupWifiUpdateRate.Items.Add(new SensePanelComboItem.Item("3 " + lang.Get("IDC_HOURS"), "10800"));

                    regValue = (int)regkeyWeldeLioSettings.GetValue("ComboLookupWifiUpdateRate", 99);
                    // A missing value is saved as 1800, so 30 minutes is the default. Because the
                    // item values run from 300 upward, the sentinel 99 can never match a real
                    // item.
                    if (regValue == 99) { regkeyWeldeLioSettings.SetValue("ComboLookupWifiUpdateRate", 1800); regValue = 1800; }

                    string resLookupWifiUpdateRate = regValue.ToString();
                    try {
                        itmComboLookupWifiUpdateRate.SelectedValue = resLookupWifiUpdateRate;
                    }
                    catch {
                        // A stored number that matches no item falls back to 1800 seconds if the
                        // assignment throws.
                        itmComboLookupWifiUpdateRate.SelectedValue = "1800";
                    }
                    // Collapsed and hidden when Wi-Fi recognition was off at the top of this
                    // method.
                    if (onoffAtWifi == 0) { itmComboLookupWifiUpdateRate.Height = 0; itmComboLookupWifiUpdateRate.Visible = false; }

                    item.Children.Add(itmComboLookupWifiUpdateRate);

                    // erzeuge listmenü
                    item.Children.Add(new SensePanelDividerItem("DividerItem" + (_itmCounter++).ToString("0#"), lang.Get("IDLC_GENERALSETTINGS") + " (" + lang.Get("IDLC_CELLUPPER") + ")"));

                    #region general handling
                    // Cell switch for updates while the device is locked. A missing value is saved
                    // as 1, so it starts on.
                    SensePanelOnOffItem itmOnOffDontUpdateCellWhileLocked = new StedySoft.SenseSDK.SensePanelOnOffItem("OnOffDontUpdateCellWhileLocked");
                    itmOnOffDontUpdateCellWhileLocked.ButtonAnimation = _buttonAnimation;
                    itmOnOffDontUpdateCellWhileLocked.ProcessEntireButton = _processEntireButton; //123654
                    itmOnOffDontUpdateCellWhileLocked.PrimaryText = lang.Get("IDLC_DONTUPDATEWHILELOCKED");
                    itmOnOffDontUpdateCellWhileLocked.Enabled = true;

                    regValue = (int)regkeyWeldeLioSettings.GetValue("OnOffDontUpdateCellWhileLocked", 99);
                    if (regValue == 99) { regkeyWeldeLioSettings.SetValue("OnOffDontUpdateCellWhileLocked", 1); regValue = 1; }

                    if (regValue == 1) {
                        itmOnOffDontUpdateCellWhileLocked.Status = ItemStatus.Check;
                    }
                    else {
                        itmOnOffDontUpdateCellWhileLocked.Status = ItemStatus.Uncheck;
                    }
                    itmOnOffDontUpdateCellWhileLocked.SecondaryText = lang.Get("IDLC_IFLOCKEDNOCELLUPDATE");
                    itmOnOffDontUpdateCellWhileLocked.OnStatusChanged += new SensePanelOnOffItem.StatusEventHandler(OnOnOffDontUpdateCellWhileLockedChanged);
                    // Like each cell-specific row below, it is hidden but still added when
                    // onoffAtCell is 0.
                    if (onoffAtCell == 0) { itmOnOffDontUpdateCellWhileLocked.Height = 0; itmOnOffDontUpdateCellWhileLocked.Visible = false; }

                    item.Children.Add(itmOnOffDontUpdateCellWhileLocked);
                    // Cell update after unlock. A missing value is saved as 0, so it starts off.
                    SensePanelOnOffItem itmOnOffUpdateCellAfterUnlock = new StedySoft.SenseSDK.SensePanelOnOffItem("OnOffUpdateCellAfterUnlock");
                    itmOnOffUpdateCellAfterUnlock.ButtonAnimation = _buttonAnimation;
                    itmOnOffUpdateCellAfterUnlock.ProcessEntireButton = _processEntireButton; //123654
                    itmOnOffUpdateCellAfterUnlock.PrimaryText = lang.Get("IDLC_UPDATECELLONUNLOCK");
                    itmOnOffUpdateCellAfterUnlock.Enabled = true;

                    regValue = (int)regkeyWeldeLioSettings.GetValue("OnOffUpdateCellAfterUnlock", 99);
                    if (regValue == 99) { regkeyWeldeLioSettings.SetValue("OnOffUpdateCellAfterUnlock", 0); regValue = 0; }

                    if (regValue == 1) {
                        itmOnOffUpdateCellAfterUnlock.Status = ItemStatus.Check;
                    }
                    else {
                        itmOnOffUpdateCellAfterUnlock.Status = ItemStatus.Uncheck;
                    }
                    itmOnOffUpdateCellAfterUnlock.SecondaryText = lang.Get("IDLC_WITHALITTLEDELAYAFTERUNLOCK");
                    itmOnOffUpdateCellAfterUnlock.OnStatusChanged += new SensePanelOnOffItem.StatusEventHandler(OnOnOffUpdateCellAfterUnlockChanged);
                    // No separator under this item, because it closes the general cell block.
                    itmOnOffUpdateCellAfterUnlock.ShowSeparator = false;


                    if (onoffAtCell == 0) { itmOnOffUpdateCellAfterUnlock.Height = 0; itmOnOffUpdateCellAfterUnlock.Visible = false; }
                    item.Children.Add(itmOnOffUpdateCellAfterUnlock);
                    #endregion

                    #region recording
                    // Records cells that already have a location. A missing value is saved as 1
                    // (on).
                    SensePanelOnOffItem itmOnOffRecordAlsoKnownCells = new StedySoft.SenseSDK.SensePanelOnOffItem("OnOffRecordAlsoKnownCells");
                    itmOnOffRecordAlsoKnownCells.ButtonAnimation = _buttonAnimation;
                    itmOnOffRecordAlsoKnownCells.ProcessEntireButton = _processEntireButton; //123654
                    itmOnOffRecordAlsoKnownCells.PrimaryText = lang.Get("IDLC_RECORDALSOKNOWNCELLS");
                    itmOnOffRecordAlsoKnownCells.Enabled = true;

                    regValue = (int)regkeyWeldeLioSettings.GetValue("OnOffRecordAlsoKnownCells", 99);
                    if (regValue == 99) { regkeyWeldeLioSettings.SetValue("OnOffRecordAlsoKnownCells", 1); regValue = 1; }

                    if (regValue == 1) {
                        itmOnOffRecordAlsoKnownCells.Status = ItemStatus.Check;
                    }
                    else {
                        itmOnOffRecordAlsoKnownCells.Status = ItemStatus.Uncheck;
                    }
                    itmOnOffRecordAlsoKnownCells.SecondaryText = lang.Get("IDLC_KNOWNLOCATIONCELLSAREALSORECORDED");
                    itmOnOffRecordAlsoKnownCells.OnStatusChanged += new SensePanelOnOffItem.StatusEventHandler(OnOnOffRecordAlsoKnownCellsChanged);
                    if (onoffAtCell == 0) { itmOnOffRecordAlsoKnownCells.Height = 0; itmOnOffRecordAlsoKnownCells.Visible = false; }
                    item.Children.Add(itmOnOffRecordAlsoKnownCells);

                    // Removes a cell from the record list once it has been added to a location. A
                    // missing value is saved as 0 (off).
                    SensePanelOnOffItem itmOnOffRemoveRecordedFromRecordListAfterAdd = new StedySoft.SenseSDK.SensePanelOnOffItem("OnOffRemoveRecordedFromRecordListAfterAdd");
                    itmOnOffRemoveRecordedFromRecordListAfterAdd.ButtonAnimation = _buttonAnimation;
                    itmOnOffRemoveRecordedFromRecordListAfterAdd.ProcessEntireButton = _processEntireButton; //123654
                    itmOnOffRemoveRecordedFromRecordListAfterAdd.PrimaryText = lang.Get("IDLC_ADDREMOVESCELLFROMLIST");
                    itmOnOffRemoveRecordedFromRecordListAfterAdd.Enabled = true;

                    regValue = (int)regkeyWeldeLioSettings.GetValue("OnOffRemoveRecordedFromRecordListAfterAdd", 99);
                    if (regValue == 99) { regkeyWeldeLioSettings.SetValue("OnOffRemoveRecordedFromRecordListAfterAdd", 0); regValue = 0; }

                    if (regValue == 1) {
                        itmOnOffRemoveRecordedFromRecordListAfterAdd.Status = ItemStatus.Check;
                    }
                    else {
                        itmOnOffRemoveRecordedFromRecordListAfterAdd.Status = ItemStatus.Uncheck;
                    }
                    itmOnOffRemoveRecordedFromRecordListAfterAdd.SecondaryText = lang.Get("IDLC_REMOVEADDEDCELLFROMRECORDLIST");
                    itmOnOffRemoveRecordedFromRecordListAfterAdd.OnStatusChanged += new SensePanelOnOffItem.StatusEventHandler(OnOnOffRemoveRecordedFromRecordListAfterAddChanged);
                    if (onoffAtCell == 0) { itmOnOffRemoveRecordedFromRecordListAfterAdd.Height = 0; itmOnOffRemoveRecordedFromRecordListAfterAdd.Visible = false; }
                    item.Children.Add(itmOnOffRemoveRecordedFromRecordListAfterAdd);
                    #endregion

                    #region Goodnite
                    // Makes cell tower changes ignored during GoodNite. Changes go to
                    // OnOnOffGoodNiteCellTowerChangeIgnoreChanged.
                    SensePanelOnOffItem itmOnOffGoodNiteCellTowerChangeIgnore = new StedySoft.SenseSDK.SensePanelOnOffItem("OnOffGoodNiteCellTowerChangeIgnore"); // chscanner = "ChangeIgnore"
                    itmOnOffGoodNiteCellTowerChangeIgnore.ButtonAnimation = _buttonAnimation;
                    itmOnOffGoodNiteCellTowerChangeIgnore.ProcessEntireButton = _processEntireButton; //123654
                    itmOnOffGoodNiteCellTowerChangeIgnore.PrimaryText = lang.Get("IDLC_NOCELLWHILEGOODNITE");
                    itmOnOffGoodNiteCellTowerChangeIgnore.Enabled = true;

                    regValue = (int)regkeyWeldeLioSettings.GetValue("OnOffGoodNiteCellTowerChangeIgnore", 99);
                    // value before 08/12/12 = 1, standard was on "ignore (towerchange!)", then switched to "0" = do NOT ignore cells while LocoGoodNite
                    if (regValue == 99) { regkeyWeldeLioSettings.SetValue("OnOffGoodNiteCellTowerChangeIgnore", 0); regValue = 0; }

                    // A missing value is stored as 0, so the switch starts off (unchecked) unless
                    // the registry already holds 1.
                    if (regValue == 1) {
                        itmOnOffGoodNiteCellTowerChangeIgnore.Status = ItemStatus.Check;
                    }
                    else {
                        itmOnOffGoodNiteCellTowerChangeIgnore.Status = ItemStatus.Uncheck;
                    }
                    itmOnOffGoodNiteCellTowerChangeIgnore.SecondaryText = lang.Get("IDLC_GOODNITEIGNORESCELL");
                    itmOnOffGoodNiteCellTowerChangeIgnore.OnStatusChanged += new SensePanelOnOffItem.StatusEventHandler(OnOnOffGoodNiteCellTowerChangeIgnoreChanged);
                    if (onoffAtCell == 0) { itmOnOffGoodNiteCellTowerChangeIgnore.Height = 0; itmOnOffGoodNiteCellTowerChangeIgnore.Visible = false; }
                    item.Children.Add(itmOnOffGoodNiteCellTowerChangeIgnore);
                    #endregion
                    #endregion

                    #region wifi
                    // Wi-Fi section of the settings page; each row in it is hidden when
                    // onoffAtWifi is 0.
                    item.Children.Add(new SensePanelDividerItem("DividerItem" + (_itmCounter++).ToString("0#"), lang.Get("IDLC_GENERALSETTINGS") + " (" + lang.Get("IDLC_WIFI") + ")"));

                    #region rate by wifi reception
                    SensePanelNumericItem itmNumWifiReceptionMustBeBetterThan = new StedySoft.SenseSDK.SensePanelNumericItem("NumWifiReceptionMustBeBetterThan"); // chscanner= ...
                    // AutoShowDialog lets a tap open the numeric dialog with the
                    // AutoShowDialogText prompt. The value is a signal magnitude in dB, with a
                    // Minimum of 65.
                    itmNumWifiReceptionMustBeBetterThan.AutoShowDialog = true;
                    // -65 dB is nearly perfect, all below is IMHO to (very) bad!
                    itmNumWifiReceptionMustBeBetterThan.Minimum = 65;
                    itmNumWifiReceptionMustBeBetterThan.AutoShowDialogText = lang.Get("IDLC_RECEPTIONMUSTBEBETTERTHAN");
                    itmNumWifiReceptionMustBeBetterThan.ButtonAnimation = _buttonAnimation;
                    itmNumWifiReceptionMustBeBetterThan.PrimaryText = lang.Get("IDLC_RECEPTIONMUSTBEBETTERTHAN");
                    itmNumWifiReceptionMustBeBetterThan.SecondaryText = lang.Get("IDLC_DECIBLESHORT") + " " + lang.Get("IDLC_TOBEUSED") ;
                    // however big panel with range is; the whole tapping area counts -> this not what user activated
                    // the user will be informed by big numeric dialog anyway...
                    itmNumWifiReceptionMustBeBetterThan.Height = itmNumWifiReceptionMustBeBetterThan.Height * 14 / 11; // 48 ist OK // 54  < 58
                    // The line above scales the item to 14/11 of its default height with integer
                    // division, so 44 becomes 56. globalNumBigHeight records the scaled value.
                    globalNumBigHeight = itmNumWifiReceptionMustBeBetterThan.Height; // forcing to width of textbox, else it resizes it!
                    // 97 is both the read default and the reset value. A missing value, or any
                    // value below the Minimum of 65, is rewritten as 97 before being shown, so
                    // Value is never below Minimum.
                    regValue = (int)regkeyWeldeLioSettings.GetValue("NumWifiReceptionMustBeBetterThan", 97);
                    if (regValue == 97 || regValue<65) { regkeyWeldeLioSettings.SetValue("NumWifiReceptionMustBeBetterThan", 97); regValue = 97; }
                    itmNumWifiReceptionMustBeBetterThan.Value = regValue;

                    itmNumWifiReceptionMustBeBetterThan.OnValueChanged += new SensePanelNumericItem.ValueChangedEventHandler(OnNumWifiReceptionMustBeBetterThanValueChanged);
                    if (onoffAtWifi == 0) { itmNumWifiReceptionMustBeBetterThan.Height = 0; itmNumWifiReceptionMustBeBetterThan.Visible = false; }
                    item.Children.Add(itmNumWifiReceptionMustBeBetterThan);
                    #endregion
                    #region rate by time gone
                    SensePanelNumericItem itmNumMinimumTimeUpdateWifi = new StedySoft.SenseSDK.SensePanelNumericItem("NumMinimumTimeUpdateWifi"); // chscanner= ...
                    itmNumMinimumTimeUpdateWifi.AutoShowDialog = true;
                    itmNumMinimumTimeUpdateWifi.AutoShowDialogText = lang.Get("IDLC_MINIMUMWIFIUPDATE");
                    itmNumMinimumTimeUpdateWifi.ButtonAnimation = _buttonAnimation;
                    itmNumMinimumTimeUpdateWifi.PrimaryText = lang.Get("IDLC_MINIMUMWIFIUPDATE");
                    itmNumMinimumTimeUpdateWifi.SecondaryText = lang.Get("IDLC_MINUTESIFWIFIISALLOWEDTOUPDATE");
                    // A value in minutes, with 15 as both the read default and the compared value.
                    // A missing value is read as 15 and then written as 15, so it is persisted.
                    // Any other stored number, however small, is shown unchanged.
                    regValue = (int)regkeyWeldeLioSettings.GetValue("NumMinimumTimeUpdateWifi", 15);
                    if (regValue == 15) { regkeyWeldeLioSettings.SetValue("NumMinimumTimeUpdateWifi", 15); regValue = 15; }
                    itmNumMinimumTimeUpdateWifi.Value = regValue;
                    itmNumMinimumTimeUpdateWifi.OnValueChanged += new SensePanelNumericItem.ValueChangedEventHandler(OnNumMinimumTimeUpdateWifiValueChanged);
                    // Scaled to 14/11 like the reception item, after globalNumBigHeight was
                    // already taken from that item.
                    itmNumMinimumTimeUpdateWifi.Height = itmNumMinimumTimeUpdateWifi.Height * 14 / 11; // 48 ist OK // 54  < 58

                    // Setting the height to 0 here undoes the scaling when Wi-Fi recognition is
                    // off.
                    if (onoffAtWifi == 0) { itmNumMinimumTimeUpdateWifi.Height = 0; itmNumMinimumTimeUpdateWifi.Visible = false; }
                    item.Children.Add(itmNumMinimumTimeUpdateWifi);
                    #endregion
                    #region update policy while moving
                    // Limits Wi-Fi updates to times when the cell has changed. A missing value is
                    // saved as 1 (on).
                    SensePanelOnOffItem itmOnOffUpdateWifiOnlyIfCellChanged= new StedySoft.SenseSDK.SensePanelOnOffItem("OnOffUpdateWifiOnlyIfCellChanged");
                    itmOnOffUpdateWifiOnlyIfCellChanged.ButtonAnimation = _buttonAnimation;
                    itmOnOffUpdateWifiOnlyIfCellChanged.ProcessEntireButton = _processEntireButton; //123654
                    itmOnOffUpdateWifiOnlyIfCellChanged.PrimaryText = lang.Get("IDLC_UPDATEONLYIFCELLCHANGED");
                    itmOnOffUpdateWifiOnlyIfCellChanged.Enabled = true;

                    regValue = (int)regkeyWeldeLioSettings.GetValue("OnOffUpdateWifiOnlyIfCellChanged", 99);
                    if (regValue == 99) { regkeyWeldeLioSettings.SetValue("OnOffUpdateWifiOnlyIfCellChanged", 1); regValue = 1; }

                    if (regValue == 1) {
                        itmOnOffUpdateWifiOnlyIfCellChanged.Status = ItemStatus.Check;
                    }
                    else {
                        itmOnOffUpdateWifiOnlyIfCellChanged.Status = ItemStatus.Uncheck;
                    }
                    itmOnOffUpdateWifiOnlyIfCellChanged.SecondaryText = lang.Get("IDLC_AGAINSTLASTUPDATEOFWIFI");
                    itmOnOffUpdateWifiOnlyIfCellChanged.OnStatusChanged += new SensePanelOnOffItem.StatusEventHandler(OnOnOffUpdateWifiOnlyIfCellChangedChanged);

                    if (onoffAtWifi == 0) { itmOnOffUpdateWifiOnlyIfCellChanged.Height = 0; itmOnOffUpdateWifiOnlyIfCellChanged.Visible = false; }
                    item.Children.Add(itmOnOffUpdateWifiOnlyIfCellChanged);
                    #endregion
                    #region power saving mode
                    // Allows Wi-Fi updates while the backlight is off. A missing value is saved as
                    // 0 (off).
                    SensePanelOnOffItem itmOnOffUpdateWifiWhileBacklightOff = new StedySoft.SenseSDK.SensePanelOnOffItem("OnOffUpdateWifiWhileBacklightOff");
                    itmOnOffUpdateWifiWhileBacklightOff.ButtonAnimation = _buttonAnimation;
                    itmOnOffUpdateWifiWhileBacklightOff.ProcessEntireButton = _processEntireButton; //123654
                    itmOnOffUpdateWifiWhileBacklightOff.PrimaryText = lang.Get("IDLC_UPDATEWHILEBACKLIGHTOFF");
                    itmOnOffUpdateWifiWhileBacklightOff.Enabled = true;

                    regValue = (int)regkeyWeldeLioSettings.GetValue("OnOffUpdateWifiWhileBacklightOff", 99);
                    if (regValue == 99) { regkeyWeldeLioSettings.SetValue("OnOffUpdateWifiWhileBacklightOff", 0); regValue = 0; }

                    if (regValue == 1) {
                        itmOnOffUpdateWifiWhileBacklightOff.Status = ItemStatus.Check;
                    }
                    else {
                        itmOnOffUpdateWifiWhileBacklightOff.Status = ItemStatus.Uncheck;
                    }
                    itmOnOffUpdateWifiWhileBacklightOff.SecondaryText = lang.Get("IDLC_SWITCHESONWIFINOBACKLIGHT");

                    itmOnOffUpdateWifiWhileBacklightOff.OnStatusChanged += new SensePanelOnOffItem.StatusEventHandler(OnOnOffUpdateWifiWhileBacklightOffChanged);
                    if (onoffAtWifi == 0) { itmOnOffUpdateWifiWhileBacklightOff.Height = 0; itmOnOffUpdateWifiWhileBacklightOff.Visible = false; }
                    item.Children.Add(itmOnOffUpdateWifiWhileBacklightOff);
                    #endregion

                    #region unlocked?
                    // Wi-Fi switch for updates while locked. A missing value is saved as 1 (on),
                    // the same as the cell version.
                    SensePanelOnOffItem itmOnOffDontUpdateWifiWhileLocked = new StedySoft.SenseSDK.SensePanelOnOffItem("OnOffDontUpdateWifiWhileLocked");
                    itmOnOffDontUpdateWifiWhileLocked.ButtonAnimation = _buttonAnimation;
                    itmOnOffDontUpdateWifiWhileLocked.ProcessEntireButton = _processEntireButton; //123654
                    itmOnOffDontUpdateWifiWhileLocked.PrimaryText = lang.Get("IDLC_DONTUPDATEWHILELOCKED");
                    itmOnOffDontUpdateWifiWhileLocked.Enabled = true;

                    regValue = (int)regkeyWeldeLioSettings.GetValue("OnOffDontUpdateWifiWhileLocked", 99);
                    if (regValue == 99) { regkeyWeldeLioSettings.SetValue("OnOffDontUpdateWifiWhileLocked", 1); regValue = 1; }

                    if (regValue == 1) {
                        itmOnOffDontUpdateWifiWhileLocked.Status = ItemStatus.Check;
                    }
                    else {
                        itmOnOffDontUpdateWifiWhileLocked.Status = ItemStatus.Uncheck;
                    }
                    itmOnOffDontUpdateWifiWhileLocked.SecondaryText = lang.Get("IDLC_IFLOCKEDNOWIFIUPDATE");
                    itmOnOffDontUpdateWifiWhileLocked.OnStatusChanged += new SensePanelOnOffItem.StatusEventHandler(OnOnOffDontUpdateWifiWhileLockedChanged);
                    if (onoffAtWifi == 0) { itmOnOffDontUpdateWifiWhileLocked.Height = 0; itmOnOffDontUpdateWifiWhileLocked.Visible = false; }
                    item.Children.Add(itmOnOffDontUpdateWifiWhileLocked);

                    #endregion

                    #region goodnite handling
                    // Makes Wi-Fi changes ignored during GoodNite. A missing value is saved as 0
                    // (off).
                    SensePanelOnOffItem itmOnOffGoodNiteWifiChangeIgnore = new StedySoft.SenseSDK.SensePanelOnOffItem("OnOffGoodNiteWifiChangeIgnore");
                    // wenn die wifis konstant zurückgehen durch wechselnde macs im hotspot und man den hostspot dann ignorieren möchte dann kein listmenü wechsel machen
                    itmOnOffGoodNiteWifiChangeIgnore.ButtonAnimation = _buttonAnimation;
                    itmOnOffGoodNiteWifiChangeIgnore.ProcessEntireButton = _processEntireButton; //123654
                    itmOnOffGoodNiteWifiChangeIgnore.PrimaryText = lang.Get("IDLC_NOWIFIWHILEGOODNITE");
                    itmOnOffGoodNiteWifiChangeIgnore.Enabled = true;

                    regValue = (int)regkeyWeldeLioSettings.GetValue("OnOffGoodNiteWifiChangeIgnore", 99);
                    if (regValue == 99) { regkeyWeldeLioSettings.SetValue("OnOffGoodNiteWifiChangeIgnore", 0); regValue = 0; }

                    if (regValue == 1) {
                        itmOnOffGoodNiteWifiChangeIgnore.Status = ItemStatus.Check;
                    }
                    else {
                        itmOnOffGoodNiteWifiChangeIgnore.Status = ItemStatus.Uncheck;
                    }
                    itmOnOffGoodNiteWifiChangeIgnore.SecondaryText = lang.Get("IDLC_GOODNITEIGNORESWIFI");
                    itmOnOffGoodNiteWifiChangeIgnore.OnStatusChanged += new SensePanelOnOffItem.StatusEventHandler(OnOnOffGoodNiteWifiChangeIgnoreChanged);
                    if (onoffAtWifi == 0) { itmOnOffGoodNiteWifiChangeIgnore.Height = 0; itmOnOffGoodNiteWifiChangeIgnore.Visible = false; }
                    item.Children.Add(itmOnOffGoodNiteWifiChangeIgnore);
                    #endregion
                    #endregion
                    break;
                #endregion

                #region Display Page "X-Cell"
                // X-cell page: an info panel, a delete button, then one unchecked checkbox per
                // X-cell registry entry.
                case "MainInvisibleXCell": // -9
                    item.Children.Add(new SensePanelDividerItem("DividerItem" + (_itmCounter++).ToString("0#"), lang.Get("IDLC_XCELL") + " " + lang.Get("IDLC_INFORMATION")));

                    SensePanelItem itmPanelInformationXCell = new SensePanelItem("PanelInformationXCell");

                    itmPanelInformationXCell.ButtonAnimation = _buttonAnimation;
                    // The info panel is 180 pixels tall on VGA screens and 100 otherwise.
                    itmPanelInformationXCell.Height = _isVGA() ? 180 : 100;// 84
                    itmPanelInformationXCell.SecondaryText = lang.Get("IDLC_XCELLINFO");
                    itmPanelInformationXCell.SecondaryTextAlignment = SenseFont.PanelTextAlignment.Left;

                    item.Children.Add(itmPanelInformationXCell);

                    //erzeuge listmenü
                    item.Children.Add(new SensePanelDividerItem("DividerItem" + (_itmCounter++).ToString("0#"), lang.Get("IDLC_XCELL")));

                    // The delete button comes before the list, and OnClickDeleteCheckedXCells
                    // handles it.
                    SensePanelButtonItem itmButtonDeleteXCell = new StedySoft.SenseSDK.SensePanelButtonItem("ButtonDeleteCheckedXCells");
                    itmButtonDeleteXCell.Enabled = true;
                    itmButtonDeleteXCell.Text = lang.Get("IDLC_DELETECHECKEDXCELLS");
                    itmButtonDeleteXCell.LabelText = lang.Get("IDLC_DELETECELLSTOBENOMORETREATEDASXCELL");
                    itmButtonDeleteXCell.Visible = true;
                    itmButtonDeleteXCell.OnClick += new SensePanelButtonItem.ClickEventHandler(OnClickDeleteCheckedXCells);
                    item.Children.Add(itmButtonDeleteXCell);

                    // counter and resTempName were declared in earlier cases. In C#, such locals
                    // are in scope across the whole switch block but are not assigned on this
                    // path, so each must be given a value here before use.
                    counter = 0;
                    string valXCell = "";
                    string xCellTimestamp = "";

                    // Each value name is a cell id, and its value is expected to be a timestamp
                    // "yyyyMMdd;HHmmss".
                    string[] valueNamesXCell = regkeyWeldeLioXCell.GetValueNames();
                    foreach (string s in valueNamesXCell) {
                        DateTime t = new DateTime();
                        valXCell = (string)regkeyWeldeLioXCell.GetValue(s, "");
                        // Only values containing ';' become rows; any other entry is skipped
                        // without being listed or deleted.
                        if (valXCell.Contains(@";")) {
                            xCellTimestamp = valXCell;
                            // Rows are named "CheckXCell<n>", with n counting only the listed
                            // entries and starting at 0.
                            SensePanelCheckboxItem checkItemXCell = new StedySoft.SenseSDK.SensePanelCheckboxItem("CheckXCell" + counter.ToString());
                            checkItemXCell.ButtonAnimation = _buttonAnimation;
                            checkItemXCell.ProcessEntireButton = _processEntireButton; //123654
                            checkItemXCell.PrimaryText = s;

                            resTempName = "";
                            // The location name is the text before ':'. A value without ':' throws
                            // in Substring, and the catch reloads the whole stored value. A
                            // missing or empty entry is shown as "-".
                            resTempName = (string)regkeyWeldeLioLocation.GetValue(s, "");
                            if (resTempName != "") {
                                try {
                                    resTempName = resTempName.Substring(0, resTempName.IndexOf(":"));
                                }
                                catch { 
                                    resTempName = (string)regkeyWeldeLioLocation.GetValue(s, "");
                                }
                            }
                            if (resTempName == "")
                            {
                                resTempName = "-";
                            }


                            try
                            {
                                // A value that is not a valid timestamp is shown raw in the catch,
                                // still followed by the location in parentheses.
                                t = DateTime.ParseExact(xCellTimestamp, @"yyyyMMdd;HHmmss", null);
                                checkItemXCell.SecondaryText = t.ToString() + " (" + resTempName + ")";
                            }
                            catch
                            {
                                checkItemXCell.SecondaryText = xCellTimestamp + " (" + resTempName + ")";
                                t = System.DateTime.Now;
                            }
                            // Every X-cell row starts unchecked, so the delete button does nothing
                            // until the user checks rows.
                            checkItemXCell.Status = ItemStatus.Uncheck;
                            item.Children.Add(checkItemXCell);
                            counter++;
                        }
                    }
                    break;
                #endregion

                #region Display Page "Loco-Reminder"
                // Reminder page. It has the display-style combo, a form to create a reminder for a
                // location, and a checkbox list of active reminders with a delete button.
                case "MainInvisibleLocoReminder": // -10

                    item.Children.Add(new SensePanelDividerItem("DividerItem" + (_itmCounter++).ToString("0#"), lang.Get("IDLC_LOCOREMINDER") + " " + lang.Get("IDLC_SETTINGS")));

                    #region Settings for Loco-Reminder
                    #region combobox to select the way to show the reminder
                    SensePanelComboItem itmComboReminderSettingsWay2Show = new SensePanelComboItem("ComboReminderSettingsWay2Show");
                    // Attached before the items and the initial value, so
                    // OnComboReminderSettingsWay2ShowChanged may see the initial SelectedValue
                    // assignment.
                    itmComboReminderSettingsWay2Show.OnSelectedIndexChanged += new SensePanelComboItem.SelectedIndexChangedEventHandler(OnComboReminderSettingsWay2ShowChanged);
                    itmComboReminderSettingsWay2Show.LabelText = lang.Get("IDLC_WAY2SHOWREMINDER");

                    // Values 0 to 2 pair each display style with vibration, and 10 to 12 use the
                    // same styles without it. A missing setting is saved as 1.
                    itmComboReminderSettingsWay2Show.Items.Add(new SensePanelComboItem.Item(lang.Get("IDLC_SENSEMESSAGEBOX") + " " + lang.Get("IDLC_ANDVIBRATE"), "0"));
                    itmComboReminderSettingsWay2Show.Items.Add(new SensePanelComboItem.Item(lang.Get("IDLC_NOTIFICATIONBUBBLE") + " " + lang.Get("IDLC_ANDVIBRATE"), "1"));
                    itmComboReminderSettingsWay2Show.Items.Add(new SensePanelComboItem.Item(lang.Get("IDLC_SYSTEMMESSAGEBOX") + " " + lang.Get("IDLC_ANDVIBRATE"), "2"));
                    itmComboReminderSettingsWay2Show.Items.Add(new SensePanelComboItem.Item(lang.Get("IDLC_SENSEMESSAGEBOX"), "10"));
                    itmComboReminderSettingsWay2Show.Items.Add(new SensePanelComboItem.Item(lang.Get("IDLC_NOTIFICATIONBUBBLE"), "11"));
                    itmComboReminderSettingsWay2Show.Items.Add(new SensePanelComboItem.Item(lang.Get("IDLC_SYSTEMMESSAGEBOX"), "12"));

                    regValue = (int)regkeyWeldeLioSettings.GetValue("ComboReminderSettingsWay2Show", 99);
                    if (regValue == 99) { regkeyWeldeLioSettings.SetValue("ComboReminderSettingsWay2Show", 1); regValue = 1; }

                    string resReminder2Show = regValue.ToString();
                    // A stored number that matches no item falls back to "1" if the assignment
                    // throws.
                    try {
                        itmComboReminderSettingsWay2Show.SelectedValue = resReminder2Show;
                    }
                    catch {
                        itmComboReminderSettingsWay2Show.SelectedValue = "1";
                    }

                    item.Children.Add(itmComboReminderSettingsWay2Show);
                    #endregion
                    #endregion

                    item.Children.Add(new SensePanelDividerItem("DividerItem" + (_itmCounter++).ToString("0#"), lang.Get("IDLC_NEWLOCOREMINDER")));

                    #region Combobox to chose location names
                    SensePanelComboItem itmReminderLocoNamesList = new StedySoft.SenseSDK.SensePanelComboItem("ComboReminderLocoNames");
                    itmReminderLocoNamesList.LabelText = lang.Get("IDLC_LOCATION");

                    // Location names here come from the subkeys of regkeyWeldeLioNames, not from
                    // locoNameList. Array.Sort uses the default culture-aware string order.
                    string[] valueNamesReminderLocoNames = regkeyWeldeLioNames.GetSubKeyNames();
                    Array.Sort(valueNamesReminderLocoNames);
                    foreach (string s in valueNamesReminderLocoNames)
                    {
                        try
                        {
                            // Names starting with "?" are left out; every other name gets the same
                            // value "a".
                            if (!s.StartsWith("?")) itmReminderLocoNamesList.Items.Add(new SensePanelComboItem.Item(s, "a"));
                        }
                        catch
                        {
                        }
                    }
                    // If no names were added, the exception from selecting index 0 is ignored and
                    // the combo stays empty.
                    try {
                        itmReminderLocoNamesList.SelectedIndex = 0;
                    }
                    catch { }
                    item.Children.Add(itmReminderLocoNamesList);
                    #endregion

                    #region panel where to enter new loco reminder text
                    SensePanelTextboxItem itmTextNewLocoReminder = new SensePanelTextboxItem("TextNewLocoReminder");
                    itmTextNewLocoReminder.LayoutSytle = SenseTexboxLayoutStyle.Horizontal;
                    itmTextNewLocoReminder.AcceptsReturn = true;
                    itmTextNewLocoReminder.AcceptsTab = false;
                    itmTextNewLocoReminder.LayoutSytle = SenseTexboxLayoutStyle.Horizontal;
                    itmTextNewLocoReminder.Multiline = true;
                    // A multiline box scaled to 9/6 of its default height with integer division,
                    // so 40 becomes 60. Typed text is limited to 100 characters.
                    itmTextNewLocoReminder.Height = itmTextNewLocoReminder.Height * 9 / 6; // OK
                    itmTextNewLocoReminder.MaxLength = 100;
                    itmTextNewLocoReminder.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
                     itmTextNewLocoReminder.LabelText = lang.Get("IDLC_NEWREMINDTEXT");
                    itmTextNewLocoReminder.Text = "";
                    item.Children.Add(itmTextNewLocoReminder);
                    #endregion

                    #region button to create new loco reminder
                    SensePanelButtonItem itmButtonRemindMe = new StedySoft.SenseSDK.SensePanelButtonItem("ButtonRemindMe");
                    itmButtonRemindMe.Enabled = true;
                    itmButtonRemindMe.Text = lang.Get("IDLC_REMINDME");
                    itmButtonRemindMe.Visible = true;
                    itmButtonRemindMe.OnClick += new SensePanelButtonItem.ClickEventHandler(OnClickButtonRemindMe);
                    // Shrunk to 11/15 of its default height, so 60 becomes 44.
                    // OnClickButtonRemindMe handles the click.
                    itmButtonRemindMe.Height = itmButtonRemindMe.Height * 11 / 15; // OK
                    item.Children.Add(itmButtonRemindMe);
                    #endregion

                    #region existing reminders
                    item.Children.Add(new SensePanelDividerItem("DividerItem" + (_itmCounter++).ToString("0#"), lang.Get("IDLC_CURRENTREMINDERS")));
                    #region button to delete checked reminders
                    // Deletes the checked reminders through
                    // OnClickButtonDeleteCheckedLocoReminders; it is shrunk to 11/15 like the
                    // RemindMe button.
                    SensePanelButtonItem itmButtonDeleteReminders = new StedySoft.SenseSDK.SensePanelButtonItem("ButtonDeleteCheckedLocoReminders");
                    itmButtonDeleteReminders.Enabled = true;
                    itmButtonDeleteReminders.Text = lang.Get("IDLC_DELETECHECKEDREMINDERS");
                    itmButtonDeleteReminders.Visible = true;
                    itmButtonDeleteReminders.OnClick += new SensePanelButtonItem.ClickEventHandler(OnClickButtonDeleteCheckedLocoReminders);
                    itmButtonDeleteReminders.Height = itmButtonDeleteReminders.Height * 11 / 15;
                    item.Children.Add(itmButtonDeleteReminders);
                    #endregion

                    #region create canceling possibilities
                    // Each subkey of regkeyWeldeLioLocoReminder is a location name holding an
                    // "active" DWORD and a "text" string. Row names use counterLocoReminder, which
                    // starts at 1 and also counts skipped subkeys.
                    string[] valueNamesLocoReminderNames = regkeyWeldeLioLocoReminder.GetSubKeyNames();
                    int counterLocoReminder = 1;
                    
                    foreach (string s in valueNamesLocoReminderNames) {
                        int regkeyValueActive = 0;
                        // CreateSubKey opens the existing subkey, or creates it when it is absent,
                        // so a key with the given name is always available.
                        RegistryKey regResultReminderEntries = regkeyWeldeLioLocoReminder.CreateSubKey(s);
                        regkeyValueActive = (int)regResultReminderEntries.GetValue("active", 0);

                        // A missing or 0 "active" value marks the reminder inactive. Its text is
                        // cleared to an empty string, the key is closed, and no row is created.
                        if (regkeyValueActive == 0) {
                            try {
                                regResultReminderEntries.SetValue("text", "", RegistryValueKind.String);
                            }
                            catch { 
                            }
                            regResultReminderEntries.Close();
                            counterLocoReminder++;
                            continue;
                        }
                        
                        SensePanelCheckboxItem checkItemLocoReminder = new StedySoft.SenseSDK.SensePanelCheckboxItem("CheckItemReminder" + counterLocoReminder.ToString());
                        checkItemLocoReminder.ButtonAnimation = _buttonAnimation;
                        checkItemLocoReminder.ProcessEntireButton = _processEntireButton; //123654

                        // Reads the location's icon name from Software\WeldeLio\Names\<name>,
                        // using "unknown" when it is absent. GetSmallerCHTLAppImage turns that
                        // into the row thumbnail, staged through the shared temp_img field.
                        RegistryKey regResultLocoUserName = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\WeldeLio\Names\" + s);
                        string regComboIconFiles = (string)regResultLocoUserName.GetValue("ComboIconFiles", "unknown");
                        regResultLocoUserName.Close();

                        temp_img = GetSmallerCHTLAppImage(regComboIconFiles);
                        checkItemLocoReminder.Thumbnail = temp_img;

                        checkItemLocoReminder.PrimaryText = s;
                        // The reminder text is read before the next line closes
                        // regResultReminderEntries, which the row's secondary text needs.
                        checkItemLocoReminder.SecondaryText = (string)regResultReminderEntries.GetValue("text", "");
                        regResultReminderEntries.Close();
                        // Every active reminder row starts unchecked and runs
                        // OnCheckReminderClickEvent when clicked.
                        checkItemLocoReminder.OnClick += new SensePanelCheckboxItem.ClickEventHandler(OnCheckReminderClickEvent);
                        checkItemLocoReminder.Status = ItemStatus.Uncheck;
                        // The row is scaled to 10/8 of the default height with integer division,
                        // so 48 becomes 60, which leaves room for the thumbnail.
                        checkItemLocoReminder.Height = checkItemLocoReminder.Height * 10 / 8; // OK
                        item.Children.Add(checkItemLocoReminder);
                        counterLocoReminder++;
                    }
                    #endregion
                    #endregion
                    break;
                #endregion
            }
        }
    }
}
