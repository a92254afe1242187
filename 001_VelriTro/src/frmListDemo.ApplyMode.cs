/*
 * Handles two callbacks on the list demo form. The first reads the three mode radio items under
 * the focused expandable item. It writes each item's on/off state and a numeric current mode to
 * the registry, then calls CallTORREROMaster and exits the application. The second shows the
 * picked wallpaper path on the last wallpaper item, using a default image when the pick is not a
 * picture. Both rely on form fields shared with other handlers, such as currentMode and
 * lastWallpaperSender.
 */
namespace VelriTro
{
	using System;
	using System.Windows.Forms;
	using StedySoft.SenseSDK;
    using Microsoft.Win32;
    using System.Linq;

    public partial class frmListDemo : Form
	{
        private void OnButtonApplyMode(object Sender)
		{
            EventArgs eA = System.EventArgs.Empty;

            string name = (Sender as SensePanelButtonItem).Name;

            RegistryKey subKey = Registry.CurrentUser.CreateSubKey("Software\\VelriTro\\Child");
            RegistryKey cHTSRegMain = Registry.CurrentUser.CreateSubKey("Software\\VelriTro");

            int modeChosen = 0;

            // The focused parent must be a SensePanelMoreItem; otherwise senseMore is null and the
            // lookups below throw.
            SensePanelMoreItem senseMore = this.senseListCtrl.ParentFocusedItem as SensePanelMoreItem;
            
            // Single throws unless exactly one child has this name, and the same holds for the two
            // lookups below.
            SensePanelRadioItem senseRadioItem = senseMore.Children.Single(i => i.Name == "AutomaticMode") as SensePanelRadioItem;
            if (senseRadioItem.Status == ItemStatus.On)
            {
                // Automatic maps to 2, half automatic to 1 and manual to 0. If several items were
                // on, the last check that matches decides the stored CurrentMode.
                currentMode = 2;
                cHTSRegMain.SetValue("CurrentMode", currentMode);
                modeChosen = 1;
            }
            else
            {
                modeChosen = 0;
            }
            // Each item's own value is 1 when on and 0 when off, so exactly one of the three
            // should read 1.
            subKey.SetValue("AutomaticMode", modeChosen);

            SensePanelRadioItem halfAutoItem = senseMore.Children.Single(i => i.Name == "HalfAutomaticMode") as SensePanelRadioItem;
            if (halfAutoItem.Status == ItemStatus.On)
            {
                currentMode = 1;
                cHTSRegMain.SetValue("CurrentMode", currentMode);
                modeChosen = 1;
            }
            else
            {
                modeChosen = 0;
            }
            subKey.SetValue("HalfAutomaticMode", modeChosen);

            SensePanelRadioItem manualItem = senseMore.Children.Single(i => i.Name == "ManualMode") as SensePanelRadioItem;
            if (manualItem.Status == ItemStatus.On)
            {
                // currentMode still holds its earlier value unless one of the checks above set it,
                // so the flag is set only when leaving mode 1 or 2.
                if (currentMode > 0)
                {
                    wasSwitchedFromAutoToManually = true;
                    //just cosmetic
                    try
                    {
                        RegistryKey cHTSMode = Registry.CurrentUser.CreateSubKey("Software\\HTC\\Manila");
                        cHTSMode.SetValue("CHTI.CHTS.ModeIcon", "\\windows\\chtsmode_manually.png");
                        cHTSMode.SetValue("CHTI.CHTS.ModeQuicklinkIcon", "\\windows\\chtsmodequicklink_manually.png");
                        cHTSMode.SetValue("CHTI.CHTS.NextProfileSwitchTime", "--:--");
                        cHTSMode.Close();
                    }
                    catch
                    {

                    }
                }
                currentMode = 0;
                cHTSRegMain.SetValue("CurrentMode", currentMode);
                modeChosen = 1;
            }
            else
            {
                modeChosen = 0;
            }
            subKey.SetValue("ManualMode", modeChosen);

            // Both keys are closed before CallTORREROMaster runs and the application exits.
            subKey.Close();
            cHTSRegMain.Close();

            CallTORREROMaster();

            this.senseListCtrl.Dispose();

            globalExitZuMachen = true;
            Application.Exit();
        }

        private void tree_NotifyParent(object sender, EventArgs e)
		{
            String name;
            this.senseListCtrl.BeginUpdate();
            name = sender.ToString();

            // An empty name or a lone separator means nothing usable was picked. EndUpdate is
            // still called before returning so it stays paired with BeginUpdate.
            if ((name == "") || (name == System.IO.Path.DirectorySeparatorChar.ToString()))
            {
                this.senseListCtrl.EndUpdate();
                return;
            }

            if (!wasNurDirectoryWahl)
            {
                string nameLower = name.ToLower();
                // The extension test ignores case. A picture keeps its full path as text, while a
                // non-picture is replaced with the default wallpaper, shown as
                // "DefaultWallpaper.jpg : <install dir>".
                if ((!nameLower.EndsWith(".jpg")) && (!nameLower.EndsWith(".jpeg")) && (!nameLower.EndsWith(".bmp")) && (!nameLower.EndsWith(".png")) && (!nameLower.EndsWith(".gif")))
                {
                    name = globInstallDirCHTS + "\\DefaultWallpaper.jpg";

                    int lastIndex = name.LastIndexOf('\\');
                    if (lastIndex < 0)
                    {
                        lastWallpaperSender.SecondaryText = name;
                    }
                    else
                    {
                        string path = name.Substring(0, lastIndex);
                        string fileName = name.Substring(lastIndex + 1);
                        name = fileName + " : " + path;
                    }
                }
            }

            lastWallpaperSender.SecondaryText = name;

            this.senseListCtrl.EndUpdate();
        }
	}
}
