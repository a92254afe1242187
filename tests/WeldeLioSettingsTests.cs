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
        public void Dispose() { SenseMessageBox.Answer = null; }

        const string Settings = "Software\\WeldeLio\\Settings";

        [Fact]
        public void EveryRowOfTheSettingsPageWritesItsValue()
        {
            Fresh();
            Set("Software\\HTC\\Manila", "TORRERO.State.CellMinimumTimeout", 60);
            var asked = new List<string>();
            using (var form = Start(asked, DialogResult.Yes))
            {
                SenseListControl list = ListOf(form);
                list.PerformClick(list["MainLocoSettings"]);
                var rows = list.CurrentItems.Where(i => !(i is SensePanelDividerItem)).ToList();
                Assert.Equal(21, rows.Count);
                foreach (var row in rows.Where(r => r.Name != "OnOffEnableAtAllCell" && r.Name != "OnOffEnableAtAllWifi"))
                {
                    var onoff = row as SensePanelOnOffItem;
                    var combo = row as SensePanelComboItem;
                    var num = row as SensePanelNumericItem;
                    object was = Get(Settings, row.Name);
                    Assert.NotNull(was);
                    if (onoff != null) list.PerformClick(onoff);
                    else if (combo != null) combo.SelectedIndex = combo.SelectedIndex == 0 ? combo.Items.Count - 1 : 0;
                    else num.Value = num.Value + 1;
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
            Set("Software\\HTC\\Manila", "CHTI.CHTL.Mode", 1);
            Set("Software\\HTC\\Manila", "CHTI.CHTL.WifiMode", 1);
            using (var form = Start(new List<string>(), DialogResult.Yes))
            {
                SenseListControl list = ListOf(form);
                list.PerformClick(list["MainLocoSettings"]);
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

        static bool Shown(SenseListControl list, string name) { return ((SenseListItemBase)list[name]).Visible; }

        static string sdcard;

        static WeldeLio.frmListDemo Start(List<string> asked, DialogResult answer, params string[] args)
        {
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
            sdcard = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + "/";
            Directory.CreateDirectory(sdcard);
            Set("Software\\VelriTro", "InstallDir", AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "/");
            Set("Software\\VelriTro", "SDCard", sdcard);
        }
    }
}
