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
            // TEMPORARY (issue 8 branch only, replaced by the issue-6 builder): Main<P> gets its TORRERO page,
            // which holds the layout items
            if (item.Name.StartsWith("Main"))
            {
                SensePanelMoreItem itmTORRERO = new SensePanelMoreItem("Child" + item.Name.Substring(4) + "TORRERO");
                itmTORRERO.PrimaryText = "TORRERO";
                itmTORRERO.OnClick += new SensePanelMoreItem.ClickEventHandler(OnClickShowKind);
                item.Children.Add(itmTORRERO);
            }
            else if (item.Name.StartsWith("Child") && item.Name.EndsWith("TORRERO"))
            {
                erzeugeLayoutItems(ref item, item.Name.Substring(5, item.Name.Length - 12));
            }
        }

        #endregion
    }
}
