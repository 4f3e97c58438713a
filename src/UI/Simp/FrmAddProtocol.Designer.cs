namespace Belrorel.Library.MVC.UI.Simp
{
    partial class FrmAddProtocol
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.m_TlpMain = new Belrorel.Library.MiniControl.MiniTableLayoutPanel();
            this.m_TlpBottom = new Belrorel.Library.MiniControl.MiniTableLayoutPanel();
            this.m_BtnCancel = new Belrorel.Library.MiniControl.MiniButton();
            this.m_BtnOK = new Belrorel.Library.MiniControl.MiniButton();
            this.m_BtnExam = new Belrorel.Library.MiniControl.MiniButton();
            this.m_TlpTopNavigate = new Belrorel.Library.MiniControl.MiniTableLayoutPanel();
            this.m_LblTitle = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_PnlProtocolSet = new Belrorel.Library.MiniControl.MiniPanel();
            this.m_BtnPsPageUp = new Belrorel.Library.MiniControl.MiniButton();
            this.m_BtnPsPageDown = new Belrorel.Library.MiniControl.MiniButton();
            this.m_BtnRsPageUp = new Belrorel.Library.MiniControl.MiniButton();
            this.m_BtnRsPageDown = new Belrorel.Library.MiniControl.MiniButton();
            this.m_BtnClear = new Belrorel.Library.MiniControl.MiniButton();
            this.m_BtnDelete = new Belrorel.Library.MiniControl.MiniButton();
            this.btn_Table = new Belrorel.Library.MiniControl.MiniButton();
            this.btn_Stand = new Belrorel.Library.MiniControl.MiniButton();
            this.btn_Mobile = new Belrorel.Library.MiniControl.MiniButton();
            this.btn_Free = new Belrorel.Library.MiniControl.MiniButton();
            this.m_PnlBodyParts = new Belrorel.Library.MiniControl.MiniPanel();
            this.m_BtnBodyPartPageDown = new Belrorel.Library.MiniControl.MiniButton();
            this.m_BtnBodyPartPageUp = new Belrorel.Library.MiniControl.MiniButton();
            this.m_IvpResultSet = new Belrorel.Library.CommonLib.UIControl.ImageViewerFlowLayoutPanel();
            this.m_TlpMain.SuspendLayout();
            this.m_TlpBottom.SuspendLayout();
            this.m_TlpTopNavigate.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_TlpMain
            // 
            this.m_TlpMain.AutoConfig = true;
            this.m_TlpMain.BackColor = System.Drawing.Color.FromArgb(229, 229, 229);
            this.m_TlpMain.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_TlpMain.ColumnCount = 13;
            this.m_TlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 3F));
            this.m_TlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.m_TlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 72F));
            this.m_TlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 72F));
            this.m_TlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.m_TlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.m_TlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.m_TlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.m_TlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 80F));
            this.m_TlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.m_TlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.m_TlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 56F));
            this.m_TlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 6F));
            this.m_TlpMain.Controls.Add(this.m_TlpBottom, 0, 10);
            this.m_TlpMain.Controls.Add(this.m_TlpTopNavigate, 0, 0);
            this.m_TlpMain.Controls.Add(this.m_PnlProtocolSet, 4, 2);
            this.m_TlpMain.Controls.Add(this.m_BtnPsPageUp, 11, 2);
            this.m_TlpMain.Controls.Add(this.m_BtnPsPageDown, 11, 4);
            this.m_TlpMain.Controls.Add(this.m_BtnRsPageUp, 11, 6);
            this.m_TlpMain.Controls.Add(this.m_BtnRsPageDown, 11, 8);
            this.m_TlpMain.Controls.Add(this.m_BtnClear, 10, 5);
            this.m_TlpMain.Controls.Add(this.m_BtnDelete, 9, 5);
            this.m_TlpMain.Controls.Add(this.btn_Table, 4, 5);
            this.m_TlpMain.Controls.Add(this.btn_Stand, 5, 5);
            this.m_TlpMain.Controls.Add(this.btn_Mobile, 6, 5);
            this.m_TlpMain.Controls.Add(this.btn_Free, 7, 5);
            this.m_TlpMain.Controls.Add(this.m_PnlBodyParts, 1, 2);
            this.m_TlpMain.Controls.Add(this.m_BtnBodyPartPageDown, 3, 8);
            this.m_TlpMain.Controls.Add(this.m_BtnBodyPartPageUp, 2, 8);
            this.m_TlpMain.Controls.Add(this.m_IvpResultSet, 4, 6);
            this.m_TlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_TlpMain.Location = new System.Drawing.Point(0, 0);
            this.m_TlpMain.Margin = new System.Windows.Forms.Padding(0);
            this.m_TlpMain.Name = "m_TlpMain";
            this.m_TlpMain.RowCount = 11;
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 3F));
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 56F));
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 53F));
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 72F));
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 59F));
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 56F));
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 3F));
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.m_TlpMain.Size = new System.Drawing.Size(1280, 788);
            this.m_TlpMain.TabIndex = 0;
            // 
            // m_TlpBottom
            // 
            this.m_TlpBottom.AutoConfig = true;
            this.m_TlpBottom.BackColor = System.Drawing.Color.FromArgb(175, 176, 179);
            this.m_TlpBottom.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_TlpBottom.ColumnCount = 7;
            this.m_TlpMain.SetColumnSpan(this.m_TlpBottom, 13);
            this.m_TlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40.90909F));
            this.m_TlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.m_TlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 9.090909F));
            this.m_TlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.m_TlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 9.090909F));
            this.m_TlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.m_TlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40.90909F));
            this.m_TlpBottom.Controls.Add(this.m_BtnCancel, 5, 0);
            this.m_TlpBottom.Controls.Add(this.m_BtnOK, 1, 0);
            this.m_TlpBottom.Controls.Add(this.m_BtnExam, 3, 0);
            this.m_TlpBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_TlpBottom.Location = new System.Drawing.Point(0, 728);
            this.m_TlpBottom.Margin = new System.Windows.Forms.Padding(0);
            this.m_TlpBottom.Name = "m_TlpBottom";
            this.m_TlpBottom.RowCount = 1;
            this.m_TlpBottom.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_TlpBottom.Size = new System.Drawing.Size(1280, 60);
            this.m_TlpBottom.TabIndex = 9;
            // 
            // m_BtnCancel
            // 
            this.m_BtnCancel.AutoConfig = true;
            this.m_BtnCancel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_BtnCancel.EnableTimer = false;
            this.m_BtnCancel.FlatAppearance.BorderSize = 0;
            this.m_BtnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnCancel.Hot = false;
            this.m_BtnCancel.Location = new System.Drawing.Point(781, 8);
            this.m_BtnCancel.LockHot = true;
            this.m_BtnCancel.Margin = new System.Windows.Forms.Padding(3, 8, 3, 8);
            this.m_BtnCancel.MaxTimerInterval = 200;
            this.m_BtnCancel.MinTimerInterval = 50;
            this.m_BtnCancel.Name = "m_BtnCancel";
            this.m_BtnCancel.Size = new System.Drawing.Size(94, 44);
            this.m_BtnCancel.TabIndex = 1;
            this.m_BtnCancel.Text = "Cancel";
            this.m_BtnCancel.UseVisualStyleBackColor = true;
            this.m_BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // m_BtnOK
            // 
            this.m_BtnOK.AutoConfig = true;
            this.m_BtnOK.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_BtnOK.EnableTimer = false;
            this.m_BtnOK.FlatAppearance.BorderSize = 0;
            this.m_BtnOK.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnOK.Hot = false;
            this.m_BtnOK.Location = new System.Drawing.Point(403, 8);
            this.m_BtnOK.LockHot = true;
            this.m_BtnOK.Margin = new System.Windows.Forms.Padding(3, 8, 3, 8);
            this.m_BtnOK.MaxTimerInterval = 200;
            this.m_BtnOK.MinTimerInterval = 50;
            this.m_BtnOK.Name = "m_BtnOK";
            this.m_BtnOK.Size = new System.Drawing.Size(94, 44);
            this.m_BtnOK.TabIndex = 0;
            this.m_BtnOK.Text = "Back";
            this.m_BtnOK.UseVisualStyleBackColor = true;
            this.m_BtnOK.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // m_BtnExam
            // 
            this.m_BtnExam.AutoConfig = true;
            this.m_BtnExam.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_BtnExam.EnableTimer = false;
            this.m_BtnExam.FlatAppearance.BorderSize = 0;
            this.m_BtnExam.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnExam.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnExam.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnExam.Hot = false;
            this.m_BtnExam.Location = new System.Drawing.Point(592, 8);
            this.m_BtnExam.LockHot = true;
            this.m_BtnExam.Margin = new System.Windows.Forms.Padding(3, 8, 3, 8);
            this.m_BtnExam.MaxTimerInterval = 200;
            this.m_BtnExam.MinTimerInterval = 50;
            this.m_BtnExam.Name = "m_BtnExam";
            this.m_BtnExam.Size = new System.Drawing.Size(94, 44);
            this.m_BtnExam.TabIndex = 0;
            this.m_BtnExam.Text = "Exam";
            this.m_BtnExam.UseVisualStyleBackColor = true;
            this.m_BtnExam.Click += new System.EventHandler(this.BtnExam_Click);
            // 
            // m_TlpTopNavigate
            // 
            this.m_TlpTopNavigate.AutoConfig = true;
            this.m_TlpTopNavigate.BackColor = System.Drawing.Color.FromArgb(175, 176, 179);
            this.m_TlpTopNavigate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_TlpTopNavigate.ColumnCount = 1;
            this.m_TlpMain.SetColumnSpan(this.m_TlpTopNavigate, 13);
            this.m_TlpTopNavigate.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_TlpTopNavigate.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.m_TlpTopNavigate.Controls.Add(this.m_LblTitle, 0, 0);
            this.m_TlpTopNavigate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_TlpTopNavigate.Location = new System.Drawing.Point(0, 0);
            this.m_TlpTopNavigate.Margin = new System.Windows.Forms.Padding(0);
            this.m_TlpTopNavigate.Name = "m_TlpTopNavigate";
            this.m_TlpTopNavigate.RowCount = 1;
            this.m_TlpTopNavigate.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_TlpTopNavigate.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.m_TlpTopNavigate.Size = new System.Drawing.Size(1280, 60);
            this.m_TlpTopNavigate.TabIndex = 10;
            // 
            // m_LblTitle
            // 
            this.m_LblTitle.AutoConfig = true;
            this.m_LblTitle.AutoShrinkFontSize = false;
            this.m_LblTitle.AutoSize = true;
            this.m_LblTitle.BackColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            this.m_LblTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_LblTitle.Font = new System.Drawing.Font("Arial", 12F);
            this.m_LblTitle.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.m_LblTitle.Location = new System.Drawing.Point(10, 0);
            this.m_LblTitle.Margin = new System.Windows.Forms.Padding(10, 0, 3, 0);
            this.m_LblTitle.Name = "m_LblTitle";
            this.m_LblTitle.Size = new System.Drawing.Size(1267, 60);
            this.m_LblTitle.TabIndex = 0;
            this.m_LblTitle.Text = "Add Protocol";
            this.m_LblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_PnlProtocolSet
            // 
            this.m_PnlProtocolSet.AutoConfig = true;
            this.m_PnlProtocolSet.AutoScroll = true;
            this.m_PnlProtocolSet.BackColor = System.Drawing.Color.FromArgb(197, 198, 200);
            this.m_PnlProtocolSet.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_PnlProtocolSet.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_TlpMain.SetColumnSpan(this.m_PnlProtocolSet, 7);
            this.m_PnlProtocolSet.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_PnlProtocolSet.Location = new System.Drawing.Point(265, 63);
            this.m_PnlProtocolSet.Margin = new System.Windows.Forms.Padding(0);
            this.m_PnlProtocolSet.Name = "m_PnlProtocolSet";
            this.m_PnlProtocolSet.Padding = new System.Windows.Forms.Padding(6, 7, 6, 7);
            this.m_TlpMain.SetRowSpan(this.m_PnlProtocolSet, 3);
            this.m_PnlProtocolSet.Size = new System.Drawing.Size(952, 292);
            this.m_PnlProtocolSet.TabIndex = 7;
            // 
            // m_BtnPsPageUp
            // 
            this.m_BtnPsPageUp.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.m_BtnPsPageUp.AutoConfig = true;
            this.m_BtnPsPageUp.EnableTimer = false;
            this.m_BtnPsPageUp.FlatAppearance.BorderSize = 0;
            this.m_BtnPsPageUp.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnPsPageUp.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnPsPageUp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnPsPageUp.Hot = false;
            this.m_BtnPsPageUp.Location = new System.Drawing.Point(1221, 63);
            this.m_BtnPsPageUp.LockHot = true;
            this.m_BtnPsPageUp.Margin = new System.Windows.Forms.Padding(0);
            this.m_BtnPsPageUp.MaxTimerInterval = 200;
            this.m_BtnPsPageUp.MinTimerInterval = 50;
            this.m_BtnPsPageUp.Name = "m_BtnPsPageUp";
            this.m_BtnPsPageUp.Size = new System.Drawing.Size(52, 47);
            this.m_BtnPsPageUp.TabIndex = 3;
            this.m_BtnPsPageUp.Text = "Page Up";
            this.m_BtnPsPageUp.UseVisualStyleBackColor = true;
            this.m_BtnPsPageUp.Click += new System.EventHandler(this.BtnPsPageUp_Click);
            // 
            // m_BtnPsPageDown
            // 
            this.m_BtnPsPageDown.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.m_BtnPsPageDown.AutoConfig = true;
            this.m_BtnPsPageDown.EnableTimer = false;
            this.m_BtnPsPageDown.FlatAppearance.BorderSize = 0;
            this.m_BtnPsPageDown.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnPsPageDown.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnPsPageDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnPsPageDown.Hot = false;
            this.m_BtnPsPageDown.Location = new System.Drawing.Point(1221, 308);
            this.m_BtnPsPageDown.LockHot = true;
            this.m_BtnPsPageDown.Margin = new System.Windows.Forms.Padding(0);
            this.m_BtnPsPageDown.MaxTimerInterval = 200;
            this.m_BtnPsPageDown.MinTimerInterval = 50;
            this.m_BtnPsPageDown.Name = "m_BtnPsPageDown";
            this.m_BtnPsPageDown.Size = new System.Drawing.Size(52, 47);
            this.m_BtnPsPageDown.TabIndex = 3;
            this.m_BtnPsPageDown.Text = "Page Down";
            this.m_BtnPsPageDown.UseVisualStyleBackColor = true;
            this.m_BtnPsPageDown.Click += new System.EventHandler(this.BtnPsPageDown_Click);
            // 
            // m_BtnRsPageUp
            // 
            this.m_BtnRsPageUp.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.m_BtnRsPageUp.AutoConfig = true;
            this.m_BtnRsPageUp.EnableTimer = false;
            this.m_BtnRsPageUp.FlatAppearance.BorderSize = 0;
            this.m_BtnRsPageUp.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnRsPageUp.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnRsPageUp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnRsPageUp.Hot = false;
            this.m_BtnRsPageUp.Location = new System.Drawing.Point(1221, 427);
            this.m_BtnRsPageUp.LockHot = true;
            this.m_BtnRsPageUp.Margin = new System.Windows.Forms.Padding(0);
            this.m_BtnRsPageUp.MaxTimerInterval = 200;
            this.m_BtnRsPageUp.MinTimerInterval = 50;
            this.m_BtnRsPageUp.Name = "m_BtnRsPageUp";
            this.m_BtnRsPageUp.Size = new System.Drawing.Size(52, 47);
            this.m_BtnRsPageUp.TabIndex = 3;
            this.m_BtnRsPageUp.Text = "Page Up";
            this.m_BtnRsPageUp.UseVisualStyleBackColor = true;
            this.m_BtnRsPageUp.Click += new System.EventHandler(this.BtnRsPageUp_Click);
            // 
            // m_BtnRsPageDown
            // 
            this.m_BtnRsPageDown.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.m_BtnRsPageDown.AutoConfig = true;
            this.m_BtnRsPageDown.EnableTimer = false;
            this.m_BtnRsPageDown.FlatAppearance.BorderSize = 0;
            this.m_BtnRsPageDown.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnRsPageDown.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnRsPageDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnRsPageDown.Hot = false;
            this.m_BtnRsPageDown.Location = new System.Drawing.Point(1221, 678);
            this.m_BtnRsPageDown.LockHot = true;
            this.m_BtnRsPageDown.Margin = new System.Windows.Forms.Padding(0);
            this.m_BtnRsPageDown.MaxTimerInterval = 200;
            this.m_BtnRsPageDown.MinTimerInterval = 50;
            this.m_BtnRsPageDown.Name = "m_BtnRsPageDown";
            this.m_BtnRsPageDown.Size = new System.Drawing.Size(52, 47);
            this.m_BtnRsPageDown.TabIndex = 3;
            this.m_BtnRsPageDown.Text = "Page Down";
            this.m_BtnRsPageDown.UseVisualStyleBackColor = true;
            this.m_BtnRsPageDown.Click += new System.EventHandler(this.BtnRsPageDown_Click);
            // 
            // m_BtnClear
            // 
            this.m_BtnClear.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_BtnClear.AutoConfig = true;
            this.m_BtnClear.EnableTimer = false;
            this.m_BtnClear.FlatAppearance.BorderSize = 0;
            this.m_BtnClear.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnClear.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnClear.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnClear.Hot = false;
            this.m_BtnClear.Location = new System.Drawing.Point(1147, 361);
            this.m_BtnClear.LockHot = true;
            this.m_BtnClear.Margin = new System.Windows.Forms.Padding(0);
            this.m_BtnClear.MaxTimerInterval = 200;
            this.m_BtnClear.MinTimerInterval = 50;
            this.m_BtnClear.Name = "m_BtnClear";
            this.m_BtnClear.Size = new System.Drawing.Size(60, 60);
            this.m_BtnClear.TabIndex = 4;
            this.m_BtnClear.Text = "Clear";
            this.m_BtnClear.UseVisualStyleBackColor = true;
            this.m_BtnClear.Click += new System.EventHandler(this.BtnClear_Click);
            // 
            // m_BtnDelete
            // 
            this.m_BtnDelete.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_BtnDelete.AutoConfig = true;
            this.m_BtnDelete.EnableTimer = false;
            this.m_BtnDelete.FlatAppearance.BorderSize = 0;
            this.m_BtnDelete.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnDelete.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnDelete.Hot = false;
            this.m_BtnDelete.Location = new System.Drawing.Point(1067, 361);
            this.m_BtnDelete.LockHot = true;
            this.m_BtnDelete.Margin = new System.Windows.Forms.Padding(0);
            this.m_BtnDelete.MaxTimerInterval = 200;
            this.m_BtnDelete.MinTimerInterval = 50;
            this.m_BtnDelete.Name = "m_BtnDelete";
            this.m_BtnDelete.Size = new System.Drawing.Size(60, 60);
            this.m_BtnDelete.TabIndex = 3;
            this.m_BtnDelete.Text = "Delete";
            this.m_BtnDelete.UseVisualStyleBackColor = true;
            this.m_BtnDelete.Click += new System.EventHandler(this.BtnDelete_Click);
            // 
            // btn_Table
            // 
            this.btn_Table.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btn_Table.AutoConfig = true;
            this.btn_Table.EnableTimer = false;
            this.btn_Table.FlatAppearance.BorderSize = 0;
            this.btn_Table.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btn_Table.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btn_Table.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Table.Hot = false;
            this.btn_Table.Location = new System.Drawing.Point(275, 361);
            this.btn_Table.LockHot = true;
            this.btn_Table.Margin = new System.Windows.Forms.Padding(0);
            this.btn_Table.MaxTimerInterval = 200;
            this.btn_Table.MinTimerInterval = 50;
            this.btn_Table.Name = "btn_Table";
            this.btn_Table.Size = new System.Drawing.Size(60, 60);
            this.btn_Table.TabIndex = 3;
            this.btn_Table.Text = "table";
            this.btn_Table.UseVisualStyleBackColor = true;
            this.btn_Table.Visible = false;
            this.btn_Table.Click += new System.EventHandler(this.BtnTable_Click);
            // 
            // btn_Stand
            // 
            this.btn_Stand.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btn_Stand.AutoConfig = true;
            this.btn_Stand.EnableTimer = false;
            this.btn_Stand.FlatAppearance.BorderSize = 0;
            this.btn_Stand.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btn_Stand.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btn_Stand.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Stand.Hot = false;
            this.btn_Stand.Location = new System.Drawing.Point(355, 361);
            this.btn_Stand.LockHot = true;
            this.btn_Stand.Margin = new System.Windows.Forms.Padding(0);
            this.btn_Stand.MaxTimerInterval = 200;
            this.btn_Stand.MinTimerInterval = 50;
            this.btn_Stand.Name = "btn_Stand";
            this.btn_Stand.Size = new System.Drawing.Size(60, 60);
            this.btn_Stand.TabIndex = 3;
            this.btn_Stand.Text = "stand";
            this.btn_Stand.UseVisualStyleBackColor = true;
            this.btn_Stand.Visible = false;
            this.btn_Stand.Click += new System.EventHandler(this.btn_Stand_Click);
            // 
            // btn_Mobile
            // 
            this.btn_Mobile.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btn_Mobile.AutoConfig = true;
            this.btn_Mobile.EnableTimer = false;
            this.btn_Mobile.FlatAppearance.BorderSize = 0;
            this.btn_Mobile.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btn_Mobile.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btn_Mobile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Mobile.Hot = false;
            this.btn_Mobile.Location = new System.Drawing.Point(435, 361);
            this.btn_Mobile.LockHot = true;
            this.btn_Mobile.Margin = new System.Windows.Forms.Padding(0);
            this.btn_Mobile.MaxTimerInterval = 200;
            this.btn_Mobile.MinTimerInterval = 50;
            this.btn_Mobile.Name = "btn_Mobile";
            this.btn_Mobile.Size = new System.Drawing.Size(60, 60);
            this.btn_Mobile.TabIndex = 3;
            this.btn_Mobile.Text = "mobile";
            this.btn_Mobile.UseVisualStyleBackColor = true;
            this.btn_Mobile.Visible = false;
            this.btn_Mobile.Click += new System.EventHandler(this.btn_Mobile_Click);
            // 
            // btn_Free
            // 
            this.btn_Free.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btn_Free.AutoConfig = true;
            this.btn_Free.EnableTimer = false;
            this.btn_Free.FlatAppearance.BorderSize = 0;
            this.btn_Free.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btn_Free.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btn_Free.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Free.Hot = false;
            this.btn_Free.Location = new System.Drawing.Point(515, 361);
            this.btn_Free.LockHot = true;
            this.btn_Free.Margin = new System.Windows.Forms.Padding(0);
            this.btn_Free.MaxTimerInterval = 200;
            this.btn_Free.MinTimerInterval = 50;
            this.btn_Free.Name = "btn_Free";
            this.btn_Free.Size = new System.Drawing.Size(60, 60);
            this.btn_Free.TabIndex = 3;
            this.btn_Free.Text = "free";
            this.btn_Free.UseVisualStyleBackColor = true;
            this.btn_Free.Visible = false;
            this.btn_Free.Click += new System.EventHandler(this.btn_Free_Click);
            // 
            // m_PnlBodyParts
            // 
            this.m_PnlBodyParts.AutoConfig = true;
            this.m_PnlBodyParts.AutoScroll = true;
            this.m_PnlBodyParts.BackColor = System.Drawing.Color.FromArgb(197, 198, 200);
            this.m_PnlBodyParts.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_TlpMain.SetColumnSpan(this.m_PnlBodyParts, 3);
            this.m_PnlBodyParts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_PnlBodyParts.Location = new System.Drawing.Point(3, 63);
            this.m_PnlBodyParts.Margin = new System.Windows.Forms.Padding(0);
            this.m_PnlBodyParts.Name = "m_PnlBodyParts";
            this.m_TlpMain.SetRowSpan(this.m_PnlBodyParts, 6);
            this.m_PnlBodyParts.Size = new System.Drawing.Size(262, 606);
            this.m_PnlBodyParts.TabIndex = 11;
            // 
            // m_BtnBodyPartPageDown
            // 
            this.m_BtnBodyPartPageDown.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_BtnBodyPartPageDown.AutoConfig = true;
            this.m_BtnBodyPartPageDown.EnableTimer = false;
            this.m_BtnBodyPartPageDown.FlatAppearance.BorderSize = 0;
            this.m_BtnBodyPartPageDown.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnBodyPartPageDown.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnBodyPartPageDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnBodyPartPageDown.Hot = false;
            this.m_BtnBodyPartPageDown.Location = new System.Drawing.Point(203, 673);
            this.m_BtnBodyPartPageDown.LockHot = true;
            this.m_BtnBodyPartPageDown.Margin = new System.Windows.Forms.Padding(0);
            this.m_BtnBodyPartPageDown.MaxTimerInterval = 200;
            this.m_BtnBodyPartPageDown.MinTimerInterval = 50;
            this.m_BtnBodyPartPageDown.Name = "m_BtnBodyPartPageDown";
            this.m_BtnBodyPartPageDown.Size = new System.Drawing.Size(52, 47);
            this.m_BtnBodyPartPageDown.TabIndex = 3;
            this.m_BtnBodyPartPageDown.Text = "Page Down";
            this.m_BtnBodyPartPageDown.UseVisualStyleBackColor = true;
            this.m_BtnBodyPartPageDown.Click += new System.EventHandler(this.BtnBpPageDown_Click);
            // 
            // m_BtnBodyPartPageUp
            // 
            this.m_BtnBodyPartPageUp.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_BtnBodyPartPageUp.AutoConfig = true;
            this.m_BtnBodyPartPageUp.EnableTimer = false;
            this.m_BtnBodyPartPageUp.FlatAppearance.BorderSize = 0;
            this.m_BtnBodyPartPageUp.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnBodyPartPageUp.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnBodyPartPageUp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnBodyPartPageUp.Hot = false;
            this.m_BtnBodyPartPageUp.Location = new System.Drawing.Point(131, 673);
            this.m_BtnBodyPartPageUp.LockHot = true;
            this.m_BtnBodyPartPageUp.Margin = new System.Windows.Forms.Padding(0);
            this.m_BtnBodyPartPageUp.MaxTimerInterval = 200;
            this.m_BtnBodyPartPageUp.MinTimerInterval = 50;
            this.m_BtnBodyPartPageUp.Name = "m_BtnBodyPartPageUp";
            this.m_BtnBodyPartPageUp.Size = new System.Drawing.Size(52, 47);
            this.m_BtnBodyPartPageUp.TabIndex = 3;
            this.m_BtnBodyPartPageUp.Text = "Page Up";
            this.m_BtnBodyPartPageUp.UseVisualStyleBackColor = true;
            this.m_BtnBodyPartPageUp.Click += new System.EventHandler(this.BtnBpPageUp_Click);
            // 
            // m_IvpResultSet
            // 
            this.m_IvpResultSet.ActiveImageViewer = null;
            this.m_IvpResultSet.AutoScroll = true;
            this.m_IvpResultSet.BackColor = System.Drawing.Color.Black;
            this.m_IvpResultSet.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_TlpMain.SetColumnSpan(this.m_IvpResultSet, 7);
            this.m_IvpResultSet.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_IvpResultSet.Location = new System.Drawing.Point(268, 430);
            this.m_IvpResultSet.Name = "m_IvpResultSet";
            this.m_TlpMain.SetRowSpan(this.m_IvpResultSet, 3);
            this.m_IvpResultSet.Size = new System.Drawing.Size(946, 292);
            this.m_IvpResultSet.TabIndex = 12;
            this.m_IvpResultSet.OnControlsCountChanged += new Belrorel.Library.CommonLib.UIControl.ImageViewerFlowLayoutPanel.ControlsCountChangedHandler(this.IvpResultSet_OnControlsCountChanged);
            // 
            // FrmAddProtocol
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1280, 788);
            this.Controls.Add(this.m_TlpMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmAddProtocol";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FrmAddProtocol";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmAddProtocol_FormClosing);
            this.Load += new System.EventHandler(this.Frm_Load);
            this.m_TlpMain.ResumeLayout(false);
            this.m_TlpBottom.ResumeLayout(false);
            this.m_TlpTopNavigate.ResumeLayout(false);
            this.m_TlpTopNavigate.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private Belrorel.Library.MiniControl.MiniTableLayoutPanel m_TlpMain;
        private Belrorel.Library.MiniControl.MiniLabel m_LblTitle;
        private Belrorel.Library.MiniControl.MiniButton m_BtnDelete;
        private Belrorel.Library.MiniControl.MiniButton m_BtnClear;
        private Belrorel.Library.MiniControl.MiniPanel m_PnlProtocolSet;
        private Belrorel.Library.MiniControl.MiniTableLayoutPanel m_TlpBottom;
        private Belrorel.Library.MiniControl.MiniButton m_BtnOK;
        private Belrorel.Library.MiniControl.MiniButton m_BtnCancel;
        private Belrorel.Library.MiniControl.MiniTableLayoutPanel m_TlpTopNavigate;
        private Belrorel.Library.MiniControl.MiniButton m_BtnPsPageUp;
        private Belrorel.Library.MiniControl.MiniButton m_BtnPsPageDown;
        private Belrorel.Library.MiniControl.MiniButton m_BtnRsPageUp;
        private Belrorel.Library.MiniControl.MiniButton m_BtnRsPageDown;
        private Belrorel.Library.MiniControl.MiniButton btn_Table;
        private Belrorel.Library.MiniControl.MiniButton btn_Stand;
        private Belrorel.Library.MiniControl.MiniButton btn_Mobile;
        private Belrorel.Library.MiniControl.MiniButton btn_Free;
        private Belrorel.Library.MiniControl.MiniButton m_BtnExam;
        private Belrorel.Library.MiniControl.MiniPanel m_PnlBodyParts;
        private Belrorel.Library.MiniControl.MiniButton m_BtnBodyPartPageDown;
        private Belrorel.Library.MiniControl.MiniButton m_BtnBodyPartPageUp;
        private Belrorel.Library.CommonLib.UIControl.ImageViewerFlowLayoutPanel m_IvpResultSet;
    }
}
