using System;
using System.Collections.Generic;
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
    // VelriTro's profile pages (Main<PROFILE> -> Child<PROFILE><Section>): a user changes an item and Save & Apply
    // writes it for that profile (CHTSSettings.xml, then HKCU\Software\VelriTro\<PROFILE>).
    public class VelriTroProfileTests : IDisposable
    {
        readonly string oldDir = Environment.CurrentDirectory;
        readonly string work;
        readonly List<string> asked = new List<string>();
        readonly List<Exception> errors = new List<Exception>();
        readonly ThreadExceptionEventHandler onError;
        VelriTro.frmListDemo form;
        SenseListControl list;

        public VelriTroProfileTests()
        {
            work = Path.Combine(Path.GetTempPath(), "velritro-profile-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(work);
            Environment.CurrentDirectory = work;

            // a machine that has run VelriTro before: storage card folder and install folder on this machine
            DeleteKeys("Software\\VelriTro", "Software\\HTC\\Manila", "Software\\WeldeLio");
            Directory.CreateDirectory(Path.Combine(work, "sd"));
            Set("Software\\VelriTro", "SDCard", Path.Combine(work, "sd") + "/");
            Set("Software\\VelriTro", "InstallDir", AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "/");
            Set("Software\\VelriTro\\Settings", "OnOffSettingsSDCardMustBeRemoveable", 0);

            // boxes answered as a user going on would; the settings are saved, not handed to TORREROMaster
            SenseMessageBox.Answer = (text, caption, buttons) =>
            {
                asked.Add(text);
                if (buttons == SenseMessageBoxButtons.OK) return DialogResult.OK;
                return text.StartsWith("The settings were saved") ? DialogResult.No : DialogResult.Yes;
            };
            onError = (s, e) => errors.Add(e.Exception);
            Application.ThreadException += onError;
        }

        public void Dispose()
        {
            Application.ThreadException -= onError;
            SenseMessageBox.Answer = null;
            if (form != null) form.Dispose();
            Environment.CurrentDirectory = oldDir;
            try { Directory.Delete(work, true); } catch { }
        }

        // starts VelriTro as Main does and opens a profile's page from the main list
        T Open<T>(string profile, string page, string item) where T : class
        {
            if (form == null)
            {
                form = new VelriTro.frmListDemo(new string[0]);
                form.Show();
                Application.DoEvents();
                list = ListOf(form);
            }
            list.PerformClick(list["Main" + profile]);
            list.PerformClick(list["Child" + profile + page]);
            Assert.Equal("Child" + profile + page, list.ParentFocusedItem.Name);
            return list[profile + item] as T;
        }

        // Menu > Save & Apply Settings
        void SaveAndApply()
        {
            MenuItem save = form.Menu.MenuItems.Cast<MenuItem>().SelectMany(m => m.MenuItems.Cast<MenuItem>()).Single(m => m.Text == "Save & Apply Settings");
            save.PerformClick();
            Application.DoEvents();
            Assert.Empty(errors);
            Assert.DoesNotContain(asked, t => t.Contains("could not be saved"));
        }

        // what Save & Apply wrote: an element (a profile, Child...) of <SDCardCHTSPath>\CHTSSettings.xml
        string Saved(string element, string attr)
        {
            System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
            using (FileStream f = File.OpenRead(Path.Combine(work, "sd/_VelriTro\\CHTSSettings.xml")))
                xml.Load(f);
            return ((System.Xml.XmlElement)xml.DocumentElement[element]).GetAttribute(attr);
        }

        [Fact]
        public void ScheduleDaySwitchedOffHidesItsTimesAndMondayIsCopied()
        {
            SensePanelOnOffItem tuesday = Open<SensePanelOnOffItem>("WORK4ME", "Schedule", "OnOffTuesday");
            SensePanelTimeItem start = list["WORK4MEStartTimeItem02"] as SensePanelTimeItem;
            Assert.True(start.Visible);
            list.PerformClick(tuesday);
            Assert.False(start.Visible);
            Assert.Equal(0, start.Height);

            // Monday 22:30 to 06:15 ends on Tuesday; options show the copy buttons, Mon-Fri takes the times
            (list["WORK4MEEndTimeItem01"] as SensePanelTimeItem).Time = new Time(6, 15);
            (list["WORK4MEStartTimeItem01"] as SensePanelTimeItem).Time = new Time(22, 30);
            Assert.Equal("End Tuesday", (list["WORK4MEEndTimeItem01"] as SensePanelTimeItem).PrimaryText);
            SensePanelButtonItem copy = list["WORK4MEButtonCopyMoFr"] as SensePanelButtonItem;
            Assert.False(copy.Visible);
            list.PerformClick(list["WORK4MECheckShowSpecialScheduleOptions"]);
            Assert.True(copy.Visible);
            list.PerformClick(copy);

            // the profile's schedule switch off: clock icon off
            list.ShowParent();
            list.PerformClick(list["ChildWORK4MEScheduleOnOff"]);

            SaveAndApply();
            Assert.Equal("0", Saved("WORK4ME", "OnOffTuesday"));
            Assert.Equal("2230", Saved("WORK4ME", "StartTimeItem01"));
            Assert.Equal("2230", Saved("WORK4ME", "StartTimeItem05"));
            Assert.Equal("0615", Saved("WORK4ME", "EndTimeItem03"));
            Assert.Equal("0800", Saved("WORK4ME", "StartTimeItem06"));
            Assert.Equal("0", Saved("Child", "ChildWORK4MEScheduleOnOff"));
        }
    }
}
