using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using StedySoft.SenseSDK;
using StedySoft.SenseSDK.DrawingCE.SenseAPIs;
using Xunit;
using static CHTS.Tests.TestSupport;

namespace CHTS.Tests
{
    // VelriTro's settings file: Save & Apply, start from a settings file, store + restore, next schedules.
    // Each test runs in a working folder of its own with a storage card folder "sd/" in it.
    public class VelriTroSaveTests : ProgramTest
    {
        /// <summary>
        /// Settings file the program writes on the card folder; every test here reads it or checks
        /// that it is missing.
        /// </summary>
        readonly string xml;
        /// <summary>
        /// Set by Leave only, so questions asked while closing a finished form are answered No.
        /// </summary>
        bool leaving;

        public VelriTroSaveTests()
        {
            xml = sd + "_VelriTro\\CHTSSettings.xml";
        }

        /// <summary>
        /// Message boxes with only OK get OK. Every other question gets Yes, so Exit's "Save &amp;
        /// Apply?" and "apply now?" both go ahead. After Leave the answer is No, so closing does
        /// not save a second time.
        /// </summary>
        protected override DialogResult Answer(string text, SenseMessageBoxButtons buttons)
        {
            return buttons == SenseMessageBoxButtons.OK ? DialogResult.OK : leaving ? DialogResult.No : DialogResult.Yes;
        }

        // a machine that ran VelriTro before (storage card folder "sd/", installed in the tests' folder: language file,
        // TORREROMaster stand-in), in manual mode
        void InstalledInManualMode()
        {
            Installed();
            Set("Software\\VelriTro", "CurrentMode", 0);
            Set("Software\\VelriTro\\Child", "ManualMode", 1);
        }

        VelriTro.frmListDemo Start()
        {
            // No command-line arguments: a normal start from the main list.
            var form = new VelriTro.frmListDemo(new string[0]);
            form.Show();
            // Lets the form's load and first paint run before any item is looked up; anything the
            // program reported by then ends up in errors.
            Application.DoEvents();
            Assert.Empty(errors);
            return form;
        }

        // closes a form whose job is done, without saving again on the way out
        void Leave(Form form)
        {
            leaving = true;
            form.Close();
        }

        /// <summary>
        /// Looks through every top-level item and its children, so soft keys such as "Back" and
        /// "Exit" are found as well as sub-menu entries. First throws when no item has that text.
        /// </summary>
        static MenuItem Menu(Form form, string text)
        {
            return form.Menu.MenuItems.Cast<MenuItem>().SelectMany(m => m.MenuItems.Cast<MenuItem>().Concat(new[] { m })).First(m => m.Text == text);
        }

        /// <summary>
        /// Polls up to 100 times at 100 ms, about 10 s. It returns silently on timeout, so the
        /// assert after it reports the failure.
        /// </summary>
        static void WaitFor(Func<bool> done)
        {
            for (int i = 0; i < 100 && !done(); i++) Thread.Sleep(100);
        }

