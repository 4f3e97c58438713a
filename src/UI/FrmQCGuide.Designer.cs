namespace Belrorel.Library.MVC.UI
{
    partial class FrmQCGuide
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
            this.m_Tlp = new Belrorel.Library.MiniControl.MiniTableLayoutPanel();
            this.m_TxtGuide = new Belrorel.Library.MiniControl.MiniTextBox();
            this.m_LblTitle = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_BtnClose = new Belrorel.Library.MiniControl.MiniButton();
            this.m_Tlp.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_Tlp
            // 
            this.m_Tlp.AutoConfig = true;
            this.m_Tlp.ColumnCount = 4;
            this.m_Tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.m_Tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_Tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.m_Tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.m_Tlp.Controls.Add(this.m_TxtGuide, 1, 1);
            this.m_Tlp.Controls.Add(this.m_LblTitle, 1, 0);
            this.m_Tlp.Controls.Add(this.m_BtnClose, 2, 2);
            this.m_Tlp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_Tlp.Location = new System.Drawing.Point(0, 0);
            this.m_Tlp.Name = "m_Tlp";
            this.m_Tlp.RowCount = 3;
            this.m_Tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.m_Tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_Tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.m_Tlp.Size = new System.Drawing.Size(784, 562);
            this.m_Tlp.TabIndex = 0;
            this.m_Tlp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_Tlp_MouseDown);
            this.m_Tlp.MouseMove += new System.Windows.Forms.MouseEventHandler(this.m_Tlp_MouseMove);
            // 
            // m_TxtGuide
            // 
            this.m_TxtGuide.AutoConfig = true;
            this.m_Tlp.SetColumnSpan(this.m_TxtGuide, 2);
            this.m_TxtGuide.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_TxtGuide.IsSelectAll = false;
            this.m_TxtGuide.Location = new System.Drawing.Point(11, 48);
            this.m_TxtGuide.Multiline = true;
            this.m_TxtGuide.Name = "m_TxtGuide";
            this.m_TxtGuide.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.m_TxtGuide.SelectAlled = false;
            this.m_TxtGuide.Size = new System.Drawing.Size(762, 466);
            this.m_TxtGuide.TabIndex = 0;
            // 
            // m_LblTitle
            // 
            this.m_LblTitle.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.m_LblTitle.AutoConfig = true;
            this.m_LblTitle.AutoShrinkFontSize = false;
            this.m_LblTitle.AutoSize = true;
            this.m_LblTitle.Location = new System.Drawing.Point(11, 13);
            this.m_LblTitle.Name = "m_LblTitle";
            this.m_LblTitle.Size = new System.Drawing.Size(78, 18);
            this.m_LblTitle.TabIndex = 2;
            this.m_LblTitle.Text = "QC Guide";
            // 
            // m_BtnClose
            // 
            this.m_BtnClose.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.m_BtnClose.AutoConfig = true;
            this.m_BtnClose.BackColor = System.Drawing.Color.Transparent;
            this.m_BtnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_BtnClose.EnableTimer = false;
            this.m_BtnClose.FlatAppearance.BorderSize = 0;
            this.m_BtnClose.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnClose.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnClose.Hot = false;
            this.m_BtnClose.Location = new System.Drawing.Point(679, 523);
            this.m_BtnClose.LockHot = true;
            this.m_BtnClose.MaxTimerInterval = 200;
            this.m_BtnClose.MinTimerInterval = 50;
            this.m_BtnClose.Name = "m_BtnClose";
            this.m_BtnClose.Size = new System.Drawing.Size(94, 33);
            this.m_BtnClose.TabIndex = 1;
            this.m_BtnClose.Text = "Close";
            this.m_BtnClose.UseVisualStyleBackColor = false;
            this.m_BtnClose.Click += new System.EventHandler(this.m_BtnClose_Click);
            // 
            // FrmQCGuide
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_BtnClose;
            this.ClientSize = new System.Drawing.Size(784, 562);
            this.Controls.Add(this.m_Tlp);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "FrmQCGuide";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "QCGuide";
            this.Load += new System.EventHandler(this.FrmQCGuide_Load);
            this.m_Tlp.ResumeLayout(false);
            this.m_Tlp.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Belrorel.Library.MiniControl.MiniTableLayoutPanel m_Tlp;
        private Belrorel.Library.MiniControl.MiniTextBox m_TxtGuide;
        private Belrorel.Library.MiniControl.MiniButton m_BtnClose;
        private Belrorel.Library.MiniControl.MiniLabel m_LblTitle;
    }
}
