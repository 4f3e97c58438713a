namespace Belrorel.Library.MVC.UI
{
    partial class WWWLAdjustCtrl
    {
        /// <summary>
        /// 必需的设计器变量
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.m_TlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.m_BtnDecreaseWL = new Belrorel.Library.MiniControl.MiniButton();
            this.m_BtnDecreaseWW = new Belrorel.Library.MiniControl.MiniButton();
            this.m_BtnIncreaseWL = new Belrorel.Library.MiniControl.MiniButton();
            this.m_BtnIncreaseWW = new Belrorel.Library.MiniControl.MiniButton();
            this.m_TlpMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_TlpMain
            // 
            this.m_TlpMain.ColumnCount = 4;
            this.m_TlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.m_TlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.m_TlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.m_TlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.m_TlpMain.Controls.Add(this.m_BtnDecreaseWL, 2, 0);
            this.m_TlpMain.Controls.Add(this.m_BtnDecreaseWW, 0, 0);
            this.m_TlpMain.Controls.Add(this.m_BtnIncreaseWL, 3, 0);
            this.m_TlpMain.Controls.Add(this.m_BtnIncreaseWW, 1, 0);
            this.m_TlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_TlpMain.Location = new System.Drawing.Point(0, 0);
            this.m_TlpMain.Margin = new System.Windows.Forms.Padding(0);
            this.m_TlpMain.Name = "m_TlpMain";
            this.m_TlpMain.RowCount = 1;
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.m_TlpMain.Size = new System.Drawing.Size(341, 71);
            this.m_TlpMain.TabIndex = 0;
            // 
            // m_BtnDecreaseWL
            // 
            this.m_BtnDecreaseWL.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_BtnDecreaseWL.AutoConfig = true;
            this.m_BtnDecreaseWL.EnableTimer = true;
            this.m_BtnDecreaseWL.Hot = false;
            this.m_BtnDecreaseWL.Location = new System.Drawing.Point(182, 5);
            this.m_BtnDecreaseWL.LockHot = true;
            this.m_BtnDecreaseWL.MaxTimerInterval = 200;
            this.m_BtnDecreaseWL.MinTimerInterval = 50;
            this.m_BtnDecreaseWL.Name = "m_BtnDecreaseWL";
            this.m_BtnDecreaseWL.Size = new System.Drawing.Size(60, 60);
            this.m_BtnDecreaseWL.TabIndex = 6;
            this.m_BtnDecreaseWL.Text = "DEC WL";
            this.m_BtnDecreaseWL.UseVisualStyleBackColor = true;
            this.m_BtnDecreaseWL.MouseDownPress += new System.EventHandler(this.m_BtnDecreaseWL_Click);
            this.m_BtnDecreaseWL.Click += new System.EventHandler(this.m_BtnDecreaseWL_Click);
            // 
            // m_BtnDecreaseWW
            // 
            this.m_BtnDecreaseWW.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_BtnDecreaseWW.AutoConfig = true;
            this.m_BtnDecreaseWW.EnableTimer = true;
            this.m_BtnDecreaseWW.Hot = false;
            this.m_BtnDecreaseWW.Location = new System.Drawing.Point(12, 5);
            this.m_BtnDecreaseWW.LockHot = true;
            this.m_BtnDecreaseWW.MaxTimerInterval = 200;
            this.m_BtnDecreaseWW.MinTimerInterval = 50;
            this.m_BtnDecreaseWW.Name = "m_BtnDecreaseWW";
            this.m_BtnDecreaseWW.Size = new System.Drawing.Size(60, 60);
            this.m_BtnDecreaseWW.TabIndex = 4;
            this.m_BtnDecreaseWW.Text = "DEC WW";
            this.m_BtnDecreaseWW.UseVisualStyleBackColor = true;
            this.m_BtnDecreaseWW.MouseDownPress += new System.EventHandler(this.m_BtnDecreaseWW_Click);
            this.m_BtnDecreaseWW.Click += new System.EventHandler(this.m_BtnDecreaseWW_Click);
            // 
            // m_BtnIncreaseWL
            // 
            this.m_BtnIncreaseWL.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_BtnIncreaseWL.AutoConfig = true;
            this.m_BtnIncreaseWL.EnableTimer = true;
            this.m_BtnIncreaseWL.Hot = false;
            this.m_BtnIncreaseWL.Location = new System.Drawing.Point(268, 5);
            this.m_BtnIncreaseWL.LockHot = true;
            this.m_BtnIncreaseWL.MaxTimerInterval = 200;
            this.m_BtnIncreaseWL.MinTimerInterval = 50;
            this.m_BtnIncreaseWL.Name = "m_BtnIncreaseWL";
            this.m_BtnIncreaseWL.Size = new System.Drawing.Size(60, 60);
            this.m_BtnIncreaseWL.TabIndex = 5;
            this.m_BtnIncreaseWL.Text = "INC WL";
            this.m_BtnIncreaseWL.UseVisualStyleBackColor = true;
            this.m_BtnIncreaseWL.MouseDownPress += new System.EventHandler(this.m_BtnIncreaseWL_Click);
            this.m_BtnIncreaseWL.Click += new System.EventHandler(this.m_BtnIncreaseWL_Click);
            // 
            // m_BtnIncreaseWW
            // 
            this.m_BtnIncreaseWW.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_BtnIncreaseWW.AutoConfig = true;
            this.m_BtnIncreaseWW.EnableTimer = true;
            this.m_BtnIncreaseWW.Hot = false;
            this.m_BtnIncreaseWW.Location = new System.Drawing.Point(97, 5);
            this.m_BtnIncreaseWW.LockHot = true;
            this.m_BtnIncreaseWW.MaxTimerInterval = 200;
            this.m_BtnIncreaseWW.MinTimerInterval = 50;
            this.m_BtnIncreaseWW.Name = "m_BtnIncreaseWW";
            this.m_BtnIncreaseWW.Size = new System.Drawing.Size(60, 60);
            this.m_BtnIncreaseWW.TabIndex = 7;
            this.m_BtnIncreaseWW.Text = "INC WW";
            this.m_BtnIncreaseWW.UseVisualStyleBackColor = true;
            this.m_BtnIncreaseWW.MouseDownPress += new System.EventHandler(this.m_BtnIncreaseWW_Click);
            this.m_BtnIncreaseWW.Click += new System.EventHandler(this.m_BtnIncreaseWW_Click);
            // 
            // WWWLAdjustCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.m_TlpMain);
            this.Name = "WWWLAdjustCtrl";
            this.Size = new System.Drawing.Size(341, 71);
            this.Load += new System.EventHandler(this.WWWLAdjustCtrl_Load);
            this.m_TlpMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel m_TlpMain;
        private Belrorel.Library.MiniControl.MiniButton m_BtnDecreaseWW;
        private Belrorel.Library.MiniControl.MiniButton m_BtnIncreaseWL;
        private Belrorel.Library.MiniControl.MiniButton m_BtnDecreaseWL;
        private Belrorel.Library.MiniControl.MiniButton m_BtnIncreaseWW;
    }
}
