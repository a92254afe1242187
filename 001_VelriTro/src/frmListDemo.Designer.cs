using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using StedySoft.SenseSDK;
using Microsoft.Win32;
using System.Linq;
using Microsoft.WindowsCE.Forms;
using Microsoft.WindowsMobile.PocketOutlook;
using System.Runtime.InteropServices;
using Ionic.Zip;

namespace VelriTro
{
    /// <summary>
    /// main form with panels
    /// </summary>
    public partial class frmListDemo : Form
    {
        private System.ComponentModel.IContainer components;
        private StedySoft.SenseSDK.SenseHeaderControl senseHeaderCtrl;
        private StedySoft.SenseSDK.SenseListControl senseListCtrl;
        private System.Windows.Forms.MainMenu mnuMain;
        private System.Windows.Forms.MenuItem mnuMenu;
        private MenuItem mnuExit;
        private MenuItem mnuControls;
        private MenuItem mnuSaveBaseline;
        private MenuItem mnuSep;
        private MenuItem mnuRunMode;
        private MenuItem mnuSaveSettings;
        private MenuItem mnuSaveLayout;
        private MenuItem mnuStoreRestoreSettings;
        private MenuItem mnuSaveFullSense;
        private MenuItem mnuSaveFullTheme;
        private MenuItem mnuRemoveItem;
        private MenuItem mnuSep2;
        private MenuItem mnuAbout;
        private InputPanel sip;

        private bool _processEntireButton;
        private bool globalExitZuMachen = false;
        private bool isRunModeImmediately = false;
        public VelriTro_Language lang = new VelriTro_Language();

        private int tiefe = 0;
        private string[] copyargs;
        private bool isSaveLayoutArgument = false;
        private bool isSaveOnlySettingsArgument = false;
        private bool isSwitchModeArgument = false;
        private bool isSwitchModeDirect = false;
        private int dwSwitchModeDirect = 0;

        private bool wasSwitchedFromAutoToManually = false;
        private int globalintretrycounterinitial = 0;
        private int globalintretrycounterscheduled = 0;
        private int globalintretrycounterweather = 0;
        private int globalintretrycounteralloff = 0;

        // SIP
        private InputPanel inputPanel1;

        // mode definition
        private int currentMode;
        private SensePanelMoreItem globalItmMoreSettingsProfileNames;
        private SensePanelButtonItem globalButtonShowNextSchedules;
        private SensePanelButtonItem globalButtonApplyChosenMode;
        private bool globalWarInEinemMoreItem;
        private bool globalGeradeExitgeklickt;
        private int SAVEMYDAYWhitelistIndex = 0;
        private int GOODNITEWhitelistIndex = 0;
        private int SPARETIMEWhitelistIndex = 0;
        private int WORK4MEWhitelistIndex = 0;

        private int state33oo = 0;
        private SensePanelOnOffItem lastWallpaperSender;

        private bool isSkinnerModeActive = false;
        private int dwTemporaryModeActive = 0;
        private int dwCHTSLoggingActive = 0;
        private int MasterDebugActive = 0;

        private bool isOnlyCHTESettings2Save;
        private bool isFullSense2Save;
        private bool isFullTheme2Save;

        // baseline Mode
        private bool isBaselineSaved;
        private bool saveBaselineNow;
        private bool baselineFilesFound;

        private bool wasNurDirectoryWahl;

        private bool saveLayoutLikeBaselineNow;

        // share
        private bool prepare4ShareLoaded;

        // beta mode
        private int dwBetaMode = 0;

        private SensePanelMoreItem itmMainInvisibleRunMode;
        private SensePanelMoreItem itmMainInvisibleLayout;
        private SensePanelMoreItem itmMainInvisibleStoreRestoreSettings;
        private SensePanelMoreItem itmMainLocationEvents;

        private bool IAlreadySaidYes = false;
        private bool isCurrentModeMoreItemShown = false;
        private bool fillOnlyArray;             // yes/no

