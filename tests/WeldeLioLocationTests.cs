using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using StedySoft.SenseSDK;
using Xunit;
using static CHTS.Tests.TestSupport;
using SenseMessageBox = StedySoft.SenseSDK.DrawingCE.SenseAPIs.SenseMessageBox;

namespace CHTS.Tests
{
    // WeldeLio's location jobs (cells, WLANs, X-cells, a location's page) through the started form, in a working
    // folder of its own: the code's "\windows\<file>" is there one file name (the icons a location page lists and the
    // code loads, the ZendeDex.exe it starts).
    // Location names are lower case: Mono keeps key names so.
    public class WeldeLioLocationTests : ProgramTest
    {
        /// <summary>
        /// The active cell. WeldeLio is given it through CHTI.State.Cell, and it is used as the
        /// value name under Location and XCell.
        /// </summary>
        const string Cell = "262-01-1234-5678";
        const string W = "Software\\WeldeLio\\";
        /// <summary>
        /// What every Yes/No box returns; tests switch it to No.
        /// </summary>
        DialogResult answer = DialogResult.Yes;
        SenseListControl list;

        public WeldeLioLocationTests()
        {
            // These two files are the icons a location page offers, "home" and "unknown".
            Png("\\windows\\weldelio_unknown.png", 8);
            Png("\\windows\\weldelio_home.png", 8);
            // TrimEnd and then one '/' make InstallDir end in exactly one slash, whether or not
            // BaseDirectory already ends in one.
            Set("Software\\VelriTro", "InstallDir", AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "/");
            Set("Software\\VelriTro", "SDCard", work + "/");
            Set("Software\\HTC\\Manila", "CHTI.State.Cell", Cell);
        }

        /// <summary>
        /// Yes/No boxes get answer; every other box gets OK.
        /// </summary>
        protected override DialogResult Answer(string text, SenseMessageBoxButtons buttons)
        {
            return buttons == SenseMessageBoxButtons.YesNo ? answer : DialogResult.OK;
        }

        /// <summary>
        /// Environment variables are process-wide, so the one the WLAN scan test sets is cleared
        /// before the next test runs.
        /// </summary>
        public override void Dispose()
        {
            Environment.SetEnvironmentVariable("CHTS_WLAN_FILE", null);
            base.Dispose();
        }

        [Fact]
        public void SaveCurrentCellToANewLocationThenOverwriteOnlyWhenAgreed()
        {
            using (Form form = Start())
            {
                Open("MainLocoLocation");
                Item<SensePanelTextboxItem>("TextSingleNewLocationName").Text = "home";
                Click("ButtonSaveLocationToTextName");
                // Location values are "name:yyyyMMdd;HHmmss", e.g. "home:20250101;120000". Only
                // the date is compared, because the time part moves on while the test runs.
                Assert.StartsWith("home:" + DateTime.Now.ToString("yyyyMMdd;"), (string)Get(W + "Location", Cell));
                Assert.True(KeyExists(W + "Names\\home"));
                Assert.Contains(list.CurrentItems, i => i.Name == "MainLocoNamehome");
                Assert.Empty(asked);

                Open("MainLocoLocation");
                // The combo preselects the location the current cell now belongs to.
                Assert.Equal("home", Item<SensePanelComboItem>("ComboSingleLocationList").SelectedText);
                Item<SensePanelTextboxItem>("TextSingleNewLocationName").Text = "work";
                Click("ButtonSaveLocationToTextName");
                // With answer Yes, the cell is overwritten after one question that names its old
                // location and the cell.
                Assert.Equal(new[] { "This location already exists as: home = " + Cell + ". Overwrite?" }, asked);
                Assert.StartsWith("work:", (string)Get(W + "Location", Cell));
                Assert.True(KeyExists(W + "Names\\work"));

                // With No, the cell stays with work; asked then holds the earlier question and
                // this one.
                answer = DialogResult.No;
                Open("MainLocoLocation");
                Item<SensePanelComboItem>("ComboSingleLocationList").SelectedText = "home";
                Assert.Equal("Save to: home", Item<SensePanelButtonItem>("ButtonSaveLocationToComboName").Text);
                Click("ButtonSaveLocationToComboName");
                Assert.Equal(2, asked.Count);
                Assert.StartsWith("work:", (string)Get(W + "Location", Cell));
                form.Close();
            }
        }

