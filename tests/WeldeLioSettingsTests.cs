using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using StedySoft.SenseSDK;
using Xunit;
using static CHTS.Tests.TestSupport;
using SenseMessageBox = StedySoft.SenseSDK.DrawingCE.SenseAPIs.SenseMessageBox;

namespace CHTS.Tests
{
    // WeldeLio's Settings page, location reminders, the X-cell list and backup / restore / clean-up (jobs J13 to J16)
    public class WeldeLioSettingsTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test and disposes it afterwards. Clearing the hook
        /// here keeps one test's canned answer from answering the next test's message boxes.
        /// </summary>
        public void Dispose() { SenseMessageBox.Answer = null; }

        const string Settings = "Software\\WeldeLio\\Settings";

        [Fact]
        public void EveryRowOfTheSettingsPageWritesItsValue()
        {
            Fresh();
            // Starting at 60 makes the reset to 0 at the end observable.
            Set("Software\\HTC\\Manila", "TORRERO.State.CellMinimumTimeout", 60);
            var asked = new List<string>();
            using (var form = Start(asked, DialogResult.Yes))
            {
                SenseListControl list = ListOf(form);
                list.PerformClick(list["MainLocoSettings"]);
                var rows = list.CurrentItems.Where(i => !(i is SensePanelDividerItem)).ToList();
                Assert.Equal(21, rows.Count);
                // These two switches rebuild the page and hide other rows, which would leave the
                // rows collected above stale. They are tested on their own below.
                foreach (var row in rows.Where(r => r.Name != "OnOffEnableAtAllCell" && r.Name != "OnOffEnableAtAllWifi"))
                {
                    var onoff = row as SensePanelOnOffItem;
                    var combo = row as SensePanelComboItem;
                    var num = row as SensePanelNumericItem;
                    // Every row must already hold a stored value before it is touched, so opening
                    // the page writes the defaults.
                    object was = Get(Settings, row.Name);
                    Assert.NotNull(was);
                    // A combo jumps between its first and last entry, so the value changes
                    // whenever it has more than one entry.
                    if (onoff != null) list.PerformClick(onoff);
                    else if (combo != null) combo.SelectedIndex = combo.SelectedIndex == 0 ? combo.Items.Count - 1 : 0;
                    else num.Value = num.Value + 1;
                    // An on/off value must be stored as 0 or 1, because 1 - was flips it: 0 gives
                    // 1 and 1 gives 0. A combo stores its selected value as an int.
                    object want = onoff != null ? 1 - (int)was : combo != null ? Convert.ToInt32(combo.SelectedValue) : (object)num.Value;
                    Assert.True(want.Equals(Get(Settings, row.Name)), row.Name);
                }
                // CDMA with MachCell: the Manila timeout starts again
                Assert.Equal(10, Get(Settings, "ComboGSMCDMAService"));
                Assert.Equal(0, Get("Software\\HTC\\Manila", "TORRERO.State.CellMinimumTimeout"));
                // location activation asks before it goes off; log location changes makes the log folder
                Assert.Equal(new[] { "Location detection will be deactivated. Proceed?" }, asked.Where(t => t.Contains("deactivated")));
                Assert.Equal(0, Get("Software\\HTC\\Manila", "CHTI.CHTL.LocationActivation"));
                Assert.True(Directory.Exists(sdcard + "_VelriTro\\Logging\\WeldeLio_LocationChanges"));
                form.Close();
            }
        }

