using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using StedySoft.SenseSDK;

namespace VelriTro
{
    public partial class frmListDemo : Form
    {
        #region Build the pages behind each profile item Main<PROFILE>
        // the profiles and their pages Child<PROFILE><Section>, as SaveCHTSSettingsMain saves them
        string[] alleProfile = { "SAVEMYDAY", "GOODNITE", "SPARETIME", "WORK4ME", "WAKEMEUP", "GOODMORNING", "AFTERNOON", "BONAPETIT", "GOODEVENING", "ONTHEROAD", "LETSGETLOUD", "ENJOYTHESILENCE", "NODATA", "SPECIAL1", "SPECIAL2", "SPECIAL3", "SPECIAL4", "SPECIAL5", "SPECIAL6", "SPECIAL7", "SPECIAL8", "SPECIAL9" };
        /// <summary>
        /// Index 0-6 is Monday-Sunday. The day on/off items default to on for index &lt; 5
        /// (Mon-Fri), and the last digit of StartTimeItem0n minus 1 picks the day.
        /// </summary>
        string[] wochenTage = { "Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday", "Sunday" };
        /// <summary>
        /// This order must match profilSeitenItems and seiteImRunMode index by index. TORRERO is
        /// last and has an empty item list.
        /// </summary>
        string[] profilSeiten = { "Schedule", "Wallpaper", "Sense", "Data", "Data_Part2", "Power", "System", "Execute", "ThirdParty", "TORRERO" };

