// Stand-in drawing and small dialogs for StedySoft.SenseSDK: how SenseListControl paints a row, and the
// choosers it opens for numeric, time and date-time items.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace StedySoft.SenseSDK
{
    internal static class SenseListPainter
    {
        static readonly Color Accent = Color.FromArgb(40, 110, 200);

        // The part of the row that holds the value (textbox, trackbar, combo text ...).
        internal static Rectangle ValueRect(SenseListItemBase item, Rectangle row)
        {
            int left = row.Width * 2 / 5;
            var tb = item as SensePanelTextboxItem;
            if (tb != null)
            {
                if (tb.LabelWidth >= 0) left = tb.LabelWidth + 8;
                if (tb.LabelText.Length == 0) left = 8;
            }
            if (item is SensePanelTrackbarItem && item.PrimaryText.Length == 0) left = 16;
            return new Rectangle(row.X + left, row.Y + 6, Math.Max(10, row.Width - left - 12), Math.Max(4, row.Height - 12));
        }

        internal static void Paint(Graphics g, SenseListItemBase item, Rectangle r, Font font, bool focused)
        {
            Color fore = item.Enabled ? Color.Black : Color.Gray;
            using (var bold = new Font(font, FontStyle.Bold))
            using (var small = new Font(font.FontFamily, font.Size * 0.85f))
            {
                var div = item as SensePanelDividerItem;
                if (div != null)
                {
                    using (var br = new SolidBrush(Color.FromArgb(90, 90, 90))) g.FillRectangle(br, r);
                    Text(g, div.Text, bold, Color.White, new Rectangle(r.X + 6, r.Y, r.Width - 12, r.Height), ContentAlignment.MiddleLeft);
                    return;
                }
                if (focused)
                    using (var br = new SolidBrush(Color.FromArgb(215, 230, 250))) g.FillRectangle(br, r);
                int x = r.X + 6;
                if (item.Thumbnail != null && r.Height > 10)
                {
                    int s = r.Height - 8;
                    g.DrawImage(item.Thumbnail, new Rectangle(x, r.Y + 4, s, s));
                    x += s + 6;
                }
                int right = r.Right - 8;
                Rectangle val = ValueRect(item, r);

                if (item is SensePanelMoreItem || item is SensePanelItem)
                {
                    if (item is SensePanelMoreItem) { Text(g, ">", bold, fore, new Rectangle(right - 16, r.Y, 16, r.Height), ContentAlignment.MiddleRight); right -= 20; }
                    TwoLines(g, item.PrimaryText, item.SecondaryText, bold, small, fore, new Rectangle(x, r.Y, right - x, r.Height));
                }
                else if (item is SensePanelButtonItem)
                {
                    var bt = (SensePanelButtonItem)item;
                    Rectangle box = bt.LabelText.Length > 0 ? val : new Rectangle(x + 10, r.Y + 6, right - x - 20, r.Height - 12);
                    if (bt.LabelText.Length > 0) TwoLines(g, bt.LabelText, "", font, small, fore, new Rectangle(x, r.Y, box.Left - x - 4, r.Height));
                    using (var br = new SolidBrush(Color.FromArgb(235, 235, 235))) g.FillRectangle(br, box);
                    using (var p = new Pen(Color.DarkGray)) g.DrawRectangle(p, box);
                    Text(g, bt.Text, bold, fore, box, ContentAlignment.MiddleCenter);
                }
                else if (item is SenseStatusItemBase)
                {
                    bool on = ((SenseStatusItemBase)item).Status == ItemStatus.On;
                    int mark = item is SensePanelOnOffItem ? 56 : 22;
                    var box = new Rectangle(right - mark, r.Y + (r.Height - 22) / 2, mark, 22);
                    TwoLines(g, item.PrimaryText, item.SecondaryText, bold, small, fore, new Rectangle(x, r.Y, box.Left - x - 6, r.Height));
                    if (item is SensePanelOnOffItem)
                    {
                        using (var br = new SolidBrush(on ? Accent : Color.LightGray)) g.FillRectangle(br, box);
                        Text(g, on ? "ON" : "OFF", bold, on ? Color.White : Color.Black, box, ContentAlignment.MiddleCenter);
                    }
                    else if (item is SensePanelRadioItem)
                    {
                        using (var p = new Pen(fore, 2)) g.DrawEllipse(p, box.X + 2, box.Y + 2, 18, 18);
                        if (on) using (var br = new SolidBrush(Accent)) g.FillEllipse(br, box.X + 6, box.Y + 6, 10, 10);
                    }
                    else
                    {
                        using (var p = new Pen(fore, 2)) g.DrawRectangle(p, box.X + 2, box.Y + 2, 18, 18);
                        if (on) using (var p = new Pen(Accent, 3)) g.DrawLines(p, new[] { new Point(box.X + 5, box.Y + 11), new Point(box.X + 9, box.Y + 16), new Point(box.X + 17, box.Y + 5) });
                    }
                }
                else if (item is SensePanelComboItem)
                {
                    var c = (SensePanelComboItem)item;
                    TwoLines(g, c.LabelText.Length > 0 ? c.LabelText : c.PrimaryText, c.LabelText.Length > 0 ? c.PrimaryText : c.SecondaryText, bold, small, fore, new Rectangle(x, r.Y, val.Left - x - 4, r.Height));
                    ValueBox(g, val, c.SelectedText, font, fore);
                    Text(g, "\u25BC", small, fore, new Rectangle(val.Right - 18, val.Y, 16, val.Height), ContentAlignment.MiddleCenter);
                }
                else if (item is SensePanelTextboxItem)
                {
                    var t = (SensePanelTextboxItem)item;
                    if (val.Left - x > 8) TwoLines(g, t.LabelText, "", font, small, fore, new Rectangle(x, r.Y, val.Left - x - 4, r.Height));
                    ValueBox(g, val, t.PasswordChar != '\0' ? new string(t.PasswordChar, t.Text.Length) : t.Text, font, fore);
                }
                else if (item is SensePanelNumericItem)
                {
                    var n = (SensePanelNumericItem)item;
                    ValueRow(g, item, n.Value.ToString(), x, val, bold, small, font, fore, r);
                }
                else if (item is SensePanelTimeItem)
                {
                    ValueRow(g, item, ((SensePanelTimeItem)item).Time.ToString(), x, val, bold, small, font, fore, r);
                }
                else if (item is SensePanelDateTimeItem)
                {
                    var d = (SensePanelDateTimeItem)item;
                    ValueRow(g, item, d.DateTime.ToString(d.Format), x, val, bold, small, font, fore, r);
                }
                else if (item is SensePanelTrackbarItem)
                {
                    var t = (SensePanelTrackbarItem)item;
                    if (val.Left - x > 8) TwoLines(g, t.PrimaryText, t.Value.ToString(), bold, small, fore, new Rectangle(x, r.Y, val.Left - x - 4, r.Height));
                    int cy = val.Y + val.Height / 2;
                    using (var p = new Pen(Color.DarkGray, 3)) g.DrawLine(p, val.Left, cy, val.Right, cy);
                    int span = Math.Max(1, t.Maximum - t.Minimum);
                    int kx = val.Left + (int)((long)(t.Value - t.Minimum) * val.Width / span);
                    using (var p = new Pen(Accent, 3)) g.DrawLine(p, val.Left, cy, kx, cy);
                    using (var br = new SolidBrush(item.Enabled ? Accent : Color.Gray)) g.FillEllipse(br, kx - 8, cy - 8, 16, 16);
                }
                if (item.ShowSeparator)
                    using (var p = new Pen(Color.Gainsboro)) g.DrawLine(p, r.X + 4, r.Bottom - 1, r.Right - 4, r.Bottom - 1);
            }
        }

        static void ValueRow(Graphics g, SenseListItemBase item, string value, int x, Rectangle val, Font bold, Font small, Font font, Color fore, Rectangle r)
        {
            TwoLines(g, item.PrimaryText, item.SecondaryText, bold, small, fore, new Rectangle(x, r.Y, val.Left - x - 4, r.Height));
            ValueBox(g, val, value, font, fore);
        }

        static void ValueBox(Graphics g, Rectangle box, string text, Font font, Color fore)
        {
            g.FillRectangle(Brushes.White, box);
            using (var p = new Pen(Color.DarkGray)) g.DrawRectangle(p, box);
            Text(g, text, font, fore, new Rectangle(box.X + 4, box.Y, box.Width - 22, box.Height), ContentAlignment.MiddleLeft);
        }

        internal static void TwoLines(Graphics g, string primary, string secondary, Font f1, Font f2, Color fore, Rectangle r)
        {
            if (string.IsNullOrEmpty(secondary))
            {
                Text(g, primary, f1, fore, r, ContentAlignment.MiddleLeft);
                return;
            }
            int h = r.Height / 2;
            Text(g, primary, f1, fore, new Rectangle(r.X, r.Y + 2, r.Width, h - 2), ContentAlignment.BottomLeft);
            Text(g, secondary, f2, fore == Color.Black ? Color.DimGray : fore, new Rectangle(r.X, r.Y + h, r.Width, r.Height - h - 2), ContentAlignment.TopLeft);
        }

        internal static void Text(Graphics g, string s, Font f, Color c, Rectangle r, ContentAlignment a)
        {
            if (string.IsNullOrEmpty(s) || r.Width <= 0 || r.Height <= 0) return;
            using (var sf = new StringFormat(StringFormatFlags.NoWrap))
            using (var br = new SolidBrush(c))
            {
                sf.Trimming = StringTrimming.EllipsisCharacter;
                sf.Alignment = a == ContentAlignment.TopCenter || a == ContentAlignment.MiddleCenter || a == ContentAlignment.BottomCenter ? StringAlignment.Center
                    : a == ContentAlignment.TopRight || a == ContentAlignment.MiddleRight || a == ContentAlignment.BottomRight ? StringAlignment.Far : StringAlignment.Near;
                sf.LineAlignment = a <= ContentAlignment.TopRight ? StringAlignment.Near : a >= ContentAlignment.BottomLeft ? StringAlignment.Far : StringAlignment.Center;
                g.DrawString(s, f, br, r, sf);
            }
        }
    }

    internal static class SenseDialogs
    {
        static Form MakeForm(string caption, int w, int h, out Button ok)
        {
            var f = new Form
            {
                Text = caption ?? "", FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent,
                MinimizeBox = false, MaximizeBox = false, ShowInTaskbar = false, ClientSize = new Size(w, h)
            };
            ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Bounds = new Rectangle(w - 170, h - 34, 75, 26) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(w - 85, h - 34, 75, 26) };
            f.Controls.Add(ok); f.Controls.Add(cancel);
            f.AcceptButton = ok; f.CancelButton = cancel;
            return f;
        }

        static DialogResult Run(Form f, IWin32Window owner)
        {
            using (f) return owner != null ? f.ShowDialog(owner) : f.ShowDialog();
        }

        internal static bool AskNumber(IWin32Window owner, string caption, int min, int max, int value, out int result)
        {
            Button ok;
            var f = MakeForm(caption, 260, 90, out ok);
            var n = new NumericUpDown { Minimum = min, Maximum = max, Value = Math.Max(min, Math.Min(max, value)), Bounds = new Rectangle(10, 12, 240, 24) };
            f.Controls.Add(n);
            bool yes = Run(f, owner) == DialogResult.OK;
            result = (int)n.Value;
            return yes;
        }

        internal static bool AskTime(IWin32Window owner, string caption, Time value, out Time result)
        {
            Button ok;
            var f = MakeForm(caption, 260, 90, out ok);
            var h = new NumericUpDown { Minimum = 0, Maximum = 23, Value = value.Hour24, Bounds = new Rectangle(10, 12, 60, 24) };
            var m = new NumericUpDown { Minimum = 0, Maximum = 59, Value = value.Minute, Bounds = new Rectangle(90, 12, 60, 24) };
            f.Controls.Add(h); f.Controls.Add(m);
            f.Controls.Add(new Label { Text = ":", Bounds = new Rectangle(74, 14, 12, 20) });
            bool yes = Run(f, owner) == DialogResult.OK;
            result = new Time((int)h.Value, (int)m.Value);
            return yes;
        }

        internal static bool AskDateTime(IWin32Window owner, string caption, DateTime value, out DateTime result)
        {
            Button ok;
            var f = MakeForm(caption, 260, 230, out ok);
            var cal = new MonthCalendar { MaxSelectionCount = 1, Location = new Point(10, 8) };
            cal.SetDate(value.Date);
            var h = new NumericUpDown { Minimum = 0, Maximum = 23, Value = value.Hour, Bounds = new Rectangle(10, 170, 50, 24) };
            var m = new NumericUpDown { Minimum = 0, Maximum = 59, Value = value.Minute, Bounds = new Rectangle(70, 170, 50, 24) };
            f.Controls.Add(cal); f.Controls.Add(h); f.Controls.Add(m);
            bool yes = Run(f, owner) == DialogResult.OK;
            result = cal.SelectionStart.Date.AddHours((int)h.Value).AddMinutes((int)m.Value);
            return yes;
        }

        internal static bool AskDate(IWin32Window owner, ref DateTime date)
        {
            Button ok;
            var f = MakeForm("Date", 260, 210, out ok);
            var cal = new MonthCalendar { MaxSelectionCount = 1, Location = new Point(10, 8) };
            cal.SetDate(date.Date);
            f.Controls.Add(cal);
            if (Run(f, owner) != DialogResult.OK) return false;
            date = cal.SelectionStart.Date + date.TimeOfDay;
            return true;
        }
    }
}
