// Stand-in for the list items of StedySoft.SenseSDK (SensePanel*Item, ItemStatus, Time and the small enums).
// The items are plain objects drawn and driven by SenseListControl (SenseListControl.cs).
using System;
using System.Collections.Generic;
using System.Drawing;
using StedySoft.SenseSDK.DrawingCE.SenseAPIs;

namespace StedySoft.SenseSDK
{
    // The sources set one name and test another, so the names are aliases of two values.
    public enum ItemStatus
    {
        Off = 0, NotChecked = 0, Unchecked = 0, Uncheck = 0, Inactive = 0,
        On = 1, Checked = 1, Check = 1, Active = 1
    }

    public enum SenseMessageBoxButtons { OK = 0, OKCancel = 1, YesNo = 2, YesNoCancel = 3 }

    public enum SenseTexboxLayoutStyle { Auto, Horizontal, Vertical, ThreeCell, FourCell }

    public class Time
    {
        public Time(DateTime value) : this(value.Hour, value.Minute) { }
        public Time(int hours, int minutes)
        {
            if (hours < 0 || hours > 23 || minutes < 0 || minutes > 59) throw new ArgumentOutOfRangeException();
            Hour = hours; Minute = minutes; Is24HrFormat = true;
        }
        public int Hour { get; private set; }
        public int Minute { get; private set; }
        public bool Is24HrFormat { get; private set; }
        public bool IsPM { get; private set; }

        public void ConvertTo24HrFormat()
        {
            if (Is24HrFormat) return;
            Hour = Hour % 12 + (IsPM ? 12 : 0);
            Is24HrFormat = true;
        }
        public void ConvertTo12HrFormat()
        {
            if (!Is24HrFormat) return;
            IsPM = Hour >= 12;
            Hour = Hour % 12 == 0 ? 12 : Hour % 12;
            Is24HrFormat = false;
        }
        public int Hour24 { get { return Is24HrFormat ? Hour : Hour % 12 + (IsPM ? 12 : 0); } }
        public Time Clone() { return new Time(Hour24, Minute); }
        public DateTime ToDateTime() { return DateTime.Today.AddHours(Hour24).AddMinutes(Minute); }
        public override bool Equals(object obj) { Time t = obj as Time; return t != null && t.Hour24 == Hour24 && t.Minute == Minute; }
        public override int GetHashCode() { return Hour24 * 60 + Minute; }
        public override string ToString()
        {
            return Is24HrFormat ? string.Format("{0:00}:{1:00}", Hour, Minute) : string.Format("{0}:{1:00} {2}", Hour, Minute, IsPM ? "PM" : "AM");
        }
    }

    // Shared base of every list item.
    public abstract class SenseListItemBase : SenseListControl.ISenseListItem
    {
        public delegate void ClickEventHandler(object Sender);
        public delegate void StatusEventHandler(object Sender, ItemStatus Status);

        public event ClickEventHandler OnClick;

        string primary = "", secondary = "";
        int height;
        bool visible = true, enabled = true;
        Image thumbnail;
        internal SenseListControl Owner;

        protected SenseListItemBase(string name, int defaultHeight) { Name = name; height = defaultHeight; }

        public string Name { get; set; }
        public string PrimaryText { get { return primary; } set { primary = value ?? ""; Changed(); } }
        public string SecondaryText { get { return secondary; } set { secondary = value ?? ""; Changed(); } }
        public int Height { get { return height; } set { height = Math.Max(0, value); Changed(); } }
        public bool Visible { get { return visible; } set { visible = value; Changed(); } }
        public bool Enabled { get { return enabled; } set { enabled = value; Changed(); } }
        public Image Thumbnail { get { return thumbnail; } set { thumbnail = value; Changed(); } }
        public object Tag { get; set; }
        public bool ButtonAnimation { get; set; }
        public bool ProcessEntireButton { get; set; }
        public bool ShowSeparator { get; set; } = true;
        public bool IsDisposed { get; private set; }

        public Rectangle ClientRectangle
        {
            get { return Owner == null ? Rectangle.Empty : Owner.GetItemRectangle(this); }
        }

        internal bool IsShown { get { return visible && height > 0; } }

        protected void Changed() { if (Owner != null) Owner.ItemChanged(this); }

        internal void RaiseClick() { ClickEventHandler h = OnClick; if (h != null) h(this); }
        internal bool HasClickHandler { get { return OnClick != null; } }