        // the items of each page "<attr>:<sdktyp>" in the order of SaveCHTSSettingsMain (item name = <PROFILE><attr>);
        // the TORRERO page (ComboExistingSaves and the layout items) is built by erzeugeLayoutItems
        string[][] profilSeitenItems = {
            new string[] { "CheckLocationRestrictionForTProfile:10", "ComboScheduleLocRestriction1:99", "ComboScheduleLocRestriction2:99", "ComboScheduleLocRestriction3:99",
                "OnOffMonday:3", "StartTimeItem01:4", "EndTimeItem01:4", "OnOffTuesday:3", "StartTimeItem02:4", "EndTimeItem02:4", "OnOffWednesday:3", "StartTimeItem03:4", "EndTimeItem03:4",
                "OnOffThursday:3", "StartTimeItem04:4", "EndTimeItem04:4", "OnOffFriday:3", "StartTimeItem05:4", "EndTimeItem05:4", "OnOffSaturday:3", "StartTimeItem06:4", "EndTimeItem06:4",
                "OnOffSunday:3", "StartTimeItem07:4", "EndTimeItem07:4" },
            new string[] { "CheckWallpaperNoChange:10", "CheckWallpaperInitial:10", "CheckWallpaperScheduled:10", "CheckWallpaperWeather:10",
                "OnOffWallpaperInitialPortrait:3", "OnOffWallpaperInitialPortraitWide:3", "OnOffWallpaperInitialPortraitVeryWide:3", "OnOffWallpaperInitialLandscape:3", "OnOffWallpaperInitialLockscreen:3",
                "OnOffWallpaperInitialAllTabsPortrait:3", "OnOffWallpaperInitialAllTabsLandscape:3", "OnOffWallpaperInitialPortraitForelayer:3", "OnOffWallpaperInitialPortraitToday:3",
                "OnOffWallpaperInitialPortraits2u2:3", "OnOffWallpaperInitialLandscapes2u2:3", "TimeWallpaper:4",
                "OnOffWallpaperDirPortrait:3", "OnOffWallpaperDirPortraitWide:3", "OnOffWallpaperDirPortraitVeryWide:3", "OnOffWallpaperDirLandscape:3", "OnOffWallpaperDirLockscreen:3",
                "OnOffWallpaperDirAllTabsPortrait:3", "OnOffWallpaperDirAllTabsLandscape:3", "OnOffWallpaperDirPortraitForelayer:3", "OnOffWallpaperDirPortraitToday:3",
                "OnOffWallpaperDirPortraits2u2:3", "OnOffWallpaperDirLandscapes2u2:3", "CheckShowAdditionalWallpaperOptions:10",
                "ComboWallpaperDirPortraitAddFileOrder:66", "TextWallpaperDirPortraitAddFilter:5", "ComboWallpaperDirPortraitWideAddFileOrder:66", "TextWallpaperDirPortraitWideAddFilter:5",
                "ComboWallpaperDirPortraitVeryWideAddFileOrder:66", "TextWallpaperDirPortraitVeryWideAddFilter:5", "ComboWallpaperDirLockscreenAddFileOrder:66", "TextWallpaperDirLockscreenAddFilter:5",
                "ComboWallpaperDirAllTabsPortraitAddFileOrder:66", "TextWallpaperDirAllTabsPortraitAddFilter:5", "ComboWallpaperDirLandscapeAddFileOrder:66", "TextWallpaperDirAllTabsLandscapeAddFilter:5",
                "ComboWallpaperDirForelayerAddFileOrder:66", "TextWallpaperDirPortraitForelayerAddFilter:5", "ComboWallpaperDirPortraitTodayAddFileOrder:66", "TextWallpaperDirPortraitTodayAddFilter:5",
                "ComboWallpaperDirPortraits2u2AddFileOrder:66", "TextWallpaperDirPortraits2u2AddFilter:5", "ComboWallpaperDirLandscapes2u2AddFileOrder:66", "TextWallpaperDirLandscapes2u2AddFilter:5",
                "RadioWallpaperWeather9pics:2", "OnOffWallpaperWeather9picsPortrait:3", "OnOffWallpaperWeather9picsPortraitWide:3", "OnOffWallpaperWeather9picsLockscreen:3",
                "OnOffWallpaperWeather9picsForelayer:3", "OnOffWallpaperWeather9picsPortraits2u2:3", "RadioWallpaperWeather44pics:2", "OnOffWallpaperWeather44picsPortrait:3",
                "OnOffWallpaperWeather44picsPortraitWide:3", "OnOffWallpaperWeather44picsLockscreen:3", "OnOffWallpaperWeather44picsForelayer:3", "OnOffWallpaperWeather44picsPortraits2u2:3" },
            new string[] { "SenseOnOffAtAll:3", "ComboSenseWeatherUpdateRate:6", "ComboSenseStockUpdateRate:6", "ComboSenseQuickGPSUpdateRate:6", "ComboSenseStateIconUpdateTout:6",
                "OnOffSenseShowWeatherAnimation:33", "OnOffSenseLockProximity:33", "OnOffSenseStateProximity:33", "OnOffSenseStateProximityRelight:33" },
            new string[] { "DataOnOffAtAll:3", "OnOffGPRS:33", "OnOffWIFI:33", "OnOffBluetoothHidden:33", "OnOffBluetooth:33", "OnOff3G:33", "OnOffNetwork:33", "OnOffFlightmode:33", "OnOffPhone:33" },
            new string[] { "DataPermanentOnOffAtAll:3", "OnOffNetworkModeIfRoaming:3", "OnOffNoGPRSIfRoaming:3", "OnOffAskMeIfRoaming:3", "OnOffGPRSAllowed:33", "OnOffGPRSAlwaysOn:33",
                "OnOffWIFIAllowed:3", "OnOffDisconnectGPRSifWIFI:3", "OnOffWifiNoStandby:3", "OnOffWifiNoStandbyOnACPower:3", "OnOffIdleDataDisconnectGPRS:33", "NumIdleDataDisconnect:7" },
            new string[] { "PowerOnOffAtAll:3", "CheckChangeBrightnessAllowed:10", "OnOffAutoSensor:3", "TrackItemBacklightPercentBattery:8", "TrackItemBacklightPercentAc:8", "NumHWKeysEnlightTout:7",
                "ComboPowerBattBacklightOffTout:66", "ComboPowerBattDeviceOffTout:66", "ComboPowerAcBacklightOffTout:66", "ComboPowerAcDeviceOffTout:66" },
            new string[] { "SystemOnOffAtAll:3", "RadioProfileNormal:2", "RadioProfileVibrate:2", "RadioProfileMuted:2", "RadioProfileAutomatic:2", "OnOffOneVolume:3",
                "TrackItemProfile01:8", "TrackItemProfile02:8", "TrackItemProfile03:8", "ComboRingToneFile:99", "ComboRemindToneFile:99", "ComboSMSToneFile:99", "ComboEmailToneFile:99",
                "ComboVoicemailToneFile:99", "ComboSystemPopupNotifications:66", "OnOffSystemHTCBePolite:33", "OnOffSystemHTCEnablePktMode:33", "OnOffSystemHTCConnectingVibration:33",
                "OnOffSystemHTCReduceNoiseInCall:33" },
            new string[] { "CheckItemTORREROQuicklinks1:10", "CheckItemTORREROQuicklinks2:10", "CheckItemTORREROQuicklinks3:10",
                "CheckItemTORREROQuicklinksKill1:10", "CheckItemTORREROQuicklinksKill2:10", "CheckItemTORREROQuicklinksKill3:10" },
            new string[] { "ThirdPartyOnOffAtAll:3", "ComboItemThirdPartyEmailSync1:99", "ComboItemThirdPartyEmailSync2:99", "ComboItemThirdPartyServiceWMLL:66",
                "ComboItemThirdPartyServiceMachCell:66", "ComboItemThirdPartyServiceWindowsLiveSync:66" },
            new string[] { }
        };

        private void erzeugeGrundausstattungMainProfile(ref SensePanelMoreItem item)
        {
            foreach (string profil in alleProfile)
            {
                // The overview page is matched before the section pages. The first match ends the
                // search, and an unmatched name builds nothing.
                if (item.Name == "Main" + profil)
                {
                    erzeugeProfilUebersicht(ref item, profil);
                    return;
                }
                for (int seite = 0; seite < profilSeiten.Length; seite++)
                {
                    if (item.Name == "Child" + profil + profilSeiten[seite])
                    {
                        erzeugeProfilSeite(ref item, profil, seite);
                        return;
                    }
                }
            }
        }

