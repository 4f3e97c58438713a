namespace Belrorel.Library.MVC.UI
{
    partial class FrmEditAPR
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
            this.m_TlpBottom = new Belrorel.Library.MiniControl.MiniTableLayoutPanel();
            this.m_BtnCancel = new Belrorel.Library.MiniControl.MiniButton();
            this.m_BtnOK = new Belrorel.Library.MiniControl.MiniButton();
            this.m_TlpTop = new Belrorel.Library.MiniControl.MiniTableLayoutPanel();
            this.m_LblTitle = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_TlpAPR = new Belrorel.Library.MiniControl.MiniTableLayoutPanel();
            this.m_LblKV = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_Lblms = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_LblMAS = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_LblDAP = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_Lblma = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_TxtmAs = new Belrorel.Library.MiniControl.MiniTextBox();
            this.m_PnlmAs = new Belrorel.Library.MiniControl.MiniPanel();
            this.m_PnlKV = new Belrorel.Library.MiniControl.MiniPanel();
            this.m_TxtKV = new Belrorel.Library.MiniControl.MiniTextBox();
            this.m_PnlmA = new Belrorel.Library.MiniControl.MiniPanel();
            this.m_TxtmA = new Belrorel.Library.MiniControl.MiniTextBox();
            this.m_Pnlms = new Belrorel.Library.MiniControl.MiniPanel();
            this.m_Txtms = new Belrorel.Library.MiniControl.MiniTextBox();
            this.m_PnlDAP = new Belrorel.Library.MiniControl.MiniPanel();
            this.m_TxtDAP = new Belrorel.Library.MiniControl.MiniTextBox();
            this.m_TlpMain.SuspendLayout();
            this.m_TlpBottom.SuspendLayout();
            this.m_TlpTop.SuspendLayout();
            this.m_TlpAPR.SuspendLayout();
            this.m_PnlmAs.SuspendLayout();
            this.m_PnlKV.SuspendLayout();
            this.m_PnlmA.SuspendLayout();
            this.m_Pnlms.SuspendLayout();
            this.m_PnlDAP.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_TlpMain
            // 
            this.m_TlpMain.AutoConfig = true;
            this.m_TlpMain.ColumnCount = 3;
            this.m_TlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.m_TlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_TlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.m_TlpMain.Controls.Add(this.m_TlpAPR, 1, 2);
            this.m_TlpMain.Controls.Add(this.m_TlpBottom, 1, 4);
            this.m_TlpMain.Controls.Add(this.m_TlpTop, 1, 1);
            this.m_TlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_TlpMain.Location = new System.Drawing.Point(0, 0);
            this.m_TlpMain.Name = "m_TlpMain";
            this.m_TlpMain.RowCount = 6;
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 55F));
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 9F));
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 46F));
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.m_TlpMain.Size = new System.Drawing.Size(500, 388);
            this.m_TlpMain.TabIndex = 0;
            // 
            // m_TlpBottom
            // 
            this.m_TlpBottom.AutoConfig = true;
            this.m_TlpBottom.ColumnCount = 5;
            this.m_TlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.m_TlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.m_TlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.m_TlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.m_TlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.m_TlpBottom.Controls.Add(this.m_BtnCancel, 3, 0);
            this.m_TlpBottom.Controls.Add(this.m_BtnOK, 1, 0);
            this.m_TlpBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_TlpBottom.Location = new System.Drawing.Point(4, 344);
            this.m_TlpBottom.Name = "m_TlpBottom";
            this.m_TlpBottom.RowCount = 1;
            this.m_TlpBottom.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_TlpBottom.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.m_TlpBottom.Size = new System.Drawing.Size(492, 40);
            this.m_TlpBottom.TabIndex = 5;
            // 
            // m_BtnCancel
            // 
            this.m_BtnCancel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_BtnCancel.AutoConfig = true;
            this.m_BtnCancel.EnableTimer = false;
            this.m_BtnCancel.FlatAppearance.BorderSize = 0;
            this.m_BtnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnCancel.Hot = false;
            this.m_BtnCancel.Location = new System.Drawing.Point(306, 6);
            this.m_BtnCancel.LockHot = true;
            this.m_BtnCancel.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this.m_BtnCancel.MaxTimerInterval = 200;
            this.m_BtnCancel.MinTimerInterval = 50;
            this.m_BtnCancel.Name = "m_BtnCancel";
            this.m_BtnCancel.Size = new System.Drawing.Size(94, 28);
            this.m_BtnCancel.TabIndex = 3;
            this.m_BtnCancel.Text = "Cancel";
            this.m_BtnCancel.UseVisualStyleBackColor = true;
            this.m_BtnCancel.Click += new System.EventHandler(this.m_BtnCancel_Click);
            // 
            // m_BtnOK
            // 
            this.m_BtnOK.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_BtnOK.AutoConfig = true;
            this.m_BtnOK.EnableTimer = false;
            this.m_BtnOK.FlatAppearance.BorderSize = 0;
            this.m_BtnOK.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnOK.Hot = false;
            this.m_BtnOK.Location = new System.Drawing.Point(90, 6);
            this.m_BtnOK.LockHot = true;
            this.m_BtnOK.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this.m_BtnOK.MaxTimerInterval = 200;
            this.m_BtnOK.MinTimerInterval = 50;
            this.m_BtnOK.Name = "m_BtnOK";
            this.m_BtnOK.Size = new System.Drawing.Size(94, 28);
            this.m_BtnOK.TabIndex = 3;
            this.m_BtnOK.Text = "OK";
            this.m_BtnOK.UseVisualStyleBackColor = true;
            this.m_BtnOK.Click += new System.EventHandler(this.m_BtnOK_Click);
            // 
            // m_TlpTop
            // 
            this.m_TlpTop.AutoConfig = true;
            this.m_TlpTop.ColumnCount = 1;
            this.m_TlpTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_TlpTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.m_TlpTop.Controls.Add(this.m_LblTitle, 0, 0);
            this.m_TlpTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_TlpTop.Location = new System.Drawing.Point(4, 4);
            this.m_TlpTop.Name = "m_TlpTop";
            this.m_TlpTop.RowCount = 1;
            this.m_TlpTop.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_TlpTop.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 49F));
            this.m_TlpTop.Size = new System.Drawing.Size(492, 49);
            this.m_TlpTop.TabIndex = 6;
            // 
            // m_LblTitle
            // 
            this.m_LblTitle.AutoConfig = true;
            this.m_LblTitle.AutoShrinkFontSize = false;
            this.m_LblTitle.AutoSize = true;
            this.m_LblTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_LblTitle.Location = new System.Drawing.Point(3, 3);
            this.m_LblTitle.Margin = new System.Windows.Forms.Padding(3);
            this.m_LblTitle.Name = "m_LblTitle";
            this.m_LblTitle.Size = new System.Drawing.Size(486, 43);
            this.m_LblTitle.TabIndex = 1;
            this.m_LblTitle.Text = "Edit APR";
            this.m_LblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_TlpAPR
            // 
            this.m_TlpAPR.AutoConfig = true;
            this.m_TlpAPR.ColumnCount = 2;
            this.m_TlpAPR.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 46.95122F));
            this.m_TlpAPR.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 53.04878F));
            this.m_TlpAPR.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.m_TlpAPR.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.m_TlpAPR.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.m_TlpAPR.Controls.Add(this.m_PnlDAP, 1, 4);
            this.m_TlpAPR.Controls.Add(this.m_Pnlms, 1, 3);
            this.m_TlpAPR.Controls.Add(this.m_PnlmA, 1, 2);
            this.m_TlpAPR.Controls.Add(this.m_PnlKV, 1, 0);
            this.m_TlpAPR.Controls.Add(this.m_PnlmAs, 1, 1);
            this.m_TlpAPR.Controls.Add(this.m_Lblma, 0, 2);
            this.m_TlpAPR.Controls.Add(this.m_LblDAP, 0, 4);
            this.m_TlpAPR.Controls.Add(this.m_LblMAS, 0, 1);
            this.m_TlpAPR.Controls.Add(this.m_Lblms, 0, 3);
            this.m_TlpAPR.Controls.Add(this.m_LblKV, 0, 0);
            this.m_TlpAPR.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_TlpAPR.Location = new System.Drawing.Point(4, 59);
            this.m_TlpAPR.Name = "m_TlpAPR";
            this.m_TlpAPR.RowCount = 5;
            this.m_TlpAPR.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.m_TlpAPR.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.m_TlpAPR.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.m_TlpAPR.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.m_TlpAPR.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.m_TlpAPR.Size = new System.Drawing.Size(492, 270);
            this.m_TlpAPR.TabIndex = 7;
            // 
            // m_LblKV
            // 
            this.m_LblKV.AutoConfig = true;
            this.m_LblKV.AutoShrinkFontSize = false;
            this.m_LblKV.AutoSize = true;
            this.m_LblKV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_LblKV.Location = new System.Drawing.Point(3, 3);
            this.m_LblKV.Margin = new System.Windows.Forms.Padding(3);
            this.m_LblKV.Name = "m_LblKV";
            this.m_LblKV.Size = new System.Drawing.Size(224, 48);
            this.m_LblKV.TabIndex = 2;
            this.m_LblKV.Text = "KV:";
            this.m_LblKV.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_Lblms
            // 
            this.m_Lblms.AutoConfig = true;
            this.m_Lblms.AutoShrinkFontSize = false;
            this.m_Lblms.AutoSize = true;
            this.m_Lblms.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_Lblms.Location = new System.Drawing.Point(3, 165);
            this.m_Lblms.Margin = new System.Windows.Forms.Padding(3);
            this.m_Lblms.Name = "m_Lblms";
            this.m_Lblms.Size = new System.Drawing.Size(224, 48);
            this.m_Lblms.TabIndex = 3;
            this.m_Lblms.Text = "ms:";
            this.m_Lblms.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_LblMAS
            // 
            this.m_LblMAS.AutoConfig = true;
            this.m_LblMAS.AutoShrinkFontSize = false;
            this.m_LblMAS.AutoSize = true;
            this.m_LblMAS.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_LblMAS.Location = new System.Drawing.Point(3, 57);
            this.m_LblMAS.Margin = new System.Windows.Forms.Padding(3);
            this.m_LblMAS.Name = "m_LblMAS";
            this.m_LblMAS.Size = new System.Drawing.Size(224, 48);
            this.m_LblMAS.TabIndex = 4;
            this.m_LblMAS.Text = "mAs:";
            this.m_LblMAS.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_LblDAP
            // 
            this.m_LblDAP.AutoConfig = true;
            this.m_LblDAP.AutoShrinkFontSize = false;
            this.m_LblDAP.AutoSize = true;
            this.m_LblDAP.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_LblDAP.Location = new System.Drawing.Point(3, 219);
            this.m_LblDAP.Margin = new System.Windows.Forms.Padding(3);
            this.m_LblDAP.Name = "m_LblDAP";
            this.m_LblDAP.Size = new System.Drawing.Size(224, 48);
            this.m_LblDAP.TabIndex = 5;
            this.m_LblDAP.Text = "DAP(dGgycm^2):";
            this.m_LblDAP.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_Lblma
            // 
            this.m_Lblma.AutoConfig = true;
            this.m_Lblma.AutoShrinkFontSize = false;
            this.m_Lblma.AutoSize = true;
            this.m_Lblma.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_Lblma.Location = new System.Drawing.Point(3, 111);
            this.m_Lblma.Margin = new System.Windows.Forms.Padding(3);
            this.m_Lblma.Name = "m_Lblma";
            this.m_Lblma.Size = new System.Drawing.Size(224, 48);
            this.m_Lblma.TabIndex = 6;
            this.m_Lblma.Text = "mA:";
            this.m_Lblma.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_TxtmAs
            // 
            this.m_TxtmAs.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_TxtmAs.AutoConfig = true;
            this.m_TxtmAs.IsSelectAll = false;
            this.m_TxtmAs.Location = new System.Drawing.Point(8, 15);
            this.m_TxtmAs.Margin = new System.Windows.Forms.Padding(8, 3, 8, 3);
            this.m_TxtmAs.MaxLength = 64;
            this.m_TxtmAs.Name = "m_TxtmAs";
            this.m_TxtmAs.SelectAlled = false;
            this.m_TxtmAs.Size = new System.Drawing.Size(109, 21);
            this.m_TxtmAs.TabIndex = 7;
            // 
            // m_PnlmAs
            // 
            this.m_PnlmAs.AutoConfig = true;
            this.m_PnlmAs.AutoScroll = true;
            this.m_PnlmAs.Controls.Add(this.m_TxtmAs);
            this.m_PnlmAs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_PnlmAs.Location = new System.Drawing.Point(233, 57);
            this.m_PnlmAs.Name = "m_PnlmAs";
            this.m_PnlmAs.Size = new System.Drawing.Size(256, 48);
            this.m_PnlmAs.TabIndex = 8;
            // 
            // m_PnlKV
            // 
            this.m_PnlKV.AutoConfig = true;
            this.m_PnlKV.AutoScroll = true;
            this.m_PnlKV.Controls.Add(this.m_TxtKV);
            this.m_PnlKV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_PnlKV.Location = new System.Drawing.Point(233, 3);
            this.m_PnlKV.Name = "m_PnlKV";
            this.m_PnlKV.Size = new System.Drawing.Size(256, 48);
            this.m_PnlKV.TabIndex = 9;
            // 
            // m_TxtKV
            // 
            this.m_TxtKV.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_TxtKV.AutoConfig = true;
            this.m_TxtKV.IsSelectAll = false;
            this.m_TxtKV.Location = new System.Drawing.Point(8, 15);
            this.m_TxtKV.Margin = new System.Windows.Forms.Padding(8, 3, 8, 3);
            this.m_TxtKV.MaxLength = 64;
            this.m_TxtKV.Name = "m_TxtKV";
            this.m_TxtKV.SelectAlled = false;
            this.m_TxtKV.Size = new System.Drawing.Size(109, 21);
            this.m_TxtKV.TabIndex = 7;
            // 
            // m_PnlmA
            // 
            this.m_PnlmA.AutoConfig = true;
            this.m_PnlmA.AutoScroll = true;
            this.m_PnlmA.Controls.Add(this.m_TxtmA);
            this.m_PnlmA.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_PnlmA.Location = new System.Drawing.Point(233, 111);
            this.m_PnlmA.Name = "m_PnlmA";
            this.m_PnlmA.Size = new System.Drawing.Size(256, 48);
            this.m_PnlmA.TabIndex = 10;
            // 
            // m_TxtmA
            // 
            this.m_TxtmA.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_TxtmA.AutoConfig = true;
            this.m_TxtmA.IsSelectAll = false;
            this.m_TxtmA.Location = new System.Drawing.Point(8, 15);
            this.m_TxtmA.Margin = new System.Windows.Forms.Padding(8, 3, 8, 3);
            this.m_TxtmA.MaxLength = 64;
            this.m_TxtmA.Name = "m_TxtmA";
            this.m_TxtmA.SelectAlled = false;
            this.m_TxtmA.Size = new System.Drawing.Size(109, 21);
            this.m_TxtmA.TabIndex = 7;
            // 
            // m_Pnlms
            // 
            this.m_Pnlms.AutoConfig = true;
            this.m_Pnlms.AutoScroll = true;
            this.m_Pnlms.Controls.Add(this.m_Txtms);
            this.m_Pnlms.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_Pnlms.Location = new System.Drawing.Point(233, 165);
            this.m_Pnlms.Name = "m_Pnlms";
            this.m_Pnlms.Size = new System.Drawing.Size(256, 48);
            this.m_Pnlms.TabIndex = 11;
            // 
            // m_Txtms
            // 
            this.m_Txtms.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_Txtms.AutoConfig = true;
            this.m_Txtms.IsSelectAll = false;
            this.m_Txtms.Location = new System.Drawing.Point(8, 15);
            this.m_Txtms.Margin = new System.Windows.Forms.Padding(8, 3, 8, 3);
            this.m_Txtms.MaxLength = 64;
            this.m_Txtms.Name = "m_Txtms";
            this.m_Txtms.SelectAlled = false;
            this.m_Txtms.Size = new System.Drawing.Size(109, 21);
            this.m_Txtms.TabIndex = 7;
            // 
            // m_PnlDAP
            // 
            this.m_PnlDAP.AutoConfig = true;
            this.m_PnlDAP.AutoScroll = true;
            this.m_PnlDAP.Controls.Add(this.m_TxtDAP);
            this.m_PnlDAP.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_PnlDAP.Location = new System.Drawing.Point(233, 219);
            this.m_PnlDAP.Name = "m_PnlDAP";
            this.m_PnlDAP.Size = new System.Drawing.Size(256, 48);
            this.m_PnlDAP.TabIndex = 12;
            // 
            // m_TxtDAP
            // 
            this.m_TxtDAP.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_TxtDAP.AutoConfig = true;
            this.m_TxtDAP.IsSelectAll = false;
            this.m_TxtDAP.Location = new System.Drawing.Point(8, 15);
            this.m_TxtDAP.Margin = new System.Windows.Forms.Padding(8, 3, 8, 3);
            this.m_TxtDAP.MaxLength = 64;
            this.m_TxtDAP.Name = "m_TxtDAP";
            this.m_TxtDAP.SelectAlled = false;
            this.m_TxtDAP.Size = new System.Drawing.Size(109, 21);
            this.m_TxtDAP.TabIndex = 7;
            // 
            // FrmEditAPR
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(500, 388);
            this.Controls.Add(this.m_TlpMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmEditAPR";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FrmAddComment";
            this.m_TlpMain.ResumeLayout(false);
            this.m_TlpBottom.ResumeLayout(false);
            this.m_TlpTop.ResumeLayout(false);
            this.m_TlpTop.PerformLayout();
            this.m_TlpAPR.ResumeLayout(false);
            this.m_TlpAPR.PerformLayout();
            this.m_PnlmAs.ResumeLayout(false);
            this.m_PnlmAs.PerformLayout();
            this.m_PnlKV.ResumeLayout(false);
            this.m_PnlKV.PerformLayout();
            this.m_PnlmA.ResumeLayout(false);
            this.m_PnlmA.PerformLayout();
            this.m_Pnlms.ResumeLayout(false);
            this.m_Pnlms.PerformLayout();
            this.m_PnlDAP.ResumeLayout(false);
            this.m_PnlDAP.PerformLayout();
            this.ResumeLayout(false);
        }

        private Belrorel.Library.MiniControl.MiniTableLayoutPanel m_TlpMain;
        private Belrorel.Library.MiniControl.MiniLabel m_LblTitle;
        private Belrorel.Library.MiniControl.MiniButton m_BtnOK;
        private Belrorel.Library.MiniControl.MiniTableLayoutPanel m_TlpBottom;
        private Belrorel.Library.MiniControl.MiniButton m_BtnCancel;
        private Belrorel.Library.MiniControl.MiniTableLayoutPanel m_TlpTop;
        private Belrorel.Library.MiniControl.MiniTableLayoutPanel m_TlpAPR;
        private Belrorel.Library.MiniControl.MiniLabel m_Lblma;
        private Belrorel.Library.MiniControl.MiniLabel m_LblDAP;
        private Belrorel.Library.MiniControl.MiniLabel m_LblMAS;
        private Belrorel.Library.MiniControl.MiniLabel m_Lblms;
        private Belrorel.Library.MiniControl.MiniLabel m_LblKV;
        private Belrorel.Library.MiniControl.MiniTextBox m_TxtmAs;
        private Belrorel.Library.MiniControl.MiniPanel m_PnlDAP;
        private Belrorel.Library.MiniControl.MiniTextBox m_TxtDAP;
        private Belrorel.Library.MiniControl.MiniPanel m_Pnlms;
        private Belrorel.Library.MiniControl.MiniTextBox m_Txtms;
        private Belrorel.Library.MiniControl.MiniPanel m_PnlmA;
        private Belrorel.Library.MiniControl.MiniTextBox m_TxtmA;
        private Belrorel.Library.MiniControl.MiniPanel m_PnlKV;
        private Belrorel.Library.MiniControl.MiniTextBox m_TxtKV;
        private Belrorel.Library.MiniControl.MiniPanel m_PnlmAs;
    }
}