        public virtual void Dispose() { IsDisposed = true; Owner = null; }
        public override string ToString() { return GetType().Name + " " + Name; }
    }

    public class SensePanelItem : SenseListItemBase
    {
        public SensePanelItem(string name) : base(name, 50) { }
        public SenseFont.PanelTextAlignment SecondaryTextAlignment { get; set; }
    }

    public class SensePanelMoreItem : SenseListItemBase
    {
        public SensePanelMoreItem(string name) : base(name, 50) { }
        public List<SenseListControl.ISenseListItem> Children { get; } = new List<SenseListControl.ISenseListItem>();
        public override void Dispose()
        {
            foreach (var c in Children.ToArray()) c.Dispose();
            base.Dispose();
        }
    }

    public class SensePanelDividerItem : SenseListItemBase
    {
        string text;
        public SensePanelDividerItem(string name) : this(name, "") { }
        public SensePanelDividerItem(string name, string text) : base(name, 24) { this.text = text ?? ""; }
        public string Text { get { return text; } set { text = value ?? ""; Changed(); } }
    }

    public class SensePanelButtonItem : SenseListItemBase
    {
        string text = "", label = "";
        public SensePanelButtonItem(string name) : base(name, 50) { }
        public string Text { get { return text; } set { text = value ?? ""; Changed(); } }
        public string LabelText { get { return label; } set { label = value ?? ""; Changed(); } }
    }

    public abstract class SenseStatusItemBase : SenseListItemBase
    {
        ItemStatus status;
        protected SenseStatusItemBase(string name) : base(name, 50) { }
        public event StatusEventHandler OnStatusChanged;
        public ItemStatus Status
        {
            get { return status; }
            set
            {
                if (status == value) return;
                status = value; Changed();
                StatusEventHandler h = OnStatusChanged; if (h != null) h(this, value);
            }
        }
    }

    public class SensePanelCheckboxItem : SenseStatusItemBase
    {
        public SensePanelCheckboxItem(string name) : base(name) { }
    }

    public class SensePanelOnOffItem : SenseStatusItemBase
    {
        public SensePanelOnOffItem(string name) : base(name) { }
    }

    public class SensePanelRadioItem : SenseStatusItemBase
    {
        public SensePanelRadioItem(string name) : base(name) { }
        // Radio items on the same page with the same GroupName (null = all of them) form one group.
        public string GroupName { get; set; }
    }

    public class SensePanelComboItem : SenseListItemBase
    {
        public delegate void SelectedIndexChangedEventHandler(object Sender, int Index);
        public delegate void SelectedValueChangedEventHandler(object Sender, object Value);
        public event SelectedIndexChangedEventHandler OnSelectedIndexChanged;
        public event SelectedValueChangedEventHandler OnSelectedValueChanged;

        public class Item
        {
            public Item(string text, object value) { Text = text; Value = value; }
            public string Text { get; set; }
            public object Value { get; set; }
            public override string ToString() { return Text; }
        }

        int selected = -1;
        string label = "";
        public SensePanelComboItem(string name) : base(name, 50) { }
        public List<Item> Items { get; } = new List<Item>();
        public string LabelText { get { return label; } set { label = value ?? ""; Changed(); } }

        public int SelectedIndex
        {
            get { return selected < Items.Count ? selected : -1; }
            set
            {
                if (value < -1 || value >= Items.Count) throw new ArgumentOutOfRangeException("SelectedIndex");
                if (value == SelectedIndex) return;
                selected = value; Changed();
                SelectedIndexChangedEventHandler h = OnSelectedIndexChanged; if (h != null) h(this, value);
                SelectedValueChangedEventHandler v = OnSelectedValueChanged; if (v != null) v(this, SelectedValue);
            }
        }
        public Item SelectedItem { get { int i = SelectedIndex; return i < 0 ? null : Items[i]; } }
        public string SelectedText
        {
            get { Item i = SelectedItem; return i == null ? "" : i.Text; }
            set { SelectedIndex = IndexOf(x => x.Text == value); }
        }
        public object SelectedValue
        {
            get { Item i = SelectedItem; return i == null ? null : i.Value; }
            set { SelectedIndex = IndexOf(x => Equals(x.Value, value)); }
        }
        int IndexOf(Predicate<Item> p)
        {
            int i = Items.FindIndex(p);
            if (i < 0) throw new ArgumentException("No such combo entry");
            return i;
        }
    }

