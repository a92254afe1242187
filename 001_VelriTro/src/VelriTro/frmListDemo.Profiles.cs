using System;
using System.Windows.Forms;
using StedySoft.SenseSDK;

namespace VelriTro
{
    public partial class frmListDemo : Form
    {
        #region Build the pages behind each profile item Main<PROFILE>
        private void erzeugeGrundausstattungMainProfile(ref SensePanelMoreItem item)
        {
        }

        #endregion
    }
}
