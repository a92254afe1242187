using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using StedySoft.SenseSDK;
using StedySoft.SenseSDK.DrawingCE.SenseAPIs;
using Xunit;
using static CHTS.Tests.TestSupport;

namespace CHTS.Tests
{
    // The Settings, Run-Mode and Location-events pages of VelriTro, each job from the main list of a started VelriTro
    // on a machine that has run it before: storage card folder and install folder (language file) of the test's own.
    public class VelriTroSettingsTests : ProgramTest
    {
        /// <summary>
        /// Ends in "/"; paths are built by appending to it.
        /// </summary>
        readonly string inst;
        /// <summary>
        /// Answer to every Yes/No question. Tests set it to No only around the step that needs it.
        /// </summary>
        DialogResult yesNoAnswer = DialogResult.Yes;

        public VelriTroSettingsTests()
        {
            inst = Path.Combine(work, "inst") + "/";
            Directory.CreateDirectory(inst);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "language_default.txt"), inst + "\\language_default.txt");

            // WaitFor waits until the radio value exists. A value left by an earlier test would
            // satisfy it at once, and MissingRadioToolIsReported expects none.
            DeleteKeys("Software\\CHTSPrograms");
            Set("Software\\VelriTro", "SDCard", sd);
            Set("Software\\VelriTro", "InstallDir", inst);
            Set("Software\\VelriTro", "CurrentMode", 0);
            // The card folder here is a plain folder, so the card is not required to be removable.
            Set("Software\\VelriTro\\Settings", "OnOffSettingsSDCardMustBeRemoveable", 0);
        }

        protected override DialogResult Answer(string text, SenseMessageBoxButtons buttons)
        {
            // Yes/No and Yes/No/Cancel questions get yesNoAnswer; every other box gets OK.
            return buttons == SenseMessageBoxButtons.YesNo || buttons == SenseMessageBoxButtons.YesNoCancel ? yesNoAnswer : DialogResult.OK;
        }

        /// <summary>
        /// Unlike the save tests, errors are not checked here; tests that care assert it
        /// themselves.
        /// </summary>
        static VelriTro.frmListDemo Start(params string[] args)
        {
            VelriTro.frmListDemo form = new VelriTro.frmListDemo(args);
            form.Show();
            Application.DoEvents();
            return form;
        }

        // taps the named more items one after the other (back to the main list first) and gives the page last opened
        static SensePanelMoreItem Open(SenseListControl list, params string[] names)
        {
            while (list.ParentFocusedItem != null) list.ShowParent();
            foreach (string name in names) list.PerformClick(list[name]);
            Assert.Equal(names.Last(), list.ParentFocusedItem.Name);
            return (SensePanelMoreItem)list.ParentFocusedItem;
        }

        static T Item<T>(SenseListControl list, string name) where T : class
        {
            T item = list[name] as T;
            Assert.NotNull(item);
            return item;
        }

        /// <summary>
        /// Polls up to 150 times at 100 ms, about 15 s, until the value exists. Gives null on
        /// timeout.
        /// </summary>
        static object WaitFor(string key, string name)
        {
            for (int i = 0; i < 150 && Get(key, name) == null; i++) Thread.Sleep(100);
            return Get(key, name);
        }

        static void SaveAndApply(Form form)
        {
            // Searches only sub-menu entries, not the top-level soft keys. Single fails if the
            // entry is missing or appears twice.
            MenuItem save = form.Menu.MenuItems.Cast<MenuItem>().SelectMany(m => m.MenuItems.Cast<MenuItem>()).Single(m => m.Text == "Save & Apply Settings");
            save.PerformClick();
            Application.DoEvents();
        }

        [Fact]
        public void SettingsInterlocksAndARenamedProfileAfterSaveAndApply()
        {
            VelriTro.frmListDemo form = Start();
            SenseListControl list = ListOf(form);

            Open(list, "MainSettings", "SettingsAppearance");
            SensePanelOnOffItem opName = Item<SensePanelOnOffItem>(list, "OnOffSettingsShowProfileInOPName");
            SensePanelOnOffItem restart = Item<SensePanelOnOffItem>(list, "OnOffSettingsRestartSenseForEachProfile");
            // Switching "profile in operator name" on also switches "restart Sense for each
            // profile" on. Switching the restart off then turns the operator name off again.
            list.PerformClick(opName);
            Assert.Equal(ItemStatus.On, restart.Status);
            list.PerformClick(restart);
            Assert.Equal(ItemStatus.Off, opName.Status);

            Open(list, "MainSettings", "SettingsPowering");
            SensePanelOnOffItem smooth = Item<SensePanelOnOffItem>(list, "OnOffSettingsMessageSmoothPowerOn");
            // Smooth and very smooth power-on exclude each other: turning on the second turns off
            // the first.
            list.PerformClick(smooth);
            list.PerformClick(list["OnOffSettingsMessageVerySmoothPowerOn"]);
            Assert.Equal(ItemStatus.Off, smooth.Status);

            Open(list, "MainSettings", "SettingsSwitchOptions");
            SensePanelOnOffItem quick = Item<SensePanelOnOffItem>(list, "OnOffSettingsDontSwitchQuicklinks");
            // The two quicklinks options exclude each other as well.
            list.PerformClick(quick);
            list.PerformClick(list["OnOffSettingsDontSwitchOnlyQuicklinks"]);
            Assert.Equal(ItemStatus.Off, quick.Status);
            // switching "change while locked" off is warned about; answered No it stays on
            SensePanelOnOffItem locked = Item<SensePanelOnOffItem>(list, "OnOffSettingsChangeWhileLocked");
            Assert.Equal(ItemStatus.On, locked.Status);
            yesNoAnswer = DialogResult.No;
            list.PerformClick(locked);
            Assert.Equal(ItemStatus.On, locked.Status);
            Assert.Contains(asked, t => t.Contains("not recommended"));
            // Set back to Yes so the Save & Apply question below goes ahead.
            yesNoAnswer = DialogResult.Yes;

            // a text and a check box of the profile names
            Open(list, "MainSettings", "SettingsProfileNames");
            Item<SensePanelTextboxItem>(list, "SettingsTextProfileNameSaveMyDay").Text = "Office";
            list.PerformClick(list["SettingsCheckVisibleProfileSPARETIME"]);

            SaveAndApply(form);
            Assert.False(form.Visible);
            Assert.Equal("Office", Get("Software\\VelriTro\\Settings", "SettingsTextProfileNameSaveMyDay"));
            Assert.Equal(0, Get("Software\\VelriTro\\Settings", "SettingsCheckVisibleProfileSPARETIME"));
            Assert.Equal(1, Get("Software\\VelriTro\\Settings", "OnOffSettingsMessageVerySmoothPowerOn"));
            Assert.Equal(0, Get("Software\\VelriTro\\Settings", "OnOffSettingsShowProfileInOPName"));

            using (VelriTro.frmListDemo again = Start())
            {
                // The main list shows the user's name followed by the profile's own name in
                // brackets.
                Assert.Equal("Office (SaveMyDay)", Item<SensePanelMoreItem>(ListOf(again), "MainSAVEMYDAY").PrimaryText);
                again.Close();
            }
        }

        [Fact]
        public void StorageCardIsAppliedAndUsedByTheNextStart()
        {
            VelriTro.frmListDemo form = Start();
            SenseListControl list = ListOf(form);
            Open(list, "MainSettings");
            Item<SensePanelTextboxItem>(list, "TextSDCardName").Text = "mycard";
            list.PerformClick(list["ButtonApplyStorageCard"]);
            // The typed name is stored with backslashes on both sides.
            Assert.Equal("\\mycard\\", Get("Software\\VelriTro", "SDCard"));
            Assert.False(form.Visible);

            // Created only now, so the next start finds the new card and creates its "_VelriTro"
            // folder and settings file there.
            Directory.CreateDirectory(Path.Combine(work, "\\mycard\\"));
            using (VelriTro.frmListDemo again = Start())
            {
                // The program folder path is stored without a trailing backslash.
                Assert.Equal("\\mycard\\_VelriTro", Get("Software\\VelriTro", "SDCardCHTSPath"));
                Assert.True(File.Exists(Path.Combine(work, "\\mycard\\_VelriTro\\CHTSSettings.xml")));
                again.Close();
            }
        }

        [Fact]
        public void TooShortStorageCardNameFallsBackToStorageCard()
        {
            VelriTro.frmListDemo form = Start();
            SenseListControl list = ListOf(form);
            Open(list, "MainSettings");
            Item<SensePanelTextboxItem>(list, "TextSDCardName").Text = "ab";
            list.PerformClick(list["ButtonApplyStorageCard"]);
            // A two-letter name is not used; the default card name is stored instead.
            Assert.Equal("\\storage card\\", Get("Software\\VelriTro", "SDCard"));
        }

        [Fact]
        public void LanguageIsAppliedAndMissingKeysComeFromTheDefaultFile()
        {
            // beside the loader's "\language_<name>.txt" files the other copies the build puts beside the program
            File.Copy(inst + "\\language_default.txt", inst + "language_default.txt");
            File.Copy(inst + "\\language_default.txt", inst + "\\program files\\VelriTro\\language_default.txt");
            // First line "-test" starts the file, then key=value lines. Only the main settings
            // text is given, so every other text comes from the default file.
            File.WriteAllText(inst + "\\language_test.txt", "-test\nIDS_MAINSETTINGS=Einstellungen\n");
            VelriTro.frmListDemo form = Start();
            SenseListControl list = ListOf(form);
            Open(list, "MainSettings");
            SensePanelComboItem language = Item<SensePanelComboItem>(list, "ComboCHTSLanguage");
            // The order of the combo is not fixed, so it is sorted before comparing.
            Assert.Equal(new[] { "default", "test" }, language.Items.Select(i => i.Text).OrderBy(t => t));
            Assert.Equal("default", language.SelectedText);
            language.SelectedText = "test";
            list.PerformClick(list["ButtonApplyLanguage"]);
            Assert.Equal("test", Get("Software\\VelriTro", "Language"));
            Assert.False(form.Visible);

            using (VelriTro.frmListDemo again = Start())
            {
                Assert.Equal("Einstellungen", Item<SensePanelMoreItem>(ListOf(again), "MainSettings").PrimaryText);
                // Not in the test language file, so the default file's text is shown.
                Assert.Equal("Current mode", Item<SensePanelMoreItem>(ListOf(again), "MainMode").PrimaryText);
                again.Close();
            }
        }

        [Fact]
        public void CopyProfileWithAndWithoutTimes()
        {
            // The source has Monday on at 08:00 and a wallpaper option. The destination has Monday
            // off at 22:00 and an option the source lacks.
            Set("Software\\VelriTro\\SAVEMYDAY", "SAVEMYDAYOnOffMonday", 1);
            Set("Software\\VelriTro\\SAVEMYDAY", "SAVEMYDAYStartTimeItem01", "0800");
            Set("Software\\VelriTro\\SAVEMYDAY", "SAVEMYDAYOnOffWallpaperInitialPortrait", 1);
            Set("Software\\VelriTro\\GOODNITE", "GOODNITEOnOffMonday", 0);
            Set("Software\\VelriTro\\GOODNITE", "GOODNITEStartTimeItem01", "2200");
            Set("Software\\VelriTro\\GOODNITE", "GOODNITEOnOffSenseOld", 1);
            using (VelriTro.frmListDemo form = Start())
            {
                SenseListControl list = ListOf(form);
                Open(list, "MainSettings");
                Item<SensePanelComboItem>(list, "ComboProfileNamesSource").SelectedValue = "SAVEMYDAY";
                Item<SensePanelComboItem>(list, "ComboProfileNamesDest").SelectedValue = "GOODNITE";

                // "don't copy times" is on: the destination keeps its times and days
                list.PerformClick(list["ButtonCopyProfile"]);
                Assert.Equal(1, Get("Software\\VelriTro\\GOODNITE", "GOODNITEOnOffWallpaperInitialPortrait"));
                // The copy removes destination values the source does not have.
                Assert.Null(Get("Software\\VelriTro\\GOODNITE", "GOODNITEOnOffSenseOld"));
                Assert.Equal(0, Get("Software\\VelriTro\\GOODNITE", "GOODNITEOnOffMonday"));
                Assert.Equal("2200", Get("Software\\VelriTro\\GOODNITE", "GOODNITEStartTimeItem01"));
                Assert.Contains("copied", Item<SensePanelItem>(list, "PanelCopyProfileInformation").SecondaryText);

                // Switches "don't copy times" off, so the second copy also takes the days and
                // start times.
                list.PerformClick(list["CheckDontCopyTm"]);
                list.PerformClick(list["ButtonCopyProfile"]);
                Assert.Equal(1, Get("Software\\VelriTro\\GOODNITE", "GOODNITEOnOffMonday"));
                Assert.Equal("0800", Get("Software\\VelriTro\\GOODNITE", "GOODNITEStartTimeItem01"));
                form.Close();
            }
        }

        [Fact]
        public void CopyOntoTheSameProfileDoesNothing()
        {
            Set("Software\\VelriTro\\GOODNITE", "GOODNITEOnOffMonday", 1);
            using (VelriTro.frmListDemo form = Start())
            {
                SenseListControl list = ListOf(form);
                Open(list, "MainSettings");
                Item<SensePanelComboItem>(list, "ComboProfileNamesSource").SelectedValue = "GOODNITE";
                Item<SensePanelComboItem>(list, "ComboProfileNamesDest").SelectedValue = "GOODNITE";
                // Cleared so any question raised by the copy would show.
                asked.Clear();
                list.PerformClick(list["ButtonCopyProfile"]);
                Assert.Empty(asked);
                // "-" is the information text before any copy; a copy onto itself leaves it
                // unchanged.
                Assert.Equal("-", Item<SensePanelItem>(list, "PanelCopyProfileInformation").SecondaryText);
                Assert.Equal(1, Get("Software\\VelriTro\\GOODNITE", "GOODNITEOnOffMonday"));
                form.Close();
            }
        }

        [Fact]
        public void SwitchRadiosNowThroughTheRadioToolsOrTheUsersExe()
        {
            // The same tool under every name the program may run, with and without a leading
            // backslash, since inst + "\\x" and inst + "x" are different paths.
            string tool = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CHTSPrograms.exe");
            foreach (string name in new[] { "jmlcomm2.exe", "\\jmlcomm2.exe", "VJVolubilis.exe", "\\VJVolubilis.exe" })
                File.Copy(tool, inst + name);
            using (VelriTro.frmListDemo form = Start())
            {
                SenseListControl list = ListOf(form);
                Open(list, "MainSettings", "SettingsConnections");
                // Way 1 is the default for Bluetooth, and "on" through it gives "discoverable".
                Assert.Equal("1", Item<SensePanelComboItem>(list, "ComboSettingsWayBT").SelectedValue);
                list.PerformClick(list["ButtonSettingsWayBTOn"]);
                Assert.Equal("discoverable", WaitFor("Software\\CHTSPrograms\\Radio", "Bluetooth"));

                Item<SensePanelComboItem>(list, "ComboSettingsWayWifi").SelectedValue = "2";
                list.PerformClick(list["ButtonSettingsWayWifiOff"]);
                Assert.Equal("off", WaitFor("Software\\CHTSPrograms\\Radio", "Wifi"));

                // the user's own exe and parameters, shown when the way is 0
                Item<SensePanelComboItem>(list, "ComboSettingsWayGPRS").SelectedValue = "0";
                Assert.True(Item<SensePanelTextboxItem>(list, "TextSettingsWayGPRSExe").Visible);
                Item<SensePanelTextboxItem>(list, "TextSettingsWayGPRSExe").Text = inst + "jmlcomm2.exe";
                Item<SensePanelTextboxItem>(list, "TextSettingsWayGPRSOn").Text = "-data:on";
                list.PerformClick(list["ButtonSettingsWayGPRSOn"]);
                Assert.Equal("on", WaitFor("Software\\CHTSPrograms\\Radio", "Data"));
                form.Close();
            }
        }

        [Fact]
        public void MissingRadioToolIsReported()
        {
            using (VelriTro.frmListDemo form = Start())
            {
                SenseListControl list = ListOf(form);
                Open(list, "MainSettings", "SettingsConnections");
                list.PerformClick(list["ButtonSettingsWayBTHiddenOff"]);
                // No tool was copied in this test. The missing path is named in the report and no
                // radio value is written.
                Assert.Contains(asked, t => t == "File not found: " + inst + "\\jmlcomm2.exe");
                Assert.Null(Get("Software\\CHTSPrograms\\Radio", "Bluetooth"));
                form.Close();
            }
        }

        [Fact]
        public void DeleteOldLogFiles()
        {
            string logs = sd + "_VelriTro\\Logging\\CHTS_";
            foreach (string folder in new[] { "WallpaperChanges", "ProfileChanges", "RestoreSense" })
            {
                Directory.CreateDirectory(logs + folder);
                File.WriteAllText(logs + folder + "/new.txt", "");
                File.WriteAllText(logs + folder + "/old.txt", "");
                // Last-write and creation times are both moved back, so the age holds whichever of
                // them is read. RestoreSense files are 3 days old, the others 8. The two buttons
                // report 2 and 1 removed, and only new.txt is left in each folder.
                File.SetLastWriteTime(logs + folder + "/old.txt", DateTime.Now.AddDays(folder == "RestoreSense" ? -3 : -8));
                File.SetCreationTime(logs + folder + "/old.txt", DateTime.Now.AddDays(folder == "RestoreSense" ? -3 : -8));
            }
            using (VelriTro.frmListDemo form = Start())
            {
                SenseListControl list = ListOf(form);
                Open(list, "MainSettings");
                list.PerformClick(list["ButtonDeleteAllOlderLogFiles"]);
                Assert.Contains(asked, t => t.StartsWith("2 "));
                list.PerformClick(list["ButtonDeleteAllOlderLogSwitchFiles"]);
                Assert.Contains(asked, t => t.StartsWith("1 "));
                form.Close();
            }
            foreach (string folder in new[] { "WallpaperChanges", "ProfileChanges", "RestoreSense" })
                Assert.Equal(new[] { "new.txt" }, Directory.GetFiles(logs + folder).Select(Path.GetFileName).ToArray());
        }

        [Fact]
        public void RunModePresetsAppliesAndShapesTheNextStart()
        {
            VelriTro.frmListDemo form = Start();
            SenseListControl list = ListOf(form);
            Assert.NotNull(list["MainLocationEvents"]);
            // "Define Run-Mode" sits under the first top-level menu.
            form.Menu.MenuItems[0].MenuItems.Cast<MenuItem>().Single(m => m.Text == "Define Run-Mode").PerformClick();
            Assert.Equal("MainRunMode", list.ParentFocusedItem.Name);

            SensePanelComboItem runMode = Item<SensePanelComboItem>(list, "RunModeComboSettingsCurrentRunMode");
            SensePanelCheckboxItem locEvents = Item<SensePanelCheckboxItem>(list, "RunModeCheckBoxLocEvents");
            // Run mode 10 leaves the location-events box enabled. Run mode 1 disables it and
            // switches it off, while wallpapers stay on.
            runMode.SelectedValue = "10";
            Assert.True(locEvents.Enabled);
            runMode.SelectedValue = "1";
            Assert.False(locEvents.Enabled);
            Assert.Equal(ItemStatus.Off, locEvents.Status);
            Assert.Equal(ItemStatus.On, Item<SensePanelCheckboxItem>(list, "RunModeCheckBoxWalls").Status);

            list.PerformClick(list["ButtonApplyRunMode"]);
            Assert.False(form.Visible);
            // The combo value "1" is stored as the number 1.
            Assert.Equal(1, Get("Software\\VelriTro\\RunMode", "RunModeComboSettingsCurrentRunMode"));
            Assert.Equal(0, Get("Software\\VelriTro\\RunMode", "RunModeCheckBoxLocEvents"));

            using (VelriTro.frmListDemo again = Start())
            {
                // With location events off in the run mode, the next start has no location-events
                // page.
                Assert.Null(ListOf(again)["MainLocationEvents"]);
                again.Close();
            }
        }

        [Fact]
        public void FreshInstallOpensTheRunModePage()
        {
            // No VelriTro key at all counts as a fresh install: the start opens the run-mode page
            // with run mode "1".
            DeleteKeys("Software\\VelriTro");
            using (VelriTro.frmListDemo form = Start())
            {
                SenseListControl list = ListOf(form);
                Assert.Equal("MainRunMode", list.ParentFocusedItem.Name);
                Assert.Equal("1", Item<SensePanelComboItem>(list, "RunModeComboSettingsCurrentRunMode").SelectedValue);
                form.Close();
            }
        }

        [Fact]
        public void AssignALocationToAProfileRemoveItAndTheOptions()
        {
            // Only "house" has an icon file, which gives the assigned item its thumbnail.
            Set("Software\\WeldeLio\\Names\\home", "ComboIconFiles", "house");
            Set("Software\\WeldeLio\\Names\\work", "ComboIconFiles", "office");
            using (Bitmap icon = new Bitmap(16, 16)) icon.Save(Path.Combine(work, "\\windows\\weldelio_house.png"), ImageFormat.Png);
            string stamp;
            using (VelriTro.frmListDemo form = Start())
            {
                SenseListControl list = ListOf(form);
                Open(list, "MainLocationEvents");
                SensePanelComboItem location = Item<SensePanelComboItem>(list, "ComboLocoLocations");
                Assert.Equal(new[] { "<nothing>", "home", "work" }, location.Items.Select(i => (string)i.Value).OrderBy(v => v).ToArray());
                location.SelectedValue = "home";
                Item<SensePanelComboItem>(list, "ComboLocoProfileNames").SelectedValue = "GOODNITE";
                list.PerformClick(list["ButtonAssignLocationToProfile"]);

                // "assignedaliasloc" is 16 characters, so Substring(16) leaves the stamp that keys
                // this assignment.
                stamp = ((string)RegistryValueNames("Software\\VelriTro\\LocationEvents").Single(n => n.StartsWith("assignedaliasloc"))).Substring(16);
                Assert.Equal("home", Get("Software\\VelriTro\\LocationEvents", "assignedaliasloc" + stamp));
                SensePanelOnOffItem assigned = Item<SensePanelOnOffItem>(list, "OnOffLocationassignedtoloc" + stamp);
                Assert.Equal("home", assigned.PrimaryText);
                Assert.EndsWith("(GoodNite)", assigned.SecondaryText);
                Assert.NotNull(assigned.Thumbnail);
                SaveAndApply(form);
            }
            // The profile's display name is written under the same stamp on Save & Apply, and is
            // read after the form is gone.
            Assert.Equal("GoodNite", Get("Software\\VelriTro\\LocationEvents", "assignedtoloc" + stamp));

            // the next start shows the assignment again
            using (VelriTro.frmListDemo form = Start())
            {
                SenseListControl list = ListOf(form);
                Open(list, "MainLocationEvents");
                SensePanelOnOffItem assigned = Item<SensePanelOnOffItem>(list, "OnOffLocationassignedtoloc" + stamp);
                Assert.EndsWith("(GoodNite)", assigned.SecondaryText);
                Item<SensePanelComboItem>(list, "ComboLocoLocations").SelectedValue = "home";

                // profile <nothing>: the button removes the assignment
                Item<SensePanelComboItem>(list, "ComboLocoProfileNames").SelectedValue = "<nothing>";
                // With profile <nothing> the button turns into "Remove assignment".
                Assert.Equal("Remove assignment", Item<SensePanelButtonItem>(list, "ButtonAssignLocationToProfile").Text);
                list.PerformClick(list["ButtonAssignLocationToProfile"]);
                Assert.Null(list["OnOffLocationassignedtoloc" + stamp]);

                Open(list, "MainLocationEvents", "LocationEventsOptions");
                SensePanelComboItem defaultProfile = Item<SensePanelComboItem>(list, "ComboLocoDefaultProfileNames");
                // The default-profile combo is enabled only while "use a default profile" is on.
                Assert.False(defaultProfile.Enabled);
                list.PerformClick(list["OnOffLocationEventsUseADefaultProfile"]);
                Assert.True(defaultProfile.Enabled);
                list.PerformClick(list["OnOffLocationAwarenessGenerally"]);
                Assert.Equal("Switch profiles by location", Item<SensePanelMoreItem>(list, "MainLocationEvents").SecondaryText);
                form.Close();
            }
        }

        [Fact]
        public void FreshInstallWithoutAStorageCardEndsWhenTheUserDeclines()
        {
            DeleteKeys("Software\\VelriTro");
            // A fresh start reads the language file from this folder, not from InstallDir.
            File.Copy(inst + "\\language_default.txt", Path.Combine(work, "\\program files\\VelriTro\\language_default.txt")); // where a fresh start reads it
            yesNoAnswer = DialogResult.No;
            using (VelriTro.frmListDemo form = Start())
            {
                Assert.Contains(asked, t => t.StartsWith("No storage card path was found. Proceed anyway?"));
                Assert.False(form.Visible);
            }
            // Declining ends the start before any run mode is written.
            Assert.Null(Get("Software\\VelriTro\\RunMode", "RunModeComboSettingsCurrentRunMode"));
        }

        [Fact]
        public void UserDefinedRunModeKeepsDayNightAsTheUserSetIt()
        {
            VelriTro.frmListDemo form = Start();
            SenseListControl list = ListOf(form);
            form.Menu.MenuItems[0].MenuItems.Cast<MenuItem>().Single(m => m.Text == "Define Run-Mode").PerformClick();
            // Run mode 10 keeps the Day/Night box as the user sets it.
            Item<SensePanelComboItem>(list, "RunModeComboSettingsCurrentRunMode").SelectedValue = "10";
            SensePanelCheckboxItem dayNight = Item<SensePanelCheckboxItem>(list, "RunModeCheckBoxDayNight");
            Assert.Equal(ItemStatus.On, dayNight.Status);
            list.PerformClick(dayNight);
            Assert.Equal(ItemStatus.Off, dayNight.Status);
            list.PerformClick(list["ButtonApplyRunMode"]);
            Assert.Equal(10, Get("Software\\VelriTro\\RunMode", "RunModeComboSettingsCurrentRunMode"));
            Assert.Equal(0, Get("Software\\VelriTro\\RunMode", "RunModeCheckBoxDayNight"));

            // the page opened again shows the run mode and Day/Night as applied
            using (VelriTro.frmListDemo again = Start())
            {
                list = ListOf(again);
                again.Menu.MenuItems[0].MenuItems.Cast<MenuItem>().Single(m => m.Text == "Define Run-Mode").PerformClick();
                Assert.Equal("10", Item<SensePanelComboItem>(list, "RunModeComboSettingsCurrentRunMode").SelectedValue);
                Assert.Equal(ItemStatus.Off, Item<SensePanelCheckboxItem>(list, "RunModeCheckBoxDayNight").Status);
                again.Close();
            }
        }

        [Fact]
        public void SaveWithoutTheProfileNamesPageShowsTheFirstThreeSpecialProfiles()
        {
            // Saving without ever opening the profile names page shows SPECIAL1 to SPECIAL3 and
            // hides SPECIAL4 to SPECIAL9.
            SaveAndApply(Start());
            Assert.Empty(errors);
            Assert.Equal(1, Get("Software\\VelriTro\\Settings", "SettingsCheckVisibleProfileSPECIAL1"));
            Assert.Equal(1, Get("Software\\VelriTro\\Settings", "SettingsCheckVisibleProfileSPECIAL3"));
            Assert.Equal(0, Get("Software\\VelriTro\\Settings", "SettingsCheckVisibleProfileSPECIAL4"));
            Assert.Equal(0, Get("Software\\VelriTro\\Settings", "SettingsCheckVisibleProfileSPECIAL9"));
        }

        [Fact]
        public void PrepareForShareWhenTheStorageCardIsGone()
        {
            using (VelriTro.frmListDemo form = Start())
            {
                SenseListControl list = ListOf(form);
                // The card folder is removed after the start, while the form is open.
                Directory.Delete(sd, true); // the card taken out while VelriTro runs
                form.Menu.MenuItems[0].MenuItems.Cast<MenuItem>().Single(m => m.Text == "Save Layout").PerformClick();
                list.PerformClick(list["CheckShowPrepare4Share"]);
                // With the card gone, only "windows" is left as a layout source.
                Assert.Equal(new object[] { "windows" }, Item<SensePanelComboItem>(list, "ComboLayoutSourcesPrepare4Share").Items.Select(i => i.Value));
                Assert.NotNull(list["ButtonSavePrepare4Share"]);
                // The list must not be left stuck updating after the card went missing.
                Assert.False(list.IsUpdating);
                form.Close();
            }
        }

        static string[] RegistryValueNames(string key)
        {
            // Names of all values under the key in HKEY_CURRENT_USER.
            using (Microsoft.Win32.RegistryKey k = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(key))
                return k.GetValueNames();
        }
    }
}