        [Fact]
        public void SaveAndApplyOnExitWritesTheXmlReloadsTheRegistryAndTheNextStartShowsIt()
        {
            InstalledInManualMode();
            Set("Software\\VelriTro\\Settings", "SettingsTextProfileNameWork4Me", "Office"); // saved from the registry
            var form = Start();
            SenseListControl list = ListOf(form);

            // the Mode page: automatic instead of manual, back, Exit: "Save & Apply?" yes, "apply now?" yes
            list.PerformClick(list["MainMode"]);
            list.PerformClick(list["AutomaticMode"]);
            Menu(form, "Back").PerformClick();
            Menu(form, "Exit").PerformClick();
            Assert.Empty(errors);
            Assert.Contains("Save & Apply the changed settings?", asked);

            XElement chts = XDocument.Load(new StreamReader(xml)).Root;
            // Element order is fixed: these six come first, in this order.
            Assert.Equal(new[] { "Child", "RunMode", "Settings", "LocationEvents", "SAVEMYDAY", "GOODNITE" }, chts.Elements().Take(6).Select(e => e.Name.LocalName));
            Assert.Equal(26, chts.Elements().Count());
            Assert.Equal("1", (string)chts.Element("Child").Attribute("AutomaticMode"));
            Assert.Equal("0", (string)chts.Element("Child").Attribute("ManualMode"));
            Assert.Equal("Office", (string)chts.Element("Settings").Attribute("SettingsTextProfileNameWork4Me"));
            // the registry reloaded from the file, the mode applied and TORREROMaster -callbyCHTS started
            Assert.Equal(1, Get("Software\\VelriTro\\Child", "AutomaticMode"));
            Assert.Equal(0, Get("Software\\VelriTro\\Child", "ManualMode"));
            // Automatic mode is applied as CurrentMode 2, from the 0 set for manual mode.
            Assert.Equal(2, Get("Software\\VelriTro", "CurrentMode"));
            // The mode icon is written by the started TORREROMaster, not by the form, so it may
            // arrive after Exit has returned.
            WaitFor(() => "\\windows\\chtsmode_automatic.png".Equals(Get("Software\\HTC\\Manila", "CHTI.CHTS.ModeIcon")));
            Assert.Equal("\\windows\\chtsmode_automatic.png", Get("Software\\HTC\\Manila", "CHTI.CHTS.ModeIcon"));

            using (var next = Start())
            {
                Assert.Equal("Automatic", ((SensePanelMoreItem)ListOf(next)["MainMode"]).SecondaryText);
                Leave(next);
            }
        }

        [Fact]
        public void SaveAndApplyWithoutAStorageCardFolderSavesNothing()
        {
            InstalledInManualMode();
            var form = Start();
            // The card folder is removed only after the start, so the start itself still finds it
            // and only the save fails.
            File.Delete(xml);
            Directory.Delete(sd, true);

            Menu(form, "Save & Apply Settings").PerformClick();
            Assert.Empty(errors);
            Assert.Contains(asked, t => t.Contains("was not found or seems not to be a storage card"));
            Assert.Contains(asked, t => t.StartsWith("The settings could not be saved"));
            Assert.False(File.Exists(xml));
            // Nothing was applied: CurrentMode keeps the manual 0 set before the start.
            Assert.Equal(0, Get("Software\\VelriTro", "CurrentMode"));
            // The form is hidden even though the save failed.
            Assert.False(form.Visible);
        }

        [Fact]
        public void StartWithASettingsFileInTheInstallFolderAndAnEmptyRegistry()
        {
            // only the installer's value; the settings file beside the program, none on the card
            Set("Software\\VelriTro", "InstallDir", work + "/");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "\\language_default.txt"), Path.Combine(work, "\\language_default.txt"));
            // The declaration says utf-16, so the file is written with Encoding.Unicode to match.
            // Profile attributes carry no prefix in the file. The registry value is named element
            // name plus attribute, e.g. SAVEMYDAY/OnOffMonday becomes SAVEMYDAYOnOffMonday.
            File.WriteAllText(Path.Combine(work, "\\CHTSSettings.xml"),
                "<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<CHTS>\r\n    <Settings SettingsTextProfileNameSaveMyDay=\"Morning\" />\r\n    <SAVEMYDAY OnOffMonday=\"1\" StartTimeItem01=\"0715\" />\r\n</CHTS>", Encoding.Unicode);

