using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using StedySoft.SenseSDK;

namespace VelriTro
{
    public partial class frmListDemo : Form
    {
        #region Build the pages behind MainSettings, MainRunMode and MainLocationEvents
        // the profiles as the settings name them (SettingsTextProfileName<name>), the registry keys are <name>.ToUpper()
        string[] arraySettingsProfileNames = { "SaveMyDay", "GoodNite", "SpareTime", "Work4Me", "WakeMeUp", "GoodMorning",
            "BonApetit", "AfterNoon", "GoodEvening", "OnTheRoad", "LetsGetLoud", "EnjoyTheSilence", "NoData",
            "Special1", "Special2", "Special3", "Special4", "Special5", "Special6", "Special7", "Special8", "Special9" };

        // the items of the Settings sub-pages as SaveCHTSSettingsMain saves them (ProfileNames and Connections are built apart)
        string[][] arraySettingsPages = {
            new string[] { "Appearance", "OnOffSettingsShowCHTSIcons", "OnOffSettingsShowProfileInOPName", "OnOffSettingsForceIconChangeWhileProfileChange",
                "OnOffSettingsRestartSenseForEachProfile", "NumSettingsMinimumMinutesForSenseRestart", "OnOffSettingsReloadProfileAfterSoftReset",
                "OnOffSettingsExtendedMessaging", "OnOffSettingsSDCardMustBeRemoveable" },
            new string[] { "Connections" },
            new string[] { "Folders", "ComboSettingsLimitAFiles", "ComboSettingsWildcardAFiles", "OnOffSettingsAudioFolder1", "OnOffSettingsAudioFolder2",
                "OnOffSettingsAudioFolder3", "ComboSettingsPreferDefaultWallWidth", "OnOffSettingsWallFolderPortrait", "OnOffSettingsWallFolderWidePortrait",
                "OnOffSettingsWallFolderVeryWidePortrait", "OnOffSettingsWallFolderLandscape", "OnOffSettingsWallFolderForelayer" },
            new string[] { "IgnoreSomeLayoutKeys", "OnOffSettingsIgnoreProximity", "OnOffSettingsIgnoreWalls", "OnOffSettingsIgnoreTitlebaroutfit",
                "OnOffSettingsIgnoreCHTSIcons", "OnOffSettingsIgnoreOPName", "OnOffSettingsIgnoreCHTSIconStyle" },
            new string[] { "Misc", "OnOffSettingsCHTSLogging", "OnOffSettingsCHTSLayoutLogging", "OnOffSettingsBetaMode", "OnOffSettingsForceWallpaperSwitchSuspend",
                "OnOffSettingsForceWallpaperSwitchLock", "NumSettingsVibrateFrequencyIfCHTSGPRSChangedSomething", "OnOffSettingsReapplySoundSettingsAfterSenseStart",
                "OnOffSettingsEnableAudioInSleepMode" },
            new string[] { "Powering", "OnOffSettingsMessageVerySmoothPowerOn", "OnOffSettingsMessageSmoothPowerOn", "OnOffSettingsProfileChangeRegularPowerOn",
                "OnOffSettingsProfileChangePowerOn", "OnOffSettingsBacklightOffSwitchProfile", "OnOffSettingsMessageRegularPowerOn", "OnOffSettingsMessagePowerOn" },
            new string[] { "SwitchOptions", "OnOffSettingsChangeWhileLocked", "OnOffSettingsChangeWhileLockedButNoLayout", "NumSettingsFactorPercentProfileRestart",
                "NumSettingsVibrateFrequencyIfLocked", "OnOffSettingsDontChangeAroundAlarm", "OnOffSettingsDontSwitchQuicklinks",
                "OnOffSettingsDontSwitchOnlyQuicklinks", "OnOffSettingsDeleteSenseIconCache" },
            new string[] { "TimeoutedMessagebox", "OnOffSettingsMessageChange", "OnOffSettingsMessageChangeOnlyIfDisplayOn", "NumSettingsMessageChangePostpone",
                "NumSettingsMessageChangeToutToYes", "NumSettingsVibrateFrequencyIfMessageBox", "OnOffSettingsMessageExtraChangeLayout",
                "OnOffSettingsMessageNotForGoodNite", "OnOffSettingsMessageNotOutOfGoodNite" } };

        // values the program reads with default 1 (frmListDemo_Load); the others start with 0
        const string settingsDefaultOn = "|OnOffSettingsShowProfileNameInFirstLine|OnOffSettingsExtendedMessaging|OnOffSettingsSDCardMustBeRemoveable|OnOffSettingsChangeWhileLocked|OnOffLocationEventsToutedMessageboxAssumesNo|";

