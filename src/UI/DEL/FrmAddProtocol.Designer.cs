namespace Belrorel.Library.MVC.UI.DEL
{
    partial class FrmAddProtocol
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

        private void InitializeComponent()
        {
            this.m_TlpTop = new Belrorel.Library.MiniControl.MiniTableLayoutPanel();
            this.m_UcPatientInfo = new PatientInfoCtrl();
            this.m_BtnCancel = new Belrorel.Library.MiniControl.MiniButton();
            this.m_TlpBottom = new Belrorel.Library.MiniControl.MiniTableLayoutPanel();
            this.m_BtnStartStudy = new Belrorel.Library.MiniControl.MiniButton();
            this.m_BtnAddToStudyList = new Belrorel.Library.MiniControl.MiniButton();
            this.m_TlpMain = new Belrorel.Library.MiniControl.MiniTableLayoutPanel();
            this.m_UcSelectSet = new MiniSelectedSet();
            this.m_UcResultSet = new MiniResultSet();
            this.m_UcVirtualMan = new MiniVirtualMan();
            this.m_TlpTop.SuspendLayout();
            this.m_TlpBottom.SuspendLayout();
            this.m_TlpMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_TlpTop
            // 
            this.m_TlpTop.AutoConfig = true;
            this.m_TlpTop.ColumnCount = 2;
            this.m_TlpMain.SetColumnSpan(this.m_TlpTop, 2);
            this.m_TlpTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_TlpTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 320F));
            this.m_TlpTop.Controls.Add(this.m_UcPatientInfo, 0, 0);
            this.m_TlpTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_TlpTop.Location = new System.Drawing.Point(3, 3);
            this.m_TlpTop.Name = "m_TlpTop";
            this.m_TlpTop.RowCount = 1;
            this.m_TlpTop.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_TlpTop.Size = new System.Drawing.Size(1274, 54);
            this.m_TlpTop.TabIndex = 0;
            // 
            // m_UcPatientInfo
            // 
            this.m_UcPatientInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_UcPatientInfo.Location = new System.Drawing.Point(3, 3);
            this.m_UcPatientInfo.Name = "m_UcPatientInfo";
            this.m_UcPatientInfo.Size = new System.Drawing.Size(948, 48);
            this.m_UcPatientInfo.TabIndex = 4;
            // 
            // m_BtnCancel
            // 
            this.m_BtnCancel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_BtnCancel.AutoConfig = true;
            this.m_BtnCancel.EnableTimer = false;
            this.m_BtnCancel.Hot = false;
            this.m_BtnCancel.Location = new System.Drawing.Point(191, 20);
            this.m_BtnCancel.LockHot = true;
            this.m_BtnCancel.MaxTimerInterval = 200;
            this.m_BtnCancel.MinTimerInterval = 50;
            this.m_BtnCancel.Name = "m_BtnCancel";
            this.m_BtnCancel.Size = new System.Drawing.Size(95, 43);
            this.m_BtnCancel.TabIndex = 1;
            this.m_BtnCancel.Text = "Cancel";
            this.m_BtnCancel.UseVisualStyleBackColor = true;
            this.m_BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // m_TlpBottom
            // 
            this.m_TlpBottom.AutoConfig = true;
            this.m_TlpBottom.ColumnCount = 7;
            this.m_TlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.m_TlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 180F));
            this.m_TlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.m_TlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 180F));
            this.m_TlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.m_TlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 180F));
            this.m_TlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.m_TlpBottom.Controls.Add(this.m_BtnStartStudy, 5, 0);
            this.m_TlpBottom.Controls.Add(this.m_BtnCancel, 1, 0);
            this.m_TlpBottom.Controls.Add(this.m_BtnAddToStudyList, 3, 0);
            this.m_TlpBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_TlpBottom.Location = new System.Drawing.Point(363, 887);
            this.m_TlpBottom.Name = "m_TlpBottom";
            this.m_TlpBottom.RowCount = 1;
            this.m_TlpBottom.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_TlpBottom.Size = new System.Drawing.Size(914, 84);
            this.m_TlpBottom.TabIndex = 0;
            // 
            // m_BtnStartStudy
            // 
            this.m_BtnStartStudy.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_BtnStartStudy.AutoConfig = true;
            this.m_BtnStartStudy.EnableTimer = false;
            this.m_BtnStartStudy.Hot = false;
            this.m_BtnStartStudy.Location = new System.Drawing.Point(625, 20);
            this.m_BtnStartStudy.LockHot = true;
            this.m_BtnStartStudy.MaxTimerInterval = 200;
            this.m_BtnStartStudy.MinTimerInterval = 50;
            this.m_BtnStartStudy.Name = "m_BtnStartStudy";
            this.m_BtnStartStudy.Size = new System.Drawing.Size(95, 43);
            this.m_BtnStartStudy.TabIndex = 1;
            this.m_BtnStartStudy.Text = "Start Study";
            this.m_BtnStartStudy.UseVisualStyleBackColor = true;
            this.m_BtnStartStudy.Click += new System.EventHandler(this.BtnStartStudy_Click);
            // 
            // m_BtnAddToStudyList
            // 
            this.m_BtnAddToStudyList.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_BtnAddToStudyList.AutoConfig = true;
            this.m_BtnAddToStudyList.EnableTimer = false;
            this.m_BtnAddToStudyList.Hot = false;
            this.m_BtnAddToStudyList.Location = new System.Drawing.Point(408, 20);
            this.m_BtnAddToStudyList.LockHot = true;
            this.m_BtnAddToStudyList.MaxTimerInterval = 200;
            this.m_BtnAddToStudyList.MinTimerInterval = 50;
            this.m_BtnAddToStudyList.Name = "m_BtnAddToStudyList";
            this.m_BtnAddToStudyList.Size = new System.Drawing.Size(95, 43);
            this.m_BtnAddToStudyList.TabIndex = 1;
            this.m_BtnAddToStudyList.Text = "Add To StudyList";
            this.m_BtnAddToStudyList.UseVisualStyleBackColor = true;
            this.m_BtnAddToStudyList.Click += new System.EventHandler(this.BtnAddToStudyList_Click);
            // 
            // m_TlpMain
            // 
            this.m_TlpMain.AutoConfig = true;
            this.m_TlpMain.ColumnCount = 2;
            this.m_TlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 360F));
            this.m_TlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_TlpMain.Controls.Add(this.m_TlpTop, 0, 0);
            this.m_TlpMain.Controls.Add(this.m_TlpBottom, 1, 4);
            this.m_TlpMain.Controls.Add(this.m_UcSelectSet, 1, 1);
            this.m_TlpMain.Controls.Add(this.m_UcResultSet, 1, 3);
            this.m_TlpMain.Controls.Add(this.m_UcVirtualMan, 0, 1);
            this.m_TlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_TlpMain.Location = new System.Drawing.Point(0, 0);
            this.m_TlpMain.Name = "m_TlpMain";
            this.m_TlpMain.RowCount = 5;
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.m_TlpMain.Size = new System.Drawing.Size(1280, 974);
            this.m_TlpMain.TabIndex = 0;
            // 
            // m_UcSelectSet
            // 
            this.m_UcSelectSet.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_UcSelectSet.Location = new System.Drawing.Point(363, 63);
            this.m_UcSelectSet.Name = "m_UcSelectSet";
            this.m_UcSelectSet.Size = new System.Drawing.Size(914, 396);
            this.m_UcSelectSet.TabIndex = 2;
            // 
            // m_UcResultSet
            // 
            this.m_UcResultSet.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_UcResultSet.Location = new System.Drawing.Point(363, 485);
            this.m_UcResultSet.Name = "m_UcResultSet";
            this.m_UcResultSet.Size = new System.Drawing.Size(914, 396);
            this.m_UcResultSet.TabIndex = 3;
            // 
            // m_UcVirtualMan
            // 
            this.m_UcVirtualMan.CurrentBodyPart = null;
            this.m_UcVirtualMan.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_UcVirtualMan.Location = new System.Drawing.Point(3, 63);
            this.m_UcVirtualMan.Name = "m_UcVirtualMan";
            this.m_TlpMain.SetRowSpan(this.m_UcVirtualMan, 4);
            this.m_UcVirtualMan.Size = new System.Drawing.Size(354, 908);
            this.m_UcVirtualMan.TabIndex = 5;
            // 
            // FrmAddProtocol
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1280, 974);
            this.Controls.Add(this.m_TlpMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Load += new System.EventHandler(this.FrmAddProtocol_Load);
            this.Name = "FrmAddProtocol";
            this.Text = "FrmAddProtocol";
            this.m_TlpTop.ResumeLayout(false);
            this.m_TlpBottom.ResumeLayout(false);
            this.m_TlpMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private MiniResultSet m_UcResultSet;
        private MiniSelectedSet m_UcSelectSet;
        private Belrorel.Library.MiniControl.MiniTableLayoutPanel m_TlpTop;
        private Belrorel.Library.MiniControl.MiniTableLayoutPanel m_TlpBottom;
        private Belrorel.Library.MiniControl.MiniTableLayoutPanel m_TlpMain;
        private PatientInfoCtrl m_UcPatientInfo;
        private Belrorel.Library.MiniControl.MiniButton m_BtnStartStudy;
        private Belrorel.Library.MiniControl.MiniButton m_BtnAddToStudyList;
        private MiniVirtualMan m_UcVirtualMan;
        private Belrorel.Library.MiniControl.MiniButton m_BtnCancel;
    }
}
