namespace Belrorel.Library.MVC.UI
{
    partial class FrmUpdateView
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
            this.m_TlpMain = new Belrorel.Library.MiniControl.MiniTableLayoutPanel();
            this.m_TlpTop = new Belrorel.Library.MiniControl.MiniTableLayoutPanel();
            this.m_TlpStudyInfo = new Belrorel.Library.MiniControl.MiniTableLayoutPanel();
            this.m_LblPNCaption = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_LblPAgeCaption = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_LblPSexCaption = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_LblStudyCaption = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_LblSeriesCaption = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_LblPN = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_LblPAge = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_LblPSex = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_LblStudy = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_LblSeries = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_LblStudyInfoCaption = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_LblACNCaption = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_LblACN = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_LblPBirthDateCaption = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_LblStudyDateCaption = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_LblSeriesDateCaption = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_LblBirthDate = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_LblStudyDate = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_LblSeriesDate = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_TlpProtocolInfo = new Belrorel.Library.MiniControl.MiniTableLayoutPanel();
            this.m_LblTarViewCaption = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_LblAccessionNumCaption = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_CboAccNUM = new Belrorel.Library.MiniControl.MiniComboBox();
            this.m_CboTarView = new Belrorel.Library.MiniControl.MiniComboBox();
            this.m_BtnOther = new Belrorel.Library.MiniControl.MiniButton();
            this.m_UCStudySelector = new Belrorel.Library.MVC.UI.StudySelector();
            this.m_TlpBottom = new Belrorel.Library.MiniControl.MiniTableLayoutPanel();
            this.m_BtnCancel = new Belrorel.Library.MiniControl.MiniButton();
            this.m_BtnSave = new Belrorel.Library.MiniControl.MiniButton();
            this.m_TlpMain.SuspendLayout();
            this.m_TlpStudyInfo.SuspendLayout();
            this.m_TlpProtocolInfo.SuspendLayout();
            this.m_TlpBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_TlpMain
            // 
            this.m_TlpMain.AutoConfig = true;
            this.m_TlpMain.ColumnCount = 3;
            this.m_TlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 6F));
            this.m_TlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 88F));
            this.m_TlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 6F));
            this.m_TlpMain.Controls.Add(this.m_TlpTop, 0, 0);
            this.m_TlpMain.Controls.Add(this.m_TlpStudyInfo, 1, 3);
            this.m_TlpMain.Controls.Add(this.m_TlpProtocolInfo, 1, 1);
            this.m_TlpMain.Controls.Add(this.m_TlpBottom, 0, 5);
            this.m_TlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_TlpMain.Location = new System.Drawing.Point(0, 0);
            this.m_TlpMain.Name = "m_TlpMain";
            this.m_TlpMain.RowCount = 6;
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 60F));
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.m_TlpMain.Size = new System.Drawing.Size(280, 780);
            this.m_TlpMain.TabIndex = 0;
            // 
            // m_TlpTop
            // 
            this.m_TlpTop.AutoConfig = true;
            this.m_TlpTop.ColumnCount = 1;
            this.m_TlpMain.SetColumnSpan(this.m_TlpTop, 3);
            this.m_TlpTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.m_TlpTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_TlpTop.Location = new System.Drawing.Point(3, 3);
            this.m_TlpTop.Name = "m_TlpTop";
            this.m_TlpTop.RowCount = 1;
            this.m_TlpTop.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_TlpTop.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.m_TlpTop.Size = new System.Drawing.Size(274, 54);
            this.m_TlpTop.TabIndex = 7;
            // 
            // m_TlpStudyInfo
            // 
            this.m_TlpStudyInfo.AutoConfig = true;
            this.m_TlpStudyInfo.BackColor = System.Drawing.SystemColors.Control;
            this.m_TlpStudyInfo.ColumnCount = 2;
            this.m_TlpStudyInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.m_TlpStudyInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 55F));
            this.m_TlpStudyInfo.Controls.Add(this.m_LblPNCaption, 0, 1);
            this.m_TlpStudyInfo.Controls.Add(this.m_LblPAgeCaption, 0, 2);
            this.m_TlpStudyInfo.Controls.Add(this.m_LblPSexCaption, 0, 4);
            this.m_TlpStudyInfo.Controls.Add(this.m_LblStudyCaption, 0, 6);
            this.m_TlpStudyInfo.Controls.Add(this.m_LblSeriesCaption, 0, 8);
            this.m_TlpStudyInfo.Controls.Add(this.m_LblPN, 1, 1);
            this.m_TlpStudyInfo.Controls.Add(this.m_LblPAge, 1, 2);
            this.m_TlpStudyInfo.Controls.Add(this.m_LblPSex, 1, 4);
            this.m_TlpStudyInfo.Controls.Add(this.m_LblStudy, 1, 6);
            this.m_TlpStudyInfo.Controls.Add(this.m_LblSeries, 1, 8);
            this.m_TlpStudyInfo.Controls.Add(this.m_LblStudyInfoCaption, 0, 0);
            this.m_TlpStudyInfo.Controls.Add(this.m_LblACNCaption, 0, 5);
            this.m_TlpStudyInfo.Controls.Add(this.m_LblACN, 1, 5);
            this.m_TlpStudyInfo.Controls.Add(this.m_LblPBirthDateCaption, 0, 3);
            this.m_TlpStudyInfo.Controls.Add(this.m_LblStudyDateCaption, 0, 7);
            this.m_TlpStudyInfo.Controls.Add(this.m_LblSeriesDateCaption, 0, 9);
            this.m_TlpStudyInfo.Controls.Add(this.m_LblBirthDate, 1, 3);
            this.m_TlpStudyInfo.Controls.Add(this.m_LblStudyDate, 1, 7);
            this.m_TlpStudyInfo.Controls.Add(this.m_LblSeriesDate, 1, 9);
            this.m_TlpStudyInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_TlpStudyInfo.Location = new System.Drawing.Point(19, 458);
            this.m_TlpStudyInfo.Name = "m_TlpStudyInfo";
            this.m_TlpStudyInfo.RowCount = 11;
            this.m_TlpStudyInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.m_TlpStudyInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11F));
            this.m_TlpStudyInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11F));
            this.m_TlpStudyInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11F));
            this.m_TlpStudyInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.m_TlpStudyInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 13F));
            this.m_TlpStudyInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.m_TlpStudyInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11F));
            this.m_TlpStudyInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11F));
            this.m_TlpStudyInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11F));
            this.m_TlpStudyInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 1F));
            this.m_TlpStudyInfo.Size = new System.Drawing.Size(240, 254);
            this.m_TlpStudyInfo.TabIndex = 7;
            // 
            // m_LblPNCaption
            // 
            this.m_LblPNCaption.AutoConfig = true;
            this.m_LblPNCaption.AutoShrinkFontSize = false;
            this.m_LblPNCaption.AutoSize = true;
            this.m_LblPNCaption.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_LblPNCaption.Location = new System.Drawing.Point(3, 30);
            this.m_LblPNCaption.Name = "m_LblPNCaption";
            this.m_LblPNCaption.Size = new System.Drawing.Size(102, 24);
            this.m_LblPNCaption.TabIndex = 0;
            this.m_LblPNCaption.Text = "Patient Name:";
            this.m_LblPNCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_LblPAgeCaption
            // 
            this.m_LblPAgeCaption.AutoConfig = true;
            this.m_LblPAgeCaption.AutoShrinkFontSize = false;
            this.m_LblPAgeCaption.AutoSize = true;
            this.m_LblPAgeCaption.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_LblPAgeCaption.Location = new System.Drawing.Point(3, 54);
            this.m_LblPAgeCaption.Name = "m_LblPAgeCaption";
            this.m_LblPAgeCaption.Size = new System.Drawing.Size(102, 24);
            this.m_LblPAgeCaption.TabIndex = 1;
            this.m_LblPAgeCaption.Text = "Patient Age:";
            this.m_LblPAgeCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_LblPSexCaption
            // 
            this.m_LblPSexCaption.AutoConfig = true;
            this.m_LblPSexCaption.AutoShrinkFontSize = false;
            this.m_LblPSexCaption.AutoSize = true;
            this.m_LblPSexCaption.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_LblPSexCaption.Location = new System.Drawing.Point(3, 102);
            this.m_LblPSexCaption.Name = "m_LblPSexCaption";
            this.m_LblPSexCaption.Size = new System.Drawing.Size(102, 22);
            this.m_LblPSexCaption.TabIndex = 2;
            this.m_LblPSexCaption.Text = "Patient Sex:";
            this.m_LblPSexCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_LblStudyCaption
            // 
            this.m_LblStudyCaption.AutoConfig = true;
            this.m_LblStudyCaption.AutoShrinkFontSize = false;
            this.m_LblStudyCaption.AutoSize = true;
            this.m_LblStudyCaption.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_LblStudyCaption.Location = new System.Drawing.Point(3, 153);
            this.m_LblStudyCaption.Name = "m_LblStudyCaption";
            this.m_LblStudyCaption.Size = new System.Drawing.Size(102, 22);
            this.m_LblStudyCaption.TabIndex = 3;
            this.m_LblStudyCaption.Text = "Study:";
            this.m_LblStudyCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_LblSeriesCaption
            // 
            this.m_LblSeriesCaption.AutoConfig = true;
            this.m_LblSeriesCaption.AutoShrinkFontSize = false;
            this.m_LblSeriesCaption.AutoSize = true;
            this.m_LblSeriesCaption.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_LblSeriesCaption.Location = new System.Drawing.Point(3, 199);
            this.m_LblSeriesCaption.Name = "m_LblSeriesCaption";
            this.m_LblSeriesCaption.Size = new System.Drawing.Size(102, 24);
            this.m_LblSeriesCaption.TabIndex = 4;
            this.m_LblSeriesCaption.Text = "Series:";
            this.m_LblSeriesCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_LblPN
            // 
            this.m_LblPN.AutoConfig = true;
            this.m_LblPN.AutoShrinkFontSize = false;
            this.m_LblPN.AutoSize = true;
            this.m_LblPN.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_LblPN.Location = new System.Drawing.Point(111, 30);
            this.m_LblPN.Name = "m_LblPN";
            this.m_LblPN.Size = new System.Drawing.Size(126, 24);
            this.m_LblPN.TabIndex = 5;
            this.m_LblPN.Text = "PN";
            this.m_LblPN.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_LblPAge
            // 
            this.m_LblPAge.AutoConfig = true;
            this.m_LblPAge.AutoShrinkFontSize = false;
            this.m_LblPAge.AutoSize = true;
            this.m_LblPAge.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_LblPAge.Location = new System.Drawing.Point(111, 54);
            this.m_LblPAge.Name = "m_LblPAge";
            this.m_LblPAge.Size = new System.Drawing.Size(126, 24);
            this.m_LblPAge.TabIndex = 6;
            this.m_LblPAge.Text = "PAge";
            this.m_LblPAge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_LblPSex
            // 
            this.m_LblPSex.AutoConfig = true;
            this.m_LblPSex.AutoShrinkFontSize = false;
            this.m_LblPSex.AutoSize = true;
            this.m_LblPSex.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_LblPSex.Location = new System.Drawing.Point(111, 102);
            this.m_LblPSex.Name = "m_LblPSex";
            this.m_LblPSex.Size = new System.Drawing.Size(126, 22);
            this.m_LblPSex.TabIndex = 7;
            this.m_LblPSex.Text = "PSex";
            this.m_LblPSex.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_LblStudy
            // 
            this.m_LblStudy.AutoConfig = true;
            this.m_LblStudy.AutoShrinkFontSize = false;
            this.m_LblStudy.AutoSize = true;
            this.m_LblStudy.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_LblStudy.Location = new System.Drawing.Point(111, 153);
            this.m_LblStudy.Name = "m_LblStudy";
            this.m_LblStudy.Size = new System.Drawing.Size(126, 22);
            this.m_LblStudy.TabIndex = 8;
            this.m_LblStudy.Text = "Study";
            this.m_LblStudy.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_LblSeries
            // 
            this.m_LblSeries.AutoConfig = true;
            this.m_LblSeries.AutoShrinkFontSize = false;
            this.m_LblSeries.AutoSize = true;
            this.m_LblSeries.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_LblSeries.Location = new System.Drawing.Point(111, 199);
            this.m_LblSeries.Name = "m_LblSeries";
            this.m_LblSeries.Size = new System.Drawing.Size(126, 24);
            this.m_LblSeries.TabIndex = 9;
            this.m_LblSeries.Text = "Series";
            this.m_LblSeries.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_LblStudyInfoCaption
            // 
            this.m_LblStudyInfoCaption.AutoConfig = true;
            this.m_LblStudyInfoCaption.AutoShrinkFontSize = false;
            this.m_LblStudyInfoCaption.AutoSize = true;
            this.m_TlpStudyInfo.SetColumnSpan(this.m_LblStudyInfoCaption, 2);
            this.m_LblStudyInfoCaption.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_LblStudyInfoCaption.Location = new System.Drawing.Point(3, 0);
            this.m_LblStudyInfoCaption.Name = "m_LblStudyInfoCaption";
            this.m_LblStudyInfoCaption.Size = new System.Drawing.Size(234, 30);
            this.m_LblStudyInfoCaption.TabIndex = 10;
            this.m_LblStudyInfoCaption.Text = "Current Study Info:";
            this.m_LblStudyInfoCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_LblACNCaption
            // 
            this.m_LblACNCaption.AutoConfig = true;
            this.m_LblACNCaption.AutoShrinkFontSize = false;
            this.m_LblACNCaption.AutoSize = true;
            this.m_LblACNCaption.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_LblACNCaption.Location = new System.Drawing.Point(3, 124);
            this.m_LblACNCaption.Name = "m_LblACNCaption";
            this.m_LblACNCaption.Size = new System.Drawing.Size(102, 29);
            this.m_LblACNCaption.TabIndex = 11;
            this.m_LblACNCaption.Text = "Accession Num:";
            this.m_LblACNCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_LblACN
            // 
            this.m_LblACN.AutoConfig = true;
            this.m_LblACN.AutoShrinkFontSize = false;
            this.m_LblACN.AutoSize = true;
            this.m_LblACN.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_LblACN.Location = new System.Drawing.Point(111, 124);
            this.m_LblACN.Name = "m_LblACN";
            this.m_LblACN.Size = new System.Drawing.Size(126, 29);
            this.m_LblACN.TabIndex = 12;
            this.m_LblACN.Text = "ACN";
            this.m_LblACN.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_LblPBirthDateCaption
            // 
            this.m_LblPBirthDateCaption.AutoConfig = true;
            this.m_LblPBirthDateCaption.AutoShrinkFontSize = false;
            this.m_LblPBirthDateCaption.AutoSize = true;
            this.m_LblPBirthDateCaption.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_LblPBirthDateCaption.Location = new System.Drawing.Point(3, 78);
            this.m_LblPBirthDateCaption.Name = "m_LblPBirthDateCaption";
            this.m_LblPBirthDateCaption.Size = new System.Drawing.Size(102, 24);
            this.m_LblPBirthDateCaption.TabIndex = 13;
            this.m_LblPBirthDateCaption.Text = "Birth Date:";
            this.m_LblPBirthDateCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_LblStudyDateCaption
            // 
            this.m_LblStudyDateCaption.AutoConfig = true;
            this.m_LblStudyDateCaption.AutoShrinkFontSize = false;
            this.m_LblStudyDateCaption.AutoSize = true;
            this.m_LblStudyDateCaption.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_LblStudyDateCaption.Location = new System.Drawing.Point(3, 175);
            this.m_LblStudyDateCaption.Name = "m_LblStudyDateCaption";
            this.m_LblStudyDateCaption.Size = new System.Drawing.Size(102, 24);
            this.m_LblStudyDateCaption.TabIndex = 14;
            this.m_LblStudyDateCaption.Text = "Study Date:";
            this.m_LblStudyDateCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_LblSeriesDateCaption
            // 
            this.m_LblSeriesDateCaption.AutoConfig = true;
            this.m_LblSeriesDateCaption.AutoShrinkFontSize = false;
            this.m_LblSeriesDateCaption.AutoSize = true;
            this.m_LblSeriesDateCaption.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_LblSeriesDateCaption.Location = new System.Drawing.Point(3, 223);
            this.m_LblSeriesDateCaption.Name = "m_LblSeriesDateCaption";
            this.m_LblSeriesDateCaption.Size = new System.Drawing.Size(102, 24);
            this.m_LblSeriesDateCaption.TabIndex = 15;
            this.m_LblSeriesDateCaption.Text = "Series Date:";
            this.m_LblSeriesDateCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_LblBirthDate
            // 
            this.m_LblBirthDate.AutoConfig = true;
            this.m_LblBirthDate.AutoShrinkFontSize = false;
            this.m_LblBirthDate.AutoSize = true;
            this.m_LblBirthDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_LblBirthDate.Location = new System.Drawing.Point(111, 78);
            this.m_LblBirthDate.Name = "m_LblBirthDate";
            this.m_LblBirthDate.Size = new System.Drawing.Size(126, 24);
            this.m_LblBirthDate.TabIndex = 16;
            this.m_LblBirthDate.Text = "BirthDate";
            this.m_LblBirthDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_LblStudyDate
            // 
            this.m_LblStudyDate.AutoConfig = true;
            this.m_LblStudyDate.AutoShrinkFontSize = false;
            this.m_LblStudyDate.AutoSize = true;
            this.m_LblStudyDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_LblStudyDate.Location = new System.Drawing.Point(111, 175);
            this.m_LblStudyDate.Name = "m_LblStudyDate";
            this.m_LblStudyDate.Size = new System.Drawing.Size(126, 24);
            this.m_LblStudyDate.TabIndex = 17;
            this.m_LblStudyDate.Text = "Study Date";
            this.m_LblStudyDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_LblSeriesDate
            // 
            this.m_LblSeriesDate.AutoConfig = true;
            this.m_LblSeriesDate.AutoShrinkFontSize = false;
            this.m_LblSeriesDate.AutoSize = true;
            this.m_LblSeriesDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_LblSeriesDate.Location = new System.Drawing.Point(111, 223);
            this.m_LblSeriesDate.Name = "m_LblSeriesDate";
            this.m_LblSeriesDate.Size = new System.Drawing.Size(126, 24);
            this.m_LblSeriesDate.TabIndex = 18;
            this.m_LblSeriesDate.Text = "Series Date";
            this.m_LblSeriesDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_TlpProtocolInfo
            // 
            this.m_TlpProtocolInfo.AutoConfig = true;
            this.m_TlpProtocolInfo.ColumnCount = 2;
            this.m_TlpProtocolInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_TlpProtocolInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.m_TlpProtocolInfo.Controls.Add(this.m_LblTarViewCaption, 0, 4);
            this.m_TlpProtocolInfo.Controls.Add(this.m_LblAccessionNumCaption, 0, 0);
            this.m_TlpProtocolInfo.Controls.Add(this.m_CboAccNUM, 0, 1);
            this.m_TlpProtocolInfo.Controls.Add(this.m_CboTarView, 0, 5);
            this.m_TlpProtocolInfo.Controls.Add(this.m_BtnOther, 1, 5);
            this.m_TlpProtocolInfo.Controls.Add(this.m_UCStudySelector, 0, 2);
            this.m_TlpProtocolInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_TlpProtocolInfo.Location = new System.Drawing.Point(19, 63);
            this.m_TlpProtocolInfo.Name = "m_TlpProtocolInfo";
            this.m_TlpProtocolInfo.RowCount = 6;
            this.m_TlpProtocolInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.m_TlpProtocolInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.m_TlpProtocolInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.m_TlpProtocolInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_TlpProtocolInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.m_TlpProtocolInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.m_TlpProtocolInfo.Size = new System.Drawing.Size(240, 384);
            this.m_TlpProtocolInfo.TabIndex = 6;
            // 
            // m_LblTarViewCaption
            // 
            this.m_LblTarViewCaption.AutoConfig = true;
            this.m_LblTarViewCaption.AutoShrinkFontSize = false;
            this.m_LblTarViewCaption.AutoSize = true;
            this.m_TlpProtocolInfo.SetColumnSpan(this.m_LblTarViewCaption, 2);
            this.m_LblTarViewCaption.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_LblTarViewCaption.Location = new System.Drawing.Point(3, 327);
            this.m_LblTarViewCaption.Margin = new System.Windows.Forms.Padding(3);
            this.m_LblTarViewCaption.Name = "m_LblTarViewCaption";
            this.m_LblTarViewCaption.Size = new System.Drawing.Size(234, 24);
            this.m_LblTarViewCaption.TabIndex = 3;
            this.m_LblTarViewCaption.Text = "Target View:";
            this.m_LblTarViewCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_LblAccessionNumCaption
            // 
            this.m_LblAccessionNumCaption.AutoConfig = true;
            this.m_LblAccessionNumCaption.AutoShrinkFontSize = false;
            this.m_LblAccessionNumCaption.AutoSize = true;
            this.m_TlpProtocolInfo.SetColumnSpan(this.m_LblAccessionNumCaption, 2);
            this.m_LblAccessionNumCaption.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_LblAccessionNumCaption.Location = new System.Drawing.Point(3, 3);
            this.m_LblAccessionNumCaption.Margin = new System.Windows.Forms.Padding(3);
            this.m_LblAccessionNumCaption.Name = "m_LblAccessionNumCaption";
            this.m_LblAccessionNumCaption.Size = new System.Drawing.Size(234, 24);
            this.m_LblAccessionNumCaption.TabIndex = 0;
            this.m_LblAccessionNumCaption.Text = "AccessionNumber:";
            this.m_LblAccessionNumCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_CboAccNUM
            // 
            this.m_CboAccNUM.AutoConfig = true;
            this.m_TlpProtocolInfo.SetColumnSpan(this.m_CboAccNUM, 2);
            this.m_CboAccNUM.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_CboAccNUM.Font = new System.Drawing.Font("Arial Unicode MS", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(222)));
            this.m_CboAccNUM.FormattingEnabled = true;
            this.m_CboAccNUM.Location = new System.Drawing.Point(3, 30);
            this.m_CboAccNUM.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.m_CboAccNUM.Name = "m_CboAccNUM";
            this.m_CboAccNUM.Size = new System.Drawing.Size(234, 29);
            this.m_CboAccNUM.TabIndex = 1;
            // 
            // m_CboTarView
            // 
            this.m_CboTarView.AutoConfig = true;
            this.m_CboTarView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_CboTarView.Font = new System.Drawing.Font("Arial Unicode MS", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(222)));
            this.m_CboTarView.FormattingEnabled = true;
            this.m_CboTarView.Location = new System.Drawing.Point(3, 354);
            this.m_CboTarView.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.m_CboTarView.Name = "m_CboTarView";
            this.m_CboTarView.Size = new System.Drawing.Size(174, 29);
            this.m_CboTarView.TabIndex = 4;
            // 
            // m_BtnOther
            // 
            this.m_BtnOther.AutoConfig = true;
            this.m_BtnOther.EnableTimer = false;
            this.m_BtnOther.Hot = false;
            this.m_BtnOther.Location = new System.Drawing.Point(183, 357);
            this.m_BtnOther.LockHot = true;
            this.m_BtnOther.MaxTimerInterval = 200;
            this.m_BtnOther.MinTimerInterval = 50;
            this.m_BtnOther.Name = "m_BtnOther";
            this.m_BtnOther.Size = new System.Drawing.Size(54, 24);
            this.m_BtnOther.TabIndex = 5;
            this.m_BtnOther.Text = "Other";
            this.m_BtnOther.UseVisualStyleBackColor = true;
            // 
            // m_UCStudySelector
            // 
            this.m_TlpProtocolInfo.SetColumnSpan(this.m_UCStudySelector, 2);
            this.m_UCStudySelector.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_UCStudySelector.Location = new System.Drawing.Point(3, 63);
            this.m_UCStudySelector.Name = "m_UCStudySelector";
            this.m_TlpProtocolInfo.SetRowSpan(this.m_UCStudySelector, 2);
            this.m_UCStudySelector.Size = new System.Drawing.Size(234, 258);
            this.m_UCStudySelector.TabIndex = 6;
            // 
            // m_TlpBottom
            // 
            this.m_TlpBottom.AutoConfig = true;
            this.m_TlpBottom.ColumnCount = 2;
            this.m_TlpMain.SetColumnSpan(this.m_TlpBottom, 3);
            this.m_TlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.m_TlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.m_TlpBottom.Controls.Add(this.m_BtnCancel, 1, 0);
            this.m_TlpBottom.Controls.Add(this.m_BtnSave, 0, 0);
            this.m_TlpBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_TlpBottom.Location = new System.Drawing.Point(3, 723);
            this.m_TlpBottom.Name = "m_TlpBottom";
            this.m_TlpBottom.RowCount = 1;
            this.m_TlpBottom.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_TlpBottom.Size = new System.Drawing.Size(274, 54);
            this.m_TlpBottom.TabIndex = 5;
            // 
            // m_BtnCancel
            // 
            this.m_BtnCancel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_BtnCancel.AutoConfig = true;
            this.m_BtnCancel.BackColor = System.Drawing.Color.Transparent;
            this.m_BtnCancel.EnableTimer = false;
            this.m_BtnCancel.FlatAppearance.BorderSize = 0;
            this.m_BtnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnCancel.Hot = false;
            this.m_BtnCancel.Location = new System.Drawing.Point(160, 13);
            this.m_BtnCancel.LockHot = true;
            this.m_BtnCancel.Margin = new System.Windows.Forms.Padding(6);
            this.m_BtnCancel.MaxTimerInterval = 200;
            this.m_BtnCancel.MinTimerInterval = 50;
            this.m_BtnCancel.Name = "m_BtnCancel";
            this.m_BtnCancel.Size = new System.Drawing.Size(90, 27);
            this.m_BtnCancel.TabIndex = 2;
            this.m_BtnCancel.Text = "Cancel";
            this.m_BtnCancel.UseVisualStyleBackColor = false;
            // 
            // m_BtnSave
            // 
            this.m_BtnSave.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_BtnSave.AutoConfig = true;
            this.m_BtnSave.BackColor = System.Drawing.Color.Transparent;
            this.m_BtnSave.EnableTimer = false;
            this.m_BtnSave.FlatAppearance.BorderSize = 0;
            this.m_BtnSave.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnSave.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnSave.Hot = false;
            this.m_BtnSave.Location = new System.Drawing.Point(23, 13);
            this.m_BtnSave.LockHot = true;
            this.m_BtnSave.Margin = new System.Windows.Forms.Padding(6);
            this.m_BtnSave.MaxTimerInterval = 200;
            this.m_BtnSave.MinTimerInterval = 50;
            this.m_BtnSave.Name = "m_BtnSave";
            this.m_BtnSave.Size = new System.Drawing.Size(90, 27);
            this.m_BtnSave.TabIndex = 2;
            this.m_BtnSave.Text = "Save";
            this.m_BtnSave.UseVisualStyleBackColor = false;
            // 
            // FrmUpdateView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(280, 780);
            this.Controls.Add(this.m_TlpMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmUpdateView";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "FrmUpdateView";
            this.Load += new System.EventHandler(this.FrmUpdateView_Load);
            this.m_TlpMain.ResumeLayout(false);
            this.m_TlpStudyInfo.ResumeLayout(false);
            this.m_TlpStudyInfo.PerformLayout();
            this.m_TlpProtocolInfo.ResumeLayout(false);
            this.m_TlpProtocolInfo.PerformLayout();
            this.m_TlpBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Belrorel.Library.MiniControl.MiniTableLayoutPanel m_TlpMain;
        private Belrorel.Library.MiniControl.MiniTableLayoutPanel m_TlpProtocolInfo;
        private Belrorel.Library.MiniControl.MiniTableLayoutPanel m_TlpBottom;
        private Belrorel.Library.MiniControl.MiniButton m_BtnCancel;
        private Belrorel.Library.MiniControl.MiniButton m_BtnSave;
        private Belrorel.Library.MiniControl.MiniTableLayoutPanel m_TlpStudyInfo;
        private Belrorel.Library.MiniControl.MiniTableLayoutPanel m_TlpTop;
        private Belrorel.Library.MiniControl.MiniLabel m_LblAccessionNumCaption;
        private Belrorel.Library.MiniControl.MiniComboBox m_CboAccNUM;
        private Belrorel.Library.MiniControl.MiniLabel m_LblTarViewCaption;
        private Belrorel.Library.MiniControl.MiniComboBox m_CboTarView;
        private Belrorel.Library.MiniControl.MiniButton m_BtnOther;
        private StudySelector m_UCStudySelector;
        private Belrorel.Library.MiniControl.MiniLabel m_LblPNCaption;
        private Belrorel.Library.MiniControl.MiniLabel m_LblPAgeCaption;
        private Belrorel.Library.MiniControl.MiniLabel m_LblPSexCaption;
        private Belrorel.Library.MiniControl.MiniLabel m_LblStudyCaption;
        private Belrorel.Library.MiniControl.MiniLabel m_LblSeriesCaption;
        private Belrorel.Library.MiniControl.MiniLabel m_LblPN;
        private Belrorel.Library.MiniControl.MiniLabel m_LblPAge;
        private Belrorel.Library.MiniControl.MiniLabel m_LblPSex;
        private Belrorel.Library.MiniControl.MiniLabel m_LblStudy;
        private Belrorel.Library.MiniControl.MiniLabel m_LblSeries;
        private Belrorel.Library.MiniControl.MiniLabel m_LblStudyInfoCaption;
        private Belrorel.Library.MiniControl.MiniLabel m_LblACNCaption;
        private Belrorel.Library.MiniControl.MiniLabel m_LblACN;
        private Belrorel.Library.MiniControl.MiniLabel m_LblPBirthDateCaption;
        private Belrorel.Library.MiniControl.MiniLabel m_LblStudyDateCaption;
        private Belrorel.Library.MiniControl.MiniLabel m_LblSeriesDateCaption;
        private Belrorel.Library.MiniControl.MiniLabel m_LblBirthDate;
        private Belrorel.Library.MiniControl.MiniLabel m_LblStudyDate;
        private Belrorel.Library.MiniControl.MiniLabel m_LblSeriesDate;
    }
}
