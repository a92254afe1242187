// Not a stand-in of an outside library: an adaptation to Mono's registry. Mono drops every open handle of a key when
// one handle of the same key is closed (its handle table compares the keys by name), where Windows keeps each handle.
// The programs keep keys open in fields and close other handles of the same keys, so the table is made to tell the
// handles apart (by reference) before a program's form runs. The list control's type initializer calls it.
using System.Collections;
using System.Reflection;

namespace StedySoft.SenseSDK
{
    static class MonoRegistryHandles
    {
        internal static void KeepApart()
        {
            FieldInfo keyToHandler = typeof(object).Assembly.GetType("Microsoft.Win32.KeyHandler")?.GetField("key_to_handler", BindingFlags.Static | BindingFlags.NonPublic);
            if (keyToHandler == null)
                return;
            lock (keyToHandler.DeclaringType)
            {
                keyToHandler.SetValue(null, new Hashtable((Hashtable)keyToHandler.GetValue(null)));
            }
        }
    }
}
