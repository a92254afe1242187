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
    public class WeldeLioTests
    {
        // Mono's registry keeps subkey names in lower case, so the locations are named in lower case
        [Fact]
        public void StartShowsTheCurrentLocationItsCellTheModesAndOneItemPerLocation()
        {
            string sdcard = Fresh();
            Set("Software\\HTC\\Manila", "CHTI.CHTL.Location", "home");
            Set("Software\\HTC\\Manila", "CHTI.State.Cell", "262-01-1234-5678");
            Set("Software\\HTC\\Manila", "CHTI.CHTL.Mode", 1);
            Set("Software\\HTC\\Manila", "CHTI.CHTL.WifiMode", 1);
            // 16 + 1 + 32 stores 49, and the divider text checked below is expected to follow from
            // this value.
            Set("Software\\WeldeLio", "identifyreason", 16 + 1 + 32);
            Set("Software\\WeldeLio\\Names\\home", "TextLocoComment", "my flat");
            Set("Software\\WeldeLio\\Names\\work", "TextLocoComment", "office");
            // With OnOffActive at 0, the work item's text is expected to be prefixed with "(not
            // active)".
            Set("Software\\WeldeLio\\Names\\work", "OnOffActive", 0);
            var asked = new List<string>();
            // Every dialog text is recorded and answered No, so the empty list checked later shows
            // that a normal start asks nothing.
            SenseMessageBox.Answer = (text, caption, buttons) => { asked.Add(text); return DialogResult.No; };
            // Answer is a static hook, so it is reset in finally to keep this stub from reaching
            // later tests.
            try
            {
                using (var form = new WeldeLio.frmListDemo(new string[0]))
                {
                    form.Show();
                    // This lets the messages queued by Show run before the list is read.
                    Application.DoEvents();
                    SenseListControl list = ListOf(form);

                    Assert.Equal("Location (because of current cell)", ((SensePanelDividerItem)list["DividerItemMainTop1"]).Text);
                    Assert.Equal("home", ((SensePanelMoreItem)list["MainLocoLocation"]).PrimaryText);
                    Assert.Contains("262-01-1234-5678", ((SensePanelDividerItem)list["DividerItemMainTop2"]).Text);
                    Assert.Equal("Cell: lookup", ((SensePanelMoreItem)list["MainLocoModeCell"]).PrimaryText);
                    Assert.Equal("WLAN: lookup", ((SensePanelMoreItem)list["MainLocoModeWifi"]).PrimaryText);
                    Assert.Equal("Settings", ((SensePanelMoreItem)list["MainLocoSettings"]).PrimaryText);
                    Assert.Equal("my flat", ((SensePanelMoreItem)list["MainLocoNamehome"]).SecondaryText);
                    Assert.Equal("(not active) office", ((SensePanelMoreItem)list["MainLocoNamework"]).SecondaryText);
                    // Location items must appear in this order, home before work.
                    Assert.Equal(new[] { "MainLocoNamehome", "MainLocoNamework" },
                        list.CurrentItems.Select(i => i.Name).Where(n => n.StartsWith("MainLocoName")).ToArray());
                    Assert.Empty(asked);
                    // The Manila cell and WLAN modes set to 1 above are expected to be copied into
                    // WeldeLio's settings.
                    Assert.Equal(1, Get("Software\\WeldeLio\\Settings", "ComboCellMode"));
                    Assert.Equal(1, Get("Software\\WeldeLio\\Settings", "ComboWifiMode"));
                    Assert.Equal("Location", Get("Software\\HTC\\Manila", "CHTI.CHTL.QL_CURRENTLOCATION"));
                    form.Close();
                }
            }
            finally { SenseMessageBox.Answer = null; }
        }

        [Fact]
        public void FirstStartAfterInstallChecksTheDeviceAndWritesTheSafetyBackup()
        {
            string sdcard = Fresh();
            // A value of 1 marks the first start, and it must be reset to 0 so the device check
            // runs only once.
            Set("Software\\WeldeLio", "zNewInstalled", 1);
            var asked = new List<string>();
            // The unknown-device notice is the only message expected, and it is acknowledged with
            // OK.
            SenseMessageBox.Answer = (text, caption, buttons) => { asked.Add(text); return DialogResult.OK; };
            try
            {
                using (var form = new WeldeLio.frmListDemo(new string[0]))
                {
                    form.Show();
                    Application.DoEvents();

                    // no phone features known: an unknown device, so the original GSM way
                    Assert.Equal(5, Get("Software\\WeldeLio\\Settings", "ComboGSMCDMAService"));
                    Assert.Equal(0, Get("Software\\WeldeLio", "zNewInstalled"));
                    Assert.Equal(new[] { "WeldeLio is not sure what kind of device this is. WeldeLio uses the original GSM way for localization." }, asked);
                    // <SDCard>_VelriTro\Loco_<weekday>.loco: under Mono one file name in the SDCard folder
                    string backup = Path.Combine(sdcard, "_VelriTro\\Loco_" + DateTime.Now.DayOfWeek + ".loco");
                    string[] lines = File.ReadAllLines(backup);
                    // The backup puts a value's name on one line and its data on the next, so the
                    // value 5 written above shows up as "d5".
                    int i = Array.IndexOf(lines, "ComboGSMCDMAService");
                    // The name is never the first line, because something always comes before it
                    // in the file.
                    Assert.True(i > 0);
                    Assert.Equal("d5", lines[i + 1]);
                    Assert.Contains("-HKCU\\Software\\WeldeLio\\settings", lines);
                    form.Close();
                }
            }
            finally { SenseMessageBox.Answer = null; }
        }

        // a fresh machine: no WeldeLio, VelriTro or Manila values; the language file beside the tests, the storage card a temp folder
        static string Fresh()
        {
            // Values left by other tests would change what start shows and writes.
            DeleteKeys("Software\\WeldeLio", "Software\\VelriTro", "Software\\HTC\\Manila");
            string sdcard = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(sdcard);
            // TrimEnd keeps the path ending in exactly one slash.
            Set("Software\\VelriTro", "InstallDir", AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "/");
            Set("Software\\VelriTro", "SDCard", sdcard + "/");
            return sdcard;
        }

    }
}
