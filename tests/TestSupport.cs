using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using StedySoft.SenseSDK;

namespace CHTS.Tests
{
    // What every test of the programs needs: the registry as the programs see it, and the list control of a form.
    static class TestSupport
    {
        // the keys are closed each time, so that this process and a program see each other's values
        public static void Set(string key, string name, object value)
        {
            using (RegistryKey k = Registry.CurrentUser.CreateSubKey(key))
                k.SetValue(name, value);
        }

        public static object Get(string key, string name)
        {
            using (RegistryKey k = Registry.CurrentUser.OpenSubKey(key))
                return k == null ? null : k.GetValue(name);
        }

        public static void DeleteKeys(params string[] keys)
        {
            foreach (string key in keys)
                Registry.CurrentUser.DeleteSubKeyTree(key, false);
        }

        public static SenseListControl ListOf(Form form)
        {
            return form.Controls.OfType<SenseListControl>().Single();
        }
    }
}
