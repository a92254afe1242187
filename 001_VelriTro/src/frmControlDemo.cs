/*
 * Demo form that shows one of each SenseSDK control, fills the combo box when it loads, and
 * records how far the soft input panel would cover the textbox. InitializeComponent builds and
 * places the controls, the Load handler then sets the colors, the combo items and the input-panel
 * hook, and the Close menu item ends the form.
 */
namespace VelriTro {
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Drawing;

    using StedySoft.SenseSDK;
    using StedySoft.SenseSDK.DrawingCE;

    public class frmControlDemo : System.Windows.Forms.Form, IPaintControl {
		#region Windows Form Designer generated code
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu mnuMain;
        private System.Windows.Forms.MenuItem mnuClose;
        private Microsoft.WindowsCE.Forms.InputPanel sip;
        private StedySoft.SenseSDK.SenseButtonControl senseButtonControl1;
        private StedySoft.SenseSDK.SenseCheckboxControl senseCheckboxControl1;
        private StedySoft.SenseSDK.SenseOnOffControl senseOnOffControl1;
        private StedySoft.SenseSDK.SenseRadioControl senseRadioControl1;
        private StedySoft.SenseSDK.SenseRadioControl senseRadioControl2;
        private StedySoft.SenseSDK.SenseLabelControl senseLabelControl1;
        private StedySoft.SenseSDK.SenseTrackbarControl senseTrackbarControl1;
        private StedySoft.SenseSDK.SenseComboControl senseComboControl1;
        private StedySoft.SenseSDK.SenseTextboxControl senseTextboxControl1;
        private StedySoft.SenseSDK.SenseNumericControl senseNumericControl1;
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
            this.components = new System.ComponentModel.Container();
            this.mnuMain = new System.Windows.Forms.MainMenu();
            this.mnuClose = new System.Windows.Forms.MenuItem();
            this.sip = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
            this.senseButtonControl1 = new StedySoft.SenseSDK.SenseButtonControl();
            this.senseCheckboxControl1 = new StedySoft.SenseSDK.SenseCheckboxControl();
            this.senseOnOffControl1 = new StedySoft.SenseSDK.SenseOnOffControl();
            this.senseRadioControl1 = new StedySoft.SenseSDK.SenseRadioControl();
            this.senseRadioControl2 = new StedySoft.SenseSDK.SenseRadioControl();
            this.senseLabelControl1 = new StedySoft.SenseSDK.SenseLabelControl();
            this.senseTrackbarControl1 = new StedySoft.SenseSDK.SenseTrackbarControl();
            this.senseComboControl1 = new StedySoft.SenseSDK.SenseComboControl();
            this.senseTextboxControl1 = new StedySoft.SenseSDK.SenseTextboxControl();
            this.senseNumericControl1 = new StedySoft.SenseSDK.SenseNumericControl();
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
            // senseButtonControl1
            // 
            this.senseButtonControl1.Location = new System.Drawing.Point(12, 175);
            this.senseButtonControl1.Name = "senseButtonControl1";
            this.senseButtonControl1.Size = new System.Drawing.Size(217, 28);
            this.senseButtonControl1.TabIndex = 8;
            this.senseButtonControl1.Text = "senseButtonControl1";
            // 
            // senseCheckboxControl1
            // 
            this.senseCheckboxControl1.Location = new System.Drawing.Point(8, 8);
            this.senseCheckboxControl1.Name = "senseCheckboxControl1";
            this.senseCheckboxControl1.Size = new System.Drawing.Size(168, 19);
            this.senseCheckboxControl1.Status = StedySoft.SenseSDK.ItemStatus.Unchecked;
            this.senseCheckboxControl1.TabIndex = 0;
            this.senseCheckboxControl1.Text = "senseCheckboxControl1";
            // 
            // senseOnOffControl1
            // 
            this.senseOnOffControl1.Location = new System.Drawing.Point(184, 8);
            this.senseOnOffControl1.Name = "senseOnOffControl1";
            this.senseOnOffControl1.Size = new System.Drawing.Size(48, 34);
            this.senseOnOffControl1.Status = StedySoft.SenseSDK.ItemStatus.Checked;
            this.senseOnOffControl1.TabIndex = 3;
            // 
            // senseRadioControl1
            // 
            this.senseRadioControl1.GroupName = "g1";
            this.senseRadioControl1.Location = new System.Drawing.Point(9, 36);
            this.senseRadioControl1.Name = "senseRadioControl1";
            this.senseRadioControl1.Size = new System.Drawing.Size(143, 18);
            this.senseRadioControl1.Status = StedySoft.SenseSDK.ItemStatus.Unchecked;
            this.senseRadioControl1.TabIndex = 1;
            this.senseRadioControl1.Text = "senseRadioControl1";
            // 
            // senseRadioControl2
            // 
            this.senseRadioControl2.GroupName = "g1";
            this.senseRadioControl2.Location = new System.Drawing.Point(9, 56);
            this.senseRadioControl2.Name = "senseRadioControl2";
            this.senseRadioControl2.Size = new System.Drawing.Size(143, 18);
            this.senseRadioControl2.Status = StedySoft.SenseSDK.ItemStatus.Checked;
            this.senseRadioControl2.TabIndex = 2;
            this.senseRadioControl2.Text = "senseRadioControl2";
            // 
            // senseLabelControl1
            // 
            this.senseLabelControl1.Location = new System.Drawing.Point(9, 83);
            this.senseLabelControl1.Name = "senseLabelControl1";
            this.senseLabelControl1.Size = new System.Drawing.Size(223, 16);
            this.senseLabelControl1.TabIndex = 5;
            this.senseLabelControl1.Text = "senseLabelControl1";
            this.senseLabelControl1.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            // 
            // senseTrackbarControl1
            // 
            this.senseTrackbarControl1.Location = new System.Drawing.Point(11, 215);
            this.senseTrackbarControl1.Name = "senseTrackbarControl1";
            this.senseTrackbarControl1.Size = new System.Drawing.Size(217, 16);
            this.senseTrackbarControl1.TabIndex = 9;
            this.senseTrackbarControl1.Value = 50;
            // 
            // senseComboControl1
            // 
            this.senseComboControl1.Location = new System.Drawing.Point(9, 138);
            this.senseComboControl1.MaxDropdowns = 4;
            this.senseComboControl1.Name = "senseComboControl1";
            this.senseComboControl1.Size = new System.Drawing.Size(223, 28);
            this.senseComboControl1.TabIndex = 7;
            // 
            // senseTextboxControl1
            // 
            this.senseTextboxControl1.AcceptsReturn = false;
            this.senseTextboxControl1.AcceptsTab = false;
            this.senseTextboxControl1.HideSelection = true;
            this.senseTextboxControl1.Location = new System.Drawing.Point(9, 100);
            this.senseTextboxControl1.MaxLength = 32767;
            this.senseTextboxControl1.Multiline = false;
            this.senseTextboxControl1.Name = "senseTextboxControl1";
            this.senseTextboxControl1.PasswordChar = '\0';
            this.senseTextboxControl1.ReadOnly = false;
            this.senseTextboxControl1.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.senseTextboxControl1.Size = new System.Drawing.Size(223, 26);
            this.senseTextboxControl1.TabIndex = 6;
            this.senseTextboxControl1.Text = "senseTextboxControl1";
            this.senseTextboxControl1.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.senseTextboxControl1.WordWrap = false;
            // 
            // senseNumericControl1
            // 
            this.senseNumericControl1.Location = new System.Drawing.Point(193, 48);
            this.senseNumericControl1.Maximum = 99;
            this.senseNumericControl1.Minimum = 0;
            this.senseNumericControl1.Name = "senseNumericControl1";
            this.senseNumericControl1.Size = new System.Drawing.Size(39, 35);
            this.senseNumericControl1.TabIndex = 10;
            this.senseNumericControl1.Value = 0;
            // 
            // frmControlDemo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.senseNumericControl1);
            this.Controls.Add(this.senseTextboxControl1);
            this.Controls.Add(this.senseComboControl1);
            this.Controls.Add(this.senseTrackbarControl1);
            this.Controls.Add(this.senseLabelControl1);
            this.Controls.Add(this.senseRadioControl2);
            this.Controls.Add(this.senseRadioControl1);
            this.Controls.Add(this.senseOnOffControl1);
            this.Controls.Add(this.senseCheckboxControl1);
            this.Controls.Add(this.senseButtonControl1);
            this.Menu = this.mnuMain;
            this.Name = "frmControlDemo";
            this.Text = "SenseSDK Demo1";
            this.Load += new System.EventHandler(this.frmControlDemo_Load);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Pixels by which the textbox's bottom edge extends below the area the input panel leaves
        /// visible; 0 while the panel is disabled.
        /// </summary>
        private int _sipOffset;

