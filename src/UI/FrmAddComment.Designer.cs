namespace Belrorel.Library.MVC.UI
{
    partial class FrmAddComment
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
            this.m_TlpCommentContent = new Belrorel.Library.MiniControl.MiniTableLayoutPanel();
            this.m_PnlCommentSet = new Belrorel.Library.MiniControl.MiniPanel();
            this.m_LblDefineComment = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_TxtDefineComment = new Belrorel.Library.MiniControl.MiniTextBox();
            this.m_TlpMain.SuspendLayout();
            this.m_TlpBottom.SuspendLayout();
            this.m_TlpTop.SuspendLayout();
            this.m_TlpCommentContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_TlpMain
            // 
            this.m_TlpMain.AutoConfig = true;
            this.m_TlpMain.ColumnCount = 3;
            this.m_TlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.m_TlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_TlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.m_TlpMain.Controls.Add(this.m_TlpBottom, 1, 4);
            this.m_TlpMain.Controls.Add(this.m_TlpTop, 1, 1);
            this.m_TlpMain.Controls.Add(this.m_TlpCommentContent, 1, 2);
            this.m_TlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_TlpMain.Location = new System.Drawing.Point(0, 0);
            this.m_TlpMain.Name = "m_TlpMain";
            this.m_TlpMain.RowCount = 6;
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.m_TlpMain.Size = new System.Drawing.Size(500, 420);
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
            this.m_TlpBottom.Location = new System.Drawing.Point(4, 372);
            this.m_TlpBottom.Name = "m_TlpBottom";
            this.m_TlpBottom.RowCount = 1;
            this.m_TlpBottom.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_TlpBottom.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 54F));
            this.m_TlpBottom.Size = new System.Drawing.Size(492, 44);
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
            this.m_BtnCancel.Size = new System.Drawing.Size(94, 32);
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
            this.m_BtnOK.Size = new System.Drawing.Size(94, 32);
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
            this.m_TlpTop.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 54F));
            this.m_TlpTop.Size = new System.Drawing.Size(492, 54);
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
            this.m_LblTitle.Size = new System.Drawing.Size(486, 48);
            this.m_LblTitle.TabIndex = 1;
            this.m_LblTitle.Text = "Add Comment";
            this.m_LblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_TlpCommentContent
            // 
            this.m_TlpCommentContent.AutoConfig = true;
            this.m_TlpCommentContent.ColumnCount = 2;
            this.m_TlpCommentContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.m_TlpCommentContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_TlpCommentContent.Controls.Add(this.m_PnlCommentSet, 0, 0);
            this.m_TlpCommentContent.Controls.Add(this.m_LblDefineComment, 0, 1);
            this.m_TlpCommentContent.Controls.Add(this.m_TxtDefineComment, 1, 1);
            this.m_TlpCommentContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_TlpCommentContent.Location = new System.Drawing.Point(4, 64);
            this.m_TlpCommentContent.Name = "m_TlpCommentContent";
            this.m_TlpCommentContent.RowCount = 2;
            this.m_TlpCommentContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_TlpCommentContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.m_TlpCommentContent.Size = new System.Drawing.Size(492, 292);
            this.m_TlpCommentContent.TabIndex = 8;
            // 
            // m_PnlCommentSet
            // 
            this.m_PnlCommentSet.AutoConfig = true;
            this.m_PnlCommentSet.AutoScroll = true;
            this.m_TlpCommentContent.SetColumnSpan(this.m_PnlCommentSet, 2);
            this.m_PnlCommentSet.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_PnlCommentSet.Location = new System.Drawing.Point(3, 3);
            this.m_PnlCommentSet.Name = "m_PnlCommentSet";
            this.m_PnlCommentSet.Size = new System.Drawing.Size(486, 241);
            this.m_PnlCommentSet.TabIndex = 0;
            // 
            // m_LblDefineComment
            // 
            this.m_LblDefineComment.AutoConfig = true;
            this.m_LblDefineComment.AutoShrinkFontSize = false;
            this.m_LblDefineComment.AutoSize = true;
            this.m_LblDefineComment.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_LblDefineComment.Location = new System.Drawing.Point(3, 247);
            this.m_LblDefineComment.Name = "m_LblDefineComment";
            this.m_LblDefineComment.Size = new System.Drawing.Size(114, 45);
            this.m_LblDefineComment.TabIndex = 7;
            this.m_LblDefineComment.Text = "Define Comment:";
            this.m_LblDefineComment.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_TxtDefineComment
            // 
            this.m_TxtDefineComment.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.m_TxtDefineComment.AutoConfig = true;
            this.m_TxtDefineComment.IsSelectAll = false;
            this.m_TxtDefineComment.Location = new System.Drawing.Point(128, 259);
            this.m_TxtDefineComment.Margin = new System.Windows.Forms.Padding(8, 3, 8, 3);
            this.m_TxtDefineComment.MaxLength = 64;
            this.m_TxtDefineComment.Name = "m_TxtDefineComment";
            this.m_TxtDefineComment.SelectAlled = false;
            this.m_TxtDefineComment.Size = new System.Drawing.Size(356, 20);
            this.m_TxtDefineComment.TabIndex = 4;
            this.m_TxtDefineComment.Click += new System.EventHandler(this.m_TxtDefineComment_Click);
            // 
            // FrmAddComment
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(500, 420);
            this.Controls.Add(this.m_TlpMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmAddComment";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FrmAddComment";
            this.m_TlpMain.ResumeLayout(false);
            this.m_TlpBottom.ResumeLayout(false);
            this.m_TlpTop.ResumeLayout(false);
            this.m_TlpTop.PerformLayout();
            this.m_TlpCommentContent.ResumeLayout(false);
            this.m_TlpCommentContent.PerformLayout();
            this.ResumeLayout(false);

        }

        private Belrorel.Library.MiniControl.MiniTableLayoutPanel m_TlpMain;
        private Belrorel.Library.MiniControl.MiniLabel m_LblTitle;
        private Belrorel.Library.MiniControl.MiniButton m_BtnOK;
        private Belrorel.Library.MiniControl.MiniTableLayoutPanel m_TlpBottom;
        private Belrorel.Library.MiniControl.MiniButton m_BtnCancel;
        private Belrorel.Library.MiniControl.MiniTableLayoutPanel m_TlpTop;
        private Belrorel.Library.MiniControl.MiniTableLayoutPanel m_TlpCommentContent;
        private Belrorel.Library.MiniControl.MiniPanel m_PnlCommentSet;
        private Belrorel.Library.MiniControl.MiniLabel m_LblDefineComment;
        private Belrorel.Library.MiniControl.MiniTextBox m_TxtDefineComment;
    }
}
