namespace Belrorel.Library.MVC.UI.DEL
{
    partial class FrmChangeView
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
            this.m_ViewSet = new MiniSelectedSet();
            this.m_TlpMain = new Belrorel.Library.MiniControl.MiniTableLayoutPanel();
            this.m_BtnClose = new Belrorel.Library.MiniControl.MiniButton();
            this.m_VirtualMan = new MiniVirtualMan();
            this.m_UcPatientInfo = new PatientInfoCtrl();
            this.m_TlpMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_ViewSet
            // 
            this.m_ViewSet.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_ViewSet.Location = new System.Drawing.Point(372, 63);
            this.m_ViewSet.Name = "m_ViewSet";
            this.m_ViewSet.Size = new System.Drawing.Size(857, 724);
            this.m_ViewSet.TabIndex = 1;
            // 
            // m_TlpMain
            // 
            this.m_TlpMain.AutoConfig = true;
            this.m_TlpMain.ColumnCount = 2;
            this.m_TlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.m_TlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 70F));
            this.m_TlpMain.Controls.Add(this.m_ViewSet, 1, 1);
            this.m_TlpMain.Controls.Add(this.m_BtnClose, 1, 2);
            this.m_TlpMain.Controls.Add(this.m_VirtualMan, 0, 1);
            this.m_TlpMain.Controls.Add(this.m_UcPatientInfo, 0, 0);
            this.m_TlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_TlpMain.Location = new System.Drawing.Point(0, 0);
            this.m_TlpMain.Name = "m_TlpMain";
            this.m_TlpMain.RowCount = 3;
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 90F));
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.m_TlpMain.Size = new System.Drawing.Size(1232, 872);
            this.m_TlpMain.TabIndex = 2;
            // 
            // m_BtnClose
            // 
            this.m_BtnClose.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.m_BtnClose.AutoConfig = true;
            this.m_BtnClose.EnableTimer = false;
            this.m_BtnClose.Hot = false;
            this.m_BtnClose.Location = new System.Drawing.Point(1134, 809);
            this.m_BtnClose.LockHot = true;
            this.m_BtnClose.MaxTimerInterval = 200;
            this.m_BtnClose.MinTimerInterval = 50;
            this.m_BtnClose.Name = "m_BtnClose";
            this.m_BtnClose.Size = new System.Drawing.Size(95, 43);
            this.m_BtnClose.TabIndex = 2;
            this.m_BtnClose.Text = "Close";
            this.m_BtnClose.UseVisualStyleBackColor = true;
            this.m_BtnClose.Click += new System.EventHandler(this.m_BtnClose_Click);
            // 
            // m_VirtualMan
            // 
            this.m_VirtualMan.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_VirtualMan.Location = new System.Drawing.Point(3, 63);
            this.m_VirtualMan.Name = "m_VirtualMan";
            this.m_VirtualMan.Size = new System.Drawing.Size(363, 724);
            this.m_VirtualMan.TabIndex = 3;
            // 
            // m_UcPatientInfo
            // 
            this.m_TlpMain.SetColumnSpan(this.m_UcPatientInfo, 2);
            this.m_UcPatientInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_UcPatientInfo.Location = new System.Drawing.Point(3, 3);
            this.m_UcPatientInfo.Name = "m_UcPatientInfo";
            this.m_UcPatientInfo.Size = new System.Drawing.Size(1226, 54);
            this.m_UcPatientInfo.TabIndex = 4;
            // 
            // FrmChangeView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1232, 872);
            this.Controls.Add(this.m_TlpMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmChangeView";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "FrmChangeView";
            this.Load += new System.EventHandler(this.FrmChangeView_Load);
            this.m_TlpMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private Belrorel.Library.MiniControl.MiniTableLayoutPanel m_TlpMain;
        private Belrorel.Library.MiniControl.MiniButton m_BtnClose;
        private MiniVirtualMan m_VirtualMan;
        private PatientInfoCtrl m_UcPatientInfo;
    }
}
