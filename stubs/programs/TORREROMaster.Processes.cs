// Stand-in for TORREROMaster.exe -CreateProcessText: the running programs into <SDCardCHTSPath>\processText.txt,
// one name a line (VelriTro's fillProcessCombo reads up to 31 lines and leaves out TORREROMaster itself). As on the
// device, where the list holds programs only: this machine's kernel threads (no command line in /proc) are left out.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.Win32;

namespace CHTSPrograms
{
    static partial class TORREROMaster
    {
        static int CreateProcessText()
        {
            string path;
            using (RegistryKey velritro = Registry.CurrentUser.OpenSubKey("Software\\VelriTro"))
                path = velritro == null ? null : (string)velritro.GetValue("SDCardCHTSPath");
            if (path == null)
                return 1;

            // written the way VelriTro reads it: the same path string, Encoding.Default
            string[] names = Process.GetProcesses().Select(p => { try { return File.ReadAllText("/proc/" + p.Id + "/cmdline") == "" ? null : p.ProcessName; } catch { return null; } })
                .Where(n => !string.IsNullOrEmpty(n)).Distinct().OrderBy(n => n, StringComparer.OrdinalIgnoreCase).ToArray();
            File.WriteAllLines(path + "\\processText.txt", names, Encoding.Default);
            return 0;
        }
    }
}
