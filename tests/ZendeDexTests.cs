using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using Xunit;
using static CHTS.Tests.TestSupport;

namespace CHTS.Tests
{
    public class ZendeDexTests
    {
        // runs ZendeDex.exe as WeldeLio starts it, on the access points of a file
        static void RunZendeDex(string accessPoints)
        {
            string file = Path.GetTempFileName();
            // Each line holds name;MAC;signal.
            File.WriteAllText(file, accessPoints);
            // The path is quoted so a folder containing spaces still reaches mono as one argument.
            ProcessStartInfo pi = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ZendeDex.exe") + "\" -callbyLoco_1");
            pi.UseShellExecute = false;
            // EnvironmentVariables only takes effect when UseShellExecute is false.
            pi.EnvironmentVariables["CHTS_WLAN_FILE"] = file;
            using (Process p = Process.Start(pi))
                Assert.True(p.WaitForExit(60000));
        }

        [Fact]
        public void ScanWritesEachAccessPointAndMarksTheUpdate()
        {
            // This stale entry must be gone after the scan.
            Set("Software\\WeldeLio\\CurrentWlan", "Old;;00:00:00:00:00:01", "20200101;000000((0))-50");
            // It starts at 0, so a 1 afterwards proves this run set it.
            Set("Software\\WeldeLio", "wlan.updated", 0);

            RunZendeDex("HomeNet;00:11:22:33:44:55;-61\nCafe Free;AA:BB:CC:DD:EE:FF;-78\n");

            string[] names;
            using (RegistryKey wlan = Registry.CurrentUser.OpenSubKey("Software\\WeldeLio\\CurrentWlan"))
                names = wlan.GetValueNames();
            // Registry value order isn't fixed, so the names are sorted before comparing.
            Assert.Equal(new[] { "Cafe Free;;AA:BB:CC:DD:EE:FF", "HomeNet;;00:11:22:33:44:55" }, Sorted(names));
            // three scans appended to the value that an existing list gets
            Assert.Matches(@"^\d{8};\d{6}\(\(0\)\)-61\(\(1\)\)-61\(\(2\)\)-61$", (string)Get("Software\\WeldeLio\\CurrentWlan", "HomeNet;;00:11:22:33:44:55"));
            Assert.Equal(1, Get("Software\\WeldeLio", "wlan.updated"));
            Assert.Equal(1, Get("Software\\HTC\\Manila", "CHTI.CHTL.IsLookingForWifi"));
            Assert.Equal(0, Get("Software\\HTC\\Manila", "CHTI.CHTL.WifiWasAlreadyOn"));
        }

        [Fact]
        public void ScanThatFindsNothingLeavesAnEmptyListAndStillMarksTheUpdate()
        {
            Set("Software\\WeldeLio\\CurrentWlan", "Old;;00:00:00:00:00:01", "20200101;000000((0))-50");
            Set("Software\\WeldeLio", "wlan.updated", 0);

            // Even with no access points, the old entry is still removed.
            RunZendeDex("");

            using (RegistryKey wlan = Registry.CurrentUser.OpenSubKey("Software\\WeldeLio\\CurrentWlan"))
                Assert.Empty(wlan.GetValueNames());
            Assert.Equal(1, Get("Software\\WeldeLio", "wlan.updated"));
        }

        static string[] Sorted(string[] a)
        {
            // An ordinal sort keeps the expected order independent of culture, so "Cafe…" comes
            // before "HomeNet…".
            Array.Sort(a, StringComparer.Ordinal);
            return a;
        }
    }
}