        [Fact]
        public void SwitchingCellOrWlanRecognitionOffHidesItsRowsAndItsModeAndSetsTheModeOff()
        {
            Fresh();
            // Both modes start at 1, so turning recognition off visibly sets them back to 0.
            Set("Software\\HTC\\Manila", "CHTI.CHTL.Mode", 1);
            Set("Software\\HTC\\Manila", "CHTI.CHTL.WifiMode", 1);
            using (var form = Start(new List<string>(), DialogResult.Yes))
            {
                SenseListControl list = ListOf(form);
                list.PerformClick(list["MainLocoSettings"]);
                // The priority combo is shown while both cell and wifi recognition are on.
                Assert.True(Shown(list, "ComboRecognitionMethodPrio"));
                list.PerformClick(list["OnOffEnableAtAllCell"]);

                // the page is built again: the cell rows and the priority combo hidden
                Assert.Equal(0, Get(Settings, "OnOffEnableAtAllCell"));
                Assert.False(Shown(list, "ComboRecognitionMethodPrio"));
                foreach (string row in new[] { "ComboLookupCellUpdateRate", "ComboRecordCellUpdateRate", "OnOffDontUpdateCellWhileLocked", "OnOffUpdateCellAfterUnlock",
                    "OnOffRecordAlsoKnownCells", "OnOffRemoveRecordedFromRecordListAfterAdd", "OnOffGoodNiteCellTowerChangeIgnore" })
                    Assert.False(Shown(list, row), row);
                Assert.True(Shown(list, "ComboLookupWifiUpdateRate"));
                Assert.Equal(0, Get(Settings, "ComboCellMode"));
                Assert.Equal(0, Get("Software\\HTC\\Manila", "CHTI.CHTL.Mode"));
                Assert.False(Shown(list, "MainLocoModeCell"));

                list.PerformClick(list["OnOffEnableAtAllWifi"]);
                Assert.Equal(0, Get(Settings, "OnOffEnableAtAllWifi"));
                foreach (string row in new[] { "ComboLookupWifiUpdateRate", "NumWifiReceptionMustBeBetterThan", "NumMinimumTimeUpdateWifi", "OnOffUpdateWifiOnlyIfCellChanged",
                    "OnOffUpdateWifiWhileBacklightOff", "OnOffDontUpdateWifiWhileLocked", "OnOffGoodNiteWifiChangeIgnore" })
                    Assert.False(Shown(list, row), row);
                Assert.Equal(0, Get(Settings, "ComboWifiMode"));
                Assert.Equal(0, Get("Software\\HTC\\Manila", "CHTI.CHTL.WifiMode"));
                Assert.False(Shown(list, "MainLocoModeWifi"));
                form.Close();
            }
        }

        [Fact]
        public void ARemindMeIsListedLoadsForEditingAndGoesWhenCheckedAndDeleted()
        {
            Fresh();
            Locations("home", "work");
            var asked = new List<string>();
            using (var form = Start(asked, DialogResult.Yes))
            {
                SenseListControl list = ListOf(form);
                Menu(form, "LocoReminder");
                Assert.Equal("MainInvisibleLocoReminder", list.ParentFocusedItem.Name);
                ((SensePanelComboItem)list["ComboReminderSettingsWay2Show"]).SelectedValue = "11";
                var names = (SensePanelComboItem)list["ComboReminderLocoNames"];
                Assert.Equal(new[] { "home", "work" }, names.Items.Select(i => i.Text));
                names.SelectedIndex = 1;
                ((SensePanelTextboxItem)list["TextNewLocoReminder"]).Text = "buy milk";
                list.PerformClick(list["ButtonRemindMe"]);

                Assert.Equal(1, Get("Software\\WeldeLio\\LocoReminder\\work", "active"));
                Assert.Equal("buy milk", Get("Software\\WeldeLio\\LocoReminder\\work", "text"));
                Assert.Equal(11, Get(Settings, "ComboReminderSettingsWay2Show"));
                // the page is built again: the reminder listed, the way to show kept, the editor empty
                Assert.Equal("11", ((SensePanelComboItem)list["ComboReminderSettingsWay2Show"]).SelectedValue);
                // After Remind me, the location combo goes back to its first name and the editor
                // is emptied.
                Assert.Equal("home", ((SensePanelComboItem)list["ComboReminderLocoNames"]).SelectedText);
                var reminder = (SensePanelCheckboxItem)list.CurrentItems.Single(i => i.Name.StartsWith("CheckItemReminder"));
                Assert.Equal("work", reminder.PrimaryText);
                Assert.Equal("buy milk", reminder.SecondaryText);

                list.PerformClick(reminder);
                Assert.Equal("work", ((SensePanelComboItem)list["ComboReminderLocoNames"]).SelectedText);
                Assert.Equal("buy milk", ((SensePanelTextboxItem)list["TextNewLocoReminder"]).Text);
                list.PerformClick(list["ButtonDeleteCheckedLocoReminders"]);

                Assert.Equal(0, Get("Software\\WeldeLio\\LocoReminder\\work", "active"));
                // Deleting a reminder clears its values instead of removing the location's key.
                Assert.Equal("", Get("Software\\WeldeLio\\LocoReminder\\work", "text"));
                Assert.DoesNotContain(list.CurrentItems, i => i.Name.StartsWith("CheckItemReminder"));
                // Only the delete asked a question; Remind me asked nothing.
                Assert.Equal(new[] { "Delete checked reminders - Proceed" }, asked);
                form.Close();
            }
        }