        #region page Main<PROFILE>: schedule on/off and one more item a page
        private void erzeugeProfilUebersicht(ref SensePanelMoreItem item, string profil)
        {
            // The schedule reads as on unless initit changes the state.
            string state = "1";
            SensePanelOnOffItem itmScheduleOnOff = new SensePanelOnOffItem("Child" + profil + "ScheduleOnOff");
            itmScheduleOnOff.ButtonAnimation = _buttonAnimation;
            itmScheduleOnOff.ProcessEntireButton = _processEntireButton;
            itmScheduleOnOff.Height = timeonoff_height;
            itmScheduleOnOff.PrimaryText = lang.Get("IDI_SCHEDULEONOFF");
            itmScheduleOnOff.SecondaryText = item.PrimaryText;
            initit(itmScheduleOnOff, "Child", 3, ref state);
            itmScheduleOnOff.Status = (state == "1") ? ItemStatus.On : ItemStatus.Off;
            itmScheduleOnOff.Thumbnail = GetCHTSAppImage((state == "1") ? "clock" : "clock_off");
            itmScheduleOnOff.OnStatusChanged += new SensePanelOnOffItem.StatusEventHandler(OnOnOffScheduleProfileChanged);
            item.Children.Add(itmScheduleOnOff);

            // pages the run mode leaves out stay there (Save & Apply looks them up) but are not shown
            int[] seiteImRunMode = { 1, dwRunModeCheckBoxWalls, dwRunModeCheckBoxSense, dwRunModeCheckBoxInitData, dwRunModeCheckBoxPermData,
                dwRunModeCheckBoxBacklightPower, dwRunModeCheckBoxSystemWide, dwRunModeCheckBoxExecute, dwRunModeCheckBoxThirdParty, dwRunModeCheckBoxLayout };
            // "0#" pads to at least two digits (7 gives "07", 123 gives "123"). The counter keeps
            // divider names distinct across profiles.
            item.Children.Add(new SensePanelDividerItem("DividerItem" + (_itmCounter++).ToString("0#"), item.PrimaryText));
            for (int seite = 0; seite < profilSeiten.Length; seite++)
            {
                SensePanelMoreItem itmSeite = new SensePanelMoreItem("Child" + profil + profilSeiten[seite]);
                itmSeite.ButtonAnimation = _buttonAnimation;
                itmSeite.PrimaryText = lang.Get("IDI_PAGE_" + profilSeiten[seite].ToUpper());
                itmSeite.Thumbnail = GetCHTSAppImage("settings");
                // Hidden pages are still added to Children, so a page is never missing. Visible
                // and Height are set together so a hidden page takes no space.
                itmSeite.Visible = (seiteImRunMode[seite] != 0);
                itmSeite.Height = (seiteImRunMode[seite] != 0) ? mainmoreitem_height : 0;
                itmSeite.OnClick += new SensePanelMoreItem.ClickEventHandler(OnClickShowKind);
                item.Children.Add(itmSeite);
            }
        }
        #endregion

