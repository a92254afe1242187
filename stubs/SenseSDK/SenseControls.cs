// Stand-in for the stand-alone controls of StedySoft.SenseSDK (SenseHeaderControl, Sense*Control used by the
// demo forms), SIP, IPaintControl and the forwarding class StedySoft.SenseSDK.SenseAPIs.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace StedySoft.SenseSDK
{
    public interface IPaintControl
    {
        void InvokePaint(PaintEventArgs e);
        void InvokePaintBackground(PaintEventArgs e);
    }

    // No soft keyboard on a desktop: nothing to do.
    public static class SIP
    {
        public static bool Enable(IntPtr hwnd) { return true; }
    }

    // Lets `SenseAPIs.SenseMessageBox.Show(...)` compile in files that import only StedySoft.SenseSDK.
    public static class SenseAPIs
    {
        public static class SenseMessageBox
        {
            public static DialogResult Show(string text, string caption, SenseMessageBoxButtons buttons)
            {
                return DrawingCE.SenseAPIs.SenseMessageBox.Show(text, caption, buttons);
            }
        }
    }

    public class SenseHeaderControl : Control
    {
        public SenseHeaderControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            BackColor = Color.FromArgb(30, 30, 30);
            ForeColor = Color.White;
            Font = new Font(FontFamily.GenericSansSerif, 11f, FontStyle.Bold);
            Height = 30;
        }
        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); Invalidate(); }
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(BackColor);
            SenseListPainter.Text(e.Graphics, Text, Font, ForeColor, new Rectangle(8, 0, Width - 16, Height), ContentAlignment.MiddleLeft);
        }
    }

    public class SenseButtonControl : Button
    {
    }

    public class SenseCheckboxControl : CheckBox
    {
        public ItemStatus Status { get { return Checked ? ItemStatus.On : ItemStatus.Off; } set { Checked = value == ItemStatus.On; } }
    }

    public class SenseOnOffControl : CheckBox
    {
        public SenseOnOffControl() { Appearance = Appearance.Button; TextAlign = ContentAlignment.MiddleCenter; UpdateText(); }
        public ItemStatus Status { get { return Checked ? ItemStatus.On : ItemStatus.Off; } set { Checked = value == ItemStatus.On; } }
        protected override void OnCheckedChanged(EventArgs e) { UpdateText(); base.OnCheckedChanged(e); }
        void UpdateText() { Text = Checked ? "ON" : "OFF"; }
    }

    public class SenseRadioControl : RadioButton
    {
        public string GroupName { get; set; }
        public ItemStatus Status { get { return Checked ? ItemStatus.On : ItemStatus.Off; } set { Checked = value == ItemStatus.On; } }
    }

    public class SenseLabelControl : Label
    {
        public new HorizontalAlignment TextAlign
        {
            get { return base.TextAlign == ContentAlignment.MiddleRight ? HorizontalAlignment.Right : base.TextAlign == ContentAlignment.MiddleCenter ? HorizontalAlignment.Center : HorizontalAlignment.Left; }
            set { base.TextAlign = value == HorizontalAlignment.Right ? ContentAlignment.MiddleRight : value == HorizontalAlignment.Center ? ContentAlignment.MiddleCenter : ContentAlignment.MiddleLeft; }
        }
    }

    public class SenseTrackbarControl : TrackBar
    {
        public SenseTrackbarControl() { Minimum = 0; Maximum = 100; TickStyle = TickStyle.None; }
    }

    public class SenseComboControl : ComboBox
    {
        public class Item
        {
            public Item(string text, object value) { Text = text; Value = value; }
            public string Text { get; set; }
            public object Value { get; set; }
            public override string ToString() { return Text; }
        }
        public SenseComboControl() { DropDownStyle = ComboBoxStyle.DropDownList; }
        public int MaxDropdowns { get { return MaxDropDownItems; } set { MaxDropDownItems = Math.Max(1, value); } }
    }

    public class SenseTextboxControl : TextBox
    {
    }

    public class SenseNumericControl : NumericUpDown
    {
    }

    // Shows a time big; a click opens a small chooser.
    public class SenseTimeFSControl : Control
    {
        Time value = new Time(DateTime.Now);
        public event EventHandler ValueChanged;
        public SenseTimeFSControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            Font = new Font(FontFamily.GenericSansSerif, 28f, FontStyle.Bold);
            BackColor = Color.White;
        }
        public Time Value
        {
            get { return value.Clone(); }
            set
            {
                if (value == null || value.Equals(this.value)) return;
                this.value = value.Clone(); Invalidate();
                EventHandler h = ValueChanged; if (h != null) h(this, EventArgs.Empty);
            }
        }
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            Time t;
            if (SenseDialogs.AskTime(FindForm(), "Time", value, out t)) Value = t;
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(BackColor);
            SenseListPainter.Text(e.Graphics, value.ToString(), Font, Color.Black, ClientRectangle, ContentAlignment.MiddleCenter);
        }
    }
}
