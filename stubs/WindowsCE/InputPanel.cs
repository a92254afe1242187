// Stand-in for Microsoft.WindowsCE.Forms.InputPanel (the soft keyboard of the device).
// A desktop has no soft keyboard: it stays disabled unless code enables it, and the visible desktop is the working area.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.WindowsCE.Forms
{
    public class InputPanel : Component
    {
        bool enabled;
        public InputPanel() { }
        public InputPanel(IContainer container) { if (container != null) container.Add(this); }
        public event EventHandler EnabledChanged;
        public bool Enabled
        {
            get { return enabled; }
            set
            {
                if (enabled == value) return;
                enabled = value;
                EventHandler h = EnabledChanged; if (h != null) h(this, EventArgs.Empty);
            }
        }
        public Rectangle VisibleDesktop { get { return Screen.PrimaryScreen != null ? Screen.PrimaryScreen.WorkingArea : new Rectangle(0, 0, 240, 320); } }
        public Rectangle Bounds { get { return Rectangle.Empty; } }
    }
}