        // save layout (from main menu)
        private bool isButtonSaveOnlyLayoutClicked;

        private int positionWoWidgetsInManilaFilesArrayAufhoeren = 0;

        private bool istRekursiverOnWallpaperAufruf;

        private object lastSenderOfSelectApplication;

        private Image temp_img;
        // sip offset
        private int _sipOffset;
        private bool mSelectingApplication;


        [DllImport("coredll.dll", EntryPoint = "KernelIoControl")]
        public static extern int KernelIoControl(int dwIoControlCode, IntPtr lpInBuf, int nInBufSize, IntPtr lpOutBuf, int nOutBufSize, ref int lpBytesReturned);

        [DllImport("CoreDll.DLL", EntryPoint = "SetPowerRequirement", SetLastError = true)]
        public static extern IntPtr SetPowerRequirement(string pvDevice, int DeviceState, int DeviceFlags, IntPtr pvSystemState, int StateFlags);


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// create main window
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.senseHeaderCtrl = new SenseHeaderControl();
            this.senseListCtrl = new SenseListControl();
            this.mnuMain = new MainMenu();
            this.mnuMenu = new System.Windows.Forms.MenuItem();
            this.mnuControls = new System.Windows.Forms.MenuItem();
            this.mnuSaveBaseline = new System.Windows.Forms.MenuItem();
            this.mnuSep = new System.Windows.Forms.MenuItem();
            this.mnuRunMode = new System.Windows.Forms.MenuItem();
            this.mnuSaveFullSense = new System.Windows.Forms.MenuItem();
            this.mnuSaveFullTheme = new System.Windows.Forms.MenuItem();
            this.mnuSaveLayout = new System.Windows.Forms.MenuItem();
            this.mnuSaveSettings = new System.Windows.Forms.MenuItem();
            this.mnuStoreRestoreSettings = new System.Windows.Forms.MenuItem();
            this.GotFocus += new System.EventHandler(this.CHTS_MainWindow_GotFocus);
            this.Activated += new System.EventHandler(this.CHTS_MainWindow_GotFocus);
            this.mnuRemoveItem = new System.Windows.Forms.MenuItem();
            this.mnuSep2 = new System.Windows.Forms.MenuItem();
            this.mnuAbout = new System.Windows.Forms.MenuItem();
            this.mnuExit = new System.Windows.Forms.MenuItem();
            this.sip = new InputPanel(this.components);
            this.SuspendLayout();
            //
            // senseHeaderCtrl
            //
            this.senseHeaderCtrl.Dock = System.Windows.Forms.DockStyle.Top;
            this.senseHeaderCtrl.Location = new System.Drawing.Point(0, 0);
            this.senseHeaderCtrl.Name = "senseHeaderCtrl";
            this.senseHeaderCtrl.Size = new System.Drawing.Size(240, 25);
            this.senseHeaderCtrl.TabIndex = 0;
            this.senseHeaderCtrl.Text = "VelriTro";
            //
            // senseListCtrl
            //
            this.senseListCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.senseListCtrl.FocusedItem = null;
            this.senseListCtrl.IsSecondaryScrollType = false;
            this.senseListCtrl.Location = new System.Drawing.Point(0, 25);
            this.senseListCtrl.MinimumMovement = 15;
            this.senseListCtrl.Name = "senseListCtrl";
            this.senseListCtrl.ShowScrollIndicator = true;
            this.senseListCtrl.Size = new System.Drawing.Size(240, 243);
            this.senseListCtrl.Springback = 0.35F;
            this.senseListCtrl.TabIndex = 1;
            this.senseListCtrl.ThreadSleep = 100;
            this.senseListCtrl.TopIndex = 0;
            this.senseListCtrl.Velocity = 0.9F;
            //
            // mnuMain
            //
            this.mnuMain.MenuItems.Add(this.mnuMenu);
            this.mnuMain.MenuItems.Add(this.mnuExit);
            //
            // mnuMenu
            //
            this.mnuMenu.MenuItems.Add(this.mnuRunMode);
            this.mnuMenu.MenuItems.Add(this.mnuSaveSettings);
            this.mnuMenu.MenuItems.Add(this.mnuStoreRestoreSettings);
            this.mnuMenu.MenuItems.Add(this.mnuSep);

