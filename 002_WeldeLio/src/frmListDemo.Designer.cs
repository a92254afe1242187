using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using StedySoft.SenseSDK;
using Microsoft.Win32;
using Microsoft.WindowsCE.Forms;
using WeldeLio_Language = VelriTro.VelriTro_Language;

namespace WeldeLio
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
        private MenuItem mnuBackupRestoreSettings;
        private MenuItem mnuXCellList;
        private MenuItem mnuLocoReminder;
        private InputPanel sip;

        private bool _processEntireButton;
        private bool _buttonAnimation = true;
        private int _itmCounter = -1;
        private bool globalExitZuMachen = false;
        private bool globalLocaZumSchlussSchonGerufen = false;
        public WeldeLio_Language lang = null;

        private string[] copyargs;
        private bool isParameterOnlyLocoReminder = false;
        private bool isMachCellInstalled = false;

        public string nameLangExit = "Exit";
        public string nameLangMenu = "Menu";

        // registry
        private RegistryKey regkeyWeldeLio;
        private RegistryKey regkeyWeldeLioLocation;
        private RegistryKey regkeyWeldeLioRecord;
        private RegistryKey regkeyWeldeLioNames;
        private RegistryKey regkeyWeldeLioSettings;
        private RegistryKey regkeyWeldeLioCurrentWlan;
        private RegistryKey regkeyWeldeLioLocationWlan;
        private RegistryKey regkeyWeldeLioXCell;
        private RegistryKey regkeyWeldeLioLocoReminder;
        private RegistryKey regkeyTempNamesSub;
        private RegistryKey regkeyCHTS;
        private RegistryKey regkeyManila;
        private string instDir = "";

        // current state
        private int curLocationMode;
        private int curWifiLocationMode;
        private string curLocationName = "?";
        private string curLocationTowerId = "?";
        private string curLocationIcon = "";
        private int curStateCellMinimumTimeout;
        private int curStateTimeout;
        private int curStateTimeoutIdle;
        private int curLocationActivation;
        private int curGoodNiteMode;
        private int curLocaLogging;
        private int curIdentifyReason;
        private byte bytecurIdentifyReason;
        private byte byteIdentifyReasonvergleich;

        private int setNewRecordStarted;
        private int setRecordEndHigh;
        private int setRecordEndLow;
        private int setRecordEndTimeout;
        private int setRecordCellTimeout;
        private int saveCellTimeout;
        private int saveCellTimeoutIdle;

        private bool isLookUpCellActive;
        private bool isRecordCellActive;
        private bool isLookUpWifiActive;
        private bool isLookupWifiIfXCellActive;

        // main list
        private List<SensePanelMoreItem> globalMainMoreItemList = new List<SensePanelMoreItem>();
        private List<string> locoNameList = new List<string>();
        private SensePanelMoreItem itmMainInvisibleBackupRestoreSettings;
        private SensePanelMoreItem itmMainInvisibleXCell;
        private SensePanelMoreItem itmMainInvisibleLocoReminder;
        private SensePanelDividerItem topDividerItem1;
        private SensePanelDividerItem topDividerItem2;

        private int globalComboHeight;
        private int globalOnOffHeight;
        private int globalNumBigHeight;
        private int globalMoreHeight;
        private int globalCheckboxHeight;

        private Image temp_img;
        // sip offset
        private int _sipOffset;


        public frmListDemo(string[] args)
        {
            copyargs = args;
            InitializeComponent();
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // Not from the device: Mono raises Load inside OnCreateControl and then sets the menu of the window, which
        // fails when Load has already ended the program (no Sense / VelriTro found, "Yes"); the form is gone then.
        protected override void OnCreateControl()
        {
            try { base.OnCreateControl(); }
            catch (NullReferenceException) { if (!IsDisposed) throw; }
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
            this.mnuBackupRestoreSettings = new System.Windows.Forms.MenuItem();
            this.mnuXCellList = new System.Windows.Forms.MenuItem();
            this.mnuLocoReminder = new System.Windows.Forms.MenuItem();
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
            this.senseHeaderCtrl.Text = "WeldeLio";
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
            this.mnuMenu.MenuItems.Add(this.mnuBackupRestoreSettings);
            this.mnuMenu.MenuItems.Add(this.mnuXCellList);
            this.mnuMenu.MenuItems.Add(this.mnuLocoReminder);
            this.mnuMenu.Text = "Menu";

            this.mnuBackupRestoreSettings.Text = "Backup + Restore Settings";
            this.mnuBackupRestoreSettings.Click += new System.EventHandler(this.mnuBackupRestoreSettings_Click);

            this.mnuXCellList.Text = "X-Cell List";
            this.mnuXCellList.Click += new System.EventHandler(this.mnuXCellList_Click);

            this.mnuLocoReminder.Text = "LocoReminder";
            this.mnuLocoReminder.Click += new System.EventHandler(this.mnuLocoReminder_Click);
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
            this.Text = "WeldeLio";
            this.Load += new System.EventHandler(this.frmListDemo_Load);
            this.Closed += new System.EventHandler(this.frmListDemo_Closed);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmListDemo_Closing);
            this.ResumeLayout(false);
        }   //InitializeComponent

    }// class frmListDemo
}   // namespace WeldeLio
