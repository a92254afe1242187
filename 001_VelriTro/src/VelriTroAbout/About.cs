/*
 * Shows a full-screen credits screen whose text lines scroll upward over a background image,
 * driven by a timer. The constructor checks the registry for one particular device to pick a
 * faster timer and scroll step. It also reads the translator lines and a version string from the
 * application's registry key, with fallbacks, and fills the about list. On each tick, every line
 * is drawn onto a fresh copy of the hidden background picture at an offset set by scrollY. The top
 * band is then covered with the background again, with a stepped fade on that device through the
 * native AlphaBlend call in PlatformAPIs, and the finished frame is painted to the form in one
 * draw.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace VelriTroAbout
{
    public class VelriTro_About : Form
    {
        /// <summary>
        /// Pixels the text has moved up since the last wrap. Line i is drawn at Height - scrollY +
        /// i * CINT_TEXT_HEIGHT.
        /// </summary>
        int scrollY;
        /// <summary>
        /// Set once in the constructor. It switches both the scroll speed and the branch taken in
        /// DrawAlphaMask.
        /// </summary>
        private bool isHD2 = false;

        /// <summary>
        /// Compares the OrigName value under the LocalMachine Ident key with a fixed device name. A
        /// missing key makes OpenSubKey return null and a missing value makes GetValue return null;
        /// in either case the resulting exception reaches the catch and the method returns false.
        /// </summary>
        private bool IsHD2()
        {
            try
            {
                Microsoft.Win32.RegistryKey identKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Ident");
                String origName = identKey.GetValue("OrigName").ToString();
                identKey.Close();
                return (origName == "HTC_HD2");
            }
            catch
            {
                return false;
            }
        }



        /***************************************************************************************************
        * should be normally 50 / 5
        * but for HD2 to be better: 20 / 4
        ***************************************************************************************************/
        int CINT_TIMER_INTERVAL = 50;
        /// <summary>
        /// Scroll speed is step divided by interval: 5 pixels every 50 ms is 100 pixels per second,
        /// while the device setting of 4 pixels every 20 ms gives 200 pixels per second.
        /// </summary>
        int CINT_SCROLL_VALUE = 5;
        /*******************************************************************************************************************/
 
        int CINT_TEXT_HEIGHT = 35;
        /// <summary>
        /// Height in pixels of each fade band that DrawAlphaMask blends below the top band.
        /// CINT_TEXT_HEIGHT above is the vertical spacing between consecutive about lines.
        /// </summary>
        int CINT_ALPHA_BLOCK_HEIGHT = 5;

        /// <summary>
        /// Lines in scroll order. The first entry is drawn in a larger bold font, and empty strings
        /// act as blank spacer lines.
        /// </summary>
        List<String> about = new List<String>();

        public VelriTro_About()
        {
            // Must run first, because tmrScroll is created there and configured further down.
            InitializeComponent();

            isHD2 = IsHD2();
            if (isHD2)
            {
                CINT_TIMER_INTERVAL = 20;
                CINT_SCROLL_VALUE = 4;
            }

            // These starting values are always replaced. The result is four dashes when the key
            // exists but a value is missing, and eight dashes when the key is missing or a value
            // is not a string, because OpenSubKey then returns null or the cast throws.
            String translation1 = "---";
            String translation2 = "---";
            try
            {
                Microsoft.Win32.RegistryKey _mykey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\VelriTro");
                translation1 = (String)_mykey.GetValue("zTranslationby", "----");
                translation2 = (String)_mykey.GetValue("zTranslationby2line", "----");
                _mykey.Close();
            }
            catch
            {
                translation1 = "--------";
                translation2 = "--------";
            }

            // Read separately from the translator lines, so a failure in one block leaves the
            // other block's values intact. The same default is used when the value is absent and
            // when the read fails.
            String version = "CHTS v2";
            try
            {
                Microsoft.Win32.RegistryKey _mykey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\VelriTro");
                version = (String)_mykey.GetValue("Version", "CHTS v2");
                _mykey.Close();
            }
            catch
            {
                version = "CHTS v2";
            }

            this.WindowState = FormWindowState.Maximized;
            // The timer starts before the list is filled. A Windows Forms timer ticks only through
            // the message loop, however, so the first tick comes after the constructor has
            // returned.
            this.tmrScroll.Interval = CINT_TIMER_INTERVAL;
            this.tmrScroll.Enabled = true;
            

            // Entries are drawn CINT_TEXT_HEIGHT pixels apart, so each added string, blank or not,
            // makes one scroll cycle 35 pixels longer.
            about.Add("VelriTro");
            about.Add("");
            about.Add(version);
            about.Add("");
            about.Add("written by");
            about.Add("   ObdaVio");
            about.Add("");
            about.Add("");
            
            about.Add(translation1);
            about.Add(translation2);
            
            about.Add("");
            about.Add("");
            about.Add("Thanx to:");
            about.Add("");
            about.Add("NightOwl42");
            about.Add("  for Coding support & Manila concept"); 
            about.Add("   & TORRERO interaction & interface...");
            about.Add("   (oh... endless list :) )");
            about.Add("");
            about.Add("BlueHarbor");
            about.Add("  for Coding support & help");
            about.Add("  ...all the best 4 U, mate!");
            about.Add("");
            about.Add("PixelRiver");
            about.Add("  for the great graphics & concept help");
            about.Add("  and so much other things");
            about.Add("  Thanx for all! :)");
            about.Add("");
            about.Add("Gray Falcon");
            about.Add("  ...for this extraordinary help");
            about.Add("  Layout Save/Restoring");
            about.Add("  and Theme Switching Work!!!");
            about.Add("  CHTS is cool because of you!");
            about.Add("");
            about.Add("quietmaple");
            about.Add("  for great checks & suggestions");
            about.Add("  and Theme-Switching!");
            about.Add("");
            about.Add("tallpine");
            about.Add("  for his very useful help");
            about.Add("  and his always-be-there-if-needed!");
            about.Add("");
            about.Add("stonebridge77");
            about.Add("  for the fantastic feedbacks");
            about.Add("");
            about.Add("Velorin");
            about.Add("  for important Coding help");
            about.Add("");
            about.Add("sdkcrafter");
            about.Add("  for fantastic SenseSDK");
            about.Add("");
            about.Add("KRTW");
            about.Add("  for his great tools");
            about.Add("");
            about.Add("Orbit1999");
            about.Add("  for MachCell");
            about.Add("  and great Loco-Help");
            about.Add("  Fantastic work, this GPSMod!!!");
            about.Add("");
            about.Add("lanternfly");
            about.Add("  for WMLongLife");
            about.Add("  and allowing to use it for TORRERO(S)");
            about.Add("");
            about.Add("wx4412");
            about.Add("  for great weather graphics");
            about.Add("");
            about.Add("meadowtender");
            about.Add("  for SenseSDK extensions & help");
            about.Add("");
            about.Add("harborcrane");
            about.Add("  for his big help in much things");
            about.Add("");
            about.Add("DMWillow");
            about.Add("  for Manila-support, xml-Definition,");
            about.Add("  the awesome manual design!!!");
            about.Add("   & great suggestions");
            about.Add("");
            about.Add("q7r21");
            about.Add("  for data-dev support");
            about.Add("");
            about.Add("TorVek321");
            about.Add("  for his great tools");
            about.Add("");
            about.Add("lucaverdant");
            about.Add("  for non-torrero-sense test :)");
            about.Add("");
            about.Add("NorthgateCo");
            about.Add("  for the great free DLL");
            about.Add("");
            about.Add("Marlin55");
            about.Add("  for the big help in a lot things");
            about.Add("");
            about.Add("Quillan");
            about.Add("  for the fantastic feedbacks");
            about.Add("");
            about.Add("SleepySage");
            about.Add("  not to forget :) Great icons!");
            about.Add("");
            about.Add("ravelko");
            about.Add("  for the great help in lot things");
            about.Add("");
            about.Add("TimBarrow");
            about.Add("  for concept help AT ALL :)");
            about.Add("");
            about.Add("FergalD");
            about.Add("  for the quick manual chapter");
            about.Add("");
            about.Add("fox_8812");
            about.Add("  for conceptional help");
            about.Add("");
            about.Add("c0ldharbor");
            about.Add("  for cool weather- & artwork");
            about.Add("");
            about.Add("zigzag3391");
            about.Add("  for conceptional help");
            
            about.Add("");
            about.Add("The Main-language-translators:");
            about.Add(" Marlin55,");
            about.Add("  tallpine,");
            about.Add("   tov58,");
            about.Add("    Gray Falcon");
            about.Add("     mirlo24");
            about.Add("      zeLeNkaMi");
            about.Add("");

            about.Add("");
            about.Add("The whole CHTS beta Team");
            about.Add("  for their support:");
            about.Add("(alphabetical order)");
            about.Add("");
            about.Add("**[rover]**");
            about.Add("");
            about.Add("benlockt");
            about.Add("");
            about.Add("fergald");
            about.Add("");
            about.Add("Dkellerman");
            about.Add("");
            about.Add("steamcraft");
            about.Add("");
            about.Add("Gray Falcon");
            about.Add("");
            about.Add("RollerNL");
            about.Add("");
            about.Add("Marlin55");
            about.Add("");
            about.Add("DMWillow");
            about.Add("");
            about.Add("NightOwl42");
            about.Add("");
            about.Add("harborcrane");
            about.Add("");
            about.Add("Silent Heron");
            about.Add("");
            about.Add("nytzngrum");
            about.Add("");
            about.Add("Tr1vex");
            about.Add("");
            about.Add("SirMatteo71");
            about.Add("");
            about.Add("Brae007");
            about.Add("");
            about.Add("nimbusfold");
            about.Add("");
            about.Add("SleepySage");
            about.Add("");
            about.Add("Pelle-K");
            about.Add("");
            about.Add("sam_brightly");
            about.Add("");
            about.Add("rtkellan64");
            about.Add("");
            about.Add("QPN8");
            about.Add("");
            about.Add("Volteris");
            about.Add("");
            about.Add("jorn-velde");
            about.Add("");
            about.Add("c0ldharbor");
            about.Add("");
            about.Add("tolka19");
            about.Add("");
            about.Add("okarahan");
            about.Add("");
            about.Add("Arc61");
            about.Add("");
            about.Add("QRV");
            about.Add("");
            about.Add("quietmaple");
            about.Add("");
            about.Add("x71bkq9");
            about.Add("");
            about.Add("t26wagon");
            about.Add("");
            about.Add("mirlo24");
            about.Add("");
            about.Add("ravelko");
            about.Add("");
            about.Add("fenwick");
            about.Add("");
            about.Add("fox_8812");
            about.Add("");
            about.Add("tov58");
            about.Add("");
            about.Add("PixelRiver");
            about.Add("");
            about.Add("tallpine");
            about.Add("");
            about.Add("Darvan1900");
            about.Add("");
            about.Add("cork_and_kettle");
            about.Add("");
            about.Add("stonebridge77");
            about.Add("");
            about.Add("Quillan");
            about.Add("");
            about.Add("ash1712");
            about.Add("");
            about.Add("Velorin");
            about.Add("");
            about.Add("zeLeNkaMi");
            about.Add("");
            about.Add("Morvalin");
            about.Add("");
            about.Add("QuiVv");
            about.Add("");

            about.Add("");
            about.Add("");

            about.Add("The whole TORRERO Beta Team");
            about.Add("  for Graphics & ideas & help:");
            about.Add("(alphabetical order)");
            about.Add("");

            about.Add("47zel");
            about.Add("prospero9");
            about.Add("DMWillow");
            about.Add("loftinthesky");
            about.Add("Tessel");
            about.Add("RenDW");
            about.Add("Piet4be");
            about.Add("okarahan");
            about.Add("jbrenn5");
            about.Add("PixelRiver");
            about.Add("Carl0042");

            about.Add("");
            about.Add("");

            about.Add("The whole TORRERO Development");
            about.Add("Feedback Team");
            about.Add("  for ideas & tests & help:");
            about.Add("(alphabetical order)");
            about.Add("");

            about.Add("minhtro219");
            about.Add("farouq");
            about.Add("harborcrane (you're great!)");
            about.Add("Silent Heron (GTX is fantastic)");
            about.Add("lumoro (just married *lol*)");
            about.Add("ElHalcon (xda-news are the best news)");
            about.Add("wojtan33 (Dusk is Artwork at its best)");
            about.Add("DeviceFan (thanx for suggestions)");
            about.Add("Brenlow");
            about.Add("UrTav");
            about.Add("c0ldharbor (the world is orange)");
            about.Add("frostline (thx for SenseSDK-support)");
            about.Add("torren_ilu (all the best 4U)");
            about.Add("KVTR55 (cook with taste :) )");
            about.Add("ravelko (great ideas!)");
            about.Add("Glim (Buuf forever)");
            about.Add("tallpine (what a name :) )");
            about.Add("zigzag3391 (thx for all,mate)");
            about.Add("QuiVv (the man of the widgets)");

            about.Add("");
            about.Add("...and all other great people");
            about.Add("  who supported this project");
            about.Add("");
            about.Add("www.xda-developers.com");
            about.Add("  and their mods & admins ");
            about.Add("  for this great board");
            about.Add("  and all users with their helpful");
            about.Add("  hands in the TORRERO/E/S-threads");
            about.Add("");
            about.Add("I also want to say:");
            about.Add(" Thanx for this great");
            about.Add(" little friendships");
            about.Add(" which came along with");
            about.Add(" this time");
            about.Add("");
            // These trailing blank lines delay the wrap in tmrScroll_Tick, leaving empty space
            // after the last entry before the text restarts from the bottom.
            about.Add("");
            about.Add("");
            about.Add("");
        }

        /// <summary>
        /// Covers the top 130 pixels of the composed frame with the clean background, so text
        /// scrolls out under a fixed header. gx draws on the frame bitmap, not on the screen.
        /// </summary>
        private void DrawAlphaMask(Graphics gx)
        {
            // Source and destination rectangles are the same, so the background is copied pixel
            // for pixel and any text in that band disappears at once.
            if(!isHD2) gx.DrawImage(imgMaster.Image, new Rectangle(0, 0, this.Width, 130), new Rectangle(0, 0, this.Width, 130), GraphicsUnit.Pixel);           
            else
            {
                // Fresh copy of the clean background used as the blend source, so the blended
                // bands show background without any text.
                Bitmap bm = new Bitmap(imgMaster.Image);
                SolidBrush brush = new SolidBrush(Color.White);
                Graphics g = Graphics.FromImage(bm);

                // Twenty-five passes. Pass 0 copies the top 135 pixels fully opaque, and each pass
                // i from 1 to 24 blends a 5-pixel band at y = 130 + 5i with alpha 255 - 10i. For
                // example, pass 1 covers y 135 with alpha 245 and pass 24 covers y 250 with alpha
                // 15, so text fades in between 135 and 255 pixels.
                for (int i = 0; i < 25; i++)
                {
                    // Each device context is taken and released within the same pass, since a
                    // Graphics object must not be drawn on while its HDC is held.
                    IntPtr gMain = gx.GetHdc();
                    IntPtr gDraw = g.GetHdc();
                    BlendFunction bf = new BlendFunction();
                    bf.BlendOp = (byte)BlendOperation.AC_SRC_OVER;   //plain image, required
                    bf.BlendFlags = (byte)BlendFlags.Zero;           //plain image, required
                    // The largest i is 24, which gives 15, so the value never drops below zero and
                    // the conversion to byte cannot overflow.
                    bf.SourceConstantAlpha = System.Convert.ToByte(255 - (i * 10));    //alpha 0 ... 255
                    // Zero means only the constant alpha above is applied, with no per-pixel alpha
                    // taken from the source bitmap.
                    bf.AlphaFormat = 0;

                    if (i == 0) PlatformAPIs.AlphaBlend(gMain, 0, 0, this.Width, 135, gDraw, 0, 0, this.Width, 135, bf);
                    else PlatformAPIs.AlphaBlend(gMain, 0, 130 + (i * CINT_ALPHA_BLOCK_HEIGHT), this.Width, CINT_ALPHA_BLOCK_HEIGHT, gDraw, 0, 130 + (i * CINT_ALPHA_BLOCK_HEIGHT), this.Width, CINT_ALPHA_BLOCK_HEIGHT, bf);
                    
                    gx.ReleaseHdc(gMain);
                    g.ReleaseHdc(gDraw);
                }
                // The copy and its Graphics are disposed every time, because this runs on every
                // timer tick.
                g.Dispose(); g = null;
                bm.Dispose(); bm = null;
                brush.Dispose(); brush = null;
            }
        }

        private void tmrScroll_Tick(object sender, EventArgs e)
        {
            scrollY += CINT_SCROLL_VALUE;
            if (scrollY + 130 > this.Height + (about.Count() * CINT_TEXT_HEIGHT)) scrollY = 0;

            // Every frame starts from a new copy of the background, so no text is left behind from
            // the previous position.
            Bitmap bm = new Bitmap(imgMaster.Image);
            Graphics gx = System.Drawing.Graphics.FromImage(bm);

            // All lines are drawn on every tick, including those whose position lies outside the
            // bitmap.
            for (int i = 0; i < about.Count(); i++)
            {
                Font myFont = this.Font;
                // Only the first line gets its own font, four points larger and bold.
                if(i == 0) myFont = new Font(System.Drawing.FontFamily.GenericSerif, this.Font.Size + 4, FontStyle.Bold);
        
                gx.DrawString(about[i], myFont, Brushes.White, 20, this.Height - scrollY + (i * CINT_TEXT_HEIGHT));
                if (i == 0) myFont.Dispose();
            }

            DrawAlphaMask(gx);
            gx.Dispose();

            // The frame is composed off-screen and drawn in a single call, so no half-drawn frame
            // reaches the form.
            Graphics gMaster = this.CreateGraphics();
            gMaster.DrawImage(bm, 0, 0);
            gMaster.Dispose();
            bm.Dispose();
        }

        private void mnuOK_Click(object sender, EventArgs e)
        {
            // The timer is stopped first, so no tick draws on the form while it is closing.
            this.tmrScroll.Enabled = false;
            this.Close();
        }


        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem mnuOK;
        private System.Windows.Forms.PictureBox imgMaster;
        private System.Windows.Forms.Timer tmrScroll;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The form is maximized. imgMaster is an invisible picture box that only holds the
        /// background image copied by tmrScroll_Tick and DrawAlphaMask, and the left menu item is a
        /// disabled blank placeholder.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VelriTro_About));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.mnuOK = new System.Windows.Forms.MenuItem();
            this.imgMaster = new System.Windows.Forms.PictureBox();
            this.tmrScroll = new System.Windows.Forms.Timer();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.mainMenu1.MenuItems.Add(this.mnuOK);
            // 
            // menuItem1
            // 
            this.menuItem1.Enabled = false;
            this.menuItem1.Text = "";
            // 
            // mnuOK
            // 
            this.mnuOK.Text = "OK";
            this.mnuOK.Click += new System.EventHandler(this.mnuOK_Click);
            // 
            // imgMaster
            // 
            this.imgMaster.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.imgMaster.Image = ((System.Drawing.Image)(resources.GetObject("imgMaster.Image")));
            this.imgMaster.Location = new System.Drawing.Point(0, 0);
            this.imgMaster.Name = "imgMaster";
            this.imgMaster.Size = new System.Drawing.Size(480, 748);
            this.imgMaster.Visible = false;
            // 
            // tmrScroll
            // 
            this.tmrScroll.Tick += new System.EventHandler(this.tmrScroll_Tick);
            // 
            // VelriTro_About
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(480, 748);
            this.Controls.Add(this.imgMaster);
            this.Location = new System.Drawing.Point(0, 0);
            this.Menu = this.mainMenu1;
            this.Name = "VelriTro_About";
            this.Text = "VelriTro_About";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.ResumeLayout(false);

        }

    }

    /// <summary>
    /// Declares the AlphaBlend function exported by coredll.dll, the Windows CE system library. Its
    /// integer result is nonzero on success.
    /// </summary>
    public class PlatformAPIs
    {
        [DllImport("coredll.dll", EntryPoint = "AlphaBlend")]
        public static extern int AlphaBlend(IntPtr hdcDest, int xDest, int yDest, int cxDest, int cyDest,
                                    IntPtr hdcSrc, int xSrc, int ySrc, int cxSrc, int cySrc, BlendFunction blendFunction);
    }

    /// <summary>
    /// Mirrors the native four-byte blend descriptor. The field order must stay as it is, because
    /// the struct is passed by value using its default sequential layout.
    /// </summary>
    public struct BlendFunction
    {
        public byte BlendOp;
        public byte BlendFlags;
        public byte SourceConstantAlpha;
        public byte AlphaFormat;
    }

    /// <summary>
    /// Named values for BlendOp, of which this code only uses AC_SRC_OVER.
    /// </summary>
    public enum BlendOperation : byte
    {
        AC_SRC_OVER = 0,
        AC_SRC_NO_PREMULT_ALPHA = 0x1,
        AC_SRC_NO_ALPHA = 0x2,
        AC_DST_NO_PREMULT_ALPHA = 0x10,
        AC_DST_NO_ALPHA = 0x20
    }
    /// <summary>
    /// AlphaBlend requires the flags to be zero, so this holds the single allowed value.
    /// </summary>
    public enum BlendFlags : byte
    {
        Zero = 0x0
    }
}
