using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using StedySoft.SenseSDK;
using StedySoft.SenseSDK.DrawingCE.SenseAPIs;
using Xunit;
using static CHTS.Tests.TestSupport;

namespace CHTS.Tests
{
    // VelriTro's layout saving (Home-screen layout, baseline, full Sense / full theme backup, Prepare4Share), started in a
    // working folder of its own. Under Mono the code's "\windows" is a folder of that name there (Directory.GetFiles lists
    // the widget XMLs in it) while "\windows\<file>" is one file name there; "<SD>_VelriTro\<folder>\<file>" is one file
    // name in the storage card folder.
    public class VelriTroLayoutTests : ProgramTest
    {
        /// <summary>
        /// This is not readonly, because Start builds it and one test disposes it and starts again.
        /// </summary>
        VelriTro.frmListDemo form;

        public VelriTroLayoutTests()
        {
            // a machine that has run VelriTro before: the storage card and the program folder are folders of this machine
            Installed();
            Set("Software\\VelriTro\\Settings", "OnOffSettingsBetaMode", 1);
            // Home.Color is the value the saves are checked for in RegSettings.txt.
            Set("Software\\HTC\\Manila", "Home.Color", "blue");
            // This version is what names the baseline folder, e.g. Baseline.3.1.2.
            using (RegistryKey k = Registry.LocalMachine.CreateSubKey("Software\\HTC\\Manila"))
                k.SetValue("Version", "3.1.2");

            // the theme: one widget XML naming two \windows files, its registry list, a full-theme XML, a *_manila file
            Directory.CreateDirectory("\\windows");
            // The "/" puts the widget XML inside the "\windows" folder, where Directory.GetFiles
            // finds it; f1 and f2 name the files a layout copies.
            File.WriteAllText("\\windows/TORREROWidget_Clock.xml", "<?xml version=\"1.0\"?>\n<CHTSMANILA>\n  <Clock name=\"Clock.xml\" description=\"clock\" f1=\"clock.png\" f2=\"clock_manila\" />\n</CHTSMANILA>\n");
            // The full-theme XML is read under its full name, so it is one file name in the
            // working folder.
            File.WriteAllText("\\windows\\chtfulltheme_fullthemebasic.xml", "<CHTSMANILA>\n  <Full name=\"Full.xml\" description=\"theme\" f1=\"theme.png\" />\n</CHTSMANILA>\n");
            // This list names the key that holds Home.Color, with the pattern Home.*.
            File.WriteAllText("\\windows\\TORREROReg_Clock.txt", "HKCU\\Software\\HTC\\Manila\n:Home.*\n");
            foreach (string f in new[] { "clock.png", "clock_manila", "theme.png" })
                File.WriteAllText("\\windows\\" + f, f);
            // clock_manila now exists twice: as the one-name file the loop wrote and inside the
            // folder.
            File.WriteAllText("\\windows/clock_manila", "zip me");
        }

        protected override DialogResult Answer(string text, SenseMessageBoxButtons buttons)
        {
            // Only this question is answered No; every other one gets the base answer.
            return text.Contains("no baseline yet") ? DialogResult.No : base.Answer(text, buttons);
        }

        public override void Dispose()
        {
            // form stays null when a test fails before Start.
            if (form != null) form.Dispose();
            base.Dispose();
        }

        SenseListControl Start(params string[] args)
        {
            // args arrive as the command line, e.g. "-savelayout".
            form = new VelriTro.frmListDemo(args);
            form.Show();
            Application.DoEvents();
            // Errors are checked right after the start, so a failure while loading shows here and
            // not at a later assertion.
            Assert.Empty(errors);
            return ListOf(form);
        }

        void Menu(string text)
        {
            // This searches the submenus of every top-level menu; Single throws if two items share
            // the text.
            MenuItem found = form.Menu.MenuItems.Cast<MenuItem>().SelectMany(m => m.MenuItems.Cast<MenuItem>()).Single(m => m.Text == text);
            found.PerformClick();
            Application.DoEvents();
        }