            this.mnuMenu.MenuItems.Add(this.mnuSaveFullSense);

            int dwBetaMode = 0;
            try
            {
                RegistryKey Reg = Registry.CurrentUser.CreateSubKey("Software\\VelriTro\\Settings");
                dwBetaMode = (int)Reg.GetValue("OnOffSettingsBetaMode", 0);
                Reg.Close();
            }
            catch
            {
                dwBetaMode = 0;
            }

            if (dwBetaMode != 0)
            {
                this.mnuMenu.MenuItems.Add(this.mnuSaveFullTheme);
            }

            this.mnuMenu.MenuItems.Add(this.mnuSep2);

            this.mnuMenu.MenuItems.Add(this.mnuSaveLayout);

            this.mnuMenu.MenuItems.Add(this.mnuSaveBaseline);

            this.mnuMenu.MenuItems.Add(this.mnuAbout);
            this.mnuMenu.MenuItems.Add(this.mnuControls);
            this.mnuMenu.MenuItems.Add("Date/Time", new System.EventHandler(this.mnuDateTime_Click));
            this.mnuMenu.MenuItems.Add(this.mnuRemoveItem);
            this.mnuControls.Text = "Controls";
            this.mnuControls.Click += new System.EventHandler(this.mnuControls_Click);
            this.mnuRemoveItem.Text = "Remove Item";
            this.mnuRemoveItem.Click += new System.EventHandler(this.mnuRemoveItem_Click);
            this.mnuMenu.Text = "Menu";


            // save baseline
            this.mnuSaveBaseline.Text = "Save Baseline";
            this.mnuSaveBaseline.Click += new System.EventHandler(this.mnuSaveBaseline_Click);

            this.mnuSep.Text = "-";

            this.mnuRunMode.Text = "Define CHTS Run-Mode";
            this.mnuRunMode.Click += new System.EventHandler(this.mnuRunMode_Click);

            this.mnuSaveLayout.Text = "Save Layout";
            this.mnuSaveLayout.Click += new System.EventHandler(this.mnuSaveLayout_Click);

            this.mnuSaveFullTheme.Text = "Full Theme Backup";
            this.mnuSaveFullTheme.Click += new System.EventHandler(this.mnuSaveFullTheme_Click);

            this.mnuSaveFullSense.Text = "Full Sense Backup";
            this.mnuSaveFullSense.Click += new System.EventHandler(this.mnuSaveFullSense_Click);

            this.mnuStoreRestoreSettings.Text = "Store + Restore Settings";
            this.mnuStoreRestoreSettings.Click += new System.EventHandler(this.mnuStoreRestoreSettings_Click);


            this.mnuSaveSettings.Text = "Save & Apply Settings";
            this.mnuSaveSettings.Click += new System.EventHandler(this.mnuSaveSettings_Click);

            //
            // mnuSep2
            //
            this.mnuSep2.Text = "-";


            this.mnuAbout.Text = "About...";
            this.mnuAbout.Click += new System.EventHandler(this.mnuAbout_Click);
            //
            // mnuExit
            //
            this.mnuExit.Text = "Exit";
            this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
            //
            // frmListDemo
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.senseListCtrl);
            this.Controls.Add(this.senseHeaderCtrl);
            this.Menu = this.mnuMain;
            this.Name = "frmListDemo";
            this.Text = "VelriTro";
            this.Load += new System.EventHandler(this.frmListDemo_Load);
            this.Closed += new System.EventHandler(this.frmListDemo_Closed);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmListDemo_Closing);
            this.ResumeLayout(false);
        }   //InitializeComponent

    }// class frmListDemo
}   // namespace VelriTro
