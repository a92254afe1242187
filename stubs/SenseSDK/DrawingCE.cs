// Stand-in for StedySoft.SenseSDK.DrawingCE and the namespace StedySoft.SenseSDK.DrawingCE.SenseAPIs:
// SenseColors, Resolution, SenseCalendarBox, SenseMessageBox (a real modal dialog), SenseFont and SenseImage helpers.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace StedySoft.SenseSDK.DrawingCE
{
    public static class SenseColors
    {
        public static Color List_Background { get { return Color.White; } }
        public static Color List_Text { get { return Color.Black; } }
    }

    public static class Resolution
    {
        // A VGA device is 480x640; a desktop screen whose shorter side has at least 480 pixels counts as VGA.
        public static bool ScreenIsVGA
        {
            get
            {
                Rectangle b = Screen.PrimaryScreen != null ? Screen.PrimaryScreen.Bounds : new Rectangle(0, 0, 240, 320);
                return Math.Min(b.Width, b.Height) >= 480;
            }
        }
    }

    public static class SenseCalendarBox
    {
        public static DialogResult Show(ref DateTime date)
        {
            return SenseDialogs.AskDate(null, ref date) ? DialogResult.OK : DialogResult.Cancel;
        }
    }
}

namespace StedySoft.SenseSDK.DrawingCE.SenseAPIs
{
    public static class SenseMessageBox
    {
        // Test hook: when set, Show returns its answer and shows nothing. Only tests set it.
        public static Func<string, string, SenseMessageBoxButtons, DialogResult> Answer { get; set; }

        public static DialogResult Show(string text, string caption, SenseMessageBoxButtons buttons)
        {
            var answer = Answer;
            if (answer != null) return answer(text, caption, buttons);
            using (var f = new Form())
            {
                f.Text = caption ?? ""; f.FormBorderStyle = FormBorderStyle.FixedDialog; f.StartPosition = FormStartPosition.CenterScreen;
                f.MinimizeBox = false; f.MaximizeBox = false; f.ShowInTaskbar = false; f.TopMost = true;
                var label = new Label { Text = text ?? "", AutoSize = false, Location = new Point(12, 12), Size = new Size(296, 10) };
                Size need = TextRenderer.MeasureText(label.Text, label.Font, new Size(296, 0), TextFormatFlags.WordBreak);
                label.Height = Math.Min(400, need.Height + 8);
                f.Controls.Add(label);
                DialogResult[] results;
                string[] names;
                switch (buttons)
                {
                    case SenseMessageBoxButtons.YesNo: results = new[] { DialogResult.Yes, DialogResult.No }; names = new[] { "Yes", "No" }; break;
                    case SenseMessageBoxButtons.YesNoCancel: results = new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel }; names = new[] { "Yes", "No", "Cancel" }; break;
                    case SenseMessageBoxButtons.OKCancel: results = new[] { DialogResult.OK, DialogResult.Cancel }; names = new[] { "OK", "Cancel" }; break;
                    default: results = new[] { DialogResult.OK }; names = new[] { "OK" }; break;
                }
                int y = label.Bottom + 12, x = 320 - 12 - results.Length * 85;
                for (int i = 0; i < results.Length; i++)
                {
                    var b = new Button { Text = names[i], DialogResult = results[i], Bounds = new Rectangle(x + i * 85, y, 75, 26) };
                    f.Controls.Add(b);
                    if (i == 0) f.AcceptButton = b;
                    if (results[i] == DialogResult.Cancel || results[i] == DialogResult.No || results.Length == 1) f.CancelButton = b;
                }
                f.ClientSize = new Size(320, y + 38);
                DialogResult r = f.ShowDialog();
                if (buttons == SenseMessageBoxButtons.YesNo && r == DialogResult.Cancel) r = DialogResult.No;
                return r;
            }
        }
    }

    public class SenseFont
    {
        public enum PanelTextAlignment { Left, Center, Right }

        public class PanelTextLayout
        {
            public PanelTextLayout(string primaryText, string secondaryText) { PrimaryText = primaryText; SecondaryText = secondaryText; Enabled = true; }
            public string PrimaryText { get; set; }
            public string SecondaryText { get; set; }
            public Rectangle PanelRectangle { get; set; }
            public bool Enabled { get; set; }
            public bool Pressed { get; set; }
        }

        public class Panel
        {
            public class Draw
            {
                public static void PanelText(Graphics g, PanelTextLayout layout)
                {
                    using (var f1 = new Font(FontFamily.GenericSansSerif, 9f, FontStyle.Bold))
                    using (var f2 = new Font(FontFamily.GenericSansSerif, 8f))
                    {
                        Color c = !layout.Enabled ? Color.Gray : layout.Pressed ? Color.White : Color.Black;
                        Rectangle r = layout.PanelRectangle;
                        SenseListPainter.TwoLines(g, layout.PrimaryText, layout.SecondaryText, f1, f2, c, new Rectangle(r.X + 6, r.Y, r.Width - 12, r.Height));
                    }
                }
            }
        }
    }

    public class SenseImage
    {
        public class Panel
        {
            public class Draw
            {
                public static void SelectedImage(Graphics g, Rectangle r)
                {
                    using (var br = new SolidBrush(Color.FromArgb(40, 110, 200))) g.FillRectangle(br, r);
                }
                public static void SeparatorImage(Graphics g, int x, int y)
                {
                    using (var p = new Pen(Color.Gainsboro)) g.DrawLine(p, x, y, x + (int)g.VisibleClipBounds.Width, y);
                }
                public static void SeparatorImage(Graphics g, Rectangle r)
                {
                    using (var p = new Pen(Color.Gainsboro)) g.DrawLine(p, r.Left, r.Bottom - 1, r.Right, r.Bottom - 1);
                }
            }
        }
    }
}