        // a file the save left: "<SD>_VelriTro\<folder>\<name>"
        string Saved(string folder, string name)
        {
            // The program builds one name with backslashes; Path.Combine only joins it to sd, and
            // under Mono the backslashes stay part of the file name.
            return Path.Combine(sd, "_VelriTro\\" + folder + "\\" + name);
        }

        [Fact]
        public void SaveLayoutOfAProfile()
        {
            SenseListControl list = Start();
            list.PerformClick(list["MainSAVEMYDAY"]);
            list.PerformClick(list["ChildSAVEMYDAYTORRERO"]);
            // Checking "create new" is what makes the save button visible.
            list.PerformClick(list["SAVEMYDAYCheckCreateNewSaveLayout"]);
            Assert.True((list["SAVEMYDAYButtonSaveLayout"] as SensePanelButtonItem).Visible);
            (list["SAVEMYDAYTextLayoutName"] as SensePanelTextboxItem).Text = "Evening";
            (list["SAVEMYDAYTextLayoutNotes"] as SensePanelTextboxItem).Text = "my evening";
            list.PerformClick(list["SAVEMYDAYCheckSaveAlsoIcons"]);
            list.PerformClick(list["SAVEMYDAYButtonSaveLayout"]);
            Assert.Empty(errors);

            Assert.Contains("Home.Color", File.ReadAllLines(Saved("CHTSLayout_Evening", "RegSettings.txt")));
            Assert.True(File.Exists(Saved("CHTSLayout_Evening", "RegQuicklinks.txt")));
            Assert.Contains("CHTI.AddonWidgets.Slot0", File.ReadAllLines(Saved("CHTSLayout_Evening", "RegAddOn.txt")));
            Assert.Equal("my evening", File.ReadAllLines(Saved("CHTSLayout_Evening", "layout_description.txt"))[0]);
            Assert.Equal("clock.png", File.ReadAllText(Saved("CHTSLayout_Evening", "clock.png")));
            Assert.True(File.Exists(Saved("CHTSLayout_Evening", "LayoutIcons\\RegIcons.txt")));
            Assert.Equal("Evening", (list["SAVEMYDAYComboExistingSaves"] as SensePanelComboItem).SelectedText);
        }

        [Fact]
        public void MenuSaveLayoutAndFullSenseAndFullTheme()
        {
            SenseListControl list = Start();
            Menu("Save Layout");
            Assert.Equal("MainInvisibleLayout", list.ParentFocusedItem.Name);
            (list["TextInvisibleLayoutName"] as SensePanelTextboxItem).Text = "Day";
            list.PerformClick(list["ButtonSaveExtendedInvisible"]);
            Assert.Equal("clock.png", File.ReadAllText(Saved("CHTSLayout_Day", "clock.png")));
            Assert.True(File.Exists(Saved("CHTSLayout_Day", "RegSettings.txt")));
            // "2 items" are the two files the clock widget names in f1 and f2.
            Assert.Contains(asked, t => t.StartsWith("Layout: Day saved (2 items)"));

            Menu("Full Sense Backup");
            // The full Sense backup hides the plain save button.
            Assert.False((list["ButtonSaveInvisible"] as SensePanelButtonItem).Visible);
            (list["TextInvisibleLayoutName"] as SensePanelTextboxItem).Text = "All";
            list.PerformClick(list["ButtonSaveFullSenseInvisible"]);
            string zip = Path.Combine(sd, "_VelriTro\\FULLSENSE_All", "FullSense", "CHTS_FullSense.zip");
            using (Ionic.Zip.ZipFile z = Ionic.Zip.ZipFile.Read(zip))
                Assert.Contains(z.Entries, e => e.FileName.EndsWith("clock_manila"));
            Assert.Equal("clock.png", File.ReadAllText(Saved("FULLSENSE_All", "clock.png")));
            Assert.False(File.Exists(Saved("FULLSENSE_All", "clock_manila")));   // the *_manila files go into the zip
            Assert.Contains(asked, t => t.StartsWith("Full Sense saved as: All  (3 items)"));

            Menu("Full Theme Backup");
            list.PerformClick(list["ButtonSaveFullThemeInvisible"]);
            // Without a name typed, the full theme is saved as "original".
            Assert.Equal("theme.png", File.ReadAllText(Saved("FULLTHEME_original", "theme.png")));
            Assert.Contains(asked, t => t.StartsWith("Full theme saved as: original  (3 items)"));
            Assert.Empty(errors);
        }