        #region page Child<PROFILE><Section>: the saved items, each through initit, with its handler
        private void erzeugeProfilSeite(ref SensePanelMoreItem item, string profil, int seite)
        {
            // The TORRERO page is built entirely by erzeugeLayoutItems and skips the item loop.
            if (profilSeiten[seite] == "TORRERO")
            {
                erzeugeLayoutItems(ref item, profil);
                return;
            }
            if (profilSeiten[seite] == "Execute")
            {
                // The Execute page falls through after this call, so its own items come first: the
                // text boxes, the buttons, the whitelist and the closing divider. The six
                // Quicklinks checkboxes from profilSeitenItems are appended after them.
                erzeugeExecuteItems(ref item, profil);
            }

            System.Collections.Generic.Dictionary<string, bool> istAn = new System.Collections.Generic.Dictionary<string, bool>();
            foreach (string eintrag in profilSeitenItems[seite])
            {
                // Entries must be "<attr>:<sdktyp>". Without a colon, IndexOf gives -1 and
                // Substring throws, and a non-numeric sdktyp makes Convert.ToInt32 throw.
                string attr = eintrag.Substring(0, eintrag.IndexOf(':'));
                int sdktyp = Convert.ToInt32(eintrag.Substring(eintrag.IndexOf(':') + 1));
                string name = profil + attr;
                string state = "0";
                SenseListItemBase neu = null;

                // Every sdktyp in the table must have a case here. Otherwise neu stays null and
                // the lines after the switch throw.
                switch (sdktyp)
                {
                    case 2:
                        SensePanelRadioItem itmRadio = new SensePanelRadioItem(name);
                        // Only RadioProfileNormal and RadioWallpaperWeather9pics default to on,
                        // one per radio group.
                        state = (attr == "RadioProfileNormal" || attr == "RadioWallpaperWeather9pics") ? "1" : "0";
                        initit(itmRadio, profil, sdktyp, ref state);
                        itmRadio.Status = (state == "1") ? ItemStatus.On : ItemStatus.Off;
                        if (attr.StartsWith("RadioProfile"))
                            itmRadio.OnStatusChanged += new SensePanelRadioItem.StatusEventHandler(OnRadioProfileStatusChanged);
                        neu = itmRadio;
                        break;

                    case 3:
                    case 33:
                        SensePanelOnOffItem itmOnOff = new SensePanelOnOffItem(name);
                        // Substring(5) removes "OnOff", so "OnOffMonday" gives "Monday". It is a
                        // day item only when the rest is exactly a weekday name.
                        bool istTag = attr.StartsWith("OnOff") && Array.IndexOf(wochenTage, attr.Substring(5)) >= 0;
                        // Monday to Friday default to on, Saturday and Sunday to off.
                        state = (istTag && Array.IndexOf(wochenTage, attr.Substring(5)) < 5) ? "1" : "0";
                        state33oo = 0;
                        initit(itmOnOff, profil, sdktyp, ref state);
                        itmOnOff.Status = (state == "1") ? ItemStatus.On : ItemStatus.Off;
                        if (istTag)
                        {
                            itmOnOff.PrimaryText = lang.Get("IDSM_" + attr.Substring(5).ToUpper());
                            itmOnOff.Height = timeonoff_height;
                            itmOnOff.OnStatusChanged += new SensePanelOnOffItem.StatusEventHandler(OnOnOffItemDayChanged);
                        }
                        else if (attr.StartsWith("OnOffWallpaper"))
                        {
                            itmOnOff.SecondaryText = wallpapersecondarytext;
                            itmOnOff.Height = walli_height;
                            itmOnOff.OnStatusChanged += new SensePanelOnOffItem.StatusEventHandler(OnWallpaperOnOffStatusChanged);
                            if (attr.Contains("Initial"))
                                itmOnOff.OnClick += new SensePanelOnOffItem.ClickEventHandler(OnChooseWallpaperFile);
                            else
                                itmOnOff.OnClick += new SensePanelOnOffItem.ClickEventHandler(OnChooseWallpaperDir);
                        }
                        else if (attr.EndsWith("OnOffAtAll"))
                        {
                            itmOnOff.Thumbnail = GetCHTSAppImage((state == "1") ? "active_on" : "active_off");
                            itmOnOff.OnStatusChanged += new SensePanelOnOffItem.StatusEventHandler(OnOnOffAtAllChanged);
                            // The page's More item copies the status of the page's OnOffAtAll
                            // switch.
                            if (state == "1")
                                item.Thumbnail = itmOnOff.Thumbnail;
                            else
                                item.Thumbnail = GetCHTSAppImage("active_off");
                        }
                        else if (attr == "OnOffOneVolume")
                        {
                            itmOnOff.OnStatusChanged += new SensePanelOnOffItem.StatusEventHandler(OnOnOffOneVolumeStatusChanged);
                        }
                        // A type 33 item keeps the handlers from its attr branch above and also
                        // gets these two, so the branch handlers run first on each event.
                        if (sdktyp == 33)
                        {
                            // three states: on, off, or left as it is (SecondaryText starting with a blank)
                            itmOnOff.SecondaryText = ((state33oo == 1) ? "" : " ") + lang.Get("IDI_33OOHINT");
                            itmOnOff.Thumbnail = GetCHTSAppImage((state33oo == 1) ? "oo_on" : "oo_off");
                            itmOnOff.OnStatusChanged += new SensePanelOnOffItem.StatusEventHandler(OnClickStatusChangedOnOff);
                            itmOnOff.OnClick += new SensePanelOnOffItem.ClickEventHandler(OnClickToggleOnOff);
                        }
                        neu = itmOnOff;
                        break;

                    case 4:
                        SensePanelTimeItem itmTime = new SensePanelTimeItem(name);
                        state = attr.StartsWith("End") ? "1700" : "0800";
                        initit(itmTime, profil, sdktyp, ref state);
                        try
                        {
                            // The state must be "HHmm". For example, "0830" gives Time(8, 30). A
                            // shorter or non-numeric state throws and is swallowed, so the item
                            // keeps the time it was constructed with.
                            itmTime.Time = new Time(Convert.ToInt32(state.Substring(0, 2)), Convert.ToInt32(state.Substring(2, 2)));
                        }
                        catch { }
                        itmTime.Height = time_height;
                        if (attr.StartsWith("StartTimeItem") || attr.StartsWith("EndTimeItem"))
                        {
                            string wochenname = "";
                            // Only the last digit is used: "EndTimeItem03" gives 3. This holds for
                            // the items 01 to 07 only.
                            gibmirWochenname(Convert.ToInt32(attr.Substring(attr.Length - 1)), ref wochenname);
                            itmTime.PrimaryText = (attr.StartsWith("End") ? lang.Get("IDSM_END") : lang.Get("IDI_STARTTIME")) + " " + wochenname;
                            itmTime.OnTimeChanged += new SensePanelTimeItem.TimeChangedEventHandler(OnTimeChangedScheduler);
                        }
                        neu = itmTime;
                        break;

                    case 5:
                        SensePanelTextboxItem itmText = new SensePanelTextboxItem(name);
                        state = "*.*";
                        initit(itmText, profil, sdktyp, ref state);
                        itmText.Text = state;
                        itmText.LabelText = lang.Get("IDI_" + attr.ToUpper());
                        itmText.Height = textbox_height;
                        neu = itmText;
                        break;

                    case 6:
                    case 66:
                    case 99:
                        SensePanelComboItem itmCombo = new SensePanelComboItem(name);
                        fillProfilCombo(itmCombo, attr);
                        // For type 99 the default is the first entry's value, which is the "<...>"
                        // placeholder that fillProfilCombo always adds first for these attrs. For
                        // 6 and 66 the default is "0".
                        state = (sdktyp == 99) ? (string)itmCombo.Items[0].Value : "0";
                        initit(itmCombo, profil, sdktyp, ref state);
                        for (int n = 0; n < itmCombo.Items.Count; n++)
                        {
                            // Type 6 stores the index and 66/99 store the value. For example, 66
                            // with state "300" selects the entry whose value is 300. If several
                            // entries match, the last one wins, and if none matches, SelectedIndex
                            // is left as it is.
                            if ((sdktyp == 6 && n.ToString() == state) || (sdktyp != 6 && Convert.ToString(itmCombo.Items[n].Value) == state))
                                itmCombo.SelectedIndex = n;
                        }
                        itmCombo.LabelText = lang.Get("IDI_" + attr.ToUpper());
                        itmCombo.Height = combo_height;
                        if (attr.EndsWith("ToneFile"))
                        {
                            itmCombo.OnSelectedValueChanged += new SensePanelComboItem.SelectedValueChangedEventHandler(OnComboToneFilesSelectedValueChanged);
                            // Called once by hand so the loaded selection takes effect without the
                            // user changing the combo.
                            OnComboToneFilesSelectedValueChanged(itmCombo, itmCombo.SelectedValue);
                        }
                        neu = itmCombo;
                        break;

                    case 7:
                        SensePanelNumericItem itmNum = new SensePanelNumericItem(name);
                        itmNum.Minimum = 0;
                        // The numeric items are limited to 0-60, with a default of 0.
                        itmNum.Maximum = 60;
                        state = "0";
                        initit(itmNum, profil, sdktyp, ref state);
                        itmNum.Value = Convert.ToInt32(state);
                        neu = itmNum;
                        break;

                    case 8:
                        SensePanelTrackbarItem itmTrack = new SensePanelTrackbarItem(name);
                        itmTrack.Minimum = 0;
                        // TrackItemProfile items run 0 to 5 with a default of 3. The backlight
                        // trackbars run 0 to 100 with a default of 50.
                        itmTrack.Maximum = attr.StartsWith("TrackItemProfile") ? 5 : 100;
                        state = attr.StartsWith("TrackItemProfile") ? "3" : "50";
                        initit(itmTrack, profil, sdktyp, ref state);
                        itmTrack.Value = Convert.ToInt32(state);
                        itmTrack.ShowTicks = true;
                        // This handler is attached only when OnOffOneVolume was on at build time.
                        // Switching it on later does not add the handler here.
                        if (attr == "TrackItemProfile02" && istAn.ContainsKey("OnOffOneVolume") && istAn["OnOffOneVolume"])
                            itmTrack.OnValueChanged += new SensePanelTrackbarItem.ValueEventHandler(OnTrackbarItemProfileValueChanged);
                        neu = itmTrack;
                        break;

                    case 10:
                        SensePanelCheckboxItem itmCheck = new SensePanelCheckboxItem(name);
                        // Only CheckWallpaperNoChange defaults to on.
                        state = (attr == "CheckWallpaperNoChange") ? "1" : "0";
                        initit(itmCheck, profil, sdktyp, ref state);
                        itmCheck.Status = (state == "1") ? ItemStatus.On : ItemStatus.Off;
                        if (attr.StartsWith("CheckItemTORREROQuicklinks"))
                        {
                            itmCheck.SecondaryText = executesecondarytext;
                            if (attr.Contains("Kill"))
                            {
                                itmCheck.OnClick += new SensePanelCheckboxItem.ClickEventHandler(OnCheckboxExeKillClicked);
                                itmCheck.OnStatusChanged += new SensePanelCheckboxItem.StatusEventHandler(OnCheckboxExeKillStatusChanged);
                            }
                            else
                            {
                                itmCheck.OnClick += new SensePanelCheckboxItem.ClickEventHandler(OnCheckboxExeClicked);
                                itmCheck.OnStatusChanged += new SensePanelCheckboxItem.StatusEventHandler(OnCheckboxExeStatusChanged);
                            }
                        }
                        else if (attr.StartsWith("CheckWallpaper"))
                        {
                            itmCheck.OnStatusChanged += new SensePanelCheckboxItem.StatusEventHandler(OnCheckWallpaperStatusChanged);
                            itmCheck.OnClick += new SensePanelCheckboxItem.ClickEventHandler(OnClickTheCheckWallpaperStatusChanged);
                        }
                        else if (attr == "CheckShowAdditionalWallpaperOptions")
                        {
                            itmCheck.OnStatusChanged += new SensePanelCheckboxItem.StatusEventHandler(OnCheckShowAdditionalWallpaperOptionsStatusChanged);
                        }
                        else if (attr == "CheckLocationRestrictionForTProfile")
                        {
                            itmCheck.OnStatusChanged += new SensePanelCheckboxItem.StatusEventHandler(OnCheckboxStatusChangedCheckLocationRestrictionForTProfile);
                        }
                        neu = itmCheck;
                        break;
                }

                neu.ButtonAnimation = _buttonAnimation;
                neu.ProcessEntireButton = _processEntireButton;
                // Items that already set their own text, such as day and time items, keep it.
                if (neu.PrimaryText == "")
                    neu.PrimaryText = lang.Get("IDI_" + attr.ToUpper());
                // The state is recorded so that later items on the same page can look up their
                // controlling item. This only works because every controlling item comes before
                // the items it shows in profilSeitenItems, for example OnOffMonday before
                // StartTimeItem01, and OnOffOneVolume before TrackItemProfile02.
                istAn[attr] = (state == "1");

                // hidden until the item that shows it is on (the handlers show and hide them later)
                string zeigtMich = profilItemSichtbarDurch(attr);
                // A controlling item that is missing from istAn counts as off, so the dependent
                // item is built hidden with height 0.
                if (zeigtMich != "" && !(istAn.ContainsKey(zeigtMich) && istAn[zeigtMich]))
                {
                    neu.Visible = false;
                    neu.Height = 0;
                }
                item.Children.Add(neu);
            }

            if (profilSeiten[seite] == "Schedule")
            {
                #region options: copy Monday to Mon-Fri / Mon-Sun
                // This checkbox is not loaded through initit and always starts off. The two copy
                // buttons below stay hidden until it is checked.
                SensePanelCheckboxItem itmCheckShowOptions = new SensePanelCheckboxItem(profil + "CheckShowSpecialScheduleOptions");
                itmCheckShowOptions.ButtonAnimation = _buttonAnimation;
                itmCheckShowOptions.ProcessEntireButton = _processEntireButton;
                itmCheckShowOptions.Height = checkbox_height;
                itmCheckShowOptions.PrimaryText = lang.Get("IDI_CHECKSHOWSPECIALSCHEDULEOPTIONS");
                itmCheckShowOptions.Status = ItemStatus.Off;
                itmCheckShowOptions.OnStatusChanged += new SensePanelCheckboxItem.StatusEventHandler(OnCheckboxStatusChangedShowOptions);
                item.Children.Add(itmCheckShowOptions);

                foreach (string kopie in new string[] { "ButtonCopyMoFr", "ButtonCopyMoSu" })
                {
                    SensePanelButtonItem itmButtonCopy = new SensePanelButtonItem(profil + kopie);
                    itmButtonCopy.Text = lang.Get("IDI_" + kopie.ToUpper());
                    itmButtonCopy.Visible = false;
                    itmButtonCopy.Height = 0;
                    itmButtonCopy.OnClick += new SensePanelButtonItem.ClickEventHandler(OnButtonClickedCopyMonday);
                    item.Children.Add(itmButtonCopy);
                }
                #endregion
            }
        }

