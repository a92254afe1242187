using System;
using System.Windows.Forms;
using Microsoft.Win32;
using StedySoft.SenseSDK;

namespace VelriTro
{
    public partial class frmListDemo : Form
    {
        #region Build the page behind MainInvisibleStoreRestoreSettings
        /// <summary>
        /// Builds the store and restore page in display order: a divider, the name box and store
        /// button, a second divider, then the list of stored copies and the restore button.
        /// </summary>
        private void erzeugeGrundausstattungMainInvisibleStoreRestoreSettings(ref SensePanelMoreItem item)
        {
            // The divider name takes the counter before it is incremented, formatted with "0#", so
            // a counter of 7 gives "DividerItem07" and 12 gives "DividerItem12". Each call uses up
            // one value, which keeps divider names distinct.
            item.Children.Add(new SensePanelDividerItem("DividerItem" + (_itmCounter++).ToString("0#"), lang.Get("IDQ_SAVESETTINGS")));

            #region name of the copy to store (empty: CHTSSettingsSaveGeneric) and button to store it
            SensePanelTextboxItem itmTextInvisibleSettingsFilename = new SensePanelTextboxItem("TextInvisibleSettingsFilename");
            itmTextInvisibleSettingsFilename.LayoutSytle = SenseTexboxLayoutStyle.Horizontal;
            itmTextInvisibleSettingsFilename.LabelWidth = 30;
            itmTextInvisibleSettingsFilename.ShowSeparator = false;
            itmTextInvisibleSettingsFilename.LabelText = lang.Get("IDLC_NAMEOFSETTINGSFILE");
            itmTextInvisibleSettingsFilename.MaxLength = 30;
            itmTextInvisibleSettingsFilename.Text = "";
            item.Children.Add(itmTextInvisibleSettingsFilename);

            SensePanelButtonItem itmButtonStoreInvisibleSettings = new SensePanelButtonItem("ButtonStoreInvisibleSettings");
            itmButtonStoreInvisibleSettings.Enabled = true;
            itmButtonStoreInvisibleSettings.Height = exebuttons_height;
            itmButtonStoreInvisibleSettings.Text = lang.Get("IDQ_SAVESETTINGS");
            itmButtonStoreInvisibleSettings.OnClick += new SensePanelButtonItem.ClickEventHandler(OnClickStoreSettings);
            item.Children.Add(itmButtonStoreInvisibleSettings);
            #endregion

            item.Children.Add(new SensePanelDividerItem("DividerItem" + (_itmCounter++).ToString("0#"), lang.Get("IDQ_RESTORESETTINGS")));

            #region the stored copies <SDCard>_VelriTro\<name>.chts and button to restore the chosen one
            SensePanelComboItem ComboStoredFilesCHTS = new SensePanelComboItem("ComboStoredFilesCHTS");
            // CreateSubKey opens the key, or creates it if it is missing, so a first run still
            // gets a key and falls back to the default card path.
            RegistryKey regkeyTemp = Registry.CurrentUser.CreateSubKey(@"Software\VelriTro");
            string tempPath = (string)regkeyTemp.GetValue("SDCard", @"\Storage Card\");
            regkeyTemp.Close();
            string[] storedFiles = new string[0];
            try
            {
                // The search pattern carries the subfolder, so only .chts files inside _VelriTro
                // under the card path are listed. If the call throws, the list stays empty and the
                // combo gets no entries.
                storedFiles = System.IO.Directory.GetFiles(tempPath, @"_VelriTro\*.chts");
            }
            catch { }
            foreach (string str in storedFiles)
            {
                // Strips the folder and the extension, so "\Storage Card\_VelriTro\Night.chts"
                // shows as "Night". The extension is searched in lower case, so ".CHTS" is cut as
                // well while the name keeps its own case.
                string tempChoice = str.Substring(str.LastIndexOf(@"\") + 1);
                ComboStoredFilesCHTS.Items.Add(new SensePanelComboItem.Item(tempChoice.Substring(0, tempChoice.ToLower().LastIndexOf(".chts")), "a"));
            }
            try
            {
                // Selecting index 0 throws when no copies were found, and the catch then leaves
                // the combo with no selection.
                ComboStoredFilesCHTS.SelectedIndex = 0;
            }
            catch { }
            item.Children.Add(ComboStoredFilesCHTS);

            SensePanelButtonItem itmButtonRestoreInvisibleStoredSettings = new SensePanelButtonItem("ButtonRestoreInvisibleStoredSettings");
            itmButtonRestoreInvisibleStoredSettings.Enabled = true;
            itmButtonRestoreInvisibleStoredSettings.Height = exebuttons_height;
            itmButtonRestoreInvisibleStoredSettings.Text = lang.Get("IDQ_RESTORESETTINGS");
            itmButtonRestoreInvisibleStoredSettings.OnClick += new SensePanelButtonItem.ClickEventHandler(OnClickRestoreStoredSettings);
            item.Children.Add(itmButtonRestoreInvisibleStoredSettings);
            #endregion
        }

        #endregion
    }
}