        [Fact]
        public void SaveBaselineMovesTheOldOneAside()
        {
            // the baseline of this ROM version was saved under TORRERO 1.0 (its folder and files as a save leaves them), now
            // TORRERO 2.0 runs
            Set("Software\\VelriTro", "LastBaselinedTORRERO", "1.0");
            Set("Software\\HTC\\Manila", "TORRERO._Version", "2.0");
            // old.png is a file no save writes, so it shows the old folder was moved aside and not
            // merged into.
            Directory.CreateDirectory(Path.Combine(sd, "_VelriTro\\Baseline.3.1.2"));
            foreach (string f in new[] { "RegSettings.txt", "clock.png", "old.png" })
                File.WriteAllText(Saved("Baseline.3.1.2", f), "old " + f);
            Start();
            Assert.DoesNotContain(asked, t => t.StartsWith("No baseline was found"));   // the start found it
            Menu("Save Baseline");
            Assert.Empty(errors);
            Assert.Contains(asked, t => t.StartsWith("You already have a baseline"));

            // The old baseline is renamed with the TORRERO version it was saved under plus the ROM
            // version: Baseline.TORRERO-1.0-3.1.2.
            Assert.True(Directory.Exists(Path.Combine(sd, "_VelriTro\\Baseline.TORRERO-1.0-3.1.2")));
            Assert.Equal("old clock.png", File.ReadAllText(Saved("Baseline.TORRERO-1.0-3.1.2", "clock.png")));
            Assert.Equal("old old.png", File.ReadAllText(Saved("Baseline.TORRERO-1.0-3.1.2", "old.png")));
            Assert.True(Directory.Exists(Path.Combine(sd, "_VelriTro\\Baseline.3.1.2")));
            // The new baseline folder is written fresh, so old.png is gone from it.
            Assert.False(File.Exists(Saved("Baseline.3.1.2", "old.png")));
            Assert.Contains("Home.Color", File.ReadAllLines(Saved("Baseline.3.1.2", "RegSettings.txt")));
            Assert.Equal("clock.png", File.ReadAllText(Saved("Baseline.3.1.2", "clock.png")));
            // The recorded version follows the TORRERO version now running.
            Assert.Equal("2.0", Get("Software\\VelriTro", "LastBaselinedTORRERO"));
            Assert.Contains(asked, t => t.StartsWith("Baseline for 3.1.2 saved (2 items)"));
        }

