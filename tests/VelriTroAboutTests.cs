using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using StedySoft.SenseSDK;
using StedySoft.SenseSDK.DrawingCE.SenseAPIs;
using Xunit;
using static CHTS.Tests.TestSupport;

namespace CHTS.Tests
{
    // VelriTro's About screen and the menu items that open the SenseSDK control and date/time screens and remove an item.
    public class VelriTroAboutTests : ProgramTest
    {
        readonly VelriTro.frmListDemo form;

        public VelriTroAboutTests()
        {
            Installed();
            // No arguments: the plain start, without a command-line action.
            form = new VelriTro.frmListDemo(new string[0]);
            form.Show();
            // This runs the messages posted by Show, so the form is loaded and drawn before a test
            // touches it.
            Application.DoEvents();
        }

        protected override DialogResult Answer(string text, SenseMessageBoxButtons buttons)
        {
            // No to every question, so the menu items tested here start nothing further.
            return buttons == SenseMessageBoxButtons.OK ? DialogResult.OK : DialogResult.No;
        }

        public override void Dispose()
        {
            // The form is closed while the ThreadException handler is still attached, so errors
            // raised while closing are recorded.
            form.Close();
            base.Dispose();
        }

        void ClickMenu(string text)
        {
            // This only looks at the first top-level menu, matched by its visible text; First
            // throws if no item has that text.
            form.Menu.MenuItems[0].MenuItems.Cast<MenuItem>().First(m => m.Text == text).PerformClick();
        }

        // opens a modal screen and, while it is open, does one step after the other as they become possible
        void WhileOpen(string menu, params Func<bool>[] steps)
        {
            // ClickMenu opens a modal screen and does not return until it closes, so the steps can
            // only run from timer ticks on its message loop. 200 ticks of 50 ms, about 10 s, is
            // the limit.
            int done = 0, ticks = 0;
            using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += delegate
                {
                    // At the limit every form but the main one is closed, so ShowDialog returns
                    // and the Assert below reports the steps that did not run.
                    if (++ticks > 200)
                        foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList()) f.Close();
                    else if (done < steps.Length && steps[done]())
                        done++;
                };
                timer.Start();
                ClickMenu(menu);
            }
            Assert.Equal(steps.Length, done);
            Assert.Empty(errors);
        }

        static T Open<T>() where T : Form
        {
            // Null while the screen is not open yet; the steps poll on it.
            return Application.OpenForms.OfType<T>().FirstOrDefault();
        }

        static object Field(object o, string name)
        {
            // GetField returns null for an unknown name, so a renamed field shows up here as a
            // NullReferenceException.
            return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)] // an HTC HD2 draws the top block through coredll's AlphaBlend
        public void AboutScrollsTheCreditsUntilOK(bool hd2)
        {
            Set("Software\\VelriTro", "Version", "CHTS v9");
            using (RegistryKey ident = Registry.LocalMachine.CreateSubKey("Ident"))
                ident.SetValue("OrigName", hd2 ? "HTC_HD2" : "HTC_Touch");
            List<string> credits = null;

            WhileOpen("About", () =>
            {
                var about = Open<VelriTroAbout.VelriTro_About>();
                // The step waits until scrollY reaches 20, so the credits have scrolled a while
                // before OK.
                if (about == null || (int)Field(about, "scrollY") < 20)
                    return false;
                credits = (List<string>)Field(about, "about");
                about.Menu.MenuItems[1].PerformClick(); // OK
                return true;
            });
            Assert.Null(Open<VelriTroAbout.VelriTro_About>());
            Assert.Contains("CHTS v9", credits);
            Assert.Contains("English (default)", credits); // the translation lines of the language file
        }

        [Fact]
        public void ControlsAndDateTimeScreensOpenWorkAndClose()
        {
            WhileOpen("Controls", () =>
            {
                var demo = Open<VelriTro.frmControlDemo>();
                if (demo == null)
                    return false;
                var combo = demo.Controls.OfType<SenseComboControl>().Single();
                // The combo is expected to hold exactly 10 items.
                Assert.Equal(10, combo.Items.Count);
                combo.SelectedIndex = 7;
                var onOff = demo.Controls.OfType<SenseOnOffControl>().Single();
                onOff.Checked = !onOff.Checked;
                var radios = demo.Controls.OfType<SenseRadioControl>().ToList();
                radios[1].PerformClick();
                Assert.False(radios[0].Checked);
                demo.Menu.MenuItems[0].PerformClick(); // Close
                return true;
            });
            Assert.Null(Open<VelriTro.frmControlDemo>());

            VelriTro.myPanelButton date = null;
            // A fixed date keeps the expected text independent of today; both sides use
            // ToLongDateString in the same culture.
            DateTime chosen = new DateTime(2027, 1, 15);
            WhileOpen("Date/Time", () =>
            {
                var demo = Open<VelriTro.frmDateTimeDemo>();
                if (demo == null)
                    return false;
                date = demo.Controls.OfType<VelriTro.myPanelButton>().Single(b => b.PrimaryText == "Date");
                // a tap on the Date panel opens the calendar (from the message loop, so that the steps go on)
                demo.BeginInvoke((Action)(() => typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(date, new object[] { EventArgs.Empty })));
                return true;
            }, () =>
            {
                Form calendar = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Controls.OfType<MonthCalendar>().Any());
                if (calendar == null)
                    return false;
                calendar.Controls.OfType<MonthCalendar>().Single().SetDate(chosen);
                calendar.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                return true;
            }, () =>
            {
                // The step waits until the panel shows the date, which only happens after the
                // calendar's OK has taken effect.
                if (date.SecondaryText != chosen.ToLongDateString())
                    return false;
                Open<VelriTro.frmDateTimeDemo>().Menu.MenuItems[0].PerformClick(); // Close
                return true;
            });
            Assert.Null(Open<VelriTro.frmDateTimeDemo>());
        }

        [Fact]
        public void RemoveItemRemovesTheFirstItemOfTheList()
        {
            SenseListControl list = ListOf(form);
            int count = list.Count;
            string first = list[0].Name;

            ClickMenu("Remove Item");
            Assert.Equal(count - 1, list.Count);
            // The first item is the one removed: the new first item differs, and looking it up by
            // name finds nothing.
            Assert.NotEqual(first, list[0].Name);
            Assert.Null(list[first]);
        }
    }
}
