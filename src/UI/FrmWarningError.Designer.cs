namespace Belrorel.Library.MVC.UI
{
    partial class FrmWarningError
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.m_TlpMain = new Belrorel.Library.MiniControl.MiniTableLayoutPanel();
            this.m_LblWarningErrorTitle = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_BtnClose = new Belrorel.Library.MiniControl.MiniButton();
            this.m_TxtWarningErrorContent = new Belrorel.Library.MiniControl.MiniTextBox();
            this.m_TlpMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_TlpMain
            // 
            this.m_TlpMain.AutoConfig = true;
            this.m_TlpMain.BackColor = System.Drawing.Color.FromArgb(219, 220, 224);
            this.m_TlpMain.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_TlpMain.ColumnCount = 4;
            this.m_TlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.m_TlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_TlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.m_TlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.m_TlpMain.Controls.Add(this.m_LblWarningErrorTitle, 1, 0);
            this.m_TlpMain.Controls.Add(this.m_BtnClose, 2, 2);
            this.m_TlpMain.Controls.Add(this.m_TxtWarningErrorContent, 1, 1);
            this.m_TlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_TlpMain.Location = new System.Drawing.Point(0, 0);
            this.m_TlpMain.Margin = new System.Windows.Forms.Padding(0);
            this.m_TlpMain.Name = "m_TlpMain";
            this.m_TlpMain.RowCount = 4;
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 6F));
            this.m_TlpMain.Size = new System.Drawing.Size(800, 600);
            this.m_TlpMain.TabIndex = 1;
            // 
            // m_LblWarningErrorTitle
            // 
            this.m_LblWarningErrorTitle.AutoConfig = true;
            this.m_LblWarningErrorTitle.AutoShrinkFontSize = false;
            this.m_LblWarningErrorTitle.AutoSize = true;
            this.m_LblWarningErrorTitle.BackColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            this.m_LblWarningErrorTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_LblWarningErrorTitle.Font = new System.Drawing.Font("Arial", 12F);
            this.m_LblWarningErrorTitle.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.m_LblWarningErrorTitle.Location = new System.Drawing.Point(11, 0);
            this.m_LblWarningErrorTitle.Name = "m_LblWarningErrorTitle";
            this.m_LblWarningErrorTitle.Size = new System.Drawing.Size(678, 45);
            this.m_LblWarningErrorTitle.TabIndex = 3;
            this.m_LblWarningErrorTitle.Text = "Error Message";
            this.m_LblWarningErrorTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_BtnClose
            // 
            this.m_BtnClose.AutoConfig = true;
            this.m_BtnClose.BackColor = System.Drawing.Color.Transparent;
            this.m_BtnClose.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_BtnClose.EnableTimer = false;
            this.m_BtnClose.FlatAppearance.BorderSize = 0;
            this.m_BtnClose.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnClose.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnClose.Hot = false;
            this.m_BtnClose.Location = new System.Drawing.Point(695, 555);
            this.m_BtnClose.LockHot = true;
            this.m_BtnClose.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this.m_BtnClose.MaxTimerInterval = 200;
            this.m_BtnClose.MinTimerInterval = 50;
            this.m_BtnClose.Name = "m_BtnClose";
            this.m_BtnClose.Size = new System.Drawing.Size(94, 33);
            this.m_BtnClose.TabIndex = 2;
            this.m_BtnClose.Text = "Close";
            this.m_BtnClose.UseVisualStyleBackColor = false;
            // 
            // m_TxtWarningErrorContent
            // 
            this.m_TxtWarningErrorContent.AutoConfig = true;
            this.m_TxtWarningErrorContent.BackColor = System.Drawing.Color.FromArgb(235, 235, 235);
            this.m_TlpMain.SetColumnSpan(this.m_TxtWarningErrorContent, 2);
            this.m_TxtWarningErrorContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_TxtWarningErrorContent.Font = new System.Drawing.Font("Arial", 10F);
            this.m_TxtWarningErrorContent.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.m_TxtWarningErrorContent.IsSelectAll = false;
            this.m_TxtWarningErrorContent.Location = new System.Drawing.Point(11, 48);
            this.m_TxtWarningErrorContent.Multiline = true;
            this.m_TxtWarningErrorContent.Name = "m_TxtWarningErrorContent";
            this.m_TxtWarningErrorContent.ReadOnly = true;
            this.m_TxtWarningErrorContent.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.m_TxtWarningErrorContent.SelectAlled = false;
            this.m_TxtWarningErrorContent.Size = new System.Drawing.Size(778, 498);
            this.m_TxtWarningErrorContent.TabIndex = 4;
            this.m_TxtWarningErrorContent.TabStop = false;
            this.m_TxtWarningErrorContent.WordWrap = false;
            // 
            // FrmWarningError
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.m_TlpMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmWarningError";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FrmWarningError";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmWarningError_FormClosing);
            this.m_TlpMain.ResumeLayout(false);
            this.m_TlpMain.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private Belrorel.Library.MiniControl.MiniTableLayoutPanel m_TlpMain;
        private Belrorel.Library.MiniControl.MiniLabel m_LblWarningErrorTitle;
        private Belrorel.Library.MiniControl.MiniButton m_BtnClose;
        private Belrorel.Library.MiniControl.MiniTextBox m_TxtWarningErrorContent;
    }
}
