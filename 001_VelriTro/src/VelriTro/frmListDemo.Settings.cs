using System;
using System.Windows.Forms;
using StedySoft.SenseSDK;

namespace VelriTro
{
    public partial class frmListDemo : Form
    {
        #region Build the pages behind MainSettings, MainRunMode and MainLocationEvents
        private void erzeugeGrundausstattungMainSettings(ref SensePanelMoreItem item)
        {
        }

        private void erzeugeGrundausstattungMainRunMode(ref SensePanelMoreItem item)
        {
        }

        private void erzeugeGrundausstattungMainLocationEvents(ref SensePanelMoreItem item)
        {
        }

        #endregion
    }
}
