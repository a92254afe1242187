using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using StedySoft.SenseSDK;
using StedySoft.SenseSDK.DrawingCE.SenseAPIs;
using Xunit;
using static CHTS.Tests.TestSupport;

namespace CHTS.Tests
{
    // VelriTro (program 001) through frmListDemo as VelriTro.Program.Main creates it, in a working folder of its own
    // (the code's paths are relative ones under Mono) that holds the language file where a fresh start reads it.
    public class VelriTroTests : ProgramTest
    {
        public VelriTroTests()
        {
            string lang = "\\program files\\VelriTro\\language_default.txt";
            // On Mono the backslashes are not separators, so the whole path is one file name, and
            // Path.Combine keeps it inside work, under the name the program opens.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, lang), Path.Combine(work, lang));
        }

        [Fact]
        public void FreshStartSeedsTheRegistryAndShowsTheMainList()
        {
            using (VelriTro.frmListDemo form = new VelriTro.frmListDemo(new string[0]))
            {
                form.Show();
                Application.DoEvents();
                Assert.Empty(errors);

                SenseListControl list = ListOf(form);
                SensePanelMoreItem mode = list["MainMode"] as SensePanelMoreItem;
                Assert.NotNull(mode);
                Assert.Equal("Current mode", mode.PrimaryText);       // text of the language file
                Assert.Equal("Manual", mode.SecondaryText);
                Assert.NotNull(list["MainSettings"]);
                Assert.NotNull(list["MainSAVEMYDAY"]);
                Assert.NotNull(list["MainGOODNITE"]);
                Assert.NotNull(list["MainRunMode"]);

                // what a first start writes, read again by the next start
                Assert.Equal(0, Get("Software\\VelriTro", "CurrentMode"));
                Assert.Equal("SaveMyDay", Get("Software\\VelriTro", "CurrentProfile"));
                Assert.Equal("\\SD\\", Get("Software\\VelriTro", "SDCard"));
                Assert.Equal("\\SD\\_VelriTro", Get("Software\\VelriTro", "SDCardCHTSPath"));
                Assert.Equal(1, Get("Software\\VelriTro\\RunMode", "RunModeComboSettingsCurrentRunMode"));
                Assert.Equal(0, Get("Software\\VelriTro\\Main", "MainGOODNITE")); // settings file written anew: Child\ChildGOODNITEScheduleOnOff "--NULL--" loads as 0
                // The settings file lands under the SDCardCHTSPath just checked, again as one file
                // name in work.
                Assert.True(File.Exists(Path.Combine(work, "\\SD\\_VelriTro\\CHTSSettings.xml")));
                // the fresh-install path says that it found no storage card and goes on
                Assert.Contains(asked, t => t.Contains("was not found or seems not to be a storage card"));
                form.Close();
            }
        }

        [Fact]
        public void SwitchModeFromTheCommandLineAppliesAutomatic()
        {
            // a machine that has run VelriTro before, storage card folder on this machine, in manual mode
            Set("Software\\VelriTro", "SDCard", sd);
            Set("Software\\VelriTro", "CurrentMode", 0);
            // Lets the plain folder sd serve as the card, so the run must get through without any
            // storage-card message.
            Set("Software\\VelriTro\\Settings", "OnOffSettingsSDCardMustBeRemoveable", 0);
            Set("Software\\VelriTro\\Child", "ManualMode", 1);
            Set("Software\\VelriTro\\Child", "AutomaticMode", 0);
            Set("Software\\VelriTro\\Child", "HalfAutomaticMode", 0);

            // the Mode page opens by itself, applies the mode asked for and ends the program (Application.Exit)
            VelriTro.frmListDemo form = new VelriTro.frmListDemo(new[] { "-switchmode:2" });
            form.Show();
            Application.DoEvents();
            Assert.Empty(errors);
            // The program ended itself during the first DoEvents, so the form is no longer shown.
            Assert.False(form.Visible);

            // Mode 2 is the automatic one. Switching to it sets AutomaticMode to 1 and the other
            // two mode flags to 0, the reverse of the manual state seeded above.
            Assert.Equal(2, Get("Software\\VelriTro", "CurrentMode"));
            Assert.Equal(1, Get("Software\\VelriTro\\Child", "AutomaticMode"));
            Assert.Equal(0, Get("Software\\VelriTro\\Child", "HalfAutomaticMode"));
            Assert.Equal(0, Get("Software\\VelriTro\\Child", "ManualMode"));
            Assert.DoesNotContain(asked, t => t.Contains("storage card"));
        }
    }
}
