using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using StedySoft.SenseSDK;
using StedySoft.SenseSDK.DrawingCE.SenseAPIs;

namespace CHTS.Tests
{
    // What every test of the programs needs: the registry as the programs see it, and the list control of a form.
    static class TestSupport
    {
        // the keys are closed each time, so that this process and a program see each other's values
        public static void Set(string key, string name, object value)
        {
            // CreateSubKey opens the key if it is there and otherwise creates it with every
            // missing parent, so a test needs no earlier step to set a value.
            using (RegistryKey k = Registry.CurrentUser.CreateSubKey(key))
                k.SetValue(name, value);
        }

        public static object Get(string key, string name)
        {
            // A missing key reads as null, the same as a missing value, so callers cannot tell the
            // two apart.
            using (RegistryKey k = Registry.CurrentUser.OpenSubKey(key))
                return k == null ? null : k.GetValue(name);
        }

        public static void DeleteKeys(params string[] keys)
        {
            // With false, a key that is not there is no error, so this may name keys that were
            // never created.
            foreach (string key in keys)
                Registry.CurrentUser.DeleteSubKeyTree(key, false);
        }

        public static SenseListControl ListOf(Form form)
        {
            // Single throws unless the form holds exactly one list control among its direct
            // children; a list inside a panel is not found here.
            return form.Controls.OfType<SenseListControl>().Single();
        }
    }

    // A test of a program in a working folder of its own (the code's paths are relative ones under Mono) holding a
    // storage card folder sd/, on a registry without the programs' keys; the message boxes the program shows are
    // recorded in asked and answered by Answer, and the errors its event handlers throw are kept in errors.
    public abstract class ProgramTest : IDisposable
    {
        readonly string oldDir = Environment.CurrentDirectory;
        readonly ThreadExceptionEventHandler onError;
        protected readonly string work, sd;
        protected readonly List<string> asked = new List<string>();
        protected readonly List<Exception> errors = new List<Exception>();

        protected ProgramTest()
        {
            // Each test gets its own GUID folder, so files left by a test that failed before
            // Dispose never reach the next one.
            work = Path.Combine(Path.GetTempPath(), "chts-test-" + Guid.NewGuid().ToString("N"));
            // The trailing "/" is needed because the programs append names to this string
            // directly, e.g. sd + "_VelriTro\...".
            sd = Path.Combine(work, "sd") + "/";
            Directory.CreateDirectory(sd);
            // This must be set before any form is built, because the code's relative paths are
            // resolved against it.
            Environment.CurrentDirectory = work;
            // The keys are deleted here rather than in Dispose, so each test starts without them
            // even after a run that crashed.
            TestSupport.DeleteKeys("Software\\VelriTro", "Software\\HTC\\Manila", "Software\\WeldeLio");
            SenseMessageBox.Answer = (text, caption, buttons) =>
            {
                // The text is recorded before Answer runs, so a box shows up in asked even if an
                // override throws.
                asked.Add(text);
                return Answer(text, buttons);
            };
            // The delegate is kept in a field so Dispose removes this same one; otherwise handlers
            // would pile up on the static event.
            onError = (s, e) => errors.Add(e.Exception);
            Application.ThreadException += onError;
        }

        // as a user going on: Yes to a question, OK to a message
        protected virtual DialogResult Answer(string text, SenseMessageBoxButtons buttons)
        {
            // Anything that is not an OK-only box gets Yes.
            return buttons == SenseMessageBoxButtons.OK ? DialogResult.OK : DialogResult.Yes;
        }

        // a machine that has run VelriTro before: the storage card sd/, installed in the tests' folder (language file,
        // the other programs' stand-ins); no folder here is removable
        protected void Installed()
        {
            TestSupport.Set("Software\\VelriTro", "SDCard", sd);
            // TrimEnd and the added "/" leave exactly one trailing slash, however BaseDirectory
            // ends.
            TestSupport.Set("Software\\VelriTro", "InstallDir", AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "/");
            // With 0, the temp folder is accepted as the storage card.
            TestSupport.Set("Software\\VelriTro\\Settings", "OnOffSettingsSDCardMustBeRemoveable", 0);
        }

        public virtual void Dispose()
        {
            Application.ThreadException -= onError;
            SenseMessageBox.Answer = null;
            Environment.CurrentDirectory = oldDir;
            // A file still held open makes Delete throw; the folder is then left behind rather
            // than failing the test.
            try { Directory.Delete(work, true); } catch { }
        }
    }
}