        [Fact]
        public void SaveCellRefusesBadNamesNoChosenNameAndAMissingCell()
        {
            using (Form form = Start())
            {
                Open("MainLocoLocation");
                // Refused in turn: one character, ';', '.', 26 characters (one over the limit of
                // 25), and '<' with '>'.
                foreach (string name in new[] { "h", "ho;me", "my.home", "a2345678901234567890123456", "<home>" })
                {
                    Item<SensePanelTextboxItem>("TextSingleNewLocationName").Text = name;
                    Click("ButtonSaveLocationToTextName");
                }
                // The combo button with no location chosen asks for one instead of saving.
                Click("ButtonSaveLocationToComboName");
                string wrong = "Wrong length (2 to 25) or some characters are not allowed.";
                Assert.Equal(new[] { wrong, wrong, wrong, wrong, wrong, "Please choose a name for the location." }, asked);
                form.Close();
            }
            // Without the Manila key there is no current cell, so the next start has nothing to
            // save.
            DeleteKeys("Software\\HTC\\Manila");
            using (Form form = Start())
            {
                Open("MainLocoLocation");
                Item<SensePanelTextboxItem>("TextSingleNewLocationName").Text = "home";
                Click("ButtonSaveLocationToTextName");
                Assert.Equal(new[] { "No cell id active." }, asked);
                form.Close();
            }
            Assert.Null(Get(W + "Location", Cell));
            Assert.False(KeyExists(W + "Names\\home"));
        }

        [Fact]
        public void CurrentCellIsMarkedAsXCellAndUnmarkedAfterAsking()
        {
            using (Form form = Start())
            {
                Open("MainLocoLocation");
                Click("ButtonAddCurrentCellToXCell");
                // An X-cell value holds only date and time, with no location name.
                Assert.StartsWith(DateTime.Now.ToString("yyyyMMdd;"), (string)Get(W + "XCell", Cell));
                Assert.Equal(new[] { "X-Cell List updated" }, asked);
                // The main list's divider names the current X-cell.
                Assert.Equal("Modes (current X-Cell: " + Cell + ")", ((SensePanelDividerItem)list["DividerItemMainTop2"]).Text);

                Open("MainLocoLocation");
                Assert.Equal("Remove cell from X-Cell list", Item<SensePanelButtonItem>("ButtonAddCurrentCellToXCell").Text);
                Click("ButtonAddCurrentCellToXCell");
                // asked[0] is the "updated" message from the first click.
                Assert.Equal("Checked cells are no longer treated as X-Cells?", asked[1]);
                Assert.Null(Get(W + "XCell", Cell));
                form.Close();
            }
        }

        [Fact]
        public void CheckedCellsOfALocationAreAllAddedToTheXCellList()
        {
            Set(W + "Location", "262-01-1111-0001", "home:20250101;120000");
            Set(W + "Location", "262-01-1111-0002", "home:20250102;120000");
            Set(W + "Location", "262-01-1111-0003", "home:20250103;120000");
            Set(W + "Location", "262-01-2222-0001", "work:20250101;120000");
            Set(W + "Names\\home", "OnOffActive", 1);
            Set(W + "Names\\work", "OnOffActive", 1);
            using (Form form = Start())
            {
                Open("MainLocoNamehome");
                // Cells are picked by their text. 0002 stays unchecked and must not reach the
                // X-cell list.
                foreach (string cell in new[] { "262-01-1111-0001", "262-01-1111-0003" })
                    list.PerformClick(list.CurrentItems.Single(i => i.Name.StartsWith("CheckLocoCellhome") && ((SensePanelCheckboxItem)i).PrimaryText == cell));
                Click("ButtonAddCheckedCellsToXCellListhome");

                Assert.Equal(new[] { "All checked cells will be added to the X-Cell list. Proceed" }, asked);
                Assert.Equal(new[] { "262-01-1111-0001", "262-01-1111-0003" }, ValueNames(W + "XCell"));
                // the page is built again and shows them as X-cells
                Assert.Equal("MainLocoNamehome", list.ParentFocusedItem.Name);
                Assert.Equal(2, list.CurrentItems.OfType<SensePanelCheckboxItem>().Count(i => i.SecondaryText.EndsWith("(X-Cell)")));
                form.Close();
            }
        }

