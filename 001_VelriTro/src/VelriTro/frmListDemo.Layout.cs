using System;
using System.Windows.Forms;
using StedySoft.SenseSDK;

namespace VelriTro
{
    public partial class frmListDemo : Form
    {
        #region Build the layout items of a profile (its TORRERO page)
        private void erzeugeLayoutItems(ref SensePanelMoreItem item, string profile)
        {
        }
        #endregion
    }
}
