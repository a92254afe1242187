// Stand-in for StedySoft.SenseSDK.SenseListControl: a real WinForms control that draws the current page
// of items as rows, scrolls (ScrollList, mouse wheel, drag) and lets a user tap rows (PerformClick).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace StedySoft.SenseSDK
{
    public class SenseListControl : Control
    {
        public interface ISenseListItem : IDisposable
        {
            string Name { get; }
            Rectangle ClientRectangle { get; }
        }

        public delegate void BeforeShowItemChildrenHandler(ISenseListItem Sender, ref bool Cancel);
        public delegate void ShowItemChildrenHandler(ISenseListItem Sender);
        public delegate void HideItemChildrenHandler(ISenseListItem Sender);

        public class RequestActionEventArgs : EventArgs
        {
            public bool Cancel { get; set; }
        }

        public event BeforeShowItemChildrenHandler OnBeforeShowItemChildren;
        public event ShowItemChildrenHandler OnShowItemChildren;
        public event HideItemChildrenHandler OnHideItemChildren;

        readonly List<ISenseListItem> items = new List<ISenseListItem>();
        readonly List<SensePanelMoreItem> path = new List<SensePanelMoreItem>();
        ISenseListItem focused;
        int updateCount, scrollY;
        readonly TextBox editor = new TextBox();
        SensePanelTextboxItem editing;
        bool mouseDown, dragging;
        Point downPoint;
        int downScroll;

        static SenseListControl()
        {
            MonoRegistryHandles.KeepApart();
        }

        public SenseListControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            BackColor = Color.White;
            Font = new Font(FontFamily.GenericSansSerif, 9f);
            editor.Visible = false;
            editor.BorderStyle = BorderStyle.FixedSingle;
            editor.TextChanged += delegate { if (editing != null) editing.Text = editor.Text; };
            Controls.Add(editor);
        }

        // Settings of the real control that only tune its kinetic scrolling.
        public bool IsSecondaryScrollType { get; set; }
        public int MinimumMovement { get; set; } = 10;
        public bool ShowScrollIndicator { get; set; } = true;
        public float Springback { get; set; }
        public int ThreadSleep { get; set; }
        public float Velocity { get; set; }
        public int TopIndex { get; set; }

        // ---- items and pages ----
        public int Count { get { return items.Count; } }
        public ISenseListItem this[int index] { get { return index >= 0 && index < items.Count ? items[index] : null; } }
        public ISenseListItem this[string name] { get { return Find(items, name); } }

        static ISenseListItem Find(List<ISenseListItem> list, string name)
        {
            foreach (var i in list) if (i != null && i.Name == name) return i;
            foreach (var i in list)
            {
                var m = i as SensePanelMoreItem;
                if (m == null) continue;
                var r = Find(m.Children, name);
                if (r != null) return r;
            }
            return null;
        }

        // The items on screen now: the top level or the children of ParentFocusedItem.
        public IList<ISenseListItem> CurrentItems { get { return path.Count == 0 ? items : path[path.Count - 1].Children; } }
        public ISenseListItem ParentFocusedItem { get { return path.Count == 0 ? null : path[path.Count - 1]; } }
        public int Depth { get { return path.Count; } }

        public ISenseListItem FocusedItem
        {
            get { return focused; }
            set { focused = value; UpdateEditor(); Redraw(); }
        }

        public void AddItem(ISenseListItem item)
        {
            items.Add(item);
            Attach(item);
            Redraw();
        }

        public void RemoveItem(int index)
        {
            Forget(items[index]);
            items.RemoveAt(index);
            Redraw();
        }

        public void RemoveItem(string name)
        {
            int i = items.FindIndex(x => x.Name == name);
            if (i >= 0) { RemoveItem(i); return; }
            var it = this[name];
            if (it == null) return;
            foreach (var m in AllMoreItems(items)) if (m.Children.Remove(it)) break;
            Forget(it);
            Redraw();
        }

        public void Clear()
        {
            items.Clear(); path.Clear(); focused = null; scrollY = 0;
            UpdateEditor(); Redraw();
        }

        static IEnumerable<SensePanelMoreItem> AllMoreItems(IEnumerable<ISenseListItem> list)
        {
            foreach (var i in list)
            {
                var m = i as SensePanelMoreItem;
                if (m == null) continue;
                yield return m;
                foreach (var c in AllMoreItems(m.Children)) yield return c;
            }
        }

        void Attach(ISenseListItem item) { var b = item as SenseListItemBase; if (b != null) b.Owner = this; }

        void Forget(ISenseListItem item)
        {
            if (focused == item) focused = null;
            if (path.Contains(item as SensePanelMoreItem)) path.Clear();
            UpdateEditor();
        }

        // ---- navigation ----
        public void ShowChildren()
        {
            var more = focused as SensePanelMoreItem;
            if (more == null) return;
            bool cancel = false;
            // while the page is built the opened item is already the parent (the builders' handlers look there)
            path.Add(more);
            var before = OnBeforeShowItemChildren;
            try
            {
                if (before != null) before(more, ref cancel);
            }
            catch
            {
                path.Remove(more);
                throw;
            }
            if (cancel) { path.Remove(more); return; }
            focused = null; scrollY = 0;
            foreach (var c in more.Children) Attach(c);
            ForceRedraw();
            var show = OnShowItemChildren;
            if (show != null) show(more);
        }

        public void ShowParent()
        {
            if (path.Count == 0) return;
            var more = path[path.Count - 1];
            path.RemoveAt(path.Count - 1);
            focused = more; scrollY = 0;
            UpdateEditor();
            ScrollIntoView(more);
            ForceRedraw();
            var hide = OnHideItemChildren;
            if (hide != null) hide(more);
        }

        // ---- redraw ----
        public void BeginUpdate() { updateCount++; }
        public void EndUpdate()
        {
            if (updateCount > 0) updateCount--;
            if (updateCount == 0) Redraw();
        }
        public bool IsUpdating { get { return updateCount > 0; } }

        internal void ItemChanged(SenseListItemBase item)
        {
            if (item == editing && editor.Text != editing.Text) editor.Text = editing.Text;
            Redraw();
        }

        void Redraw()
        {
            if (updateCount > 0) return;
            ForceRedraw();
        }

        // User actions and page changes always repaint, even inside an unbalanced BeginUpdate.
        void ForceRedraw()
        {
            if (IsDisposed) return;
            ClampScroll();
            UpdateEditor();
            if (IsHandleCreated) Invalidate();
        }

        // ---- geometry and scrolling ----
        static bool Shown(ISenseListItem i)
        {
            var b = i as SenseListItemBase;
            return b != null && b.IsShown;
        }

        int TotalHeight { get { return CurrentItems.Where(Shown).Sum(i => ((SenseListItemBase)i).Height); } }

        internal Rectangle GetItemRectangle(SenseListItemBase item)
        {
            int y = -scrollY;
            foreach (var i in CurrentItems)
            {
                if (!Shown(i)) continue;
                var b = (SenseListItemBase)i;
                if (i == item) return new Rectangle(0, y, ClientSize.Width, b.Height);
                y += b.Height;
            }
            return Rectangle.Empty;
        }

        public ISenseListItem ItemAt(Point p)
        {
            int y = -scrollY;
            foreach (var i in CurrentItems)
            {
                if (!Shown(i)) continue;
                int h = ((SenseListItemBase)i).Height;
                if (p.Y >= y && p.Y < y + h) return i;
                y += h;
            }
            return null;
        }

        public int ScrollPosition { get { return scrollY; } }

        // Positive values move the content down (towards the top of the page), negative ones up.
        public void ScrollList(int deltaPixels)
        {
            scrollY -= deltaPixels;
            ClampScroll();
            UpdateEditor();
            if (IsHandleCreated) Invalidate();
        }

        void ClampScroll()
        {
            int max = Math.Max(0, TotalHeight - ClientSize.Height);
            scrollY = Math.Max(0, Math.Min(max, scrollY));
        }

        public void ScrollIntoView(ISenseListItem item)
        {
            var b = item as SenseListItemBase;
            if (b == null) return;
            var r = GetItemRectangle(b);
            if (r.IsEmpty) return;
            if (r.Top < 0) scrollY += r.Top;
            else if (r.Bottom > ClientSize.Height) scrollY += Math.Min(r.Top, r.Bottom - ClientSize.Height);
            ClampScroll(); UpdateEditor();
            if (IsHandleCreated) Invalidate();
        }

        protected override void OnResize(EventArgs e) { base.OnResize(e); ClampScroll(); UpdateEditor(); }

        // ---- the textbox editor ----
        void UpdateEditor()
        {
            var tb = focused as SensePanelTextboxItem;
            if (tb != null && (!tb.IsShown || !CurrentItems.Contains(tb) || !tb.Enabled)) tb = null;
            if (tb == null)
            {
                editing = null;
                if (editor.Visible) editor.Visible = false;
                return;
            }
            Rectangle r = SenseListPainter.ValueRect(tb, GetItemRectangle(tb));
            if (editing != tb)
            {
                editing = null;
                editor.Multiline = tb.Multiline;
                editor.AcceptsReturn = tb.AcceptsReturn;
                editor.AcceptsTab = tb.AcceptsTab;
                editor.MaxLength = tb.MaxLength;
                editor.ScrollBars = tb.ScrollBars;
                editor.ReadOnly = tb.ReadOnly;
                editor.PasswordChar = tb.PasswordChar;
                editor.Text = tb.Text;
                editing = tb;
            }
            editor.Bounds = tb.Multiline ? r : new Rectangle(r.X, r.Y + (r.Height - editor.PreferredHeight) / 2, r.Width, editor.PreferredHeight);
            editor.Visible = true;
        }

        public TextBox TextEditor { get { return editor; } }

        // ---- user input ----
        // Does what a tap on the row does. Combo, numeric, time and date-time items open their chooser.
        // An on/off or checkbox item is tapped as a whole: its status flips and it is clicked (with the mouse, a tap on
        // the text of an item that has a click handler and does not process the entire button is only a click, and a
        // tap on its switch only flips the status).
        public void PerformClick(ISenseListItem item) { PerformClick(item, null); }

        void PerformClick(ISenseListItem item, Point? at)
        {
            try { DoClick(item, at); }
            finally { ForceRedraw(); }
        }

        void DoClick(ISenseListItem item, Point? at)
        {
            var b = item as SenseListItemBase;
            if (b == null || !b.Enabled || item is SensePanelDividerItem) return;
            focused = item;
            UpdateEditor();
            Redraw();
            if (item is SensePanelMoreItem)
            {
                if (b.HasClickHandler) b.RaiseClick(); else ShowChildren();
                return;
            }
            var radio = item as SensePanelRadioItem;
            if (radio != null)
            {
                if (radio.Status != ItemStatus.On)
                {
                    foreach (var o in CurrentItems.OfType<SensePanelRadioItem>().ToList())
                        if (o != radio && o.GroupName == radio.GroupName) o.Status = ItemStatus.Off;
                    radio.Status = ItemStatus.On;
                }
                b.RaiseClick();
                return;
            }
            var st = item as SenseStatusItemBase;
            if (st != null)
            {
                bool apart = at.HasValue && !b.ProcessEntireButton && b.HasClickHandler;
                bool onSwitch = at.HasValue && at.Value.X >= ClientSize.Width - 80;
                if (!apart || onSwitch)
                    st.Status = st.Status == ItemStatus.On ? ItemStatus.Off : ItemStatus.On;
                if (!apart || !onSwitch)
                    b.RaiseClick();
                return;
            }
            var combo = item as SensePanelComboItem;
            if (combo != null) { b.RaiseClick(); ShowComboMenu(combo); return; }
            var num = item as SensePanelNumericItem;
            if (num != null)
            {
                b.RaiseClick();
                int v;
                if (SenseDialogs.AskNumber(FindForm(), num.AutoShowDialogText ?? num.PrimaryText, num.Minimum, num.Maximum, num.Value, out v)) num.Value = v;
                return;
            }
            var time = item as SensePanelTimeItem;
            if (time != null)
            {
                b.RaiseClick();
                Time t;
                if (SenseDialogs.AskTime(FindForm(), time.PrimaryText, time.Time, out t)) time.Time = t;
                return;
            }
            var dt = item as SensePanelDateTimeItem;
            if (dt != null)
            {
                b.RaiseClick();
                DateTime d;
                if (SenseDialogs.AskDateTime(FindForm(), dt.PrimaryText, dt.DateTime, out d)) dt.DateTime = d;
                return;
            }
            var track = item as SensePanelTrackbarItem;
            if (track != null && at.HasValue)
            {
                Rectangle r = SenseListPainter.ValueRect(track, GetItemRectangle(track));
                if (r.Width > 0)
                {
                    double f = Math.Max(0, Math.Min(1, (at.Value.X - r.Left) / (double)r.Width));
                    track.Value = track.Minimum + (int)Math.Round(f * (track.Maximum - track.Minimum));
                }
            }
            if (item is SensePanelTextboxItem && IsHandleCreated) editor.Focus();
            b.RaiseClick();
        }

        void ShowComboMenu(SensePanelComboItem combo)
        {
            var menu = new ContextMenu();
            for (int k = 0; k < combo.Items.Count; k++)
            {
                int index = k;
                var mi = new MenuItem(combo.Items[k].Text, delegate { combo.SelectedIndex = index; });
                mi.RadioCheck = true;
                mi.Checked = index == combo.SelectedIndex;
                menu.MenuItems.Add(mi);
            }
            Rectangle r = GetItemRectangle(combo);
            if (IsHandleCreated && Visible) menu.Show(this, new Point(Math.Max(0, r.Right - 160), r.Bottom));
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            mouseDown = true; dragging = false; downPoint = e.Location; downScroll = scrollY;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!mouseDown) return;
            int dy = e.Y - downPoint.Y;
            if (!dragging && Math.Abs(dy) >= Math.Max(3, MinimumMovement)) dragging = true;
            if (dragging) { scrollY = downScroll - dy; ClampScroll(); UpdateEditor(); Invalidate(); }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (!mouseDown) return;
            mouseDown = false;
            if (dragging || e.Button != MouseButtons.Left) return;
            var item = ItemAt(e.Location);
            if (item != null) PerformClick(item, e.Location);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            ScrollList(e.Delta / 3);
        }

        protected override bool IsInputKey(Keys keyData)
        {
            return keyData == Keys.Up || keyData == Keys.Down || base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Escape || e.KeyCode == Keys.Back) ShowParent();
            else if (e.KeyCode == Keys.Down) ScrollList(-30);
            else if (e.KeyCode == Keys.Up) ScrollList(30);
            else if (e.KeyCode == Keys.Enter && focused != null) PerformClick(focused);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            int y = -scrollY;
            foreach (var i in CurrentItems)
            {
                if (!Shown(i)) continue;
                var b = (SenseListItemBase)i;
                b.Owner = this;
                var r = new Rectangle(0, y, ClientSize.Width, b.Height);
                if (r.Bottom > 0 && r.Top < ClientSize.Height) SenseListPainter.Paint(g, b, r, Font, i == focused);
                y += b.Height;
            }
            int total = y + scrollY;
            if (ShowScrollIndicator && total > ClientSize.Height && total > 0)
            {
                int h = Math.Max(20, ClientSize.Height * ClientSize.Height / total);
                int top = (ClientSize.Height - h) * scrollY / Math.Max(1, total - ClientSize.Height);
                using (var br = new SolidBrush(Color.FromArgb(120, Color.Gray))) g.FillRectangle(br, ClientSize.Width - 5, top, 4, h);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) { items.Clear(); path.Clear(); focused = null; editing = null; }
            base.Dispose(disposing);
        }
    }
}