        [Fact]
        public void CellAndWlanModesWriteTheSettingsAndChangeTheMainItems()
        {
            // These sizes differ from the 8 used in the constructor, so a thumbnail's width tells
            // which file was loaded: 3 for record, 4 for lookup.
            Png("\\windows\\weldelio_recordon.png", 3);
            Png("\\windows\\weldelio_lookupon.png", 4);
            using (Form form = Start())
            {
                var cellMode = (SensePanelMoreItem)list["MainLocoModeCell"];
                Open("MainLocoModeCell");
                // Combo value 2 is stored as 2 in WeldeLio's settings but as 9 in CHTI.CHTL.Mode;
                // value 1 is stored as 1 in both.
                Item<SensePanelComboItem>("ComboCellMode").SelectedValue = "2";
                Assert.Equal(2, Get(W + "Settings", "ComboCellMode"));
                Assert.Equal(9, Get("Software\\HTC\\Manila", "CHTI.CHTL.Mode"));
                Assert.Equal("Cell: record", cellMode.PrimaryText);
                Assert.Equal(3, cellMode.Thumbnail.Width);
                Item<SensePanelComboItem>("ComboCellMode").SelectedValue = "1";
                Assert.Equal(1, Get("Software\\HTC\\Manila", "CHTI.CHTL.Mode"));
                Assert.Equal("Cell: lookup", cellMode.PrimaryText);
                list.ShowParent();

                var wifiMode = (SensePanelMoreItem)list["MainLocoModeWifi"];
                Open("MainLocoModeWifi");
                // For WLAN, combo value 2 becomes 3 in CHTI.CHTL.WifiMode, and 0 stays 0.
                Item<SensePanelComboItem>("ComboWifiMode").SelectedValue = "2";
                Assert.Equal(2, Get(W + "Settings", "ComboWifiMode"));
                Assert.Equal(3, Get("Software\\HTC\\Manila", "CHTI.CHTL.WifiMode"));
                Assert.Equal("WLAN: lookup in X-Cells", wifiMode.PrimaryText);
                Assert.Equal(4, wifiMode.Thumbnail.Width);
                Item<SensePanelComboItem>("ComboWifiMode").SelectedValue = "0";
                Assert.Equal(0, Get("Software\\HTC\\Manila", "CHTI.CHTL.WifiMode"));
                Assert.Equal("WLAN: off", wifiMode.PrimaryText);
                form.Close();
            }
        }