        [Fact]
        public void ATooShortReminderTextIsRefused()
        {
            Fresh();
            Locations("home");
            var asked = new List<string>();
            using (var form = Start(asked, DialogResult.OK))
            {
                SenseListControl list = ListOf(form);
                Menu(form, "LocoReminder");
                ((SensePanelTextboxItem)list["TextNewLocoReminder"]).Text = " ab ";
                list.PerformClick(list["ButtonRemindMe"]);
                Assert.Equal(new[] { "Please enter a text of at least 3 characters." }, asked);
                // A refused text writes nothing for the location.
                Assert.Null(Get("Software\\WeldeLio\\LocoReminder\\home", "text"));
                form.Close();
            }
        }

        [Fact]
        public void OnlyLocoReminderOpensTheRemindersAndEndsAfterRemindMe()
        {
            Fresh();
            Locations("home");
            // There is no using block here, because Remind me ends the form by itself when started
            // with this argument.
            var form = Start(new List<string>(), DialogResult.OK, "-onlylocoreminder");
            SenseListControl list = ListOf(form);
            Assert.Equal("MainInvisibleLocoReminder", list.ParentFocusedItem.Name);
            ((SensePanelTextboxItem)list["TextNewLocoReminder"]).Text = "call mum";
            list.PerformClick(list["ButtonRemindMe"]);
            Assert.Equal("call mum", Get("Software\\WeldeLio\\LocoReminder\\home", "text"));
            Assert.False(form.Visible);
        }

        [Fact]
        public void TheXCellListShowsDateAndLocationAndDeletesTheCheckedOnesAfterTheQuestion()
        {
            Fresh();
            Locations("home");
            Set("Software\\WeldeLio\\Location", "262-01-1-11", "home:20260101;120000");
            Set("Software\\WeldeLio\\XCell", "262-01-1-11", "20261201;083000");
            Set("Software\\WeldeLio\\XCell", "262-01-2-22", "20261202;093000");
            var asked = new List<string>();
            using (var form = Start(asked, DialogResult.Yes))
            {
                SenseListControl list = ListOf(form);
                Menu(form, "X-Cell List");
                var cells = list.CurrentItems.OfType<SensePanelCheckboxItem>().ToDictionary(c => c.PrimaryText);
                // The expected text is built from a DateTime, so the check follows the current
                // culture's date format. A cell with no entry under Location shows "(-)".
                Assert.Equal(new DateTime(2026, 12, 1, 8, 30, 0) + " (home)", cells["262-01-1-11"].SecondaryText);
                Assert.Equal(new DateTime(2026, 12, 2, 9, 30, 0) + " (-)", cells["262-01-2-22"].SecondaryText);
                list.PerformClick(cells["262-01-1-11"]);
                list.PerformClick(list["ButtonDeleteCheckedXCells"]);

                Assert.Null(Get("Software\\WeldeLio\\XCell", "262-01-1-11"));
                // The unchecked cell keeps its value.
                Assert.Equal("20261202;093000", Get("Software\\WeldeLio\\XCell", "262-01-2-22"));
                Assert.Equal(new[] { "262-01-2-22" }, list.CurrentItems.OfType<SensePanelCheckboxItem>().Select(c => c.PrimaryText));
                Assert.Equal(new[] { "Delete checked X-Cells. Proceed" }, asked);
                form.Close();
            }
        }

