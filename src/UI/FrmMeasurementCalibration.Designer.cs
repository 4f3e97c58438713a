namespace Belrorel.Library.MVC.UI
{
    partial class FrmMeasurementCalibration
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_TlpMain = new Belrorel.Library.MiniControl.MiniTableLayoutPanel();
            this.m_LblTitle = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_LblCalibratedLength = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_TxtCalibratedLength = new Belrorel.Library.MiniControl.MiniTextBox();
            this.m_BtnCalibrate = new Belrorel.Library.MiniControl.MiniButton();
            this.m_BtnClose = new Belrorel.Library.MiniControl.MiniButton();
            this.m_LblTips = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_TlpMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_TlpMain
            // 
            this.m_TlpMain.AutoConfig = true;
            this.m_TlpMain.ColumnCount = 2;
            this.m_TlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.m_TlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.m_TlpMain.Controls.Add(this.m_LblTitle, 0, 0);
            this.m_TlpMain.Controls.Add(this.m_LblCalibratedLength, 0, 2);
            this.m_TlpMain.Controls.Add(this.m_TxtCalibratedLength, 0, 3);
            this.m_TlpMain.Controls.Add(this.m_BtnCalibrate, 0, 5);
            this.m_TlpMain.Controls.Add(this.m_BtnClose, 1, 5);
            this.m_TlpMain.Controls.Add(this.m_LblTips, 0, 1);
            this.m_TlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_TlpMain.Location = new System.Drawing.Point(0, 0);
            this.m_TlpMain.Name = "m_TlpMain";
            this.m_TlpMain.RowCount = 6;
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 42F));
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 80F));
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 42F));
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 42F));
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 55F));
            this.m_TlpMain.Size = new System.Drawing.Size(240, 277);
            this.m_TlpMain.TabIndex = 0;
            // 
            // m_LblTitle
            // 
            this.m_LblTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.m_LblTitle.AutoConfig = true;
            this.m_LblTitle.AutoShrinkFontSize = false;
            this.m_LblTitle.AutoSize = true;
            this.m_TlpMain.SetColumnSpan(this.m_LblTitle, 2);
            this.m_LblTitle.Location = new System.Drawing.Point(3, 15);
            this.m_LblTitle.Name = "m_LblTitle";
            this.m_LblTitle.Size = new System.Drawing.Size(234, 12);
            this.m_LblTitle.TabIndex = 0;
            this.m_LblTitle.Text = "Calibration of Measurement";
            this.m_LblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_LblCalibratedLength
            // 
            this.m_LblCalibratedLength.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.m_LblCalibratedLength.AutoConfig = true;
            this.m_LblCalibratedLength.AutoShrinkFontSize = false;
            this.m_LblCalibratedLength.AutoSize = true;
            this.m_TlpMain.SetColumnSpan(this.m_LblCalibratedLength, 2);
            this.m_LblCalibratedLength.Location = new System.Drawing.Point(8, 133);
            this.m_LblCalibratedLength.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.m_LblCalibratedLength.Name = "m_LblCalibratedLength";
            this.m_LblCalibratedLength.Size = new System.Drawing.Size(224, 12);
            this.m_LblCalibratedLength.TabIndex = 1;
            this.m_LblCalibratedLength.Text = "Calibrated Length (mm):";
            this.m_LblCalibratedLength.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_TxtCalibratedLength
            // 
            this.m_TxtCalibratedLength.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.m_TxtCalibratedLength.AutoConfig = true;
            this.m_TlpMain.SetColumnSpan(this.m_TxtCalibratedLength, 2);
            this.m_TxtCalibratedLength.IsSelectAll = false;
            this.m_TxtCalibratedLength.Location = new System.Drawing.Point(8, 170);
            this.m_TxtCalibratedLength.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.m_TxtCalibratedLength.Name = "m_TxtCalibratedLength";
            this.m_TxtCalibratedLength.SelectAlled = false;
            this.m_TxtCalibratedLength.Size = new System.Drawing.Size(224, 21);
            this.m_TxtCalibratedLength.TabIndex = 2;
            // 
            // m_BtnCalibrate
            // 
            this.m_BtnCalibrate.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_BtnCalibrate.AutoConfig = true;
            this.m_BtnCalibrate.BackColor = System.Drawing.Color.Transparent;
            this.m_BtnCalibrate.EnableTimer = false;
            this.m_BtnCalibrate.FlatAppearance.BorderSize = 0;
            this.m_BtnCalibrate.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnCalibrate.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnCalibrate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnCalibrate.Hot = false;
            this.m_BtnCalibrate.Location = new System.Drawing.Point(22, 238);
            this.m_BtnCalibrate.LockHot = true;
            this.m_BtnCalibrate.MaxTimerInterval = 200;
            this.m_BtnCalibrate.MinTimerInterval = 50;
            this.m_BtnCalibrate.Name = "m_BtnCalibrate";
            this.m_BtnCalibrate.Size = new System.Drawing.Size(75, 21);
            this.m_BtnCalibrate.TabIndex = 3;
            this.m_BtnCalibrate.Text = "Calibrate";
            this.m_BtnCalibrate.UseVisualStyleBackColor = false;
            this.m_BtnCalibrate.Click += new System.EventHandler(this.m_BtnCalibrate_Click);
            // 
            // m_BtnClose
            // 
            this.m_BtnClose.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_BtnClose.AutoConfig = true;
            this.m_BtnClose.BackColor = System.Drawing.Color.Transparent;
            this.m_BtnClose.EnableTimer = false;
            this.m_BtnClose.FlatAppearance.BorderSize = 0;
            this.m_BtnClose.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnClose.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnClose.Hot = false;
            this.m_BtnClose.Location = new System.Drawing.Point(142, 238);
            this.m_BtnClose.LockHot = true;
            this.m_BtnClose.MaxTimerInterval = 200;
            this.m_BtnClose.MinTimerInterval = 50;
            this.m_BtnClose.Name = "m_BtnClose";
            this.m_BtnClose.Size = new System.Drawing.Size(75, 21);
            this.m_BtnClose.TabIndex = 3;
            this.m_BtnClose.Text = "Close";
            this.m_BtnClose.UseVisualStyleBackColor = false;
            this.m_BtnClose.Click += new System.EventHandler(this.m_BtnClose_Click);
            // 
            // m_LblTips
            // 
            this.m_LblTips.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.m_LblTips.AutoConfig = true;
            this.m_LblTips.AutoShrinkFontSize = false;
            this.m_LblTips.AutoSize = true;
            this.m_TlpMain.SetColumnSpan(this.m_LblTips, 2);
            this.m_LblTips.Location = new System.Drawing.Point(3, 50);
            this.m_LblTips.Name = "m_LblTips";
            this.m_LblTips.Size = new System.Drawing.Size(234, 60);
            this.m_LblTips.TabIndex = 4;
            this.m_LblTips.Text = "Tips: 1. Draw a calibrated line in current image; 2. Input 'Calibrated Length', according to the calibrated line; 3. Click 'Calibrate' to complete calibration of measurement.";
            // 
            // FrmMeasurementCalibration
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(240, 277);
            this.Controls.Add(this.m_TlpMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmMeasurementCalibration";
            this.ShowInTaskbar = false;
            this.Text = "Measurement Calibration";
            this.Load += new System.EventHandler(this.FrmMeasurementCalibration_Load);
            this.m_TlpMain.ResumeLayout(false);
            this.m_TlpMain.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Belrorel.Library.MiniControl.MiniTableLayoutPanel m_TlpMain;
        private Belrorel.Library.MiniControl.MiniLabel m_LblTitle;
        private Belrorel.Library.MiniControl.MiniLabel m_LblCalibratedLength;
        private Belrorel.Library.MiniControl.MiniTextBox m_TxtCalibratedLength;
        private Belrorel.Library.MiniControl.MiniButton m_BtnCalibrate;
        private Belrorel.Library.MiniControl.MiniButton m_BtnClose;
        private Belrorel.Library.MiniControl.MiniLabel m_LblTips;
    }
}
