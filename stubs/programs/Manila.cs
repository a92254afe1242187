// Stand-in for manila.exe (the HTC Sense shell): --switchtopage programs/programlist.page shows the program list, the
// user picks a program and Manila leaves the path of its shortcut (.lnk) in HKCU\Software\HTC\Manila\CHTE.Temp, where
// VelriTro (SelectApplication / OnSetApplication) reads it when its window gets the focus back. The program list is the
// .lnk files under the start-menu folder named by the environment variable CHTS_STARTMENU (default: the device's
// "\Windows\Start Menu\Programs", under Mono a folder of that name in the working folder). Cancel leaves CHTE.Temp as it is.
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;

namespace CHTSPrograms
{
    static class Manila
    {
        public static int Run(string[] args)
        {
            if (args.Length < 2 || args[0] != "--switchtopage" || args[1] != "programs/programlist.page")
                return 0;

            string folder = Environment.GetEnvironmentVariable("CHTS_STARTMENU") ?? "\\Windows\\Start Menu\\Programs";
            string[] links = Directory.Exists(folder)
                ? Directory.GetFiles(folder, "*.lnk", SearchOption.AllDirectories).OrderBy(f => f).ToArray()
                : new string[0];

            Form page = new Form { Text = "Programs", Width = 400, Height = 500 };
            ListBox list = new ListBox { Dock = DockStyle.Fill };
            list.Items.AddRange(links.Select(l => (object)Path.GetFileNameWithoutExtension(l)).ToArray());
            Button ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = "Cancel", Dock = DockStyle.Bottom, DialogResult = DialogResult.Cancel };
            list.DoubleClick += (s, e) => { page.DialogResult = DialogResult.OK; };
            page.Controls.Add(list);
            page.Controls.Add(ok);
            page.Controls.Add(cancel);
            page.AcceptButton = ok;
            page.CancelButton = cancel;

            if (page.ShowDialog() == DialogResult.OK && list.SelectedIndex >= 0)
            {
                using (RegistryKey manila = Registry.CurrentUser.CreateSubKey("Software\\HTC\\Manila"))
                    manila.SetValue("CHTE.Temp", Path.GetFullPath(links[list.SelectedIndex]));
            }
            return 0;
        }
    }
}
