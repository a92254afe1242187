using System;
using System.Windows.Forms;
using StedySoft.SenseSDK;

namespace VelriTro
{
    public partial class frmListDemo : Form
    {
        #region Build the page behind MainInvisibleStoreRestoreSettings
        private void erzeugeGrundausstattungMainInvisibleStoreRestoreSettings(ref SensePanelMoreItem item)
        {
        }

        #endregion
    }
}