        // the item whose status shows <attr> ("" = always shown)
        private string profilItemSichtbarDurch(string attr)
        {
            if (attr.StartsWith("StartTimeItem") || attr.StartsWith("EndTimeItem"))
            {
                // "EndTimeItem07" gives 7, so wochenTage[6] and the result "OnOffSunday". A digit
                // of 0, 8 or 9 would be outside wochenTage.
                return "OnOff" + wochenTage[Convert.ToInt32(attr.Substring(attr.Length - 1)) - 1];
            }
            if (attr.StartsWith("ComboScheduleLocRestriction"))
                return "CheckLocationRestrictionForTProfile";
            if (attr.StartsWith("OnOffWallpaperInitial"))
                return "CheckWallpaperInitial";
            // CheckShowAdditionalWallpaperOptions is itself shown by CheckWallpaperScheduled. Its
            // own combos and text boxes depend only on it, not on CheckWallpaperScheduled.
            if (attr.StartsWith("OnOffWallpaperDir") || attr == "TimeWallpaper" || attr == "CheckShowAdditionalWallpaperOptions")
                return "CheckWallpaperScheduled";
            if (attr.StartsWith("ComboWallpaperDir") || attr.StartsWith("TextWallpaperDir"))
                return "CheckShowAdditionalWallpaperOptions";
            // This covers both the Radio and the OnOff weather items, but not the controlling
            // checkbox itself.
            if (attr.Contains("WallpaperWeather") && attr != "CheckWallpaperWeather")
                return "CheckWallpaperWeather";
            return "";
        }