        [Fact]
        public void SaveLayoutAgainOverItsNameSavesEveryFileAnew()
        {
            SenseListControl list = Start();
            Menu("Save Layout");
            (list["TextInvisibleLayoutName"] as SensePanelTextboxItem).Text = "Evening";
            list.PerformClick(list["CheckInvisibleSaveAlsoIcons"]);
            list.PerformClick(list["ButtonSaveExtendedInvisible"]);

            // the clock changed: the layout is saved again under its name
            File.WriteAllText("\\windows\\clock.png", "new clock");
            Menu("Save Layout");
            (list["TextInvisibleLayoutName"] as SensePanelTextboxItem).Text = "Evening";
            list.PerformClick(list["ButtonSaveExtendedInvisible"]);
            Assert.Empty(errors);
            // The second save asks about the existing target, and the default Yes saves over it.
            Assert.Contains(asked, t => t.StartsWith("The target already exists: CHTSLayout_Evening"));
            Assert.Equal("new clock", File.ReadAllText(Saved("CHTSLayout_Evening", "clock.png")));
            // Both saves report 2 items, so saving icons does not change the count.
            Assert.Equal(2, asked.Count(t => t.StartsWith("Layout: Evening saved (2 items)")));

            // the layout lists hold the layout, not its icon folder: Prepare4Share's sources, and at the next start a profile's
            Menu("Save Layout");
            list.PerformClick(list["CheckShowPrepare4Share"]);
            Assert.Equal(new[] { "\\windows (original)", "Evening" }, (list["ComboLayoutSourcesPrepare4Share"] as SensePanelComboItem).Items.Select(i => i.Text));
            // The next start fills the profile combo from the folders on the card, so the form is
            // built again.
            form.Dispose();
            list = Start();
            list.PerformClick(list["MainSAVEMYDAY"]);
            list.PerformClick(list["ChildSAVEMYDAYTORRERO"]);
            Assert.Equal(new[] { "<no layout>", "Evening" }, (list["SAVEMYDAYComboExistingSaves"] as SensePanelComboItem).Items.Select(i => i.Text));
        }

        [Fact]
        public void SaveLayoutFromTheCommandLineSavesTheFilesOfAWildcard()
        {
            // a widget naming its files by a wildcard: matched in the \windows folder, read under the name "\windows\<file>"
            File.WriteAllText("\\windows/TORREROWidget_Weather.xml", "<CHTSMANILA>\n  <Weather name=\"Weather.xml\" description=\"weather\" f1=\"weather_*.cfg\" />\n</CHTSMANILA>\n");
            // The empty file in the folder is what the wildcard matches; the one-name file with
            // content is what is read, and its content proves which one was copied.
            File.WriteAllText("\\windows/weather_a.cfg", "");
            File.WriteAllText("\\windows\\weather_a.cfg", "weather_a.cfg");
            SenseListControl list = Start("-savelayout");
            Assert.Equal("MainInvisibleLayout", list.ParentFocusedItem.Name);
            (list["TextInvisibleLayoutName"] as SensePanelTextboxItem).Text = "Weather";
            list.PerformClick(list["ButtonSaveExtendedInvisible"]);
            Assert.Empty(errors);

            Assert.Equal("weather_a.cfg", File.ReadAllText(Saved("CHTSLayout_Weather", "weather_a.cfg")));
            // 3 items: the clock's two files and the one wildcard match.
            Assert.Contains(asked, t => t.StartsWith("Layout: Weather saved (3 items)"));
        }

        [Fact]
        public void PrepareForShareFromWindowsAndFromASavedLayout()
        {
            SenseListControl list = Start();
            Menu("Save Layout");
            list.PerformClick(list["CheckShowPrepare4Share"]);
            Assert.Empty(errors);
            Assert.Contains(list.CurrentItems.OfType<SensePanelCheckboxItem>(), c => c.SecondaryText == "TORREROWidget_Clock.xml");
            (list["TextInvisibleLayoutName"] as SensePanelTextboxItem).Text = "Shared";
            list.PerformClick(list["ButtonSavePrepare4Share"]);
            Assert.Empty(errors);

            string[] description = File.ReadAllLines(Saved("CHTSLayout_Shared", "layout_description.txt"));
            // Skip(2) compares only the lines after the first two.
            Assert.Equal(new[] { "Prepare4Share", "Source: Windows" }, description.Skip(2));
            Assert.Equal("clock.png", File.ReadAllText(Saved("CHTSLayout_Shared", "clock.png")));
            // Only the widgets' files are copied, not the full theme's.
            Assert.False(File.Exists(Saved("CHTSLayout_Shared", "theme.png")));
            Assert.Contains("Home.Color", File.ReadAllLines(Saved("CHTSLayout_Shared", "RegSettings.txt")));

            // again, from the layout just saved: the options are switched off and on to list it
            Menu("Save Layout");
            list.PerformClick(list["CheckShowPrepare4Share"]);
            list.PerformClick(list["CheckShowPrepare4Share"]);
            (list["ComboLayoutSourcesPrepare4Share"] as SensePanelComboItem).SelectedText = "Shared";
            (list["TextInvisibleLayoutName"] as SensePanelTextboxItem).Text = "Again";
            list.PerformClick(list["ButtonSavePrepare4Share"]);
            Assert.Empty(errors);
            // The fourth line names the source folder, built from sd by plain concatenation.
            Assert.Equal("Source: " + sd + "_VelriTro\\CHTSLayout_Shared\\", File.ReadAllLines(Saved("CHTSLayout_Again", "layout_description.txt"))[3]);
            Assert.Equal("clock.png", File.ReadAllText(Saved("CHTSLayout_Again", "clock.png")));
            Assert.Equal(File.ReadAllText(Saved("CHTSLayout_Shared", "RegSettings.txt")), File.ReadAllText(Saved("CHTSLayout_Again", "RegSettings.txt")));   // the registry files come from the layout
        }