        [Fact]
        public void RecordedCellsAreSavedToNewAndExistingLocationsOrDeleted()
        {
            for (int n = 1; n <= 4; n++)
                Set(W + "Record", "262-01-3333-000" + n, "2025010" + n + ";080000");
            using (Form form = Start())
            {
                Open("MainLocoModeCell");
                Click("ButtonSaveRecordedLocationsToComboName");
                Click("ButtonSaveRecordedLocationsToTextName");
                Assert.Equal(new[] { "Please choose a name for the location.", "Wrong length (2 to 25) or some characters are not allowed." }, asked);

                CheckOnlyRecord("262-01-3333-0001");
                Item<SensePanelTextboxItem>("TextRecordedNewLocationName").Text = "work";
                Click("ButtonSaveRecordedLocationsToTextName");
                // A saved record keeps its own time stamp after the name: record "20250101;080000"
                // becomes "work:20250101;080000".
                Assert.Equal("work:20250101;080000", Get(W + "Location", "262-01-3333-0001"));
                Assert.NotNull(list["MainLocoNamework"]);

                // the page is built again: the saved cell shows its location, all cells are checked again
                Assert.Equal("MainLocoModeCell", list.ParentFocusedItem.Name);
                Assert.EndsWith(" (work)", Records().Single(r => r.PrimaryText == "262-01-3333-0001").SecondaryText);
                // Set only now. 0001 was saved before this, so it stays in the record list; 0002
                // and 0003, saved after, leave it. The remaining 0001 and 0004 show this.
                Set(W + "Settings", "OnOffRemoveRecordedFromRecordListAfterAdd", 1);
                CheckOnlyRecord("262-01-3333-0002");
                // A click toggles, so 0003 is checked alongside 0002; 0004 stays unchecked and is
                // not saved.
                list.PerformClick(Records().Single(r => r.PrimaryText == "262-01-3333-0003"));
                Item<SensePanelComboItem>("ComboRecordedLocationList").SelectedText = "work";
                Click("ButtonSaveRecordedLocationsToComboName");
                Assert.Equal("work:20250102;080000", Get(W + "Location", "262-01-3333-0002"));
                Assert.Equal("work:20250103;080000", Get(W + "Location", "262-01-3333-0003"));
                Assert.Null(Get(W + "Location", "262-01-3333-0004"));
                Assert.Equal(new[] { "262-01-3333-0001", "262-01-3333-0004" }, Records().Select(r => r.PrimaryText).OrderBy(c => c));

                CheckOnlyRecord("262-01-3333-0004");
                Click("ButtonDeleteSelectedRecordedLocations");
                // Last, because asked still holds the messages from the earlier steps.
                Assert.Equal("All checked cells will be deleted. Proceed?", asked.Last());
                Assert.Equal(new[] { "262-01-3333-0001" }, ValueNames(W + "Record"));
                Assert.Equal(new[] { "262-01-3333-0001" }, Records().Select(r => r.PrimaryText));
                form.Close();
            }
        }