        [Fact]
        public void ABackupIsWrittenListedAndShowsItsDate()
        {
            Fresh();
            Locations("home");
            Set("Software\\WeldeLio\\Location", "262-01-1-11", "home:20260101;120000");
            var asked = new List<string>();
            using (var form = Start(asked, DialogResult.OK))
            {
                SenseListControl list = ListOf(form);
                foreach (string name in new[] { "one", "two" })
                {
                    Menu(form, "Backup + Restore Settings");
                    ((SensePanelTextboxItem)list["TextInvisibleSettingsFilename"]).Text = name;
                    list.PerformClick(list["ButtonBackupInvisibleSettings"]);
                }
                // <SDCard>_VelriTro\Loco_<text>.loco: under Mono one file name in the SDCard folder
                string[] lines = File.ReadAllLines(sdcard + "_VelriTro\\Loco_one.loco");
                // The backup writes a key line beginning "-HKCU\" with the key name in lower case.
                // Each value follows as its name, then its data prefixed by a type letter: "s" for
                // a string, "d" for a number.
                Assert.Equal(new[] { "-HKCU\\Software\\WeldeLio\\location", "262-01-1-11", "shome:20260101;120000" },
                    lines.SkipWhile(l => l != "-HKCU\\Software\\WeldeLio\\location").Take(3));
                Assert.Equal(new[] { "-HKCU\\Software\\WeldeLio\\Names\\home", "OnOffActive", "d1" },
                    lines.SkipWhile(l => l != "-HKCU\\Software\\WeldeLio\\Names\\home").Take(3));
                Assert.Equal(new[] { "Settings saved: one", "Settings saved: two" }, asked);

                // The backup combo's label shows the file's last write time as a short date and a
                // short time.
                File.SetLastWriteTime(sdcard + "_VelriTro\\Loco_one.loco", new DateTime(2026, 11, 2, 10, 15, 0));
                Menu(form, "Backup + Restore Settings");
                var files = (SensePanelComboItem)list["ComboBackupFilesLoco"];
                // The files are sorted because the combo's order is not fixed here.
                Assert.Equal(new[] { "one", "two" }, files.Items.Select(i => i.Text).OrderBy(t => t));
                files.SelectedText = "one";
                DateTime made = new DateTime(2026, 11, 2, 10, 15, 0);
                Assert.Equal("Date of backup: " + made.ToShortDateString() + " " + made.ToShortTimeString(), files.LabelText);
                form.Close();
            }
        }

        [Fact]
        public void ARestoreBringsBackTheBackedUpLocationsAndEnds()
        {
            Fresh();
            Locations("home", "work");
            Set("Software\\WeldeLio\\Names\\work", "TextLocoComment", "office");
            Set("Software\\WeldeLio\\LocoReminder\\work", "text", "take keys");
            Set("Software\\WeldeLio\\LocationWlan", "Net;;00:11", "work:20260101;120000");
            var asked = new List<string>();
            using (var form = Start(asked, DialogResult.OK))
            {
                SenseListControl list = ListOf(form);
                Menu(form, "Backup + Restore Settings");
                ((SensePanelTextboxItem)list["TextInvisibleSettingsFilename"]).Text = "trip";
                list.PerformClick(list["ButtonBackupInvisibleSettings"]);
                form.Close();
            }
            // Removing every WeldeLio key and adding "other" shows that restore replaces the keys
            // rather than merging them. Only home and work are expected afterwards.
            DeleteKeys("Software\\WeldeLio");
            Locations("other");

            // a new start lists the backup found on the storage card; restore asks, replaces WeldeLio's keys and ends
            var form2 = Start(asked, DialogResult.Yes);
            SenseListControl list2 = ListOf(form2);
            Menu(form2, "Backup + Restore Settings");
            ((SensePanelComboItem)list2["ComboBackupFilesLoco"]).SelectedText = "trip";
            // The question is answered Yes, and the restore ends the form.
            list2.PerformClick(list2["ButtonRestoreInvisibleStoredSettings"]);
            Assert.False(form2.Visible);
            Assert.Contains("Really override the current WeldeLio settings?", asked);
            Assert.Contains("Settings restored. Please start WeldeLio again.", asked);
            Assert.Equal("office", Get("Software\\WeldeLio\\Names\\work", "TextLocoComment"));
            Assert.Equal("take keys", Get("Software\\WeldeLio\\LocoReminder\\work", "text"));
            Assert.Equal("work:20260101;120000", Get("Software\\WeldeLio\\LocationWlan", "Net;;00:11"));

            // This run only lists the locations, so the answer does not matter here.
            using (var form3 = Start(asked, DialogResult.No))
            {
                Assert.Equal(new[] { "MainLocoNamehome", "MainLocoNamework" },
                    ListOf(form3).CurrentItems.Select(i => i.Name).Where(n => n.StartsWith("MainLocoName")).ToArray());
                form3.Close();
            }
        }

