namespace Belrorel.Library.MVC.UI
{
    partial class FrmSelectArchiveNode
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

        private void InitializeComponent()
        {
            this.m_TlpMain = new Belrorel.Library.MiniControl.MiniTableLayoutPanel();
            this.m_LblTitle = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_BtnClose = new Belrorel.Library.MiniControl.MiniButton();
            this.m_UcSendNodes = new SendNodesSelector();
            this.m_BtnSend = new Belrorel.Library.MiniControl.MiniButton();
            this.m_TlpMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_TlpMain
            // 
            this.m_TlpMain.AutoConfig = true;
            this.m_TlpMain.BackColor = System.Drawing.Color.FromArgb(219, 220, 224);
            this.m_TlpMain.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_TlpMain.ColumnCount = 7;
            this.m_TlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.m_TlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.m_TlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.m_TlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.m_TlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.m_TlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.m_TlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this.m_TlpMain.Controls.Add(this.m_LblTitle, 1, 0);
            this.m_TlpMain.Controls.Add(this.m_BtnClose, 4, 2);
            this.m_TlpMain.Controls.Add(this.m_UcSendNodes, 1, 1);
            this.m_TlpMain.Controls.Add(this.m_BtnSend, 2, 2);
            this.m_TlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_TlpMain.Location = new System.Drawing.Point(0, 0);
            this.m_TlpMain.Margin = new System.Windows.Forms.Padding(0);
            this.m_TlpMain.Name = "m_TlpMain";
            this.m_TlpMain.RowCount = 4;
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 6F));
            this.m_TlpMain.Size = new System.Drawing.Size(600, 450);
            this.m_TlpMain.TabIndex = 2;
            // 
            // m_LblTitle
            // 
            this.m_LblTitle.AutoConfig = true;
            this.m_LblTitle.AutoShrinkFontSize = false;
            this.m_LblTitle.AutoSize = true;
            this.m_LblTitle.BackColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            this.m_TlpMain.SetColumnSpan(this.m_LblTitle, 5);
            this.m_LblTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_LblTitle.Font = new System.Drawing.Font("Arial", 12F);
            this.m_LblTitle.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.m_LblTitle.Location = new System.Drawing.Point(11, 0);
            this.m_LblTitle.Name = "m_LblTitle";
            this.m_LblTitle.Size = new System.Drawing.Size(574, 45);
            this.m_LblTitle.TabIndex = 3;
            this.m_LblTitle.Text = "Select Archive Node";
            this.m_LblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
            this.m_BtnClose.Location = new System.Drawing.Point(377, 405);
            this.m_BtnClose.LockHot = true;
            this.m_BtnClose.MaxTimerInterval = 200;
            this.m_BtnClose.MinTimerInterval = 50;
            this.m_BtnClose.Name = "m_BtnClose";
            this.m_BtnClose.Size = new System.Drawing.Size(94, 33);
            this.m_BtnClose.TabIndex = 2;
            this.m_BtnClose.Text = "Close";
            this.m_BtnClose.UseVisualStyleBackColor = false;
            this.m_BtnClose.Click += new System.EventHandler(this.m_BtnClose_Click);
            // 
            // m_UcSendNodes
            // 
            this.m_TlpMain.SetColumnSpan(this.m_UcSendNodes, 5);
            this.m_UcSendNodes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_UcSendNodes.Location = new System.Drawing.Point(11, 48);
            this.m_UcSendNodes.Name = "m_UcSendNodes";
            this.m_UcSendNodes.Size = new System.Drawing.Size(574, 348);
            this.m_UcSendNodes.TabIndex = 4;
            // 
            // m_BtnSend
            // 
            this.m_BtnSend.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_BtnSend.AutoConfig = true;
            this.m_BtnSend.BackColor = System.Drawing.Color.Transparent;
            this.m_BtnSend.EnableTimer = false;
            this.m_BtnSend.FlatAppearance.BorderSize = 0;
            this.m_BtnSend.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnSend.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnSend.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnSend.Hot = false;
            this.m_BtnSend.Location = new System.Drawing.Point(125, 405);
            this.m_BtnSend.LockHot = true;
            this.m_BtnSend.MaxTimerInterval = 200;
            this.m_BtnSend.MinTimerInterval = 50;
            this.m_BtnSend.Name = "m_BtnSend";
            this.m_BtnSend.Size = new System.Drawing.Size(94, 33);
            this.m_BtnSend.TabIndex = 2;
            this.m_BtnSend.Text = "Send";
            this.m_BtnSend.UseVisualStyleBackColor = false;
            this.m_BtnSend.Click += new System.EventHandler(this.m_BtnSend_Click);
            // 
            // FrmSelectArchiveNode
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(600, 450);
            this.Controls.Add(this.m_TlpMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmSelectArchiveNode";
            this.ShowInTaskbar = false;
            this.Text = "FrmSelectArchiveNode";
            this.Load += new System.EventHandler(this.FrmSelectArchiveNode_Load);
            this.m_TlpMain.ResumeLayout(false);
            this.m_TlpMain.PerformLayout();
            this.ResumeLayout(false);
        }

        private Belrorel.Library.MiniControl.MiniTableLayoutPanel m_TlpMain;
        private Belrorel.Library.MiniControl.MiniLabel m_LblTitle;
        private Belrorel.Library.MiniControl.MiniButton m_BtnClose;
        private SendNodesSelector m_UcSendNodes;
        private Belrorel.Library.MiniControl.MiniButton m_BtnSend;
    }
}
