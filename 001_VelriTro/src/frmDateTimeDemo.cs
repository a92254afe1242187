/*
 * Demo form that shows the current local time, the long date and the daylight time-zone name, and
 * lets the user change the date through a calendar dialog. InitializeComponent builds the header,
 * the time control and two panel buttons, and Load fills them from the current time. The date
 * button keeps its date only as text, and its click handler parses that text back into a DateTime.
 */
namespace VelriTro {
    using System;

    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Drawing;

    using StedySoft.SenseSDK;
    using StedySoft.SenseSDK.DrawingCE;

    using StedySoft.SenseSDK.DrawingCE.SenseAPIs;

    public class frmDateTimeDemo : System.Windows.Forms.Form {
        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu mnuMain;
        private System.Windows.Forms.MenuItem mnuClose;
        private StedySoft.SenseSDK.SenseHeaderControl shCtrl;
        private StedySoft.SenseSDK.SenseTimeFSControl fsTime;
        private myPanelButton pbDate;
        private myPanelButton pbCity;
        #endregion

        protected override void Dispose(bool disposing) {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #region 組建工程師產生的程式碼
        /// <summary>
        /// 此為設計工具支援所必須的方法 - 請勿使用程式碼編輯器修改此
        /// 方法的內容。
        /// </summary>
        private void InitializeComponent() {
            this.mnuMain = new System.Windows.Forms.MainMenu();
            this.mnuClose = new System.Windows.Forms.MenuItem();
            this.shCtrl = new StedySoft.SenseSDK.SenseHeaderControl();
            this.fsTime = new StedySoft.SenseSDK.SenseTimeFSControl();
            this.pbDate = new myPanelButton();
            this.pbCity = new myPanelButton();
            this.SuspendLayout();
            // 
            // mnuMain
            // 
            this.mnuMain.MenuItems.Add(this.mnuClose);
            // 
            // mnuClose
            // 
            this.mnuClose.Text = "Close";
            this.mnuClose.Click += new System.EventHandler(this.mnuClose_Click);
            // 
            // shCtrl
            // 
            this.shCtrl.Dock = System.Windows.Forms.DockStyle.Top;
            this.shCtrl.Location = new System.Drawing.Point(0, 0);
            this.shCtrl.Name = "shCtrl";
            this.shCtrl.Size = new System.Drawing.Size(240, 25);
            this.shCtrl.TabIndex = 1;
            this.shCtrl.Text = "Local Time & Date";
            // 
            // fsTime
            // 
            this.fsTime.Location = new System.Drawing.Point(11, 39);
            this.fsTime.Name = "fsTime";
            this.fsTime.Size = new System.Drawing.Size(219, 84);
            this.fsTime.TabIndex = 2;
            // 
            // pbDate
            // 
            this.pbDate.Location = new System.Drawing.Point(0, 139);
            this.pbDate.Name = "pbDate";
            this.pbDate.PrimaryText = "Date";
            this.pbDate.ShowBottomSeparator = true;
            this.pbDate.Size = new System.Drawing.Size(240, 36);
            this.pbDate.TabIndex = 3;
            this.pbDate.ShowTopSeparator = true;
            // 
            // pbCity
            // 
            this.pbCity.Enabled = false;
            this.pbCity.Location = new System.Drawing.Point(0, 175);
            this.pbCity.Name = "pbCity";
            this.pbCity.PrimaryText = "City";
            this.pbCity.ShowBottomSeparator = true;
            this.pbCity.Size = new System.Drawing.Size(240, 36);
            this.pbCity.TabIndex = 4;
            this.pbCity.ShowTopSeparator = false;
            // 
            // frmDateTimeDemo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.pbCity);
            this.Controls.Add(this.pbDate);
            this.Controls.Add(this.fsTime);
            this.Controls.Add(this.shCtrl);
            this.Menu = this.mnuMain;
            this.Name = "frmDateTimeDemo";
            this.Text = "SenseSDK Demo2";
            this.Load += new System.EventHandler(this.frmDateTimeDemo_Load);
            this.Resize += new System.EventHandler(this.frmDateTimeDemo_Resize);
            this.ResumeLayout(false);
        }

        #endregion

        public frmDateTimeDemo() {
            //
            // 此為 Windows Form Designer 支援所必要的
            //
            InitializeComponent();
        }

        /// <summary>
        /// Reads the clock once, so the time control and the date text come from the same moment.
        /// </summary>
        private void frmDateTimeDemo_Load(object sender, EventArgs e) {
            DateTime now = DateTime.Now;

            this.BackColor = SenseColors.List_Background;

            this.fsTime.Value = new StedySoft.SenseSDK.Time(now);

            // Written in the long date format so that pbDate_Click can read it back with the "D"
            // pattern.
            this.pbDate.SecondaryText = now.ToLongDateString();
            this.pbDate.Click += new EventHandler(pbDate_Click);

            // pbCity is disabled in InitializeComponent, so it only displays this name.
            this.pbCity.SecondaryText = TimeZone.CurrentTimeZone.DaylightName;
        }

        private void frmDateTimeDemo_Resize(object sender, EventArgs e) {
            // Centers the time control horizontally: a width of 240 with a control width of 219
            // gives 120 - 109 = 11, matching its designer position.
            this.fsTime.Left = this.Width / 2 - this.fsTime.Width / 2;
            this.pbDate.Width = this.Width;
            this.pbCity.Width = this.Width;
        }

        private void pbDate_Click(object sender, EventArgs e) {
            // Passing null as the provider parses with the current culture's long date pattern; if
            // the text no longer matches that pattern, ParseExact throws a FormatException.
            DateTime date = DateTime.ParseExact((sender as myPanelButton).SecondaryText, "D", null);
            // The dialog edits date through ref, and the text is updated only when the dialog
            // returns OK.
            if (SenseCalendarBox.Show(ref date) == DialogResult.OK) {
                (sender as myPanelButton).SecondaryText = date.ToLongDateString();
            }
        }

        private void mnuClose_Click(object sender, EventArgs e) {
            // Detaches the click handler attached in Load before closing.
            this.pbDate.Click -= new EventHandler(pbDate_Click);
            this.Close();
        }
    }
}