        public frmControlDemo() {
            //
            // 此為 Windows Form Designer 支援所必要的
            //
            InitializeComponent();
        }

        private void frmControlDemo_Load(object sender, EventArgs e) {
            // Uses the textbox's Handle, so the window handle must exist, which holds once the
            // form is loading.
            SIP.Enable(this.senseTextboxControl1.Handle);
            this.BackColor = SenseColors.List_Background;

            // Adds ten items, numbered 1 to 10, each pairing a display text with a value text.
            for (int i = 1; i <= 10; i++) {
                this.senseComboControl1.Items.Add(new SenseComboControl.Item("Text for #" + i.ToString(), "Value:=" + i.ToString()));
            }
            // Index 3 is the fourth item added, "Text for #4", so it must follow the loop that
            // fills the list.
            this.senseComboControl1.SelectedIndex = 3;

            // Hooked after the form loads, so the handler runs only when the panel later changes
            // state.
            this.sip.EnabledChanged += new EventHandler(sip_EnabledChanged);
        }

        private void sip_EnabledChanged(object sender, EventArgs e) {
            if (this.sip.Enabled) {
                Rectangle controlRect = this.senseTextboxControl1.RectangleToScreen(this.senseTextboxControl1.ClientRectangle);
                // An offset is stored only when the textbox touches the visible desktop and its
                // bottom lies past that area's height; otherwise the previous value stays.
                if (controlRect.IntersectsWith(this.sip.VisibleDesktop)) {
                    controlRect = this.senseTextboxControl1.RectangleToScreen(this.senseTextboxControl1.ClientRectangle);
                    if (controlRect.Bottom > this.sip.VisibleDesktop.Height) {
                        // For example, a visible height of 180 and a control bottom of 226 give an
                        // offset of 46.
                        _sipOffset = Math.Abs(this.sip.VisibleDesktop.Height - controlRect.Bottom);
                    }
                }
            }
            else {
                _sipOffset = 0;
            }
        }

        private void mnuClose_Click(object sender, EventArgs e) {
            this.Close();
        }

        /// <summary>
        /// Makes the protected OnPaint and OnPaintBackground callable from outside the form through
        /// IPaintControl.
        /// </summary>
        public void InvokePaint(PaintEventArgs e) {
            this.OnPaint(e);
        }

        public void InvokePaintBackground(PaintEventArgs e) {
            this.OnPaintBackground(e);
        }
    }
}