        [Fact]
        public void DeletingOlderBackupsAndLogsRemovesOnlyFilesPastTheLimitsAndSaysHowMany()
        {
            Fresh();
            string logs = sdcard + "_VelriTro\\Logging\\WeldeLio_LocationChanges";
            Directory.CreateDirectory(logs);
            var ages = new Dictionary<string, int> { { sdcard + "_VelriTro\\Loco_old.loco", 15 }, { sdcard + "_VelriTro\\Loco_recent.loco", 13 },
                { logs + "/a.txt", 2 }, { logs + "/b.txt", 0 }, { logs + "/c.txt", 3 } };
            foreach (var f in ages)
            {
                File.WriteAllText(f.Key, "");
                // The extra hour keeps each age clear of whole-day cut-offs. The backup limit is
                // 14 days: old (15 d 1 h) goes and recent (13 d 1 h) stays, giving "1 files
                // deleted". The log limit is one day: a (2 d 1 h) and c (3 d 1 h) go and b (1 h)
                // stays, giving "2 files deleted".
                File.SetLastWriteTime(f.Key, DateTime.Now.AddDays(-f.Value).AddHours(-1));
            }
            var asked = new List<string>();
            using (var form = Start(asked, DialogResult.Yes))
            {
                SenseListControl list = ListOf(form);
                Menu(form, "Backup + Restore Settings");
                list.PerformClick(list["ButtonDeleteAllOlderStoredSettings"]);
                list.PerformClick(list["ButtonDeleteAllOlderLogFiles"]);
                Assert.Equal(new[] { "Really delete all backups older than 14 days?", "1 files deleted",
                    "All log files older than one day will be deleted.Proceed", "2 files deleted" }, asked);
                // Where keeps the dictionary order, so the survivors are compared in insertion
                // order.
                Assert.Equal(new[] { sdcard + "_VelriTro\\Loco_recent.loco", logs + "/b.txt" }, ages.Keys.Where(File.Exists));
                form.Close();
            }
        }

        static void Menu(Form form, string text)
        {
            // The item is looked up by its exact text under the first top-level menu. Single
            // throws if the text is missing or appears twice.
            form.Menu.MenuItems[0].MenuItems.Cast<MenuItem>().Single(m => m.Text == text).PerformClick();
        }

        static void Locations(params string[] names)
        {
            // A location is a key under Names with OnOffActive set to 1. The names are listed in
            // the order given.
            foreach (string name in names) Set("Software\\WeldeLio\\Names\\" + name, "OnOffActive", 1);
        }

        static bool Shown(SenseListControl list, string name) { return ((SenseListItemBase)list[name]).Visible; }

        static string sdcard;

        static WeldeLio.frmListDemo Start(List<string> asked, DialogResult answer, params string[] args)
        {
            // Every message box in this run is recorded and given the same answer. A test that
            // needs Yes for one question and No for another must start the form again.
            SenseMessageBox.Answer = (text, caption, buttons) => { asked.Add(text); return answer; };
            var form = new WeldeLio.frmListDemo(args);
            form.Show();
            Application.DoEvents();
            return form;
        }

        // a fresh machine: no WeldeLio, VelriTro or Manila values; the language file beside the tests, the storage card a temp folder
        static void Fresh()
        {
            DeleteKeys("Software\\WeldeLio", "Software\\VelriTro", "Software\\HTC\\Manila");
            // Each test gets its own random storage card folder, so backups and logs from earlier
            // tests are never listed or counted. The trailing "/" is needed because paths are
            // built by appending straight to sdcard.
            sdcard = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + "/";
            Directory.CreateDirectory(sdcard);
            // The value ends in exactly one "/", whether or not BaseDirectory already had one.
            Set("Software\\VelriTro", "InstallDir", AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "/");
            Set("Software\\VelriTro", "SDCard", sdcard);
        }
    }
}