            using (var form = Start())
            {
                // copied to the fallback card folder \SD\ and loaded: the main list shows its name
                Assert.True(File.Exists(Path.Combine(work, "\\SD\\_VelriTro\\CHTSSettings.xml")));
                Assert.StartsWith("Morning", ((SensePanelMoreItem)ListOf(form)["MainSAVEMYDAY"]).PrimaryText);
                Assert.Equal(1, Get("Software\\VelriTro\\SAVEMYDAY", "SAVEMYDAYOnOffMonday"));
                // The start time stays a string, so the leading zero of "0715" is kept.
                Assert.Equal("0715", Get("Software\\VelriTro\\SAVEMYDAY", "SAVEMYDAYStartTimeItem01"));
                Leave(form);
            }
        }

        [Fact]
        public void StoreThenRestoreTheSettings()
        {
            InstalledInManualMode();
            Set("Software\\VelriTro\\Settings", "SettingsTextProfileNameSaveMyDay", "Stored");
            var form = Start();
            SenseListControl list = ListOf(form);

            Menu(form, "Store + Restore Settings").PerformClick();
            ((SensePanelTextboxItem)list["TextInvisibleSettingsFilename"]).Text = "mine";
            list.PerformClick(list["ButtonStoreInvisibleSettings"]);
            Assert.True(File.Exists(sd + "_VelriTro\\mine.chts"));

            // changed afterwards, then the stored copy restored: the program ends
            Set("Software\\VelriTro\\Settings", "SettingsTextProfileNameSaveMyDay", "Changed");
            Menu(form, "Store + Restore Settings").PerformClick();
            // On reopening the page the stored copy is listed and already selected.
            Assert.Equal("mine", ((SensePanelComboItem)list["ComboStoredFilesCHTS"]).SelectedText);
            list.PerformClick(list["ButtonRestoreInvisibleStoredSettings"]);
            Assert.Empty(errors);
            // Before restoring, the current settings file is kept under its own name plus
            // ".beforerestore.chts".
            Assert.True(File.Exists(xml + ".beforerestore.chts"));
            // The registry holds the stored value again, not the one changed after storing.
            Assert.Equal("Stored", Get("Software\\VelriTro\\Settings", "SettingsTextProfileNameSaveMyDay"));
            Assert.False(form.Visible);

            using (var next = Start())
            {
                SenseListControl nextList = ListOf(next);
                Assert.StartsWith("Stored", ((SensePanelMoreItem)nextList["MainSAVEMYDAY"]).PrimaryText);
                Menu(next, "Store + Restore Settings").PerformClick();
                Assert.Contains(((SensePanelComboItem)nextList["ComboStoredFilesCHTS"]).Items.Cast<SensePanelComboItem.Item>(), i => i.Text == "mine");
                Leave(next);
            }
        }

        [Fact]
        public void NextSchedulesShowTheScheduledProfileByItsName()
        {
            InstalledInManualMode();
            Set("Software\\VelriTro\\Settings", "SettingsTextProfileNameWork4Me", "Office");
            Set("Software\\VelriTro\\Child", "ChildWORK4MEScheduleOnOff", 1);
            // Every day is switched on and ends at 17:00. Only Wednesday (d == 2) starts at 09:30,
            // so exactly one line can show "09:30 - 17:00". The item number is "0" + (d + 1),
            // giving 01 to 07.
            string[] days = { "Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday", "Sunday" };
            for (int d = 0; d < 7; d++)
            {
                Set("Software\\VelriTro\\WORK4ME", "WORK4MEOnOff" + days[d], 1);
                Set("Software\\VelriTro\\WORK4ME", "WORK4MEStartTimeItem0" + (d + 1), d == 2 ? "0930" : "0800");
                Set("Software\\VelriTro\\WORK4ME", "WORK4MEEndTimeItem0" + (d + 1), "1700");
            }
            using (var form = Start())
            {
                SenseListControl list = ListOf(form);
                list.PerformClick(list["MainMode"]);
                list.PerformClick(list["ButtonShowNextSchedules"]);
                Assert.Empty(errors);
                for (int n = 1; n <= 7; n++)
                {
                    var panel = (SensePanelItem)list["PanelNextSchedules" + n];
                    Assert.True(panel.Visible);
                    Assert.StartsWith("Office ", panel.PrimaryText);
                }
                // Times are shown as "HH:mm - HH:mm": "0930" and "1700" give "09:30 - 17:00".
                var wednesday = list.CurrentItems.OfType<SensePanelItem>().Where(p => p.Name.StartsWith("PanelNextSchedules") && p.SecondaryText == "09:30 - 17:00");
                Assert.Single(wednesday);
                Leave(form);
            }
        }

        [Fact]
        public void RestoreOfAStoredNameWhoseFileIsGoneKeepsTheSettingsFile()
        {
            InstalledInManualMode();
            var form = Start();
            SenseListControl list = ListOf(form);
            Menu(form, "Store + Restore Settings").PerformClick();
            ((SensePanelTextboxItem)list["TextInvisibleSettingsFilename"]).Text = "mine";
            list.PerformClick(list["ButtonStoreInvisibleSettings"]);
            // Snapshot of the settings file, compared after the failed restore.
            string before = File.ReadAllText(xml);

            // the stored copy is listed, but gone from the card when the user restores it
            Menu(form, "Store + Restore Settings").PerformClick();
            Assert.Equal("mine", ((SensePanelComboItem)list["ComboStoredFilesCHTS"]).SelectedText);
            // The stored copy is deleted after the combo has listed it, so the restore looks for a
            // file that is gone.
            File.Delete(sd + "_VelriTro\\mine.chts");
            list.PerformClick(list["ButtonRestoreInvisibleStoredSettings"]);
            Assert.Empty(errors);
            // The failure is reported to the user rather than thrown, and the settings file is
            // left exactly as it was.
            Assert.Contains(asked, t => t.EndsWith(" 105"));
            Assert.True(File.Exists(xml));
            Assert.Equal(before, File.ReadAllText(xml));
        }

        [Fact]
        public void StartWithoutTheStorageCardGoesOnWhenTheUserAnswersYes()
        {
            InstalledInManualMode();
            // Points the card at a folder that does not exist. The start asks about it, Answer
            // says Yes, and the start goes on.
            Set("Software\\VelriTro", "SDCard", sd + "gone/");
            using (var form = Start())
            {
                Assert.Contains(asked, t => t.Contains("gone/ was not found or seems not to be a storage card"));
                Assert.True(form.Visible);
                Assert.NotNull(ListOf(form)["MainMode"]);
                Leave(form);
            }
        }

        [Fact]
        public void NextSchedulesShowEveryLineOfTheScheduleText()
        {
            // TORREROMaster in debug mode leaves the schedule text as it is; its second line has no blank
            InstalledInManualMode();
            Set("Software\\VelriTro", "MasterDebugActive", 1);
            Set("Software\\VelriTro\\Settings", "SettingsTextProfileNameWork4Me", "Office");
            // Each line is "primary/secondary", and "Work4Me" is replaced by the profile's name.
            // For example "Work4Me Tue 09:30/09:30 - 17:00" gives "Office Tue 09:30" and "09:30 -
            // 17:00". The second line must still take a panel, so the third line lands in panel 3.
            File.WriteAllText(sd + "_VelriTro\\scheduleText.txt", "Work4Me Mon 08:00/08:00 - 17:00\nNoData/--:--\nWork4Me Tue 09:30/09:30 - 17:00\n");
            using (var form = Start())
            {
                SenseListControl list = ListOf(form);
                list.PerformClick(list["MainMode"]);
                list.PerformClick(list["ButtonShowNextSchedules"]);
                Assert.Empty(errors);
                Assert.Equal("Office Mon 08:00", ((SensePanelItem)list["PanelNextSchedules1"]).PrimaryText);
                Assert.True(((SensePanelItem)list["PanelNextSchedules2"]).Visible);
                var third = (SensePanelItem)list["PanelNextSchedules3"];
                Assert.True(third.Visible);
                Assert.Equal("Office Tue 09:30", third.PrimaryText);
                Assert.Equal("09:30 - 17:00", third.SecondaryText);
                Leave(form);
            }
        }
    }
}