        /// <summary>
        /// Builds the main settings page: storage card and language, the global settings sub-pages,
        /// copying a profile and deleting logs.
        /// </summary>
        private void erzeugeGrundausstattungMainSettings(ref SensePanelMoreItem item)
        {
            // CreateSubKey creates the key if it is missing, so a first start reads the defaults
            // given here.
            RegistryKey _RegistryKS = Registry.CurrentUser.CreateSubKey(@"Software\VelriTro");
            string tempSDCard = (string)_RegistryKS.GetValue("SDCard", @"\Storage Card\");
            string tempLanguage = (string)_RegistryKS.GetValue("Language", "default");
            _RegistryKS.Close();

            #region storage card and language
            // _itmCounter makes divider names unique; "0#" pads to at least two digits, 7 gives
            // "07" and 123 stays "123".
            item.Children.Add(new SensePanelDividerItem("DividerItem" + (_itmCounter++).ToString("0#"), lang.Get("IDS_STORAGECARDANDLANGUAGE")));
            SensePanelTextboxItem itmTextSDCardName = new SensePanelTextboxItem("TextSDCardName");
            itmTextSDCardName.Height = textbox_height;
            itmTextSDCardName.LabelText = lang.Get("IDS_TEXTSDCARDNAME");
            itmTextSDCardName.Text = tempSDCard;
            item.Children.Add(itmTextSDCardName);
            erzeugeSettingsButton(item, "ButtonApplyStorageCard", new SensePanelButtonItem.ClickEventHandler(OnClickApplyStorageCard));

            SensePanelComboItem itmComboLanguage = new SensePanelComboItem("ComboCHTSLanguage");
            itmComboLanguage.Height = combo_height;
            itmComboLanguage.LabelText = lang.Get("IDS_COMBOCHTSLANGUAGE");
            // Any exception from listing the folder or selecting the stored language is swallowed,
            // and the combo is added anyway with the entries found so far.
            try
            {
                // <InstallDir>\language_<name>.txt, the files VelriTro_Language opens (under Mono "\language_<name>.txt" in the folder)
                string languageFiles = globInstallDirCHTS.TrimEnd('\\') + "\\language_*.txt";
                foreach (string languageFile in Directory.GetFiles(Path.GetDirectoryName(languageFiles), Path.GetFileName(languageFiles)))
                {
                    // 9 is the length of "language_", and LastIndexOf keeps an install path that
                    // itself contains "language_" from being cut early.
                    string languageName = languageFile.Substring(languageFile.LastIndexOf("language_") + 9);
                    // Drops the 4 characters of ".txt", so "...\language_english.txt" gives
                    // "english".
                    languageName = languageName.Substring(0, languageName.Length - 4);
                    itmComboLanguage.Items.Add(new SensePanelComboItem.Item(languageName, languageName));
                }
                itmComboLanguage.SelectedText = tempLanguage;
            }
            catch { }
            item.Children.Add(itmComboLanguage);
            erzeugeSettingsButton(item, "ButtonApplyLanguage", new SensePanelButtonItem.ClickEventHandler(OnClickApplyLanguage));
            #endregion

            #region the sub-pages Settings<sub>
            item.Children.Add(new SensePanelDividerItem("DividerItem" + (_itmCounter++).ToString("0#"), lang.Get("IDS_GLOBALSETTINGS")));
            // This order is the order of the sub-pages on screen; each name also builds the item
            // name Settings<sub> and the key IDS_SETTINGS<SUB>.
            string[] arraySubPages = { "ProfileNames", "Appearance", "Connections", "Folders", "IgnoreSomeLayoutKeys", "Misc", "Powering", "SwitchOptions", "TimeoutedMessagebox" };
            foreach (string subPage in arraySubPages)
            {
                SensePanelMoreItem itmMoreSettings = new SensePanelMoreItem("Settings" + subPage);
                itmMoreSettings.ButtonAnimation = _buttonAnimation;
                itmMoreSettings.ProcessEntireButton = _processEntireButton;
                itmMoreSettings.Height = mainmoreitem_height;
                itmMoreSettings.PrimaryText = lang.Get("IDS_SETTINGS" + subPage.ToUpper());
                itmMoreSettings.Thumbnail = GetCHTSAppImage("settings");
                itmMoreSettings.OnClick += new SensePanelMoreItem.ClickEventHandler(this.OnClickShowKind);
                item.Children.Add(itmMoreSettings);

                if (subPage == "ProfileNames")
                {
                    // The ProfileNames page is kept in a field for later use.
                    globalItmMoreSettingsProfileNames = itmMoreSettings;
                    // This option is also listed in settingsDefaultOn, but here its default is
                    // passed directly.
                    erzeugeSettingsItem(itmMoreSettings, "Settings", "OnOffSettingsShowProfileNameInFirstLine", "1");
                    foreach (string profileName in arraySettingsProfileNames)
                    {
                        itmMoreSettings.Children.Add(new SensePanelDividerItem("DividerItem" + (_itmCounter++).ToString("0#"), profileName));
                        // SaveMyDay and GoodNite get no visibility check box.
                        if (profileName != "SaveMyDay" && profileName != "GoodNite")
                        {
                            (erzeugeSettingsItem(itmMoreSettings, "Settings", "SettingsCheckVisibleProfile" + profileName.ToUpper(), "1") as SensePanelCheckboxItem).PrimaryText = lang.Get("IDS_SETTINGSCHECKVISIBLEPROFILE") + " " + profileName;
                        }
                        erzeugeSettingsItem(itmMoreSettings, "Settings", "SettingsTextProfileName" + profileName, lang.Get("IDP_DEFAULT_1STLINE_" + profileName.ToUpper()));
                        erzeugeSettingsItem(itmMoreSettings, "Settings", "SettingsTextProfileName" + profileName + "2ndLine", lang.Get("IDP_DEFAULT_2NDLINE_" + profileName.ToUpper()));
                    }
                }
                else if (subPage == "Connections")
                {
                    // per connection: the way (0 own exe, 1 jmlcomm2, 2 VJVolubilis), the own exe and its parameters, switch on / off now
                    foreach (string way in new string[] { "BTHidden", "BT", "GPRS", "Wifi" })
                    {
                        itmMoreSettings.Children.Add(new SensePanelDividerItem("DividerItem" + (_itmCounter++).ToString("0#"), lang.Get("IDS_WAY" + way.ToUpper())));
                        SensePanelComboItem itmComboWay = erzeugeSettingsItem(itmMoreSettings, "Settings", "ComboSettingsWay" + way, "1",
                            "0", lang.Get("IDS_WAYOWNEXE"), "1", "jmlcomm2", "2", "VJVolubilis") as SensePanelComboItem;
                        foreach (string part in new string[] { "Exe", "On", "Off" })
                        {
                            // TextSettingsWay<way><part> matches none of the OnOff, Num, Combo or
                            // Check tests, so it becomes a text box and the cast holds.
                            SensePanelTextboxItem itmTextWay = erzeugeSettingsItem(itmMoreSettings, "Settings", "TextSettingsWay" + way + part, "") as SensePanelTextboxItem;
                            // This reads the value initit restored, so the exe and parameter boxes
                            // show only while the way is 0 (own exe); height 0 also removes their
                            // space.
                            itmTextWay.Visible = (itmComboWay.SelectedValue as string) == "0";
                            itmTextWay.Height = itmTextWay.Visible ? textbox_height : 0;
                        }
                        // Attached only after the stored value is set and the three text boxes
                        // exist, so building the page does not run it.
                        itmComboWay.OnSelectedValueChanged += new SensePanelComboItem.SelectedValueChangedEventHandler(OnComboSettingsWaySelectedValueChanged);
                        erzeugeSettingsButton(itmMoreSettings, "ButtonSettingsWay" + way + "On", new SensePanelButtonItem.ClickEventHandler(OnClickButtonSettingsWayOnOff));
                        erzeugeSettingsButton(itmMoreSettings, "ButtonSettingsWay" + way + "Off", new SensePanelButtonItem.ClickEventHandler(OnClickButtonSettingsWayOnOff));
                    }
                }
                else
                {
                    // Each name in arraySubPages other than ProfileNames and Connections needs an
                    // entry in arraySettingsPages whose first element is that name; without one,
                    // Array.Find returns null and the loop below throws.
                    string[] arrayPage = Array.Find(arraySettingsPages, p => p[0] == subPage);
                    // Element 0 is the page name, so the items start at 1.
                    for (int n = 1; n < arrayPage.Length; n++)
                    {
                        // The bars make the default lookup match whole names only:
                        // OnOffSettingsChangeWhileLockedButNoLayout contains
                        // OnOffSettingsChangeWhileLocked as text, but
                        // "|OnOffSettingsChangeWhileLockedButNoLayout|" is not in
                        // settingsDefaultOn, so it starts at 0. The three combo pairs are used
                        // only by names containing Combo, and the cast gives null for anything
                        // that is not an OnOff item, so it is only dereferenced for the folder
                        // names.
                        SensePanelOnOffItem itmOnOffFolder = erzeugeSettingsItem(itmMoreSettings, "Settings", arrayPage[n], settingsDefaultOn.Contains("|" + arrayPage[n] + "|") ? "1" : "0",
                            "0", lang.Get("IDS_" + arrayPage[n].ToUpper() + "0"), "1", lang.Get("IDS_" + arrayPage[n].ToUpper() + "1"), "2", lang.Get("IDS_" + arrayPage[n].ToUpper() + "2")) as SensePanelOnOffItem;
                        // tapping the name of a folder item chooses its folder (second line)
                        if (arrayPage[n].StartsWith("OnOffSettingsAudioFolder"))
                            itmOnOffFolder.OnClick += new SensePanelOnOffItem.ClickEventHandler(OnChooseAudioDir);
                        else if (arrayPage[n].StartsWith("OnOffSettingsWallFolder"))
                            itmOnOffFolder.OnClick += new SensePanelOnOffItem.ClickEventHandler(OnChooseWallpaperDir);
                    }
                }
            }
            #endregion

            #region copy a profile
            item.Children.Add(new SensePanelDividerItem("DividerItem" + (_itmCounter++).ToString("0#"), lang.Get("IDS_COPYPROFILE")));
            foreach (string comboName in new string[] { "ComboProfileNamesSource", "ComboProfileNamesDest" })
            {
                SensePanelComboItem itmComboProfile = new SensePanelComboItem(comboName);
                itmComboProfile.Height = combo_height;
                itmComboProfile.LabelText = lang.Get("IDS_" + comboName.ToUpper());
                fillProfileNamesCombo(itmComboProfile);
                // There is no "<nothing>" entry here, so index 0 is the first profile, SaveMyDay.
                itmComboProfile.SelectedIndex = 0;
                item.Children.Add(itmComboProfile);
            }
            SensePanelCheckboxItem itmCheckDontCopyTm = new SensePanelCheckboxItem("CheckDontCopyTm");
            itmCheckDontCopyTm.Height = checkbox_height;
            itmCheckDontCopyTm.PrimaryText = lang.Get("IDS_CHECKDONTCOPYTM");
            itmCheckDontCopyTm.Status = ItemStatus.On;
            item.Children.Add(itmCheckDontCopyTm);
            erzeugeSettingsButton(item, "ButtonCopyProfile", new SensePanelButtonItem.ClickEventHandler(OnClickButtonCopyProfile));
            SensePanelItem itmPanelCopyProfileInformation = new SensePanelItem("PanelCopyProfileInformation");
            itmPanelCopyProfileInformation.PrimaryText = lang.Get("IDS_PANELCOPYPROFILEINFORMATION");
            // "-" stands in until a copy reports something.
            itmPanelCopyProfileInformation.SecondaryText = "-";
            item.Children.Add(itmPanelCopyProfileInformation);
            #endregion

            #region delete old log files
            item.Children.Add(new SensePanelDividerItem("DividerItem" + (_itmCounter++).ToString("0#"), lang.Get("IDC_LOGGING")));
            erzeugeSettingsButton(item, "ButtonDeleteAllOlderLogFiles", new SensePanelButtonItem.ClickEventHandler(OnClickDeleteAllOlderLogFiles));
            erzeugeSettingsButton(item, "ButtonDeleteAllOlderLogSwitchFiles", new SensePanelButtonItem.ClickEventHandler(OnClickDeleteAllOlderLogSwitchFiles));
            #endregion
        }

        /// <summary>
        /// Builds the run mode page: the mode combo, one check box per section and the apply
        /// button.
        /// </summary>
        private void erzeugeGrundausstattungMainRunMode(ref SensePanelMoreItem item)
        {
            item.Children.Add(new SensePanelDividerItem("DividerItem" + (_itmCounter++).ToString("0#"), lang.Get("IDS_RUNMODE")));
            // 1..5 presets (frmListDemo_Load names them), 10 user-defined: OnComboRunModeSelectedValueChanged presets the check boxes below 10
            SensePanelComboItem itmComboRunMode = erzeugeSettingsItem(item, "RunMode", "RunModeComboSettingsCurrentRunMode", "1",
                "1", lang.Get("IDS_LIGHT"), "2", lang.Get("IDS_AVERAGE"), "3", lang.Get("IDS_ADVANCED"), "5", lang.Get("IDS_FULL"), "10", lang.Get("IDS_USERDEFINED")) as SensePanelComboItem;
            string[] arrayRunModeSections = { "DayNight", "SubProfiles", "SpecialSubProfiles", "LocEvents", "Layout", "Walls", "Sense", "InitData", "PermData",
                "BacklightPower", "SystemWide", "Execute", "ThirdParty" };
            foreach (string section in arrayRunModeSections)
            {
                erzeugeSettingsItem(item, "RunMode", "RunModeCheckBox" + section, "1");
            }
            erzeugeSettingsButton(item, "ButtonApplyRunMode", new SensePanelButtonItem.ClickEventHandler(OnClickApplyRunMode));
            // the page being built is ParentFocusedItem already: the check boxes follow the run mode now and on each change
            OnComboRunModeSelectedValueChanged(itmComboRunMode, itmComboRunMode.SelectedValue);
            itmComboRunMode.OnSelectedValueChanged += new SensePanelComboItem.SelectedValueChangedEventHandler(OnComboRunModeSelectedValueChanged);
        }

        /// <summary>
        /// Builds the location events page: the location/profile pickers, the options sub-page and
        /// one on/off item per stored assignment.
        /// </summary>
        private void erzeugeGrundausstattungMainLocationEvents(ref SensePanelMoreItem item)
        {
            #region assign a location (HKCU\Software\WeldeLio\Names) to a profile
            item.Children.Add(new SensePanelDividerItem("DividerItem" + (_itmCounter++).ToString("0#"), lang.Get("IDS_MAINLOCATIONEVENTS")));
            SensePanelComboItem itmComboLocations = new SensePanelComboItem("ComboLocoLocations");
            itmComboLocations.Height = combo_height;
            itmComboLocations.LabelText = lang.Get("IDS_COMBOLOCOLOCATIONS");
            // Index 0 is the "<nothing>" entry, which the SelectedIndex below selects.
            itmComboLocations.Items.Add(new SensePanelComboItem.Item(lang.Get("IDE_NOTHINGCHOOSED"), "<nothing>"));
            // Created if missing, so GetSubKeyNames also works when no location exists yet.
            RegistryKey _RegistryKL = Registry.CurrentUser.CreateSubKey(@"Software\WeldeLio\Names");
            foreach (string locationName in _RegistryKL.GetSubKeyNames())
            {
                itmComboLocations.Items.Add(new SensePanelComboItem.Item(locationName, locationName));
            }
            _RegistryKL.Close();
            itmComboLocations.SelectedIndex = 0;
            itmComboLocations.OnSelectedIndexChanged += new SensePanelComboItem.SelectedIndexChangedEventHandler(OnComboLocationOrProfileNameSelectedIndexChanged);
            item.Children.Add(itmComboLocations);

            SensePanelComboItem itmComboProfiles = new SensePanelComboItem("ComboLocoProfileNames");
            itmComboProfiles.Height = combo_height;
            itmComboProfiles.LabelText = lang.Get("IDS_COMBOLOCOPROFILENAMES");
            // The "<nothing>" entry comes before the profiles, so index 0 selects nothing here and
            // the Find below has one extra entry to pass over.
            itmComboProfiles.Items.Add(new SensePanelComboItem.Item(lang.Get("IDE_NOTHINGCHOOSED"), "<nothing>"));
            fillProfileNamesCombo(itmComboProfiles);
            itmComboProfiles.SelectedIndex = 0;
            itmComboProfiles.OnSelectedIndexChanged += new SensePanelComboItem.SelectedIndexChangedEventHandler(OnComboLocationOrProfileNameSelectedIndexChanged);
            item.Children.Add(itmComboProfiles);
            // The button's text is replaced, so the label key is IDS_ASSIGNLOCATIONTOPROFILE
            // instead of the IDS_BUTTON... key erzeugeSettingsButton derives.
            erzeugeSettingsButton(item, "ButtonAssignLocationToProfile", new SensePanelButtonItem.ClickEventHandler(OnClickButtonAssignLocationToProfile)).Text = lang.Get("IDS_ASSIGNLOCATIONTOPROFILE");
            #endregion

            #region options (saved under Options)
            SensePanelMoreItem itmMoreOptions = new SensePanelMoreItem("LocationEventsOptions");
            itmMoreOptions.ButtonAnimation = _buttonAnimation;
            itmMoreOptions.ProcessEntireButton = _processEntireButton;
            itmMoreOptions.Height = mainmoreitem_height;
            itmMoreOptions.PrimaryText = lang.Get("IDS_LOCATIONEVENTSOPTIONS");
            itmMoreOptions.Thumbnail = GetCHTSAppImage("settings");
            itmMoreOptions.OnClick += new SensePanelMoreItem.ClickEventHandler(this.OnClickShowKind);
            item.Children.Add(itmMoreOptions);
            string[] arrayOptions = { "OnOffLocationAwarenessGenerally", "OnOffLocationEventsToutedMessageboxAssumesNo", "OnOffLocationEventsUseADefaultProfile",
                "ComboLocoDefaultProfileNames", "OnOffLocationInAssignedLocNoTProfile", "OnOffLocationExceptGoodNiteInAssignedLocNoTProfile",
                "OnOffLocationSwitchToTProfileInKnownButUnassignedLoc", "OnOffLocationSwitchToTProfileInUnknownLoc" };
            foreach (string optionName in arrayOptions)
            {
                // For ComboLocoDefaultProfileNames the state passed here is ignored, because the
                // ComboLoco branch sets its own first-start value.
                erzeugeSettingsItem(itmMoreOptions, "LocationEvents", optionName, settingsDefaultOn.Contains("|" + optionName + "|") ? "1" : "0");
            }
            // the default profile can be chosen while a default profile is used (OnOnOffLocationEventsUseADefaultProfileChanged)
            (itmMoreOptions.Children[3] as SensePanelComboItem).Enabled = (itmMoreOptions.Children[2] as SensePanelOnOffItem).Status == ItemStatus.On;
            #endregion

            #region the assignments: assignedaliasloc<stamp> = location, assignedtoloc<stamp> = profile, OnOffLocationassignedtoloc<stamp> = on/off
            item.Children.Add(new SensePanelDividerItem("DividerItem" + (_itmCounter++).ToString("0#"), lang.Get("IDS_ASSIGNEDLOCATIONS")));
            // Created if missing, so a first start shows no assignments.
            RegistryKey _RegistryKA = Registry.CurrentUser.CreateSubKey(@"Software\VelriTro\LocationEvents");
            foreach (string valueName in _RegistryKA.GetValueNames())
            {
                if (valueName.StartsWith("assignedaliasloc"))
                {
                    // The stamp is what is left of the value name after "assignedaliasloc"; the
                    // other two values of the assignment share it.
                    string stamp = valueName.Replace("assignedaliasloc", "");
                    string locationName = (string)_RegistryKA.GetValue(valueName, "");
                    string assignedProfile = (string)_RegistryKA.GetValue("assignedtoloc" + stamp, "");
                    // The text is "<alias> (<profile>)" with the profile as spelled in
                    // arraySettingsProfileNames, and EndsWith is case-sensitive, so the stored
                    // assignedtoloc value must match that spelling (SaveMyDay, not SAVEMYDAY).
                    SensePanelComboItem.Item profileEntry = itmComboProfiles.Items.Find(i => i.Text.EndsWith("(" + assignedProfile + ")"));
                    // Assignments with no profile, or a profile not in the list, get no item at
                    // all.
                    if (assignedProfile.Length == 0 || profileEntry == null)
                    {
                        continue;
                    }
                    SensePanelOnOffItem itmOnOffLocation = new SensePanelOnOffItem("OnOffLocationassignedtoloc" + stamp);
                    itmOnOffLocation.ButtonAnimation = _buttonAnimation;
                    itmOnOffLocation.ProcessEntireButton = _processEntireButton;
                    itmOnOffLocation.PrimaryText = locationName;
                    itmOnOffLocation.SecondaryText = profileEntry.Text;
                    // Multiplying before dividing keeps the integer result close: 40 * 14 / 11 =
                    // 50, whereas 40 / 11 * 14 would give 42.
                    itmOnOffLocation.Height = itmOnOffLocation.Height * 14 / 11;
                    // A new assignment starts switched on unless initit finds a saved state.
                    string state = "1";
                    initit(itmOnOffLocation, "LocationEvents", 3, ref state);
                    itmOnOffLocation.Status = (state == "1") ? ItemStatus.On : ItemStatus.Off;
                    // OpenSubKey returns null for a location that no longer exists; the icon then
                    // falls back to "nichterkannt".
                    RegistryKey _RegistryKI = Registry.CurrentUser.OpenSubKey(@"Software\WeldeLio\Names\" + locationName);
                    itmOnOffLocation.Thumbnail = GetSmallerCHTLAppImage((_RegistryKI == null) ? "nichterkannt" : (string)_RegistryKI.GetValue("ComboIconFiles", "nichterkannt"));
                    if (_RegistryKI != null) _RegistryKI.Close();
                    itmOnOffLocation.OnClick += new SensePanelOnOffItem.ClickEventHandler(OnOnOffLocationClickEvent);
                    item.Children.Add(itmOnOffLocation);
                }
            }
            _RegistryKA.Close();
            #endregion
        }

        /// <summary>
        /// One item of a settings page, named as SaveCHTSSettingsMain saves it, its kind from its name
        /// (OnOff 3, Num 7, Combo 66 / ComboLoco 99, Check 10, Text 5), its value from HKCU\Software\VelriTro\&lt;profilkey&gt;
        /// through initit (state: the value for a first start), and the handler its interlock needs.
        /// comboEntries: value, text, value, text, ... of a combo.
        /// </summary>
        private StedySoft.SenseSDK.SenseListControl.ISenseListItem erzeugeSettingsItem(SensePanelMoreItem page, string profilkey, string name, string state, params string[] comboEntries)
        {
            StedySoft.SenseSDK.SenseListControl.ISenseListItem itmSetting;
            // The tests run in this order, so a name containing both Combo and Check becomes a
            // combo, and any name matching none of them becomes a text box.
            if (name.StartsWith("OnOff"))
            {
                SensePanelOnOffItem itmOnOff = new SensePanelOnOffItem(name);
                itmOnOff.ButtonAnimation = _buttonAnimation;
                itmOnOff.ProcessEntireButton = _processEntireButton;
                itmOnOff.Height = standard_height;
                itmOnOff.PrimaryText = lang.Get("IDS_" + name.ToUpper());
                initit(itmOnOff, profilkey, 3, ref state);
                itmOnOff.Status = (state == "1") ? ItemStatus.On : ItemStatus.Off;
                if (name == "OnOffSettingsShowProfileInOPName") itmOnOff.OnStatusChanged += new SensePanelOnOffItem.StatusEventHandler(OnOnOffShowProfileInOPName);
                if (name == "OnOffSettingsRestartSenseForEachProfile") itmOnOff.OnStatusChanged += new SensePanelOnOffItem.StatusEventHandler(OnOnOffRestartSenseForEachProfile);
                if (name == "OnOffSettingsChangeWhileLocked") itmOnOff.OnStatusChanged += new SensePanelOnOffItem.StatusEventHandler(OnOnOffSettingsIgnoreLock);
                // EndsWith("PowerOn") catches the six power-on names of the Powering page; the
                // backlight option is named separately.
                if (name.EndsWith("PowerOn") || name == "OnOffSettingsBacklightOffSwitchProfile") itmOnOff.OnStatusChanged += new SensePanelOnOffItem.StatusEventHandler(OnOnOffPowerSettingsChanged);
                // Catches OnOffSettingsDontSwitchQuicklinks and
                // OnOffSettingsDontSwitchOnlyQuicklinks.
                if (name.EndsWith("Quicklinks")) itmOnOff.OnStatusChanged += new SensePanelOnOffItem.StatusEventHandler(OnOnOffQuickFreeLinksSettingsChanged);
                if (name == "OnOffLocationEventsUseADefaultProfile") itmOnOff.OnStatusChanged += new SensePanelOnOffItem.StatusEventHandler(OnOnOffLocationEventsUseADefaultProfileChanged);
                if (name == "OnOffLocationAwarenessGenerally") itmOnOff.OnStatusChanged += new SensePanelOnOffItem.StatusEventHandler(OnOnOffLocationAwarenessGenerallyClickStatusChangedOnOff);
                itmSetting = itmOnOff;
            }
            else if (name.StartsWith("Num"))
            {
                SensePanelNumericItem itmNumeric = new SensePanelNumericItem(name);
                itmNumeric.ButtonAnimation = _buttonAnimation;
                itmNumeric.Height = standard_height;
                itmNumeric.PrimaryText = lang.Get("IDS_" + name.ToUpper());
                itmNumeric.Minimum = 0;
                itmNumeric.Maximum = 999;
                initit(itmNumeric, profilkey, 7, ref state);
                itmNumeric.Value = Convert.ToInt32(state);
                itmSetting = itmNumeric;
            }
            else if (name.Contains("Combo"))
            {
                SensePanelComboItem itmCombo = new SensePanelComboItem(name);
                itmCombo.Height = combo_height;
                itmCombo.LabelText = lang.Get("IDS_" + name.ToUpper());
                if (name.StartsWith("ComboLoco"))
                {
                    // the default profile of the location events: a text value (99)
                    fillProfileNamesCombo(itmCombo);
                    // The first-start default is the registry key of the first profile, in the
                    // upper case that fillProfileNamesCombo uses as item values.
                    state = "SAVEMYDAY";
                    initit(itmCombo, profilkey, 99, ref state);
                }
                else
                {
                    // Entries come in value/text pairs; c + 1 < Length drops a trailing unpaired
                    // entry. Item takes the text first and the value second.
                    for (int c = 0; c + 1 < comboEntries.Length; c += 2)
                    {
                        itmCombo.Items.Add(new SensePanelComboItem.Item(comboEntries[c + 1], comboEntries[c]));
                    }
                    initit(itmCombo, profilkey, 66, ref state);
                }
                // If setting the stored value throws, the first entry is selected instead.
                try { itmCombo.SelectedValue = state; }
                catch { itmCombo.SelectedIndex = 0; }
                itmSetting = itmCombo;
            }
            else if (name.Contains("Check"))
            {
                SensePanelCheckboxItem itmCheck = new SensePanelCheckboxItem(name);
                itmCheck.ButtonAnimation = _buttonAnimation;
                itmCheck.ProcessEntireButton = _processEntireButton;
                itmCheck.Height = checkbox_height;
                itmCheck.PrimaryText = lang.Get("IDS_" + name.ToUpper());
                initit(itmCheck, profilkey, 10, ref state);
                itmCheck.Status = (state == "1") ? ItemStatus.On : ItemStatus.Off;
                itmSetting = itmCheck;
            }
            else
            {
                SensePanelTextboxItem itmText = new SensePanelTextboxItem(name);
                itmText.Height = textbox_height;
                // All profile-name boxes share two labels, one for the first line and one for the
                // second.
                itmText.LabelText = name.StartsWith("SettingsTextProfileName") ? lang.Get(name.EndsWith("2ndLine") ? "IDS_PROFILENAME2NDLINE" : "IDS_PROFILENAME1STLINE") : lang.Get("IDS_" + name.ToUpper());
                initit(itmText, profilkey, 5, ref state);
                itmText.Text = state;
                itmSetting = itmText;
            }
            page.Children.Add(itmSetting);
            return itmSetting;
        }

        /// <summary>
        /// Adds a button labelled IDS_&lt;NAME&gt; to the page and returns it, so callers can
        /// change its text.
        /// </summary>
        private SensePanelButtonItem erzeugeSettingsButton(SensePanelMoreItem page, string name, SensePanelButtonItem.ClickEventHandler onClick)
        {
            SensePanelButtonItem itmButton = new SensePanelButtonItem(name);
            itmButton.ButtonAnimation = _buttonAnimation;
            itmButton.Enabled = true;
            itmButton.Height = exebuttons_height;
            itmButton.Text = lang.Get("IDS_" + name.ToUpper());
            itmButton.OnClick += onClick;
            page.Children.Add(itmButton);
            return itmButton;
        }

        // the profiles as "<name the user gave> (<profile>)", value the profile's registry key (SAVEMYDAY ...)
        private void fillProfileNamesCombo(SensePanelComboItem combo)
        {
            // CreateSubKey also creates the key on a first start; unsaved aliases fall back to the
            // language's default first line.
            RegistryKey _RegistryKP = Registry.CurrentUser.CreateSubKey(@"Software\VelriTro\Settings");
            foreach (string profileName in arraySettingsProfileNames)
            {
                string profileAlias = (string)_RegistryKP.GetValue("SettingsTextProfileName" + profileName, lang.Get("IDP_DEFAULT_1STLINE_" + profileName.ToUpper()));
                // An alias shorter than 2 characters is replaced by the profile name, so an empty
                // alias gives "SaveMyDay (SaveMyDay)" with value SAVEMYDAY.
                if (profileAlias.Length < 2)
                {
                    profileAlias = profileName;
                }
                combo.Items.Add(new SensePanelComboItem.Item(profileAlias + " (" + profileName + ")", profileName.ToUpper()));
            }
            _RegistryKP.Close();
        }

        #endregion
    }
}
