using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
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
    public class VelriTroTests : IDisposable
    {
        readonly string oldDir = Environment.CurrentDirectory;
        readonly string work;
        readonly List<string> asked = new List<string>();
        readonly List<Exception> errors = new List<Exception>();
        readonly ThreadExceptionEventHandler onError;

        public VelriTroTests()
        {
            work = Path.Combine(Path.GetTempPath(), "velritro-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(work);
            string lang = "\\program files\\VelriTro\\language_default.txt";
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, lang), Path.Combine(work, lang));
            Environment.CurrentDirectory = work;

            // a fresh machine: nothing of VelriTro or Manila in the registry
            DeleteKeys("Software\\VelriTro", "Software\\HTC\\Manila");

            // every message box is answered as a user going on would: Yes / OK
            SenseMessageBox.Answer = (text, caption, buttons) =>
            {
                asked.Add(text);
                return buttons == SenseMessageBoxButtons.YesNo || buttons == SenseMessageBoxButtons.YesNoCancel ? DialogResult.Yes : DialogResult.OK;
            };
            onError = (s, e) => errors.Add(e.Exception);
            Application.ThreadException += onError;
        }

        public void Dispose()
        {
            Application.ThreadException -= onError;
            SenseMessageBox.Answer = null;
            Environment.CurrentDirectory = oldDir;
            try { Directory.Delete(work, true); } catch { }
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
                // the start loads the CHTSSettings.xml it has just written: Child values it had none of load as 0
                Assert.Equal(0, Get("Software\\VelriTro\\Main", "MainGOODNITE"));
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
            string sd = Path.Combine(work, "sd") + "/";
            Directory.CreateDirectory(sd);
            Set("Software\\VelriTro", "SDCard", sd);
            Set("Software\\VelriTro", "CurrentMode", 0);
            Set("Software\\VelriTro\\Settings", "OnOffSettingsSDCardMustBeRemoveable", 0);
            Set("Software\\VelriTro\\Child", "ManualMode", 1);
            Set("Software\\VelriTro\\Child", "AutomaticMode", 0);
            Set("Software\\VelriTro\\Child", "HalfAutomaticMode", 0);

            // the Mode page opens by itself, applies the mode asked for and ends the program (Application.Exit)
            VelriTro.frmListDemo form = new VelriTro.frmListDemo(new[] { "-switchmode:2" });
            form.Show();
            Application.DoEvents();
            Assert.Empty(errors);
            Assert.False(form.Visible);

            Assert.Equal(2, Get("Software\\VelriTro", "CurrentMode"));
            Assert.Equal(1, Get("Software\\VelriTro\\Child", "AutomaticMode"));
            Assert.Equal(0, Get("Software\\VelriTro\\Child", "HalfAutomaticMode"));
            Assert.Equal(0, Get("Software\\VelriTro\\Child", "ManualMode"));
            Assert.DoesNotContain(asked, t => t.Contains("storage card"));
        }
    }
}
