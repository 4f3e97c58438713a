namespace Belrorel.Library.MVC.UI
{
    partial class PatientInfoCtrl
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.m_TlpPatientInfoCtrl = new Belrorel.Library.MiniControl.MiniTableLayoutPanel();
            this.m_LblPatientName = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_UcLogo = new Belrorel.Library.MiniControl.MiniUserControl();
            this.m_LblBirth = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_LblSex = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_LblPID = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_LblAccessionNum = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_LblOrderingPhysician = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_LblPIDCaption = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_LblAccessionNumCaption = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_LblSexCaption = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_LblBirthCaption = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_TlpPatientInfoCtrl.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_TlpPatientInfoCtrl
            // 
            this.m_TlpPatientInfoCtrl.AutoConfig = true;
            this.m_TlpPatientInfoCtrl.ColumnCount = 6;
            this.m_TlpPatientInfoCtrl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.m_TlpPatientInfoCtrl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 15F));
            this.m_TlpPatientInfoCtrl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.m_TlpPatientInfoCtrl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.m_TlpPatientInfoCtrl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.m_TlpPatientInfoCtrl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.m_TlpPatientInfoCtrl.Controls.Add(this.m_LblPatientName, 0, 0);
            this.m_TlpPatientInfoCtrl.Controls.Add(this.m_UcLogo, 5, 0);
            this.m_TlpPatientInfoCtrl.Controls.Add(this.m_LblBirth, 4, 0);
            this.m_TlpPatientInfoCtrl.Controls.Add(this.m_LblSex, 4, 1);
            this.m_TlpPatientInfoCtrl.Controls.Add(this.m_LblPID, 2, 0);
            this.m_TlpPatientInfoCtrl.Controls.Add(this.m_LblAccessionNum, 2, 1);
            this.m_TlpPatientInfoCtrl.Controls.Add(this.m_LblOrderingPhysician, 0, 1);
            this.m_TlpPatientInfoCtrl.Controls.Add(this.m_LblPIDCaption, 1, 0);
            this.m_TlpPatientInfoCtrl.Controls.Add(this.m_LblAccessionNumCaption, 1, 1);
            this.m_TlpPatientInfoCtrl.Controls.Add(this.m_LblSexCaption, 3, 1);
            this.m_TlpPatientInfoCtrl.Controls.Add(this.m_LblBirthCaption, 3, 0);
            this.m_TlpPatientInfoCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_TlpPatientInfoCtrl.Location = new System.Drawing.Point(0, 0);
            this.m_TlpPatientInfoCtrl.Margin = new System.Windows.Forms.Padding(0);
            this.m_TlpPatientInfoCtrl.Name = "m_TlpPatientInfoCtrl";
            this.m_TlpPatientInfoCtrl.RowCount = 2;
            this.m_TlpPatientInfoCtrl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.m_TlpPatientInfoCtrl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.m_TlpPatientInfoCtrl.Size = new System.Drawing.Size(1280, 60);
            this.m_TlpPatientInfoCtrl.TabIndex = 0;
            // 
            // m_LblPatientName
            // 
            this.m_LblPatientName.AutoConfig = true;
            this.m_LblPatientName.AutoShrinkFontSize = false;
            this.m_LblPatientName.AutoSize = true;
            this.m_LblPatientName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_LblPatientName.Location = new System.Drawing.Point(3, 0);
            this.m_LblPatientName.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.m_LblPatientName.Name = "m_LblPatientName";
            this.m_LblPatientName.Size = new System.Drawing.Size(379, 30);
            this.m_LblPatientName.TabIndex = 0;
            this.m_LblPatientName.Text = "Patient Name";
            this.m_LblPatientName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_UcLogo
            // 
            this.m_UcLogo.AutoConfig = true;
            this.m_UcLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.m_UcLogo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_UcLogo.Location = new System.Drawing.Point(1276, 3);
            this.m_UcLogo.Name = "m_UcLogo";
            this.m_TlpPatientInfoCtrl.SetRowSpan(this.m_UcLogo, 2);
            this.m_UcLogo.Size = new System.Drawing.Size(1, 54);
            this.m_UcLogo.TabIndex = 2;
            // 
            // m_LblBirth
            // 
            this.m_LblBirth.AutoConfig = true;
            this.m_LblBirth.AutoShrinkFontSize = false;
            this.m_LblBirth.AutoSize = true;
            this.m_LblBirth.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_LblBirth.Location = new System.Drawing.Point(1018, 0);
            this.m_LblBirth.Margin = new System.Windows.Forms.Padding(0);
            this.m_LblBirth.Name = "m_LblBirth";
            this.m_LblBirth.Size = new System.Drawing.Size(255, 30);
            this.m_LblBirth.TabIndex = 0;
            this.m_LblBirth.Text = "Month Day, Year(Age yrs.)";
            this.m_LblBirth.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_LblSex
            // 
            this.m_LblSex.AutoConfig = true;
            this.m_LblSex.AutoShrinkFontSize = false;
            this.m_LblSex.AutoSize = true;
            this.m_LblSex.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_LblSex.Location = new System.Drawing.Point(1018, 30);
            this.m_LblSex.Margin = new System.Windows.Forms.Padding(0);
            this.m_LblSex.Name = "m_LblSex";
            this.m_LblSex.Size = new System.Drawing.Size(255, 30);
            this.m_LblSex.TabIndex = 0;
            this.m_LblSex.Text = "Sex";
            this.m_LblSex.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_LblPID
            // 
            this.m_LblPID.AutoConfig = true;
            this.m_LblPID.AutoShrinkFontSize = false;
            this.m_LblPID.AutoSize = true;
            this.m_LblPID.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_LblPID.Location = new System.Drawing.Point(573, 0);
            this.m_LblPID.Margin = new System.Windows.Forms.Padding(0);
            this.m_LblPID.Name = "m_LblPID";
            this.m_LblPID.Size = new System.Drawing.Size(318, 30);
            this.m_LblPID.TabIndex = 0;
            this.m_LblPID.Text = "PID";
            this.m_LblPID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_LblAccessionNum
            // 
            this.m_LblAccessionNum.AutoConfig = true;
            this.m_LblAccessionNum.AutoShrinkFontSize = false;
            this.m_LblAccessionNum.AutoSize = true;
            this.m_LblAccessionNum.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_LblAccessionNum.Location = new System.Drawing.Point(573, 30);
            this.m_LblAccessionNum.Margin = new System.Windows.Forms.Padding(0);
            this.m_LblAccessionNum.Name = "m_LblAccessionNum";
            this.m_LblAccessionNum.Size = new System.Drawing.Size(318, 30);
            this.m_LblAccessionNum.TabIndex = 0;
            this.m_LblAccessionNum.Text = "Accession Num";
            this.m_LblAccessionNum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_LblOrderingPhysician
            // 
            this.m_LblOrderingPhysician.AutoConfig = true;
            this.m_LblOrderingPhysician.AutoShrinkFontSize = false;
            this.m_LblOrderingPhysician.AutoSize = true;
            this.m_LblOrderingPhysician.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_LblOrderingPhysician.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_LblOrderingPhysician.Location = new System.Drawing.Point(3, 30);
            this.m_LblOrderingPhysician.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.m_LblOrderingPhysician.Name = "m_LblOrderingPhysician";
            this.m_LblOrderingPhysician.Size = new System.Drawing.Size(379, 30);
            this.m_LblOrderingPhysician.TabIndex = 0;
            this.m_LblOrderingPhysician.Text = "Orderring Physician";
            this.m_LblOrderingPhysician.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_LblPIDCaption
            // 
            this.m_LblPIDCaption.AutoConfig = true;
            this.m_LblPIDCaption.AutoShrinkFontSize = false;
            this.m_LblPIDCaption.AutoSize = true;
            this.m_LblPIDCaption.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_LblPIDCaption.Location = new System.Drawing.Point(382, 0);
            this.m_LblPIDCaption.Margin = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.m_LblPIDCaption.Name = "m_LblPIDCaption";
            this.m_LblPIDCaption.Size = new System.Drawing.Size(181, 30);
            this.m_LblPIDCaption.TabIndex = 0;
            this.m_LblPIDCaption.Text = "PID:";
            this.m_LblPIDCaption.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_LblAccessionNumCaption
            // 
            this.m_LblAccessionNumCaption.AutoConfig = true;
            this.m_LblAccessionNumCaption.AutoShrinkFontSize = false;
            this.m_LblAccessionNumCaption.AutoSize = true;
            this.m_LblAccessionNumCaption.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_LblAccessionNumCaption.Location = new System.Drawing.Point(382, 30);
            this.m_LblAccessionNumCaption.Margin = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.m_LblAccessionNumCaption.Name = "m_LblAccessionNumCaption";
            this.m_LblAccessionNumCaption.Size = new System.Drawing.Size(181, 30);
            this.m_LblAccessionNumCaption.TabIndex = 0;
            this.m_LblAccessionNumCaption.Text = "Accession Num:";
            this.m_LblAccessionNumCaption.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_LblSexCaption
            // 
            this.m_LblSexCaption.AutoConfig = true;
            this.m_LblSexCaption.AutoShrinkFontSize = false;
            this.m_LblSexCaption.AutoSize = true;
            this.m_LblSexCaption.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_LblSexCaption.Location = new System.Drawing.Point(891, 30);
            this.m_LblSexCaption.Margin = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.m_LblSexCaption.Name = "m_LblSexCaption";
            this.m_LblSexCaption.Size = new System.Drawing.Size(117, 30);
            this.m_LblSexCaption.TabIndex = 0;
            this.m_LblSexCaption.Text = "Sex:";
            this.m_LblSexCaption.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_LblBirthCaption
            // 
            this.m_LblBirthCaption.AutoConfig = true;
            this.m_LblBirthCaption.AutoShrinkFontSize = false;
            this.m_LblBirthCaption.AutoSize = true;
            this.m_LblBirthCaption.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_LblBirthCaption.Location = new System.Drawing.Point(891, 0);
            this.m_LblBirthCaption.Margin = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.m_LblBirthCaption.Name = "m_LblBirthCaption";
            this.m_LblBirthCaption.Size = new System.Drawing.Size(117, 30);
            this.m_LblBirthCaption.TabIndex = 0;
            this.m_LblBirthCaption.Text = "Birth:";
            this.m_LblBirthCaption.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // PatientInfoCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_TlpPatientInfoCtrl);
            this.Name = "PatientInfoCtrl";
            this.Size = new System.Drawing.Size(1280, 60);
            this.m_TlpPatientInfoCtrl.ResumeLayout(false);
            this.m_TlpPatientInfoCtrl.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private Belrorel.Library.MiniControl.MiniTableLayoutPanel m_TlpPatientInfoCtrl;
        private Belrorel.Library.MiniControl.MiniLabel m_LblPID;
        private Belrorel.Library.MiniControl.MiniLabel m_LblAccessionNum;
        private Belrorel.Library.MiniControl.MiniLabel m_LblPatientName;
        private Belrorel.Library.MiniControl.MiniLabel m_LblBirth;
        private Belrorel.Library.MiniControl.MiniLabel m_LblSex;
        private Belrorel.Library.MiniControl.MiniUserControl m_UcLogo;
        private Belrorel.Library.MiniControl.MiniLabel m_LblOrderingPhysician;
        private Belrorel.Library.MiniControl.MiniLabel m_LblPIDCaption;
        private Belrorel.Library.MiniControl.MiniLabel m_LblAccessionNumCaption;
        private Belrorel.Library.MiniControl.MiniLabel m_LblSexCaption;
        private Belrorel.Library.MiniControl.MiniLabel m_LblBirthCaption;
    }
}