        // the entries of a profile's combo: (text, value); 6 saves the index, 66/99 the value
        private void fillProfilCombo(SensePanelComboItem combo, string attr)
        {
            // The same text serves as both the shown text and the saved value.
            string unveraendert = "<" + lang.Get("IDI_UNCHANGED") + ">";
            if (attr.StartsWith("ComboScheduleLocRestriction"))
            {
                // the locations WeldeLio knows
                combo.Items.Add(new SensePanelComboItem.Item("<" + lang.Get("IDE_NOTHINGCHOOSED") + ">", "<" + lang.Get("IDE_NOTHINGCHOOSED") + ">"));
                // If the key is missing, the combo holds only the nothing-chosen entry.
                RegistryKey namesKey = Registry.CurrentUser.OpenSubKey("Software\\WeldeLio\\Names");
                if (namesKey != null)
                {
                    foreach (string loc in namesKey.GetSubKeyNames())
                        combo.Items.Add(new SensePanelComboItem.Item(loc, loc));
                    namesKey.Close();
                }
            }
            else if (attr.EndsWith("ToneFile"))
            {
                // the sound files of the audio folders (Settings)
                combo.Items.Add(new SensePanelComboItem.Item(unveraendert, unveraendert));
                // CreateSubKey opens the key or creates it, so the GetValue calls below never work
                // on a null key.
                RegistryKey settingsKey = Registry.CurrentUser.CreateSubKey("Software\\VelriTro\\Settings");
                for (int f = 1; f <= 3; f++)
                {
                    // Audio folders 1 to 3 are read from OnOffSettingsAudioFolder1_2nd to 3_2nd.
                    // An empty or missing folder makes GetFiles throw, the exception is swallowed,
                    // and that folder adds nothing.
                    string ordner = (string)settingsKey.GetValue("OnOffSettingsAudioFolder" + f.ToString() + "_2nd", "");
                    try
                    {
                        foreach (string datei in Directory.GetFiles(ordner))
                        {
                            string d = datei.ToLower();
                            // The extension check ignores case because of ToLower. The entry shows
                            // the file name but stores the full path, so equal names from two
                            // folders show as two look-alike entries.
                            if (d.EndsWith(".wav") || d.EndsWith(".mp3") || d.EndsWith(".wma") || d.EndsWith(".mid"))
                                combo.Items.Add(new SensePanelComboItem.Item(Path.GetFileName(datei), datei));
                        }
                    }
                    catch { }
                }
                settingsKey.Close();
            }
            else if (attr.StartsWith("ComboItemThirdPartyEmailSync"))
            {
                combo.Items.Add(new SensePanelComboItem.Item(unveraendert, unveraendert));
                foreach (object konto in arrlistEmailAccounts)
                    combo.Items.Add(new SensePanelComboItem.Item(konto.ToString(), konto.ToString()));
            }
            else
            {
                // fixed choices: IDI_<attr>_<n> = text, value n (0 = leave unchanged)
                string[] werte;
                if (attr.StartsWith("ComboPower"))
                    werte = new string[] { "0", "15", "30", "60", "120", "300", "600" };
                else if (attr.StartsWith("ComboSense"))
                    werte = new string[] { "0", "1", "2", "3", "4" };
                else if (attr.StartsWith("ComboWallpaperDir"))
                    werte = new string[] { "0", "1", "2" };
                else
                    werte = new string[] { "0", "1", "2" };
                // The text key is IDI_<group>_<value>, for example ComboPowerBattBacklightOffTout
                // with 300 gives IDI_TOUT_300. The value is stored as an int.
                string gruppe = attr.StartsWith("ComboPower") ? "TOUT" : attr.StartsWith("ComboSense") ? "RATE" : attr.StartsWith("ComboWallpaperDir") ? "FILEORDER" : "SERVICE";
                foreach (string w in werte)
                    combo.Items.Add(new SensePanelComboItem.Item(lang.Get("IDI_" + gruppe + "_" + w), Convert.ToInt32(w)));
            }
        }
        #endregion

