namespace Belrorel.Library.MVC.UI
{
    partial class FrmTimerDialog
    {
        /// <summary>
        /// 必需的設計工具變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">有受控資源時為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 設計工具產生的程式碼

        /// <summary>
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.m_TlpTitle = new Belrorel.Library.MiniControl.MiniTableLayoutPanel();
            this.m_LblTitle = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_BtnOK = new Belrorel.Library.MiniControl.MiniButton();
            this.m_TlpMsgComment = new Belrorel.Library.MiniControl.MiniTableLayoutPanel();
            this.m_LblMsgComment = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_TlpButtom = new Belrorel.Library.MiniControl.MiniTableLayoutPanel();
            this.m_TlpTitle.SuspendLayout();
            this.m_TlpMsgComment.SuspendLayout();
            this.m_TlpButtom.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_TlpTitle
            // 
            this.m_TlpTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_TlpTitle.AutoConfig = false;
            this.m_TlpTitle.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_TlpTitle.Controls.Add(this.m_LblTitle, 0, 0);
            this.m_TlpTitle.Location = new System.Drawing.Point(0, 0);
            this.m_TlpTitle.Name = "m_TlpTitle";
            this.m_TlpTitle.RowCount = 1;
            this.m_TlpTitle.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.m_TlpTitle.Size = new System.Drawing.Size(500, 30);
            this.m_TlpTitle.TabIndex = 0;
            // 
            // m_LblTitle
            // 
            this.m_LblTitle.AutoConfig = false;
            this.m_LblTitle.AutoShrinkFontSize = false;
            this.m_LblTitle.AutoSize = true;
            this.m_LblTitle.BackColor = System.Drawing.Color.Transparent;
            this.m_LblTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_LblTitle.Font = new System.Drawing.Font("Lucida Grande", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_LblTitle.Location = new System.Drawing.Point(3, 3);
            this.m_LblTitle.Margin = new System.Windows.Forms.Padding(3);
            this.m_LblTitle.Name = "m_LblTitle";
            this.m_LblTitle.Size = new System.Drawing.Size(494, 24);
            this.m_LblTitle.TabIndex = 1;
            this.m_LblTitle.Text = "Title";
            this.m_LblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_BtnOK
            // 
            this.m_BtnOK.AutoConfig = true;
            this.m_BtnOK.BackColor = System.Drawing.Color.Transparent;
            this.m_BtnOK.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_BtnOK.EnableTimer = false;
            this.m_BtnOK.FlatAppearance.BorderSize = 0;
            this.m_BtnOK.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnOK.Hot = false;
            this.m_BtnOK.Location = new System.Drawing.Point(402, 3);
            this.m_BtnOK.LockHot = true;
            this.m_BtnOK.MaxTimerInterval = 200;
            this.m_BtnOK.MinTimerInterval = 50;
            this.m_BtnOK.Name = "m_BtnOK";
            this.m_BtnOK.Size = new System.Drawing.Size(95, 34);
            this.m_BtnOK.TabIndex = 0;
            this.m_BtnOK.Text = "OK";
            this.m_BtnOK.UseVisualStyleBackColor = false;
            // 
            // m_TlpMsgComment
            // 
            this.m_TlpMsgComment.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_TlpMsgComment.AutoConfig = false;
            this.m_TlpMsgComment.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_TlpMsgComment.Controls.Add(this.m_LblMsgComment, 0, 0);
            this.m_TlpMsgComment.Location = new System.Drawing.Point(0, 30);
            this.m_TlpMsgComment.Margin = new System.Windows.Forms.Padding(0);
            this.m_TlpMsgComment.Name = "m_TlpMsgComment";
            this.m_TlpMsgComment.RowCount = 1;
            this.m_TlpMsgComment.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 89F));
            this.m_TlpMsgComment.Size = new System.Drawing.Size(500, 89);
            this.m_TlpMsgComment.TabIndex = 0;
            // 
            // m_LblMsgComment
            // 
            this.m_LblMsgComment.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_LblMsgComment.AutoConfig = false;
            this.m_LblMsgComment.AutoShrinkFontSize = false;
            this.m_LblMsgComment.AutoSize = true;
            this.m_LblMsgComment.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.m_LblMsgComment.Font = new System.Drawing.Font("Lucida Grande", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_LblMsgComment.Location = new System.Drawing.Point(3, 3);
            this.m_LblMsgComment.Margin = new System.Windows.Forms.Padding(3);
            this.m_LblMsgComment.Name = "m_LblMsgComment";
            this.m_LblMsgComment.Size = new System.Drawing.Size(494, 83);
            this.m_LblMsgComment.TabIndex = 0;
            this.m_LblMsgComment.Text = "MsgComment";
            this.m_LblMsgComment.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_TlpButtom
            // 
            this.m_TlpButtom.AutoConfig = false;
            this.m_TlpButtom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_TlpButtom.Controls.Add(this.m_BtnOK, 0, 0);
            this.m_TlpButtom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_TlpButtom.Location = new System.Drawing.Point(0, 119);
            this.m_TlpButtom.Name = "m_TlpButtom";
            this.m_TlpButtom.RowCount = 1;
            this.m_TlpButtom.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.m_TlpButtom.Size = new System.Drawing.Size(500, 40);
            this.m_TlpButtom.TabIndex = 0;
            // 
            // FrmTimerDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(500, 159);
            this.ControlBox = false;
            this.Controls.Add(this.m_TlpButtom);
            this.Controls.Add(this.m_TlpMsgComment);
            this.Controls.Add(this.m_TlpTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmTimerDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Form1";
            this.m_TlpTitle.ResumeLayout(false);
            this.m_TlpTitle.PerformLayout();
            this.m_TlpMsgComment.ResumeLayout(false);
            this.m_TlpMsgComment.PerformLayout();
            this.m_TlpButtom.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private Belrorel.Library.MiniControl.MiniTableLayoutPanel m_TlpTitle;
        private Belrorel.Library.MiniControl.MiniButton m_BtnOK;
        private Belrorel.Library.MiniControl.MiniTableLayoutPanel m_TlpMsgComment;
        private Belrorel.Library.MiniControl.MiniTableLayoutPanel m_TlpButtom;
        private Belrorel.Library.MiniControl.MiniLabel m_LblTitle;
        private Belrorel.Library.MiniControl.MiniLabel m_LblMsgComment;
    }
}
