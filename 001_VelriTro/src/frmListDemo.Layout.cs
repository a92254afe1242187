using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using StedySoft.SenseSDK;

namespace VelriTro
{
    public partial class frmListDemo : Form
    {
        #region Build the layout items of a profile (its TORRERO page)
        private void erzeugeLayoutItems(ref SensePanelMoreItem item, string profile)
        {
            // Divider names take the shared _itmCounter in the format "0#", so 3 gives
            // "DividerItem03" and 12 gives "DividerItem12". Each call advances the counter, so
            // every divider gets a new name.
            item.Children.Add(new SensePanelDividerItem("DividerItem" + (_itmCounter++).ToString("0#"), lang.Get("IDS_LAYOUT")));

            #region combo of the saved layouts, the one chosen is loaded with the profile
            SensePanelComboItem itmComboExistingSaves = new SensePanelComboItem(profile + "ComboExistingSaves");
            itmComboExistingSaves.Height = combo_height;
            itmComboExistingSaves.LabelText = lang.Get("IDCM_LAYOUTFORTHISPROFILE");
            itmComboExistingSaves.Items.Add(new SensePanelComboItem.Item(lang.Get("IDCM_NOLAYOUT"), "a"));
            // CreateSubKey also creates the key when it is missing. Without an "SDCard" value,
            // "\Storage Card\" is used as the root.
            RegistryKey regkeySDCard = Registry.CurrentUser.CreateSubKey("Software\\VelriTro");
            string strSDCard = (string)regkeySDCard.GetValue("SDCard", "\\Storage Card\\");
            regkeySDCard.Close();
            try
            {
                // Lists only folders named "CHTSLayout_<name>". 12 is the length of
                // "\CHTSLayout_", and a name part that still holds a backslash is dropped.
                // "\Storage Card\_VelriTro\CHTSLayout_Blue" is listed as "Blue".
                foreach (string file in Array.FindAll(Directory.GetDirectories(strSDCard, "_VelriTro\\CHTSLayout_*"), d => !d.Substring(d.IndexOf(@"\CHTSLayout_") + 12).Contains(@"\")))
                {
                    itmComboExistingSaves.Items.Add(new SensePanelComboItem.Item(file.Substring(file.IndexOf(@"\CHTSLayout_") + 12), "a"));
                }
            }
            catch { }
            // If the card or the folder is missing, the combo keeps only the no-layout entry.
            // state starts as that entry's text and goes to initit by ref. If setting SelectedText
            // with the result throws, the first entry is selected instead.
            string state = lang.Get("IDCM_NOLAYOUT");
            initit(itmComboExistingSaves, profile, 9, ref state);
            try { itmComboExistingSaves.SelectedText = state; }
            catch { itmComboExistingSaves.SelectedIndex = 0; }
            itmComboExistingSaves.OnSelectedValueChanged += new SensePanelComboItem.SelectedValueChangedEventHandler(itmComboExistingSaves_OnSelectedValueChanged);
            item.Children.Add(itmComboExistingSaves);
            #endregion

            #region save a new layout: name, notes, options and the two save buttons
            item.Children.Add(new SensePanelDividerItem("DividerItem" + (_itmCounter++).ToString("0#"), lang.Get("IDQ_SAVELAYOUT")));

            SensePanelCheckboxItem itmCheck = new SensePanelCheckboxItem(profile + "CheckCreateNewSaveLayout");
            itmCheck.ButtonAnimation = _buttonAnimation;
            itmCheck.ProcessEntireButton = _processEntireButton;
            itmCheck.Height = checkbox_height;
            itmCheck.PrimaryText = lang.Get("IDCM_CREATENEWLAYOUT");
            itmCheck.Status = ItemStatus.Off;
            itmCheck.OnStatusChanged += new SensePanelCheckboxItem.StatusEventHandler(OnCheckboxStatusChangedNewLayout);
            item.Children.Add(itmCheck);

            string[] textNames = { "TextLayoutName", "TextLayoutNotes" };
            string[] textLabels = { lang.Get("IDCM_NAMEOFNEWLAYOUT"), lang.Get("IDCM_NOTES") };
            string[] texts = { lang.Get("IDS_LAYOUT") + "_" + profile.ToLower(), lang.Get("IDCM_DATE") + ": " + DateTime.Now.ToLongDateString() };
            for (int t = 0; t < textNames.Length; t++)
            {
                SensePanelTextboxItem itmText = new SensePanelTextboxItem(profile + textNames[t]);
                itmText.LabelText = textLabels[t];
                // Slashes and backslashes become "-" so the default texts hold no path separator.
                // Only the name is limited, to 22 characters.
                itmText.Text = texts[t].Replace("/", "-").Replace(@"\", "-");
                if (t == 0) itmText.MaxLength = 22;
                itmText.Visible = false; // CheckCreateNewSaveLayout shows them
                itmText.Height = 0;
                item.Children.Add(itmText);
            }

            // "CheckItemTORREROQuicklinks" has no trailing digit, so the exact-name lookups of the
            // "...Quicklinks1" to "3" boxes never match it.
            string[] checkNames = { "CheckSaveAlsoIcons", "CheckItemTORREROQuicklinks", "CheckSaveOnlyCHTESettings" };
            string[] checkTexts = { lang.Get("IDCM_SAVEALSOICONS"), lang.Get("IDCM_SAVEALSOQUICKLINKS"), lang.Get("IDCM_SAVEONLYSETTINGS") };
            ItemStatus[] checkStates = { ItemStatus.Off, ItemStatus.On, ItemStatus.Off };
            for (int c = 0; c < checkNames.Length; c++)
            {
                itmCheck = new SensePanelCheckboxItem(profile + checkNames[c]);
                itmCheck.ButtonAnimation = _buttonAnimation;
                itmCheck.ProcessEntireButton = _processEntireButton;
                itmCheck.Height = checkbox_height;
                itmCheck.PrimaryText = checkTexts[c];
                itmCheck.Status = checkStates[c];
                item.Children.Add(itmCheck);
            }
            // After the loop, itmCheck is the last box, "CheckSaveOnlyCHTESettings", so only that
            // box gets this handler. Keep it last in checkNames.
            itmCheck.OnStatusChanged += new SensePanelCheckboxItem.StatusEventHandler(OnCheckboxStatusChangedSaveOnlyCHTESettings);

            string[] buttonNames = { "ButtonSaveLayout", "ButtonSaveOnlyWidgets" };
            string[] buttonTexts = { lang.Get("IDQ_SAVELAYOUT"), lang.Get("IDCM_SAVEONLYWIDGETS") };
            for (int b = 0; b < buttonNames.Length; b++)
            {
                SensePanelButtonItem itmButton = new SensePanelButtonItem(profile + buttonNames[b]);
                itmButton.Enabled = true;
                itmButton.Text = buttonTexts[b];
                itmButton.LabelText = lang.Get("ICM_INFOTEXTLAYOUT");
                itmButton.Visible = false; // CheckCreateNewSaveLayout shows them
                itmButton.Height = 0;
                itmButton.OnClick += new SensePanelButtonItem.ClickEventHandler(OnClickSaveManilaFiles);
                item.Children.Add(itmButton);
            }
            #endregion

            // the widget and theme XMLs of \windows that a save takes along (fills ManilaFilesArray)
            FillFromManilaXML(ref item, profile, 0, false);
        }
        #endregion

        #region Build the page "MainInvisibleLayout" (menu Save Layout / Full Sense / Full Theme, -savelayout, -saveonlysettings)
        private void erzeugeGrundausstattungMainInvisibleLayout(ref SensePanelMoreItem item)
        {
            // what the page saves: 0 layout, 1 full sense, 2 full theme
            int kind = isFullSense2Save ? 1 : (isFullTheme2Save ? 2 : 0);
            // nameTexts and infoTexts are indexed by kind, so each needs three entries in the
            // order layout, full sense, full theme. When both flags are set, full sense wins.
            string[] nameTexts = { lang.Get("IDS_LAYOUT") + "_" + DateTime.Now.ToShortDateString(), lang.Get("IDCM_FULLSENSE") + "_" + DateTime.Now.ToShortDateString(), lang.Get("IDCM_ORIGINAL") };
            string[] infoTexts = { lang.Get("ICM_INFOTEXTLAYOUT"), lang.Get("ICM_INFOTEXTFULLSENSE"), lang.Get("ICM_INFOTEXTFULLTHEME") };

            SensePanelTextboxItem itmText = new SensePanelTextboxItem("TextInvisibleLayoutName");
            itmText.LabelText = lang.Get(kind == 2 ? "IDCM_NAMEOFNEWTHEME" : "IDCM_NAMEOFNEWLAYOUT");
            itmText.Text = nameTexts[kind].Replace("/", "-").Replace(@"\", "-");
            // Theme names are limited to 10 characters; layout and full-sense names are limited to
            // 22.
            itmText.MaxLength = (kind == 2) ? 10 : 22;
            item.Children.Add(itmText);

            itmText = new SensePanelTextboxItem("TextInvisibleLayoutNotes");
            itmText.LabelText = lang.Get("IDCM_NOTES");
            itmText.Text = lang.Get("IDCM_DATE") + ": " + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString();
            item.Children.Add(itmText);

            SensePanelItem itmPanelInformation = new SensePanelItem("PanelInvisibleInformation");
            itmPanelInformation.ButtonAnimation = _buttonAnimation;
            itmPanelInformation.Height = standard_height;
            itmPanelInformation.PrimaryText = lang.Get("IDCM_INFORMATION");
            itmPanelInformation.SecondaryText = infoTexts[kind];
            item.Children.Add(itmPanelInformation);

            string[] checkNames = { "CheckInvisibleSaveAlsoIcons", "CheckInvisibleSaveOnlyCHTESettings" };
            string[] checkTexts = { lang.Get("IDCM_SAVEALSOICONS"), lang.Get("IDCM_SAVEONLYSETTINGS") };
            SensePanelCheckboxItem itmCheck = null;
            for (int c = 0; c < checkNames.Length; c++)
            {
                itmCheck = new SensePanelCheckboxItem(checkNames[c]);
                itmCheck.ButtonAnimation = _buttonAnimation;
                itmCheck.ProcessEntireButton = _processEntireButton;
                itmCheck.Height = checkbox_height;
                itmCheck.PrimaryText = checkTexts[c];
                itmCheck.Status = ItemStatus.Off;
                item.Children.Add(itmCheck);
            }
            // After the loop, itmCheck is "CheckInvisibleSaveOnlyCHTESettings", so only that box
            // is hidden outside layout mode and only it gets the handler.
            itmCheck.Visible = (kind == 0);
            itmCheck.OnStatusChanged += new SensePanelCheckboxItem.StatusEventHandler(OnCheckboxStatusChangedInvisibleSaveOnlyCHTESettings);
            // -saveonlysettings: the page opens with "only CHTS settings" ticked (its handler names the layout)
            if (kind == 0 && isOnlyCHTESettings2Save)
            {
                itmCheck.Status = ItemStatus.On;
            }

            // the buttons of the three kinds (layout: home tab only / extended)
            string[] buttonNames = { "ButtonSaveInvisible", "ButtonSaveExtendedInvisible", "ButtonSaveFullSenseInvisible", "ButtonSaveFullThemeInvisible" };
            string[] buttonTexts = { lang.Get("IDCM_SAVEONLYWIDGETS"), lang.Get("IDQ_SAVELAYOUT"), lang.Get("IDM_SAVEFULLSENSE"), lang.Get("IDM_SAVEFULLTHEME") };
            // buttonKinds ties each button to a kind, and a button shows only for its own kind.
            // Layout mode therefore shows two buttons, and the other kinds show one each.
            int[] buttonKinds = { 0, 0, 1, 2 };
            for (int b = 0; b < buttonNames.Length; b++)
            {
                SensePanelButtonItem itmButton = new SensePanelButtonItem(buttonNames[b]);
                itmButton.Enabled = true;
                itmButton.Height = exebuttons_height;
                itmButton.Text = buttonTexts[b];
                // The label follows the button's own kind, not the page's kind.
                itmButton.LabelText = infoTexts[buttonKinds[b]];
                itmButton.Visible = (kind == buttonKinds[b]);
                itmButton.OnClick += new SensePanelButtonItem.ClickEventHandler(OnClickSaveManilaFiles);
                item.Children.Add(itmButton);
            }

            SensePanelDividerItem itmDivider = new SensePanelDividerItem("DividerItemPrepare4ShareOption", lang.Get("PREPARE4SHARE"));
            // The Prepare4Share divider and its checkbox appear only in layout mode.
            itmDivider.Visible = (kind == 0);
            item.Children.Add(itmDivider);

            itmCheck = new SensePanelCheckboxItem("CheckShowPrepare4Share");
            itmCheck.ButtonAnimation = _buttonAnimation;
            itmCheck.ProcessEntireButton = _processEntireButton;
            itmCheck.Height = checkbox_height;
            itmCheck.PrimaryText = lang.Get("IDCM_SHOWPREPARE4SHARE");
            itmCheck.Status = ItemStatus.Off;
            itmCheck.Visible = (kind == 0);
            itmCheck.OnStatusChanged += new SensePanelCheckboxItem.StatusEventHandler(OnCheckShowPrepare4ShareStatusChanged);
            item.Children.Add(itmCheck);
        }
        #endregion
    }
}
