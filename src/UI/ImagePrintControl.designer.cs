namespace Belrorel.Library.MVC.UI
{
    partial class ImagePrintControl
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {

            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImagePrintControl));
            this.m_AxFilmComposeCtrl = new AxFilmComposeCtrlLib.AxFilmComposeCtrl();
            this.miniTableLayoutPanel1 = new Belrorel.Library.MiniControl.MiniTableLayoutPanel();
            this.m_TcPages = new Belrorel.Library.MVC.UI.FlatTabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            ((System.ComponentModel.ISupportInitialize)(this.m_AxFilmComposeCtrl)).BeginInit();
            this.miniTableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_AxFilmComposeCtrl
            // 
            this.m_AxFilmComposeCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_AxFilmComposeCtrl.Enabled = true;
            this.m_AxFilmComposeCtrl.Location = new System.Drawing.Point(0, 40);
            this.m_AxFilmComposeCtrl.Margin = new System.Windows.Forms.Padding(0);
            this.m_AxFilmComposeCtrl.Name = "m_AxFilmComposeCtrl";
            this.m_AxFilmComposeCtrl.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("m_AxFilmComposeCtrl.OcxState")));
            this.m_AxFilmComposeCtrl.Size = new System.Drawing.Size(576, 739);
            this.m_AxFilmComposeCtrl.TabIndex = 0;
            // 
            // miniTableLayoutPanel1
            // 
            this.miniTableLayoutPanel1.AutoConfig = true;
            this.miniTableLayoutPanel1.ColumnCount = 1;
            this.miniTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.miniTableLayoutPanel1.Controls.Add(this.m_AxFilmComposeCtrl, 0, 1);
            this.miniTableLayoutPanel1.Controls.Add(this.m_TcPages, 0, 0);
            this.miniTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.miniTableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.miniTableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.miniTableLayoutPanel1.Name = "miniTableLayoutPanel1";
            this.miniTableLayoutPanel1.RowCount = 2;
            this.miniTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.miniTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.miniTableLayoutPanel1.Size = new System.Drawing.Size(576, 779);
            this.miniTableLayoutPanel1.TabIndex = 1;
            // 
            // m_TcPages
            // 
            this.m_TcPages.CustomBackColor = System.Drawing.Color.Black;
            this.m_TcPages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_TcPages.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_TcPages.Location = new System.Drawing.Point(0, 0);
            this.m_TcPages.Margin = new System.Windows.Forms.Padding(0);
            this.m_TcPages.Name = "m_TcPages";
            this.m_TcPages.SelectedIndex = 0;
            this.m_TcPages.SelectFontColor = System.Drawing.Color.Black;
            this.m_TcPages.SelectTabColor = System.Drawing.Color.Black;
            this.m_TcPages.Size = new System.Drawing.Size(576, 40);
            this.m_TcPages.TabIndex = 1;
            this.m_TcPages.UnselectFontColor = System.Drawing.Color.Black;
            this.m_TcPages.UnselectTabColor = System.Drawing.Color.Black;
            // 
            // tabPage1
            // 
            this.tabPage1.Location = new System.Drawing.Point(4, 26);
            this.tabPage1.Margin = new System.Windows.Forms.Padding(0);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(562, 70);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Location = new System.Drawing.Point(4, 26);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(192, 70);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // ImagePrintControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.miniTableLayoutPanel1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ImagePrintControl";
            this.Size = new System.Drawing.Size(576, 779);
            this.Load += new System.EventHandler(this.ImagePrintControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.m_AxFilmComposeCtrl)).EndInit();
            this.miniTableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        internal AxFilmComposeCtrlLib.AxFilmComposeCtrl m_AxFilmComposeCtrl;

        private FlatTabControl m_TcPages;
        private MiniControl.MiniTableLayoutPanel miniTableLayoutPanel1;
    }
}
