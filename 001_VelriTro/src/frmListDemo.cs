/*
 * Settings form with helpers. On close it may ask the user to save and apply pending changes, then
 * disposes the list control. Its static helpers load PNG images through fallback chains: first a
 * file under \windows, then another name prefix, then a placeholder in the install directory read
 * from the registry, or an embedded resource. ResizeBMP scales a bitmap and swaps the caller's
 * reference for the new one. The flags read in OnClosed (globalWarInEinemMoreItem,
 * globalExitZuMachen, IAlreadySaidYes) link the close prompt to the rest of the form's state.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Runtime.InteropServices;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using StedySoft.SenseSDK;

using StedySoft.SenseSDK.DrawingCE;
using StedySoft.SenseSDK.DrawingCE.SenseAPIs;
using Microsoft.Win32;

using StedySoft.SenseSDK.DrawingCE.SenseUITypes;

using System.Security.Cryptography;



namespace VelriTro
{
    public partial class frmListDemo : Form
    {


        public frmListDemo(string[] args)
        {
            copyargs = args;
            InitializeComponent();
        }


        protected override void OnClosed(System.EventArgs e)
        {
            // English defaults, used when the localized lookups below throw.
            string save = "Save & Apply";
            string hin = "Hint";
            // The save prompt appears only while globalWarInEinemMoreItem is set and
            // globalExitZuMachen is not; otherwise closing skips straight to disposal.
            if (globalWarInEinemMoreItem && !globalExitZuMachen)
            {
                try
                {
                    save = lang.Get("ICM_SAVEANDAPPLY");
                    hin = lang.Get("ICM_H_CLOSEHINT");
                }
                catch
                {
                    save = "Save & Apply";
                    hin = "Hint";
                }
                if (StedySoft.SenseSDK.DrawingCE.SenseAPIs.SenseMessageBox.Show(save, "CHTS - " + hin, SenseMessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    object obj = null;
                    // Set before saving, so it stays true even if SaveCHTSSettings throws.
                    IAlreadySaidYes = true;
                    try
                    {
                        SaveCHTSSettings(ref obj);
                    }
                    catch
                    {
                        // The error text is localized too, so a failing lang.Get here would throw
                        // again; the inner catch swallows that and closing continues.
                        try { StedySoft.SenseSDK.DrawingCE.SenseAPIs.SenseMessageBox.Show(lang.Get("ICM_SETTINGSCOULDNTSAVED"), "CHTS - " + lang.Get("ICM_ERROR"), SenseMessageBoxButtons.OK); }
                        catch { }
                    }
                }
            }
            // Failures while disposing the list are ignored, so base.OnClosed is still reached.
            try
            {
                senseListCtrl.Dispose();
            }
            catch { }
            base.OnClosed(e);
        }

        private bool _buttonAnimation = true;
        private int _itmCounter = -1;



        public static bool _isVGA()
        {
            return StedySoft.SenseSDK.DrawingCE.Resolution.ScreenIsVGA;
        }

        public string nameLangExit = "Exit";
        public string nameLangBack = "Back";
        public string nameLangMenu = "Menu";

        int is2ShowProfileNameInFirstLine = 1;
        string globInstallDirCHTS = "";
        string globCHTEDefaultWallDir = "My Documents";
        string currentProfile = "";
        public string currentProfileAlias = "";
        int is2ShowExtendedMessaging = 1;
        int check4SDCardIsRemoveable = 1;
        string wallpapersecondarytext = "";
        string executesecondarytext = "";

        /// <summary>
        /// Looks for \windows\chtsapp_&lt;resource&gt;.png first. If that fails for any reason, it
        /// loads the embedded settings.png whatever resource was asked for. It returns null if both
        /// fail.
        /// </summary>
        public static System.Drawing.Image GetCHTSAppImage(string resource)
        {
            Image bmp = null;
            
            try
            {
                bmp = new Bitmap(@"\windows\chtsapp_" + resource + ".png");
            }
            catch
            {
                try
                {
                    using (Stream stream = (Assembly.GetExecutingAssembly().GetManifestResourceStream("VelriTro.Resources.settings.png")))
                    {
                        bmp = new Bitmap(stream);
                    }
                }
                catch { }
            }
            
           return bmp;
        }

        /// <summary>
        /// Scales to fit one target side and keeps the aspect ratio, so the other side may be
        /// larger than the target. Any exception leaves the caller's bitmap as it was, including a
        /// null bitmap, whose NullReferenceException is swallowed.
        /// </summary>
        public static void ResizeBMP(ref Bitmap bitmap, int lnWidth, int lnHeight)
        {
            try
            {
                decimal lnRatio;
                int lnNewWidth = 0;
                int lnNewHeight = 0;

                // Portrait images, and images whose float ratio is exactly 1.2, are fitted to
                // lnWidth. For 100x200 with 64x64 the ratio is 0.64, giving 64x128. For 120x100,
                // 120/100 equals 1.2f, so the result is 64 by (int)53.33 = 53. Landscape 200x100
                // is fitted to lnHeight, giving 128x64.
                if (bitmap.Width < bitmap.Height || (float)bitmap.Width / (float)bitmap.Height == 1.2f)
                {
                    lnRatio = (decimal)lnWidth / bitmap.Width;
                    lnNewWidth = lnWidth;
                    decimal lnTemp = bitmap.Height * lnRatio;
                    // The cast from decimal truncates toward zero, so fractional pixels are
                    // dropped.
                    lnNewHeight = (int)lnTemp;
                }
                else
                {
                    lnRatio = (decimal)lnHeight / bitmap.Height;
                    lnNewHeight = lnHeight;
                    decimal lnTemp = bitmap.Width * lnRatio;
                    lnNewWidth = (int)lnTemp;
                }

                // Output a new bitmap
				Bitmap outputImage = null;
				// On OutOfMemoryException it forces a collection, waits for finalizers and tries
				// once more. A second failure reaches the outer catch, and the input bitmap is
				// left untouched.
				try { outputImage = new Bitmap(lnNewWidth, lnNewHeight); }
				catch (OutOfMemoryException ex)
				{
					GC.Collect();
					GC.WaitForPendingFinalizers();
					outputImage = new Bitmap(lnNewWidth, lnNewHeight); 
				}
                using (Graphics gfx = Graphics.FromImage(outputImage))
                using (SolidBrush brush = new SolidBrush(Color.Black))
                {
                    // The black fill shows through any transparent pixels of the source once it is
                    // drawn over the whole rectangle.
                    gfx.FillRectangle(brush, 0, 0, lnNewWidth, lnNewHeight);
                    gfx.DrawImage(bitmap, new Rectangle(0, 0, lnNewWidth, lnNewHeight), new Rectangle(0, 0, bitmap.Width, bitmap.Height), GraphicsUnit.Pixel);
                }
                // The original is disposed and the ref parameter now points at the new bitmap.
                // Callers must not keep using their old reference.
                bitmap.Dispose();

                bitmap = outputImage;
            }
            catch
            {
            }
        }


         /// <summary>
         /// Tries weldelio_ and then chtslocoapp_ under \windows, both returned at their native
         /// size. Only the install-directory placeholder is resized to 64x64. Returns null when all
         /// three fail.
         /// </summary>
         public static System.Drawing.Image GetCHTLAppImage(string resource)
        {
             Image bmp = null;
            
             try
            {
                bmp = new Bitmap(@"\windows\weldelio_" + resource + ".png");
            }
            catch
            {
                 try
                 {
                     bmp = new Bitmap(@"\windows\chtslocoapp_" + resource + ".png");
                 }
                 catch
                 {
                     try
                     {
                         Bitmap outputImage = null;
                         RegistryKey regkeyView;
                         // CreateSubKey opens the key, or creates it if it is absent. When
                         // InstallDir is unset, the default \program files\VelriTro is used.
                         regkeyView = Registry.CurrentUser.CreateSubKey("Software\\VelriTro");
                         string chts_install_dir = (string)regkeyView.GetValue("InstallDir", @"\program files\VelriTro");
                         regkeyView.Close();
                         try
                         {
                             outputImage = new Bitmap(chts_install_dir + "\\weldelio_notdefined.png");
                         }
                         catch (OutOfMemoryException ex)
                         {
                             // This retry waits for pending finalizers but does not call
                             // GC.Collect first.
                             GC.WaitForPendingFinalizers();
                             outputImage = new Bitmap(chts_install_dir + "\\weldelio_notdefined.png"); 
                         }
                         ResizeBMP(ref outputImage, 64, 64);
                         bmp = outputImage;
                     }
                     catch
                     {
                         bmp = null;
                     }
                 }
            }

             return bmp;

         }

         /// <summary>
         /// Same fallback chain as GetCHTLAppImage, but the 64x64 resize is applied to whichever
         /// image loaded. If all attempts fail, bmp is null, ResizeBMP swallows the resulting
         /// exception, and null is returned.
         /// </summary>
         public static System.Drawing.Image GetSmallerCHTLAppImage(string resource)
         {
             Bitmap bmp = null;
             Image readimg = null;

             try
             {
                 // Each load is retried once after waiting for finalizers if it ran out of memory.
                 // Any other failure, or a second failure, drops to the next fallback.
                 try { bmp = new Bitmap(@"\windows\weldelio_" + resource + ".png"); }
				 catch (OutOfMemoryException ex)
				 {
					 GC.WaitForPendingFinalizers();
					 bmp = new Bitmap(@"\windows\weldelio_" + resource + ".png");
				 }
             }
             catch
             {
                 try
                 {
					 try { bmp = new Bitmap(@"\windows\chtslocoapp_" + resource + ".png"); }
					 catch (OutOfMemoryException ex)
					 {
						 GC.WaitForPendingFinalizers();
						 bmp = new Bitmap(@"\windows\chtslocoapp_" + resource + ".png");
					 }
                 }
                 catch
                 {
                     try
                     {
                         RegistryKey regkeyView;
						 regkeyView = Registry.CurrentUser.CreateSubKey("Software\\VelriTro");
                         string chts_install_dir = (string)regkeyView.GetValue("InstallDir", @"\program files\VelriTro");
						 regkeyView.Close();
						 try { bmp = new Bitmap(chts_install_dir + "\\weldelio_notdefined.png"); }
						 catch (OutOfMemoryException ex)
						 {
							 GC.WaitForPendingFinalizers();
							 bmp = new Bitmap(chts_install_dir + "\\weldelio_notdefined.png");
						 }
                     }
                     catch
                     {
                         if (bmp != null)
                             bmp.Dispose();
                         bmp = null;
                     }
                 }
             }

             ResizeBMP(ref bmp, 64, 64);
             readimg = bmp;
             return readimg;
         }


        /// <summary>
        /// No exception handling here. A missing resource yields a null stream, and the Bitmap
        /// constructor's exception reaches the caller.
        /// </summary>
        public static System.Drawing.Image GetImageFromResource(string resource)
        {
            Image bmp = null;
            using (Stream stream = (Assembly.GetExecutingAssembly().GetManifestResourceStream("VelriTro.Resources." + resource + ".png")))
            {
                bmp = new Bitmap(stream);
            }
            return bmp;
        }



        ArrayList ManilaFilesArray = new ArrayList();
        ArrayList prepare4shareManilaFilesArray = new ArrayList();
        ArrayList xmlnames4reg = new ArrayList();
        ArrayList prepare4sharexmlnames4reg = new ArrayList();

        ArrayList arrlistEmailAccounts = new ArrayList();


        
        int timebutton_height = 75;
        int standard_height = 65;
        int extended_height = 65;
        int walli_height = 75;
        int time_height = 80;
        int timeonoff_height = 70;
        int textbox_height = 110;
        int checkbox_height = 75;
        int combo_height = 110;
        int exebuttons_height = 75;
        int mainmoreitem_height = 70;

        /// <summary>
        /// Packs a device I/O control code: device type from bit 16 up, access in bits 14-15,
        /// function in bits 2-13, method in bits 0-1. For (0x101, 15, 0, 0): 0x101 &lt;&lt; 16 =
        /// 0x01010000, 15 &lt;&lt; 2 = 0x3C, giving 0x0101003C.
        /// </summary>
        private int CTL_CODE(int DeviceType, int Func, int Method, int Access)
        {
            return (DeviceType << 16) | (Access << 14) | (Func << 2) | Method;
        }

        private int  ResetPocketPC()
        {
            int bytesReturned=0;

            // Device type 0x101 with function 15 forms the HAL reboot control code. No input or
            // output buffers are passed, and the KernelIoControl result is returned as is.
            int ioctlHalReboot=CTL_CODE(0x101,15,0,0);

            return KernelIoControl(ioctlHalReboot,IntPtr.Zero,0,IntPtr.Zero,0, ref bytesReturned);
        }

        private string saveOldBaselineTo = "";


        #region Kategorie: Main

        #region MAIN TAB - MORE ITEMS

        /// <summary>
        /// Main-tab items, each built with its own fixed identifier string.
        /// </summary>
        private SensePanelMoreItem itmMainSAVEMYDAY = new SensePanelMoreItem("MainSAVEMYDAY");
        private SensePanelMoreItem itmMainGOODNITE = new SensePanelMoreItem("MainGOODNITE");
        private SensePanelMoreItem itmSPARETIME = new SensePanelMoreItem("MainSPARETIME");
        private SensePanelMoreItem itmWORK4ME = new SensePanelMoreItem("MainWORK4ME");


        private SensePanelMoreItem itmWAKEMEUP = new SensePanelMoreItem("MainWAKEMEUP");
        private SensePanelMoreItem itmGOODMORNING = new SensePanelMoreItem("MainGOODMORNING");
        private SensePanelMoreItem itmBONAPETIT = new SensePanelMoreItem("MainBONAPETIT");
        private SensePanelMoreItem itmAFTERNOON = new SensePanelMoreItem("MainAFTERNOON");
        private SensePanelMoreItem itmGOODEVENING = new SensePanelMoreItem("MainGOODEVENING");

        private SensePanelMoreItem itmONTHEROAD = new SensePanelMoreItem("MainONTHEROAD");
        private SensePanelMoreItem itmLETSGETLOUD = new SensePanelMoreItem("MainLETSGETLOUD");
        private SensePanelMoreItem itmENJOYTHESILENCE = new SensePanelMoreItem("MainENJOYTHESILENCE");
        private SensePanelMoreItem itmNODATA = new SensePanelMoreItem("MainNODATA");
        private SensePanelMoreItem itmSPECIAL1 = new SensePanelMoreItem("MainSPECIAL1");

        private SensePanelMoreItem itmSPECIAL2 = new SensePanelMoreItem("MainSPECIAL2");
        private SensePanelMoreItem itmSPECIAL3 = new SensePanelMoreItem("MainSPECIAL3");
        private SensePanelMoreItem itmSPECIAL4 = new SensePanelMoreItem("MainSPECIAL4");
        private SensePanelMoreItem itmSPECIAL5 = new SensePanelMoreItem("MainSPECIAL5");

        private SensePanelMoreItem itmSPECIAL6 = new SensePanelMoreItem("MainSPECIAL6");
        private SensePanelMoreItem itmSPECIAL7 = new SensePanelMoreItem("MainSPECIAL7");
        private SensePanelMoreItem itmSPECIAL8 = new SensePanelMoreItem("MainSPECIAL8");
        private SensePanelMoreItem itmSPECIAL9 = new SensePanelMoreItem("MainSPECIAL9");



        #endregion


        #region MAIN TAB - SETTINGS PART


        /// <summary>
        /// Run-mode settings for the main tab, all starting at 1.
        /// </summary>
        private int dwRunModeComboSettingsCurrentRunMode = 1;
        private int dwRunModeCheckBoxSubProfiles = 1;
        private int dwRunModeCheckBoxSpecialSubProfiles = 1;
        private int dwRunModeCheckBoxLocEvents = 1;
        private int dwRunModeCheckBoxLayout = 1;
        private int dwRunModeCheckBoxWalls = 1;
        private int dwRunModeCheckBoxSense = 1;

        private int dwRunModeCheckBoxInitData = 1;
        private int dwRunModeCheckBoxPermData = 1;

        private int dwRunModeCheckBoxBacklightPower = 1;
        private int dwRunModeCheckBoxSystemWide = 1;
        private int dwRunModeCheckBoxExecute = 1;
        private int dwRunModeCheckBoxThirdParty = 1;

        #endregion


        #endregion
    }
}
