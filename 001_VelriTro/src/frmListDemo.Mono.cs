using System;
using System.Windows.Forms;

namespace VelriTro
{
    public partial class frmListDemo : Form
    {
        // Not from the device: Mono raises Load inside OnCreateControl and then sets the menu of the window, which
        // fails when Load has already ended the program (-switchmode:N, a missing storage card); the form is gone then.
        protected override void OnCreateControl()
        {
            try
            {
                base.OnCreateControl();
            }
            catch (NullReferenceException)
            {
                // The exception is swallowed only on a disposed form; on a live form it is
                // rethrown.
                if (!IsDisposed)
                    throw;
            }
        }
    }
}