        #region page Child<PROFILE>Execute: programs to start or stop at the switch, process whitelist
        private void erzeugeExecuteItems(ref SensePanelMoreItem item, string profil)
        {
            string nichts = "<" + lang.Get("IDE_NOTHINGCHOOSED") + ">";
            foreach (string t in new string[] { "TextExecuteApp", "TextExecutePar" })
            {
                SensePanelTextboxItem itmText = new SensePanelTextboxItem(profil + t);
                itmText.LabelText = lang.Get("IDI_" + t.ToUpper());
                itmText.Text = nichts;
                itmText.Height = textbox_height;
                item.Children.Add(itmText);
            }

            SensePanelButtonItem itmButtonChooseExe = new SensePanelButtonItem(profil + "ButtonChooseExe");
            itmButtonChooseExe.Text = lang.Get("IDI_BUTTONCHOOSEEXE");
            itmButtonChooseExe.Height = exebuttons_height;
            itmButtonChooseExe.OnClick += new SensePanelButtonItem.ClickEventHandler(SelectApplication);
            item.Children.Add(itmButtonChooseExe);

            // Pass k=0 adds the three visible add buttons. Pass k=1 adds the three kill buttons
            // hidden with height 0, shown by CheckShowKillButtons.
            for (int k = 0; k < 2; k++)
            {
                for (int n = 1; n <= 3; n++)
                {
                    SensePanelButtonItem itmButtonAdd = new SensePanelButtonItem(profil + ((k == 0) ? "ButtonAddExeTo" : "ButtonAddKillExeTo") + n.ToString());
                    itmButtonAdd.Text = lang.Get((k == 0) ? "IDI_BUTTONADDEXETO" : "IDI_BUTTONADDKILLEXETO") + " " + n.ToString();
                    itmButtonAdd.Visible = (k == 0);
                    itmButtonAdd.Height = (k == 0) ? exebuttons_height : 0;
                    if (k == 0)
                        itmButtonAdd.OnClick += new SensePanelButtonItem.ClickEventHandler(OnClickAddExe);
                    else
                        itmButtonAdd.OnClick += new SensePanelButtonItem.ClickEventHandler(OnClickAddKillExe);
                    item.Children.Add(itmButtonAdd);
                }
            }

            SensePanelCheckboxItem itmCheckShowKillButtons = new SensePanelCheckboxItem(profil + "CheckShowKillButtons");
            itmCheckShowKillButtons.ButtonAnimation = _buttonAnimation;
            itmCheckShowKillButtons.ProcessEntireButton = _processEntireButton;
            itmCheckShowKillButtons.Height = checkbox_height;
            itmCheckShowKillButtons.PrimaryText = lang.Get("IDI_CHECKSHOWKILLBUTTONS");
            itmCheckShowKillButtons.OnStatusChanged += new SensePanelCheckboxItem.StatusEventHandler(OnCheckboxStatusChangedShowKillButtons);
            item.Children.Add(itmCheckShowKillButtons);

            #region whitelist: running processes (TORREROMaster) or a program chosen in Manila
            item.Children.Add(new SensePanelDividerItem("DividerItem" + (_itmCounter++).ToString("0#"), lang.Get("IDI_WHITELIST")));
            SensePanelComboItem itmComboWhitelist = new SensePanelComboItem(profil + "ComboWhitelistProcess");
            itmComboWhitelist.LabelText = lang.Get("IDI_COMBOWHITELISTPROCESS");
            // The combo starts with only the nothing-chosen entry, whose value is "cm".
            itmComboWhitelist.Items.Add(new SensePanelComboItem.Item(nichts, "cm"));
            itmComboWhitelist.SelectedIndex = 0;
            itmComboWhitelist.Height = combo_height;
            itmComboWhitelist.OnSelectedIndexChanged += new SensePanelComboItem.SelectedIndexChangedEventHandler(OnComboSelectedIndexChanged);
            item.Children.Add(itmComboWhitelist);

            SensePanelButtonItem itmButtonRefresh = new SensePanelButtonItem(profil + "ButtonRefresh");
            itmButtonRefresh.Text = lang.Get("IDI_BUTTONREFRESH");
            itmButtonRefresh.Height = exebuttons_height;
            itmButtonRefresh.OnClick += new SensePanelButtonItem.ClickEventHandler(OnButtonItemClick);
            item.Children.Add(itmButtonRefresh);

            SensePanelButtonItem itmButtonAppList = new SensePanelButtonItem(profil + "ButtonAppList");
            itmButtonAppList.Text = lang.Get("IDI_BUTTONAPPLIST");
            itmButtonAppList.Height = exebuttons_height;
            // This button and ButtonChooseExe share the SelectApplication handler.
            itmButtonAppList.OnClick += new SensePanelButtonItem.ClickEventHandler(SelectApplication);
            item.Children.Add(itmButtonAppList);
            #endregion
            // This divider comes before the Quicklinks checkboxes that erzeugeProfilSeite appends
            // after this method returns.
            item.Children.Add(new SensePanelDividerItem("DividerItem" + (_itmCounter++).ToString("0#"), lang.Get("IDI_PAGE_EXECUTE")));
        }
        #endregion

        #endregion
    }
}