        [Fact]
        public void SaveOnlySettingsFromTheCommandLineCopiesNoFiles()
        {
            SenseListControl list = Start("-saveonlysettings");
            Assert.Equal("MainInvisibleLayout", list.ParentFocusedItem.Name);
            // The command-line option switches the only-settings check on.
            Assert.Equal(ItemStatus.On, (list["CheckInvisibleSaveOnlyCHTESettings"] as SensePanelCheckboxItem).Status);
            (list["TextInvisibleLayoutName"] as SensePanelTextboxItem).Text = "Settings";
            list.PerformClick(list["ButtonSaveExtendedInvisible"]);
            Assert.Empty(errors);

            Assert.True(File.Exists(Saved("CHTSLayout_Settings", "RegSettings.txt")));
            // With only settings saved, no widget file is copied.
            Assert.False(File.Exists(Saved("CHTSLayout_Settings", "clock.png")));
            Assert.Contains(asked, t => t.StartsWith("Settings saved (only settings)"));
        }

        [Fact]
        public void SaveLayoutOfAProfileAfterAFullThemeBackupSavesTheLayout()
        {
            SenseListControl list = Start();
            Menu("Full Theme Backup");
            list.PerformClick(list["ButtonSaveFullThemeInvisible"]);
            Assert.Contains(asked, t => t.StartsWith("Full theme saved as: original"));

            // After the full theme backup, the same list goes on to a profile page without a new
            // start.
            list.PerformClick(list["MainSAVEMYDAY"]);
            list.PerformClick(list["ChildSAVEMYDAYTORRERO"]);
            list.PerformClick(list["SAVEMYDAYCheckCreateNewSaveLayout"]);
            (list["SAVEMYDAYTextLayoutName"] as SensePanelTextboxItem).Text = "Evening";
            list.PerformClick(list["SAVEMYDAYButtonSaveLayout"]);
            Assert.Empty(errors);
            Assert.Contains("Home.Color", File.ReadAllLines(Saved("CHTSLayout_Evening", "RegSettings.txt")));
            Assert.Equal("clock.png", File.ReadAllText(Saved("CHTSLayout_Evening", "clock.png")));
            Assert.Equal("Evening", (list["SAVEMYDAYComboExistingSaves"] as SensePanelComboItem).SelectedText);
        }

        [Fact]
        public void SaveBaselineWithoutAVersionInTheRomSavesItAsNoVersion()
        {
            // The constructor wrote this value, so DeleteValue finds it.
            using (RegistryKey k = Registry.LocalMachine.CreateSubKey("Software\\HTC\\Manila"))
                k.DeleteValue("Version");
            Start();
            Menu("Save Baseline");
            Assert.Empty(errors);
            Assert.Contains("Home.Color", File.ReadAllLines(Saved("Baseline.NoVersion", "RegSettings.txt")));
            Assert.Equal("clock.png", File.ReadAllText(Saved("Baseline.NoVersion", "clock.png")));
        }
    }
}
