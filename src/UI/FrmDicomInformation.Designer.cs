namespace Belrorel.Library.MVC.UI
{
	partial class FrmDicomInformation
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
			this.m_TlpTopNavigate = new Belrorel.Library.MiniControl.MiniTableLayoutPanel();
			this.m_LblTitle = new Belrorel.Library.MiniControl.MiniLabel();
			this.m_TlpBottom = new Belrorel.Library.MiniControl.MiniTableLayoutPanel();
			this.m_BtnClose = new Belrorel.Library.MiniControl.MiniButton();
			this.m_TlpMain.SuspendLayout();
			this.m_TlpTopNavigate.SuspendLayout();
			this.m_TlpBottom.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_TlpMain
			// 
			this.m_TlpMain.AutoConfig = true;
			this.m_TlpMain.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229)))));
			this.m_TlpMain.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.m_TlpMain.ColumnCount = 3;
			this.m_TlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 3F));
			this.m_TlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.m_TlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 3F));
			this.m_TlpMain.Controls.Add(this.m_TlpTopNavigate, 0, 0);
			this.m_TlpMain.Controls.Add(this.m_TlpBottom, 0, 4);
			this.m_TlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_TlpMain.Location = new System.Drawing.Point(0, 0);
			this.m_TlpMain.Margin = new System.Windows.Forms.Padding(0);
			this.m_TlpMain.Name = "m_TlpMain";
			this.m_TlpMain.RowCount = 5;
			this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
			this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 3F));
			this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 3F));
			this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
			this.m_TlpMain.Size = new System.Drawing.Size(800, 600);
			this.m_TlpMain.TabIndex = 0;
			// 
			// m_TlpTopNavigate
			// 
			this.m_TlpTopNavigate.AutoConfig = true;
			this.m_TlpTopNavigate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(175)))), ((int)(((byte)(176)))), ((int)(((byte)(179)))));
			this.m_TlpTopNavigate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.m_TlpTopNavigate.ColumnCount = 1;
			this.m_TlpMain.SetColumnSpan(this.m_TlpTopNavigate, 3);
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
			this.m_TlpTopNavigate.Size = new System.Drawing.Size(800, 60);
			this.m_TlpTopNavigate.TabIndex = 2;
			// 
			// m_LblTitle
			// 
			this.m_LblTitle.AutoConfig = true;
			this.m_LblTitle.AutoShrinkFontSize = false;
			this.m_LblTitle.AutoSize = true;
			this.m_LblTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.m_LblTitle.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_LblTitle.Font = new System.Drawing.Font("Arial", 12F);
			this.m_LblTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.m_LblTitle.Location = new System.Drawing.Point(10, 0);
			this.m_LblTitle.Margin = new System.Windows.Forms.Padding(10, 0, 3, 0);
			this.m_LblTitle.Name = "m_LblTitle";
			this.m_LblTitle.Size = new System.Drawing.Size(787, 60);
			this.m_LblTitle.TabIndex = 1;
			this.m_LblTitle.Text = "Dicom Information";
			this.m_LblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_TlpBottom
			// 
			this.m_TlpBottom.AutoConfig = true;
			this.m_TlpBottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(175)))), ((int)(((byte)(176)))), ((int)(((byte)(179)))));
			this.m_TlpBottom.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.m_TlpBottom.ColumnCount = 2;
			this.m_TlpMain.SetColumnSpan(this.m_TlpBottom, 3);
			this.m_TlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.m_TlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
			this.m_TlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.m_TlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.m_TlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.m_TlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.m_TlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.m_TlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.m_TlpBottom.Controls.Add(this.m_BtnClose, 1, 0);
			this.m_TlpBottom.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_TlpBottom.Location = new System.Drawing.Point(0, 540);
			this.m_TlpBottom.Margin = new System.Windows.Forms.Padding(0);
			this.m_TlpBottom.Name = "m_TlpBottom";
			this.m_TlpBottom.RowCount = 1;
			this.m_TlpBottom.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.m_TlpBottom.Size = new System.Drawing.Size(800, 60);
			this.m_TlpBottom.TabIndex = 3;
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
			this.m_BtnClose.Location = new System.Drawing.Point(703, 8);
			this.m_BtnClose.LockHot = true;
			this.m_BtnClose.Margin = new System.Windows.Forms.Padding(3, 8, 3, 8);
			this.m_BtnClose.MaxTimerInterval = 200;
			this.m_BtnClose.MinTimerInterval = 50;
			this.m_BtnClose.Name = "m_BtnClose";
			this.m_BtnClose.Size = new System.Drawing.Size(94, 44);
			this.m_BtnClose.TabIndex = 0;
			this.m_BtnClose.Text = "Close";
			this.m_BtnClose.UseVisualStyleBackColor = false;
			this.m_BtnClose.Click += new System.EventHandler(this.m_BtnClose_Click);
			// 
			// FrmDicomInformation
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(800, 600);
			this.Controls.Add(this.m_TlpMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "FrmDicomInformation";
			this.ShowInTaskbar = false;
			this.Text = "FrmDicomInformation";
			this.Load += new System.EventHandler(this.FrmDicomInformation_Load);
			this.m_TlpMain.ResumeLayout(false);
			this.m_TlpTopNavigate.ResumeLayout(false);
			this.m_TlpTopNavigate.PerformLayout();
			this.m_TlpBottom.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		private Belrorel.Library.MiniControl.MiniTableLayoutPanel m_TlpMain;
		private Belrorel.Library.MiniControl.MiniButton m_BtnClose;
		private Belrorel.Library.MiniControl.MiniLabel m_LblTitle;
		private Belrorel.Library.MiniControl.MiniTableLayoutPanel m_TlpTopNavigate;
		private Belrorel.Library.MiniControl.MiniTableLayoutPanel m_TlpBottom;
	}
}