        [Fact]
        public void WlanScanRunsZendeDexListsTheFoundAccessPointsAndSavesTheChecked()
        {
            // ZendeDex installed as install.sh does it: /windows/ZendeDex.exe, which Process.Start wants, and in the working
            // folder the file "\windows\ZendeDex.exe" that WeldeLio tests for and mono opens, with what ZendeDex loads
            Assert.True(File.Exists("/windows/ZendeDex.exe"), "install.sh puts ZendeDex there");
            foreach (string file in new[] { "ZendeDex.exe", "CHTS.Stubs.dll", "libcoredll.so" })
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file), Path.Combine(work, file == "ZendeDex.exe" ? "\\windows\\ZendeDex.exe" : file));
            string aps = Path.Combine(work, "aps.txt");
            File.WriteAllText(aps, "HomeNet;00:11:22:33:44:55;-61\nCafe Free;AA:BB:CC:DD:EE:FF;-78\n");
            Environment.SetEnvironmentVariable("CHTS_WLAN_FILE", aps);
            using (Form form = Start())
            {
                Open("MainLocoModeWifi");
                Click("ButtonUpdateFoundWifi");

                Assert.Equal("MainLocoModeWifi", list.ParentFocusedItem.Name);
                var found = list.CurrentItems.OfType<SensePanelCheckboxItem>().Where(i => i.Name.StartsWith("CheckItemFoundWifi")).OrderBy(i => i.PrimaryText).ToList();
                // Ordered by SSID here. Tag carries the MAC, and the secondary text starts with
                // the signal.
                Assert.Equal(new[] { "Cafe Free", "HomeNet" }, found.Select(i => i.PrimaryText));
                Assert.Equal(new[] { "AA:BB:CC:DD:EE:FF", "00:11:22:33:44:55" }, found.Select(i => (string)i.Tag));
                Assert.StartsWith("-78dB, ", found[0].SecondaryText);
                Assert.StartsWith("-61dB, ", found[1].SecondaryText);
                Assert.Equal(new[] { false, true }, found.Select(i => i.Status == ItemStatus.On));
                // The scan leaves wlan.updated at 1, directly under WeldeLio's key.
                Assert.Equal(1, Get(W, "wlan.updated"));

                Item<SensePanelTextboxItem>("TextFoundWifiNewLocationName").Text = "home";
                Click("ButtonSaveFoundWifiLocationsToTextName");
                // WLAN value names have the form "ssid;;mac". Only the checked HomeNet is saved,
                // and its value has the same "name:date;time" form as a cell's.
                Assert.Equal(new[] { "HomeNet;;00:11:22:33:44:55" }, ValueNames(W + "LocationWlan"));
                Assert.Matches(@"^home:\d{8};\d{6}$", (string)Get(W + "LocationWlan", "HomeNet;;00:11:22:33:44:55"));
                Assert.NotNull(list["MainLocoNamehome"]);
                Assert.Empty(asked);
                form.Close();
            }
        }

        [Fact]
        public void LocationPageKeepsActiveIconAndCommentWhenLeft()
        {
            Set(W + "Names\\home", "TextLocoComment", "old");
            Png("\\windows\\weldelio_home.png", 8);
            using (Form form = Start())
            {
                var home = (SensePanelMoreItem)list["MainLocoNamehome"];
                Open("MainLocoNamehome");
                // With no OnOffActive value stored, the location starts active, so this single
                // click leaves 0.
                Click("OnOffActivehome");
                var icons = Item<SensePanelComboItem>("ComboIconFileshome");
                Assert.Equal(new[] { "home", "unknown" }, icons.Items.Select(i => i.Text).OrderBy(t => t));
                // With no ComboIconFiles stored, the combo offers the two icon files and starts at
                // "unknown".
                Assert.Equal("unknown", icons.SelectedText);
                icons.SelectedText = "home";
                Assert.NotNull(home.Thumbnail);
                Assert.Equal("old", Item<SensePanelTextboxItem>("TextLocoCommenthome").Text);
                Item<SensePanelTextboxItem>("TextLocoCommenthome").Text = "my flat";
                // The page's values are read back only after leaving it, which is when they are
                // kept.
                list.ShowParent();

                Assert.Equal(0, Get(W + "Names\\home", "OnOffActive"));
                Assert.Equal("home", Get(W + "Names\\home", "ComboIconFiles"));
                Assert.Equal("my flat", Get(W + "Names\\home", "TextLocoComment"));
                Assert.Equal("(not active) my flat", home.SecondaryText);
                form.Close();
            }
        }

        [Fact]
        public void RenameChecksTheNameAndMovesCellsWlansSettingsDroppingRemindersAndVelriTroAssignments()
        {
            SeedHome();
            using (Form form = Start())
            {
                Open("MainLocoNamehome");
                // One character, ':' and '*' are each refused before the valid name is tried.
                foreach (string name in new[] { "f", "fl:at", "fl*at" })
                {
                    Item<SensePanelTextboxItem>("TextLocoRenameNamehome").Text = name;
                    Click("ButtonRenameThisLocationhome");
                }
                Assert.Equal(3, asked.Count(a => a == "Wrong length (2 to 25) or some characters are not allowed."));
                Item<SensePanelTextboxItem>("TextLocoRenameNamehome").Text = "flat";
                Click("ButtonRenameThisLocationhome");

                // Skips the three refusals: next come a confirmation, then the request to restart.
                Assert.Equal(new[] { "home->flat will be renamed; VelriTro location events must be assigned again. Are you sure?", "Location renamed. Please start WeldeLio again." }, asked.Skip(3));
                // Only home's entries take the new name; their time stamps, and work's entries,
                // stay as they were.
                Assert.Equal("flat:20250101;120000", Get(W + "Location", "262-01-1111-0001"));
                Assert.Equal("work:20250101;120000", Get(W + "Location", "262-01-2222-0001"));
                Assert.Equal("flat:20250105;120000", Get(W + "LocationWlan", "HomeNet;;00:11:22:33:44:55"));
                Assert.Equal("my flat", Get(W + "Names\\flat", "TextLocoComment"));
                Assert.False(KeyExists(W + "Names\\home"));
                AssertHomeRemindersAndAssignmentsGone();
            }
        }

        [Fact]
        public void LocationTypedWithACapitalKeepsItsCellAndWlanAfterARestartAndWhenRenamed()
        {
            // The WLAN is stored under a capitalised name before the location exists. After the
            // restart the page is found under the lower-case key name, yet it lists both the cell
            // saved as "Garden" and this WLAN, and the rename moves both.
            Set(W + "LocationWlan", "HomeNet;;00:11:22:33:44:55", "Garden:20250105;120000");
            using (Form form = Start())
            {
                Open("MainLocoLocation");
                Item<SensePanelTextboxItem>("TextSingleNewLocationName").Text = "Garden";
                Click("ButtonSaveLocationToTextName");
                form.Close();
            }
            using (Form form = Start())
            {
                Open("MainLocoNamegarden");
                Assert.Equal(new[] { Cell, "HomeNet" }, list.CurrentItems.OfType<SensePanelCheckboxItem>().Select(i => i.PrimaryText));
                Item<SensePanelTextboxItem>("TextLocoRenameNamegarden").Text = "orchard";
                Click("ButtonRenameThisLocationgarden");
                Assert.StartsWith("orchard:", (string)Get(W + "Location", Cell));
                Assert.Equal("orchard:20250105;120000", Get(W + "LocationWlan", "HomeNet;;00:11:22:33:44:55"));
            }
        }

        [Fact]
        public void DeleteLocationAsksAndRemovesItsCellsWlansItemRemindersAndVelriTroAssignments()
        {
            SeedHome();
            using (Form form = Start())
            {
                Open("MainLocoNamehome");
                // With No, nothing is deleted.
                answer = DialogResult.No;
                Click("ButtonDeleteThisLocationhome");
                Assert.Equal("Location: home will be deleted. Are you sure?", asked.Single());
                Assert.NotNull(Get(W + "Location", "262-01-1111-0001"));

                answer = DialogResult.Yes;
                Click("ButtonDeleteThisLocationhome");
                // Home's cell and WLAN go; work's cell stays.
                Assert.Equal(new[] { "262-01-2222-0001" }, ValueNames(W + "Location"));
                Assert.Empty(ValueNames(W + "LocationWlan"));
                Assert.False(KeyExists(W + "Names\\home"));
                Assert.Null(list["MainLocoNamehome"]);
                Assert.NotNull(list["MainLocoNamework"]);
                AssertHomeRemindersAndAssignmentsGone();
                form.Close();
            }
        }

        [Fact]
        public void LocationSavedAgainAfterItsDeleteIsListedWithItsNameKey()
        {
            SeedHome();
            using (Form form = Start())
            {
                Open("MainLocoNamehome");
                Click("ButtonDeleteThisLocationhome");
                Open("MainLocoLocation");
                Item<SensePanelTextboxItem>("TextSingleNewLocationName").Text = "home";
                Click("ButtonSaveLocationToTextName");
                Assert.StartsWith("home:", (string)Get(W + "Location", Cell));
                Assert.True(KeyExists(W + "Names\\home"));
                // Single: the location saved again appears exactly once in the main list.
                Assert.Single(list.CurrentItems, i => i.Name == "MainLocoNamehome");
                form.Close();
            }
        }

        [Fact]
        public void CheckedCellsAndWlansOfALocationAreDeleted()
        {
            SeedHome();
            // A second cell that stays unchecked and must survive the delete.
            Set(W + "Location", "262-01-1111-0002", "home:20250102;120000");
            using (Form form = Start())
            {
                Open("MainLocoNamehome");
                list.PerformClick(list.CurrentItems.Single(i => i.Name.StartsWith("CheckLocoCellhome") && ((SensePanelCheckboxItem)i).PrimaryText == "262-01-1111-0001"));
                // The WLAN checkbox is named by its position, 0 for the only one.
                Click("CheckLocoWifihome0");
                Click("ButtonDeleteCheckedCellsOfThisLocationhome");

                Assert.Equal(new[] { "All checked cells and WLANs will be deleted. Proceed?" }, asked);
                Assert.Equal(new[] { "262-01-1111-0002", "262-01-2222-0001" }, ValueNames(W + "Location"));
                Assert.Empty(ValueNames(W + "LocationWlan"));
                Assert.Equal("MainLocoNamehome", list.ParentFocusedItem.Name);
                // The rebuilt page shows only the unchecked cell; the WLAN is gone as well.
                Assert.Equal(new[] { "262-01-1111-0002" }, list.CurrentItems.OfType<SensePanelCheckboxItem>().Select(i => i.PrimaryText));
                form.Close();
            }
        }

        // home: a cell, a WLAN, a comment, a reminder and VelriTro's assignments of it; work: a cell and an assignment
        void SeedHome()
        {
            Set(W + "Location", "262-01-1111-0001", "home:20250101;120000");
            Set(W + "Location", "262-01-2222-0001", "work:20250101;120000");
            Set(W + "LocationWlan", "HomeNet;;00:11:22:33:44:55", "home:20250105;120000");
            Set(W + "Names\\home", "TextLocoComment", "my flat");
            Set(W + "Names\\work", "OnOffActive", 1);
            Set(W + "LocoReminder\\home", "active", 1);
            // Two entries name home and one names work; only the work one may remain.
            Set("Software\\VelriTro\\LocationEvents", "zacass_assignedhome", "1");
            Set("Software\\VelriTro\\LocationEvents", "zacass_OnOffLocationassignedhome", 1);
            Set("Software\\VelriTro\\LocationEvents", "zacass_assignedwork", "1");
        }

        /// <summary>
        /// Used after home is renamed or deleted: home's reminder key must be gone, and only work's
        /// assignment left.
        /// </summary>
        void AssertHomeRemindersAndAssignmentsGone()
        {
            Assert.False(KeyExists(W + "LocoReminder\\home"));
            Assert.Equal(new[] { "zacass_assignedwork" }, ValueNames("Software\\VelriTro\\LocationEvents"));
        }

        void CheckOnlyRecord(string cell)
        {
            // checkCheckAll is clicked only when it is on, which clears every record; after that
            // exactly one is checked.
            if (Item<SensePanelCheckboxItem>("checkCheckAll").Status == ItemStatus.On)
                Click("checkCheckAll");
            Assert.All(Records(), r => Assert.Equal(ItemStatus.Off, r.Status));
            list.PerformClick(Records().Single(r => r.PrimaryText == cell));
        }

        IEnumerable<SensePanelCheckboxItem> Records()
        {
            return list.CurrentItems.OfType<SensePanelCheckboxItem>().Where(i => i.Name.StartsWith("CheckItemRecord"));
        }

        /// <summary>
        /// Each start points list at the new form's list and clears asked, so messages from loading
        /// are not counted.
        /// </summary>
        Form Start()
        {
            var form = new WeldeLio.frmListDemo(new string[0]);
            form.Show();
            Application.DoEvents();
            list = ListOf(form);
            asked.Clear();
            return form;
        }

        /// <summary>
        /// Clicking a More item opens its page; the assert proves the page opened.
        /// </summary>
        void Open(string name)
        {
            list.PerformClick(list[name]);
            Assert.Equal(name, list.ParentFocusedItem.Name);
        }

        /// <summary>
        /// Single fails if the current page has no such item, or more than one.
        /// </summary>
        T Item<T>(string name) where T : class { return (T)list.CurrentItems.Single(i => i.Name == name); }

        void Click(string name) { list.PerformClick(list.CurrentItems.Single(i => i.Name == name)); }

        /// <summary>
        /// An empty size-by-size PNG; its width shows up in a thumbnail.
        /// </summary>
        void Png(string name, int size)
        {
            using (var b = new Bitmap(size, size))
                b.Save(Path.Combine(work, name), ImageFormat.Png);
        }

        static bool KeyExists(string key)
        {
            using (RegistryKey k = Registry.CurrentUser.OpenSubKey(key))
                return k != null;
        }

        /// <summary>
        /// Sorted ordinally so tests can compare against fixed arrays; a missing key gives no
        /// names.
        /// </summary>
        static string[] ValueNames(string key)
        {
            using (RegistryKey k = Registry.CurrentUser.OpenSubKey(key))
                return k == null ? new string[0] : k.GetValueNames().OrderBy(n => n, StringComparer.Ordinal).ToArray();
        }
    }
}