    public class SensePanelTextboxItem : SenseListItemBase
    {
        string text = "", label = "";
        public SensePanelTextboxItem(string name) : base(name, 50) { }
        public event EventHandler TextChanged;
        public string Text
        {
            get { return text; }
            set
            {
                value = value ?? "";
                if (value == text) return;
                text = value; Changed();
                EventHandler h = TextChanged; if (h != null) h(this, EventArgs.Empty);
            }
        }
        public string LabelText { get { return label; } set { label = value ?? ""; Changed(); } }
        public int LabelWidth { get; set; } = -1;
        public SenseTexboxLayoutStyle LayoutSytle { get; set; }
        public int MaxLength { get; set; } = 32767;
        public bool Multiline { get; set; }
        public bool AcceptsReturn { get; set; }
        public bool AcceptsTab { get; set; }
        public bool ReadOnly { get; set; }
        public char PasswordChar { get; set; }
        public System.Windows.Forms.ScrollBars ScrollBars { get; set; }
    }

    public class SensePanelNumericItem : SenseListItemBase
    {
        public delegate void ValueChangedEventHandler(object Sender, int Value);
        public event ValueChangedEventHandler OnValueChanged;
        int value, min, max = 100;
        public SensePanelNumericItem(string name) : base(name, 50) { }
        public int Minimum { get { return min; } set { min = value; if (max < min) max = min; Value = Math.Max(this.value, min); } }
        public int Maximum { get { return max; } set { max = value; if (min > max) min = max; Value = Math.Min(this.value, max); } }
        public int Increment { get; set; } = 1;
        public bool AutoShowDialog { get; set; }
        public string AutoShowDialogText { get; set; }
        public int Value
        {
            get { return value; }
            set
            {
                int v = Math.Max(min, Math.Min(max, value));
                if (v == this.value) return;
                this.value = v; Changed();
                ValueChangedEventHandler h = OnValueChanged; if (h != null) h(this, v);
            }
        }
    }

    public class SensePanelTimeItem : SenseListItemBase
    {
        public delegate void TimeChangedEventHandler(object Sender, Time Time);
        public event TimeChangedEventHandler OnTimeChanged;
        Time time = new Time(0, 0);
        public SensePanelTimeItem(string name) : base(name, 50) { }
        // Returns a copy: callers convert it to 12/24 h without touching the item.
        public Time Time
        {
            get { Time t = time.Clone(); if (!Is24HrFormat) t.ConvertTo12HrFormat(); return t; }
            set
            {
                if (value == null || value.Equals(time)) return;
                time = value.Clone(); Changed();
                TimeChangedEventHandler h = OnTimeChanged; if (h != null) h(this, Time);
            }
        }
        public bool Is24HrFormat { get; set; } = true;
    }

    public class SensePanelDateTimeItem : SenseListItemBase
    {
        public delegate void DateTimeChangedEventHandler(object Sender, DateTime Value);
        public event DateTimeChangedEventHandler OnDateTimeChanged;
        DateTime value = DateTime.Today;
        public SensePanelDateTimeItem(string name) : base(name, 50) { }
        public string Format { get; set; } = "g";
        public DateTime DateTime
        {
            get { return value; }
            set
            {
                if (value == this.value) return;
                this.value = value; Changed();
                DateTimeChangedEventHandler h = OnDateTimeChanged; if (h != null) h(this, value);
            }
        }
    }

    public class SensePanelTrackbarItem : SenseListItemBase
    {
        public delegate void ValueEventHandler(object Sender, int Value);
        public event ValueEventHandler OnValueChanged;
        int value, min, max = 100;
        public SensePanelTrackbarItem(string name) : base(name, 50) { }
        public int Minimum { get { return min; } set { min = value; if (max < min) max = min; Value = Math.Max(this.value, min); } }
        public int Maximum { get { return max; } set { max = value; if (min > max) min = max; Value = Math.Min(this.value, max); } }
        public bool ShowTicks { get; set; }
        public int Value
        {
            get { return value; }
            set
            {
                int v = Math.Max(min, Math.Min(max, value));
                if (v == this.value) return;
                this.value = v; Changed();
                ValueEventHandler h = OnValueChanged; if (h != null) h(this, v);
            }
        }
        public void AnimateValueTo(int value) { Value = value; }
    }
}
