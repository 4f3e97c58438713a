namespace Belrorel.Library.MVC.UI
{
    partial class FrmAdjustParameter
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
            this.m_TlpViewOperation = new Belrorel.Library.MiniControl.MiniTableLayoutPanel();
            this.m_CboSourceView = new Belrorel.Library.MiniControl.MiniComboBox();
            this.m_CboCopyToView = new Belrorel.Library.MiniControl.MiniComboBox();
            this.m_BtnCopyTo = new Belrorel.Library.MiniControl.MiniButton();
            this.m_LblFromCaption = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_LblToCaption = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_TlpPatientSize = new Belrorel.Library.MiniControl.MiniTableLayoutPanel();
            this.m_CboAlgorithm = new Belrorel.Library.MiniControl.MiniComboBox();
            this.m_CboCurveType = new Belrorel.Library.MiniControl.MiniComboBox();
            this.m_BtnPsLarge = new Belrorel.Library.MiniControl.MiniButton();
            this.m_BtnPsMedium = new Belrorel.Library.MiniControl.MiniButton();
            this.m_BtnPsSmall = new Belrorel.Library.MiniControl.MiniButton();
            this.m_BtnPsPaediatric = new Belrorel.Library.MiniControl.MiniButton();
            this.m_TlpSymphony = new Belrorel.Library.MiniControl.MiniTableLayoutPanel();
            this.m_LblApplifierCaption = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_LblEqualizationCaption = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_LblDetailCaption = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_LblNoiseModeCaption = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_LblLShiftCaption = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_LblRShiftCaption = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_LblApplifier = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_LblEqualization = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_LblDetail = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_LblNoiseMode = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_LblLShift = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_LblRShift = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_BtnIncApplifier = new Belrorel.Library.MiniControl.MiniButton();
            this.m_BtnIncRShift = new Belrorel.Library.MiniControl.MiniButton();
            this.m_BtnIncLShift = new Belrorel.Library.MiniControl.MiniButton();
            this.m_BtnIncNoiseMode = new Belrorel.Library.MiniControl.MiniButton();
            this.m_BtnIncDetail = new Belrorel.Library.MiniControl.MiniButton();
            this.m_BtnIncEqualization = new Belrorel.Library.MiniControl.MiniButton();
            this.m_BtnDecApplifier = new Belrorel.Library.MiniControl.MiniButton();
            this.m_BtnDecEqualization = new Belrorel.Library.MiniControl.MiniButton();
            this.m_BtnDecDetail = new Belrorel.Library.MiniControl.MiniButton();
            this.m_BtnDecNoiseMode = new Belrorel.Library.MiniControl.MiniButton();
            this.m_BtnDecLShift = new Belrorel.Library.MiniControl.MiniButton();
            this.m_BtnDecRShift = new Belrorel.Library.MiniControl.MiniButton();
            this.m_TlpOKCancel = new Belrorel.Library.MiniControl.MiniTableLayoutPanel();
            this.m_BtnSaveParameter = new Belrorel.Library.MiniControl.MiniButton();
            this.m_BtnResetParameter = new Belrorel.Library.MiniControl.MiniButton();
            this.m_BtnOK = new Belrorel.Library.MiniControl.MiniButton();
            this.m_TlpTop = new Belrorel.Library.MiniControl.MiniTableLayoutPanel();
            this.m_LblTitle = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_TlpMain.SuspendLayout();
            this.m_TlpViewOperation.SuspendLayout();
            this.m_TlpPatientSize.SuspendLayout();
            this.m_TlpSymphony.SuspendLayout();
            this.m_TlpOKCancel.SuspendLayout();
            this.m_TlpTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_TlpMain
            // 
            this.m_TlpMain.AutoConfig = true;
            this.m_TlpMain.ColumnCount = 1;
            this.m_TlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_TlpMain.Controls.Add(this.m_TlpViewOperation, 0, 1);
            this.m_TlpMain.Controls.Add(this.m_TlpPatientSize, 0, 2);
            this.m_TlpMain.Controls.Add(this.m_TlpSymphony, 0, 3);
            this.m_TlpMain.Controls.Add(this.m_TlpOKCancel, 0, 5);
            this.m_TlpMain.Controls.Add(this.m_TlpTop, 0, 0);
            this.m_TlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_TlpMain.Location = new System.Drawing.Point(0, 0);
            this.m_TlpMain.Name = "m_TlpMain";
            this.m_TlpMain.RowCount = 7;
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 15F));
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 2F));
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 15F));
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 8F));
            this.m_TlpMain.Size = new System.Drawing.Size(280, 640);
            this.m_TlpMain.TabIndex = 0;
            // 
            // m_TlpViewOperation
            // 
            this.m_TlpViewOperation.AutoConfig = true;
            this.m_TlpViewOperation.ColumnCount = 2;
            this.m_TlpViewOperation.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.m_TlpViewOperation.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 70F));
            this.m_TlpViewOperation.Controls.Add(this.m_CboSourceView, 1, 0);
            this.m_TlpViewOperation.Controls.Add(this.m_CboCopyToView, 1, 2);
            this.m_TlpViewOperation.Controls.Add(this.m_BtnCopyTo, 1, 1);
            this.m_TlpViewOperation.Controls.Add(this.m_LblFromCaption, 0, 0);
            this.m_TlpViewOperation.Controls.Add(this.m_LblToCaption, 0, 2);
            this.m_TlpViewOperation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_TlpViewOperation.Location = new System.Drawing.Point(3, 63);
            this.m_TlpViewOperation.Name = "m_TlpViewOperation";
            this.m_TlpViewOperation.RowCount = 3;
            this.m_TlpViewOperation.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.m_TlpViewOperation.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.m_TlpViewOperation.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.m_TlpViewOperation.Size = new System.Drawing.Size(274, 81);
            this.m_TlpViewOperation.TabIndex = 1;
            // 
            // m_CboSourceView
            // 
            this.m_CboSourceView.AutoConfig = true;
            this.m_CboSourceView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_CboSourceView.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_CboSourceView.FormattingEnabled = true;
            this.m_CboSourceView.Location = new System.Drawing.Point(85, 6);
            this.m_CboSourceView.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.m_CboSourceView.Name = "m_CboSourceView";
            this.m_CboSourceView.Size = new System.Drawing.Size(186, 21);
            this.m_CboSourceView.TabIndex = 0;
            // 
            // m_CboCopyToView
            // 
            this.m_CboCopyToView.AutoConfig = true;
            this.m_CboCopyToView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_CboCopyToView.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_CboCopyToView.FormattingEnabled = true;
            this.m_CboCopyToView.Location = new System.Drawing.Point(85, 60);
            this.m_CboCopyToView.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.m_CboCopyToView.Name = "m_CboCopyToView";
            this.m_CboCopyToView.Size = new System.Drawing.Size(186, 21);
            this.m_CboCopyToView.TabIndex = 1;
            // 
            // m_BtnCopyTo
            // 
            this.m_BtnCopyTo.AutoConfig = true;
            this.m_BtnCopyTo.BackColor = System.Drawing.Color.Transparent;
            this.m_BtnCopyTo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_BtnCopyTo.EnableTimer = false;
            this.m_BtnCopyTo.FlatAppearance.BorderSize = 0;
            this.m_BtnCopyTo.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnCopyTo.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnCopyTo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnCopyTo.Hot = false;
            this.m_BtnCopyTo.Location = new System.Drawing.Point(102, 30);
            this.m_BtnCopyTo.LockHot = true;
            this.m_BtnCopyTo.Margin = new System.Windows.Forms.Padding(20, 3, 20, 3);
            this.m_BtnCopyTo.MaxTimerInterval = 200;
            this.m_BtnCopyTo.MinTimerInterval = 50;
            this.m_BtnCopyTo.Name = "m_BtnCopyTo";
            this.m_BtnCopyTo.Size = new System.Drawing.Size(152, 21);
            this.m_BtnCopyTo.TabIndex = 2;
            this.m_BtnCopyTo.Text = "Copy";
            this.m_BtnCopyTo.UseVisualStyleBackColor = false;
            this.m_BtnCopyTo.Click += new System.EventHandler(this.BtnCopyTo_Click);
            // 
            // m_LblFromCaption
            // 
            this.m_LblFromCaption.AutoConfig = true;
            this.m_LblFromCaption.AutoShrinkFontSize = false;
            this.m_LblFromCaption.AutoSize = true;
            this.m_LblFromCaption.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_LblFromCaption.Location = new System.Drawing.Point(0, 0);
            this.m_LblFromCaption.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.m_LblFromCaption.Name = "m_LblFromCaption";
            this.m_LblFromCaption.Size = new System.Drawing.Size(79, 27);
            this.m_LblFromCaption.TabIndex = 0;
            this.m_LblFromCaption.Text = "Current:";
            this.m_LblFromCaption.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_LblToCaption
            // 
            this.m_LblToCaption.AutoConfig = true;
            this.m_LblToCaption.AutoShrinkFontSize = false;
            this.m_LblToCaption.AutoSize = true;
            this.m_LblToCaption.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_LblToCaption.Location = new System.Drawing.Point(0, 54);
            this.m_LblToCaption.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.m_LblToCaption.Name = "m_LblToCaption";
            this.m_LblToCaption.Size = new System.Drawing.Size(79, 27);
            this.m_LblToCaption.TabIndex = 0;
            this.m_LblToCaption.Text = "Target:";
            this.m_LblToCaption.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_TlpPatientSize
            // 
            this.m_TlpPatientSize.AutoConfig = true;
            this.m_TlpPatientSize.ColumnCount = 4;
            this.m_TlpPatientSize.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.m_TlpPatientSize.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.m_TlpPatientSize.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.m_TlpPatientSize.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.m_TlpPatientSize.Controls.Add(this.m_CboAlgorithm, 0, 1);
            this.m_TlpPatientSize.Controls.Add(this.m_CboCurveType, 2, 1);
            this.m_TlpPatientSize.Controls.Add(this.m_BtnPsLarge, 0, 0);
            this.m_TlpPatientSize.Controls.Add(this.m_BtnPsMedium, 1, 0);
            this.m_TlpPatientSize.Controls.Add(this.m_BtnPsSmall, 2, 0);
            this.m_TlpPatientSize.Controls.Add(this.m_BtnPsPaediatric, 3, 0);
            this.m_TlpPatientSize.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_TlpPatientSize.Location = new System.Drawing.Point(3, 150);
            this.m_TlpPatientSize.Name = "m_TlpPatientSize";
            this.m_TlpPatientSize.RowCount = 2;
            this.m_TlpPatientSize.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.m_TlpPatientSize.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_TlpPatientSize.Size = new System.Drawing.Size(274, 52);
            this.m_TlpPatientSize.TabIndex = 2;
            // 
            // m_CboAlgorithm
            // 
            this.m_CboAlgorithm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.m_CboAlgorithm.AutoConfig = true;
            this.m_TlpPatientSize.SetColumnSpan(this.m_CboAlgorithm, 2);
            this.m_CboAlgorithm.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_CboAlgorithm.FormattingEnabled = true;
            this.m_CboAlgorithm.Location = new System.Drawing.Point(6, 20);
            this.m_CboAlgorithm.Margin = new System.Windows.Forms.Padding(6);
            this.m_CboAlgorithm.Name = "m_CboAlgorithm";
            this.m_CboAlgorithm.Size = new System.Drawing.Size(124, 21);
            this.m_CboAlgorithm.TabIndex = 0;
            // 
            // m_CboCurveType
            // 
            this.m_CboCurveType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.m_CboCurveType.AutoConfig = true;
            this.m_TlpPatientSize.SetColumnSpan(this.m_CboCurveType, 2);
            this.m_CboCurveType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_CboCurveType.FormattingEnabled = true;
            this.m_CboCurveType.Location = new System.Drawing.Point(142, 20);
            this.m_CboCurveType.Margin = new System.Windows.Forms.Padding(6);
            this.m_CboCurveType.Name = "m_CboCurveType";
            this.m_CboCurveType.Size = new System.Drawing.Size(126, 21);
            this.m_CboCurveType.TabIndex = 0;
            // 
            // m_BtnPsLarge
            // 
            this.m_BtnPsLarge.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_BtnPsLarge.AutoConfig = true;
            this.m_BtnPsLarge.EnableTimer = false;
            this.m_BtnPsLarge.FlatAppearance.BorderSize = 0;
            this.m_BtnPsLarge.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnPsLarge.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnPsLarge.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnPsLarge.Hot = false;
            this.m_BtnPsLarge.Location = new System.Drawing.Point(11, 0);
            this.m_BtnPsLarge.LockHot = true;
            this.m_BtnPsLarge.Margin = new System.Windows.Forms.Padding(0);
            this.m_BtnPsLarge.MaxTimerInterval = 200;
            this.m_BtnPsLarge.MinTimerInterval = 50;
            this.m_BtnPsLarge.Name = "m_BtnPsLarge";
            this.m_BtnPsLarge.Size = new System.Drawing.Size(45, 10);
            this.m_BtnPsLarge.TabIndex = 1;
            this.m_BtnPsLarge.Text = "Large";
            this.m_BtnPsLarge.UseVisualStyleBackColor = true;
            this.m_BtnPsLarge.Visible = false;
            this.m_BtnPsLarge.Click += new System.EventHandler(this.BtnPs_Click);
            // 
            // m_BtnPsMedium
            // 
            this.m_BtnPsMedium.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_BtnPsMedium.AutoConfig = true;
            this.m_BtnPsMedium.EnableTimer = false;
            this.m_BtnPsMedium.FlatAppearance.BorderSize = 0;
            this.m_BtnPsMedium.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnPsMedium.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnPsMedium.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnPsMedium.Hot = false;
            this.m_BtnPsMedium.Location = new System.Drawing.Point(79, 0);
            this.m_BtnPsMedium.LockHot = true;
            this.m_BtnPsMedium.Margin = new System.Windows.Forms.Padding(0);
            this.m_BtnPsMedium.MaxTimerInterval = 200;
            this.m_BtnPsMedium.MinTimerInterval = 50;
            this.m_BtnPsMedium.Name = "m_BtnPsMedium";
            this.m_BtnPsMedium.Size = new System.Drawing.Size(45, 10);
            this.m_BtnPsMedium.TabIndex = 1;
            this.m_BtnPsMedium.Text = "Medium";
            this.m_BtnPsMedium.UseVisualStyleBackColor = true;
            this.m_BtnPsMedium.Visible = false;
            this.m_BtnPsMedium.Click += new System.EventHandler(this.BtnPs_Click);
            // 
            // m_BtnPsSmall
            // 
            this.m_BtnPsSmall.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_BtnPsSmall.AutoConfig = true;
            this.m_BtnPsSmall.EnableTimer = false;
            this.m_BtnPsSmall.FlatAppearance.BorderSize = 0;
            this.m_BtnPsSmall.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnPsSmall.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnPsSmall.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnPsSmall.Hot = false;
            this.m_BtnPsSmall.Location = new System.Drawing.Point(147, 0);
            this.m_BtnPsSmall.LockHot = true;
            this.m_BtnPsSmall.Margin = new System.Windows.Forms.Padding(0);
            this.m_BtnPsSmall.MaxTimerInterval = 200;
            this.m_BtnPsSmall.MinTimerInterval = 50;
            this.m_BtnPsSmall.Name = "m_BtnPsSmall";
            this.m_BtnPsSmall.Size = new System.Drawing.Size(45, 10);
            this.m_BtnPsSmall.TabIndex = 1;
            this.m_BtnPsSmall.Text = "Small";
            this.m_BtnPsSmall.UseVisualStyleBackColor = true;
            this.m_BtnPsSmall.Visible = false;
            this.m_BtnPsSmall.Click += new System.EventHandler(this.BtnPs_Click);
            // 
            // m_BtnPsPaediatric
            // 
            this.m_BtnPsPaediatric.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_BtnPsPaediatric.AutoConfig = true;
            this.m_BtnPsPaediatric.EnableTimer = false;
            this.m_BtnPsPaediatric.FlatAppearance.BorderSize = 0;
            this.m_BtnPsPaediatric.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnPsPaediatric.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnPsPaediatric.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnPsPaediatric.Hot = false;
            this.m_BtnPsPaediatric.Location = new System.Drawing.Point(216, 0);
            this.m_BtnPsPaediatric.LockHot = true;
            this.m_BtnPsPaediatric.Margin = new System.Windows.Forms.Padding(0);
            this.m_BtnPsPaediatric.MaxTimerInterval = 200;
            this.m_BtnPsPaediatric.MinTimerInterval = 50;
            this.m_BtnPsPaediatric.Name = "m_BtnPsPaediatric";
            this.m_BtnPsPaediatric.Size = new System.Drawing.Size(45, 10);
            this.m_BtnPsPaediatric.TabIndex = 1;
            this.m_BtnPsPaediatric.Text = "Paediatric";
            this.m_BtnPsPaediatric.UseVisualStyleBackColor = true;
            this.m_BtnPsPaediatric.Visible = false;
            this.m_BtnPsPaediatric.Click += new System.EventHandler(this.BtnPs_Click);
            // 
            // m_TlpSymphony
            // 
            this.m_TlpSymphony.AutoConfig = true;
            this.m_TlpSymphony.ColumnCount = 4;
            this.m_TlpSymphony.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.m_TlpSymphony.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16F));
            this.m_TlpSymphony.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 28F));
            this.m_TlpSymphony.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16F));
            this.m_TlpSymphony.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.m_TlpSymphony.Controls.Add(this.m_LblApplifierCaption, 0, 0);
            this.m_TlpSymphony.Controls.Add(this.m_LblEqualizationCaption, 0, 1);
            this.m_TlpSymphony.Controls.Add(this.m_LblDetailCaption, 0, 2);
            this.m_TlpSymphony.Controls.Add(this.m_LblNoiseModeCaption, 0, 3);
            this.m_TlpSymphony.Controls.Add(this.m_LblLShiftCaption, 0, 5);
            this.m_TlpSymphony.Controls.Add(this.m_LblRShiftCaption, 0, 6);
            this.m_TlpSymphony.Controls.Add(this.m_LblApplifier, 2, 0);
            this.m_TlpSymphony.Controls.Add(this.m_LblEqualization, 2, 1);
            this.m_TlpSymphony.Controls.Add(this.m_LblDetail, 2, 2);
            this.m_TlpSymphony.Controls.Add(this.m_LblNoiseMode, 2, 3);
            this.m_TlpSymphony.Controls.Add(this.m_LblLShift, 2, 5);
            this.m_TlpSymphony.Controls.Add(this.m_LblRShift, 2, 6);
            this.m_TlpSymphony.Controls.Add(this.m_BtnIncApplifier, 3, 0);
            this.m_TlpSymphony.Controls.Add(this.m_BtnIncRShift, 3, 6);
            this.m_TlpSymphony.Controls.Add(this.m_BtnIncLShift, 3, 5);
            this.m_TlpSymphony.Controls.Add(this.m_BtnIncNoiseMode, 3, 3);
            this.m_TlpSymphony.Controls.Add(this.m_BtnIncDetail, 3, 2);
            this.m_TlpSymphony.Controls.Add(this.m_BtnIncEqualization, 3, 1);
            this.m_TlpSymphony.Controls.Add(this.m_BtnDecApplifier, 1, 0);
            this.m_TlpSymphony.Controls.Add(this.m_BtnDecEqualization, 1, 1);
            this.m_TlpSymphony.Controls.Add(this.m_BtnDecDetail, 1, 2);
            this.m_TlpSymphony.Controls.Add(this.m_BtnDecNoiseMode, 1, 3);
            this.m_TlpSymphony.Controls.Add(this.m_BtnDecLShift, 1, 5);
            this.m_TlpSymphony.Controls.Add(this.m_BtnDecRShift, 1, 6);
            this.m_TlpSymphony.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_TlpSymphony.Location = new System.Drawing.Point(3, 208);
            this.m_TlpSymphony.Name = "m_TlpSymphony";
            this.m_TlpSymphony.RowCount = 7;
            this.m_TlpSymphony.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16F));
            this.m_TlpSymphony.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16F));
            this.m_TlpSymphony.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16F));
            this.m_TlpSymphony.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16F));
            this.m_TlpSymphony.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 4F));
            this.m_TlpSymphony.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16F));
            this.m_TlpSymphony.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16F));
            this.m_TlpSymphony.Size = new System.Drawing.Size(274, 284);
            this.m_TlpSymphony.TabIndex = 3;
            // 
            // m_LblApplifierCaption
            // 
            this.m_LblApplifierCaption.AutoConfig = true;
            this.m_LblApplifierCaption.AutoShrinkFontSize = false;
            this.m_LblApplifierCaption.AutoSize = true;
            this.m_LblApplifierCaption.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_LblApplifierCaption.Location = new System.Drawing.Point(3, 0);
            this.m_LblApplifierCaption.Margin = new System.Windows.Forms.Padding(3, 0, 10, 0);
            this.m_LblApplifierCaption.Name = "m_LblApplifierCaption";
            this.m_LblApplifierCaption.Size = new System.Drawing.Size(96, 45);
            this.m_LblApplifierCaption.TabIndex = 0;
            this.m_LblApplifierCaption.Text = "Applifier:";
            this.m_LblApplifierCaption.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_LblEqualizationCaption
            // 
            this.m_LblEqualizationCaption.AutoConfig = true;
            this.m_LblEqualizationCaption.AutoShrinkFontSize = false;
            this.m_LblEqualizationCaption.AutoSize = true;
            this.m_LblEqualizationCaption.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_LblEqualizationCaption.Location = new System.Drawing.Point(3, 45);
            this.m_LblEqualizationCaption.Margin = new System.Windows.Forms.Padding(3, 0, 10, 0);
            this.m_LblEqualizationCaption.Name = "m_LblEqualizationCaption";
            this.m_LblEqualizationCaption.Size = new System.Drawing.Size(96, 45);
            this.m_LblEqualizationCaption.TabIndex = 0;
            this.m_LblEqualizationCaption.Text = "Equalization:";
            this.m_LblEqualizationCaption.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_LblDetailCaption
            // 
            this.m_LblDetailCaption.AutoConfig = true;
            this.m_LblDetailCaption.AutoShrinkFontSize = false;
            this.m_LblDetailCaption.AutoSize = true;
            this.m_LblDetailCaption.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_LblDetailCaption.Location = new System.Drawing.Point(3, 90);
            this.m_LblDetailCaption.Margin = new System.Windows.Forms.Padding(3, 0, 10, 0);
            this.m_LblDetailCaption.Name = "m_LblDetailCaption";
            this.m_LblDetailCaption.Size = new System.Drawing.Size(96, 45);
            this.m_LblDetailCaption.TabIndex = 0;
            this.m_LblDetailCaption.Text = "Detail:";
            this.m_LblDetailCaption.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_LblNoiseModeCaption
            // 
            this.m_LblNoiseModeCaption.AutoConfig = true;
            this.m_LblNoiseModeCaption.AutoShrinkFontSize = false;
            this.m_LblNoiseModeCaption.AutoSize = true;
            this.m_LblNoiseModeCaption.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_LblNoiseModeCaption.Location = new System.Drawing.Point(3, 135);
            this.m_LblNoiseModeCaption.Margin = new System.Windows.Forms.Padding(3, 0, 10, 0);
            this.m_LblNoiseModeCaption.Name = "m_LblNoiseModeCaption";
            this.m_LblNoiseModeCaption.Size = new System.Drawing.Size(96, 45);
            this.m_LblNoiseModeCaption.TabIndex = 0;
            this.m_LblNoiseModeCaption.Text = "Noise Mode:";
            this.m_LblNoiseModeCaption.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_LblLShiftCaption
            // 
            this.m_LblLShiftCaption.AutoConfig = true;
            this.m_LblLShiftCaption.AutoShrinkFontSize = false;
            this.m_LblLShiftCaption.AutoSize = true;
            this.m_LblLShiftCaption.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_LblLShiftCaption.Location = new System.Drawing.Point(3, 191);
            this.m_LblLShiftCaption.Margin = new System.Windows.Forms.Padding(3, 0, 10, 0);
            this.m_LblLShiftCaption.Name = "m_LblLShiftCaption";
            this.m_LblLShiftCaption.Size = new System.Drawing.Size(96, 45);
            this.m_LblLShiftCaption.TabIndex = 0;
            this.m_LblLShiftCaption.Text = "LShift:";
            this.m_LblLShiftCaption.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_LblRShiftCaption
            // 
            this.m_LblRShiftCaption.AutoConfig = true;
            this.m_LblRShiftCaption.AutoShrinkFontSize = false;
            this.m_LblRShiftCaption.AutoSize = true;
            this.m_LblRShiftCaption.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_LblRShiftCaption.Location = new System.Drawing.Point(3, 236);
            this.m_LblRShiftCaption.Margin = new System.Windows.Forms.Padding(3, 0, 10, 0);
            this.m_LblRShiftCaption.Name = "m_LblRShiftCaption";
            this.m_LblRShiftCaption.Size = new System.Drawing.Size(96, 48);
            this.m_LblRShiftCaption.TabIndex = 0;
            this.m_LblRShiftCaption.Text = "RShift:";
            this.m_LblRShiftCaption.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_LblApplifier
            // 
            this.m_LblApplifier.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.m_LblApplifier.AutoConfig = true;
            this.m_LblApplifier.AutoShrinkFontSize = false;
            this.m_LblApplifier.AutoSize = true;
            this.m_LblApplifier.BackColor = System.Drawing.Color.Black;
            this.m_LblApplifier.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_LblApplifier.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.m_LblApplifier.Location = new System.Drawing.Point(155, 15);
            this.m_LblApplifier.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.m_LblApplifier.Name = "m_LblApplifier";
            this.m_LblApplifier.Size = new System.Drawing.Size(70, 15);
            this.m_LblApplifier.TabIndex = 0;
            this.m_LblApplifier.Text = "7";
            this.m_LblApplifier.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_LblEqualization
            // 
            this.m_LblEqualization.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.m_LblEqualization.AutoConfig = true;
            this.m_LblEqualization.AutoShrinkFontSize = false;
            this.m_LblEqualization.AutoSize = true;
            this.m_LblEqualization.BackColor = System.Drawing.Color.Black;
            this.m_LblEqualization.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_LblEqualization.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.m_LblEqualization.Location = new System.Drawing.Point(155, 60);
            this.m_LblEqualization.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.m_LblEqualization.Name = "m_LblEqualization";
            this.m_LblEqualization.Size = new System.Drawing.Size(70, 15);
            this.m_LblEqualization.TabIndex = 0;
            this.m_LblEqualization.Text = "18";
            this.m_LblEqualization.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_LblDetail
            // 
            this.m_LblDetail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.m_LblDetail.AutoConfig = true;
            this.m_LblDetail.AutoShrinkFontSize = false;
            this.m_LblDetail.AutoSize = true;
            this.m_LblDetail.BackColor = System.Drawing.Color.Black;
            this.m_LblDetail.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_LblDetail.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.m_LblDetail.Location = new System.Drawing.Point(155, 105);
            this.m_LblDetail.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.m_LblDetail.Name = "m_LblDetail";
            this.m_LblDetail.Size = new System.Drawing.Size(70, 15);
            this.m_LblDetail.TabIndex = 0;
            this.m_LblDetail.Text = "2";
            this.m_LblDetail.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_LblNoiseMode
            // 
            this.m_LblNoiseMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.m_LblNoiseMode.AutoConfig = true;
            this.m_LblNoiseMode.AutoShrinkFontSize = false;
            this.m_LblNoiseMode.AutoSize = true;
            this.m_LblNoiseMode.BackColor = System.Drawing.Color.Black;
            this.m_LblNoiseMode.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_LblNoiseMode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.m_LblNoiseMode.Location = new System.Drawing.Point(155, 150);
            this.m_LblNoiseMode.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.m_LblNoiseMode.Name = "m_LblNoiseMode";
            this.m_LblNoiseMode.Size = new System.Drawing.Size(70, 15);
            this.m_LblNoiseMode.TabIndex = 0;
            this.m_LblNoiseMode.Text = "1";
            this.m_LblNoiseMode.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_LblLShift
            // 
            this.m_LblLShift.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.m_LblLShift.AutoConfig = true;
            this.m_LblLShift.AutoShrinkFontSize = false;
            this.m_LblLShift.AutoSize = true;
            this.m_LblLShift.BackColor = System.Drawing.Color.Black;
            this.m_LblLShift.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_LblLShift.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.m_LblLShift.Location = new System.Drawing.Point(155, 206);
            this.m_LblLShift.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.m_LblLShift.Name = "m_LblLShift";
            this.m_LblLShift.Size = new System.Drawing.Size(70, 15);
            this.m_LblLShift.TabIndex = 0;
            this.m_LblLShift.Text = "666";
            this.m_LblLShift.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_LblRShift
            // 
            this.m_LblRShift.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.m_LblRShift.AutoConfig = true;
            this.m_LblRShift.AutoShrinkFontSize = false;
            this.m_LblRShift.AutoSize = true;
            this.m_LblRShift.BackColor = System.Drawing.Color.Black;
            this.m_LblRShift.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_LblRShift.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.m_LblRShift.Location = new System.Drawing.Point(155, 252);
            this.m_LblRShift.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.m_LblRShift.Name = "m_LblRShift";
            this.m_LblRShift.Size = new System.Drawing.Size(70, 15);
            this.m_LblRShift.TabIndex = 0;
            this.m_LblRShift.Text = "1238";
            this.m_LblRShift.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_BtnIncApplifier
            // 
            this.m_BtnIncApplifier.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_BtnIncApplifier.AutoConfig = true;
            this.m_BtnIncApplifier.EnableTimer = true;
            this.m_BtnIncApplifier.FlatAppearance.BorderSize = 0;
            this.m_BtnIncApplifier.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnIncApplifier.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnIncApplifier.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnIncApplifier.Hot = false;
            this.m_BtnIncApplifier.Location = new System.Drawing.Point(228, 0);
            this.m_BtnIncApplifier.LockHot = true;
            this.m_BtnIncApplifier.Margin = new System.Windows.Forms.Padding(0);
            this.m_BtnIncApplifier.MaxTimerInterval = 200;
            this.m_BtnIncApplifier.MinTimerInterval = 200;
            this.m_BtnIncApplifier.Name = "m_BtnIncApplifier";
            this.m_BtnIncApplifier.Size = new System.Drawing.Size(45, 45);
            this.m_BtnIncApplifier.TabIndex = 1;
            this.m_BtnIncApplifier.Text = "+";
            this.m_BtnIncApplifier.UseVisualStyleBackColor = true;
            this.m_BtnIncApplifier.MouseDownPress += new System.EventHandler(this.m_BtnIncApplifier_Click);
            this.m_BtnIncApplifier.Click += new System.EventHandler(this.m_BtnIncApplifier_Click);
            this.m_BtnIncApplifier.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BtnSym_MouseUp);
            // 
            // m_BtnIncRShift
            // 
            this.m_BtnIncRShift.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_BtnIncRShift.AutoConfig = true;
            this.m_BtnIncRShift.EnableTimer = true;
            this.m_BtnIncRShift.FlatAppearance.BorderSize = 0;
            this.m_BtnIncRShift.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnIncRShift.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnIncRShift.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnIncRShift.Hot = false;
            this.m_BtnIncRShift.Location = new System.Drawing.Point(228, 237);
            this.m_BtnIncRShift.LockHot = true;
            this.m_BtnIncRShift.Margin = new System.Windows.Forms.Padding(0);
            this.m_BtnIncRShift.MaxTimerInterval = 200;
            this.m_BtnIncRShift.MinTimerInterval = 200;
            this.m_BtnIncRShift.Name = "m_BtnIncRShift";
            this.m_BtnIncRShift.Size = new System.Drawing.Size(45, 45);
            this.m_BtnIncRShift.TabIndex = 1;
            this.m_BtnIncRShift.Text = "+";
            this.m_BtnIncRShift.UseVisualStyleBackColor = true;
            this.m_BtnIncRShift.MouseDownPress += new System.EventHandler(this.m_BtnIncRShift_Click);
            this.m_BtnIncRShift.Click += new System.EventHandler(this.m_BtnIncRShift_Click);
            // 
            // m_BtnIncLShift
            // 
            this.m_BtnIncLShift.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_BtnIncLShift.AutoConfig = true;
            this.m_BtnIncLShift.EnableTimer = true;
            this.m_BtnIncLShift.FlatAppearance.BorderSize = 0;
            this.m_BtnIncLShift.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnIncLShift.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnIncLShift.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnIncLShift.Hot = false;
            this.m_BtnIncLShift.Location = new System.Drawing.Point(228, 191);
            this.m_BtnIncLShift.LockHot = true;
            this.m_BtnIncLShift.Margin = new System.Windows.Forms.Padding(0);
            this.m_BtnIncLShift.MaxTimerInterval = 200;
            this.m_BtnIncLShift.MinTimerInterval = 200;
            this.m_BtnIncLShift.Name = "m_BtnIncLShift";
            this.m_BtnIncLShift.Size = new System.Drawing.Size(45, 45);
            this.m_BtnIncLShift.TabIndex = 1;
            this.m_BtnIncLShift.Text = "+";
            this.m_BtnIncLShift.UseVisualStyleBackColor = true;
            this.m_BtnIncLShift.MouseDownPress += new System.EventHandler(this.m_BtnIncLShift_Click);
            this.m_BtnIncLShift.Click += new System.EventHandler(this.m_BtnIncLShift_Click);
            // 
            // m_BtnIncNoiseMode
            // 
            this.m_BtnIncNoiseMode.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_BtnIncNoiseMode.AutoConfig = true;
            this.m_BtnIncNoiseMode.EnableTimer = true;
            this.m_BtnIncNoiseMode.FlatAppearance.BorderSize = 0;
            this.m_BtnIncNoiseMode.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnIncNoiseMode.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnIncNoiseMode.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnIncNoiseMode.Hot = false;
            this.m_BtnIncNoiseMode.Location = new System.Drawing.Point(228, 135);
            this.m_BtnIncNoiseMode.LockHot = true;
            this.m_BtnIncNoiseMode.Margin = new System.Windows.Forms.Padding(0);
            this.m_BtnIncNoiseMode.MaxTimerInterval = 200;
            this.m_BtnIncNoiseMode.MinTimerInterval = 200;
            this.m_BtnIncNoiseMode.Name = "m_BtnIncNoiseMode";
            this.m_BtnIncNoiseMode.Size = new System.Drawing.Size(45, 45);
            this.m_BtnIncNoiseMode.TabIndex = 1;
            this.m_BtnIncNoiseMode.Text = "+";
            this.m_BtnIncNoiseMode.UseVisualStyleBackColor = true;
            this.m_BtnIncNoiseMode.MouseDownPress += new System.EventHandler(this.m_BtnIncNoiseMode_Click);
            this.m_BtnIncNoiseMode.Click += new System.EventHandler(this.m_BtnIncNoiseMode_Click);
            this.m_BtnIncNoiseMode.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BtnSym_MouseUp);
            // 
            // m_BtnIncDetail
            // 
            this.m_BtnIncDetail.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_BtnIncDetail.AutoConfig = true;
            this.m_BtnIncDetail.EnableTimer = true;
            this.m_BtnIncDetail.FlatAppearance.BorderSize = 0;
            this.m_BtnIncDetail.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnIncDetail.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnIncDetail.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnIncDetail.Hot = false;
            this.m_BtnIncDetail.Location = new System.Drawing.Point(228, 90);
            this.m_BtnIncDetail.LockHot = true;
            this.m_BtnIncDetail.Margin = new System.Windows.Forms.Padding(0);
            this.m_BtnIncDetail.MaxTimerInterval = 200;
            this.m_BtnIncDetail.MinTimerInterval = 200;
            this.m_BtnIncDetail.Name = "m_BtnIncDetail";
            this.m_BtnIncDetail.Size = new System.Drawing.Size(45, 45);
            this.m_BtnIncDetail.TabIndex = 1;
            this.m_BtnIncDetail.Text = "+";
            this.m_BtnIncDetail.UseVisualStyleBackColor = true;
            this.m_BtnIncDetail.MouseDownPress += new System.EventHandler(this.m_BtnIncDetail_Click);
            this.m_BtnIncDetail.Click += new System.EventHandler(this.m_BtnIncDetail_Click);
            this.m_BtnIncDetail.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BtnSym_MouseUp);
            // 
            // m_BtnIncEqualization
            // 
            this.m_BtnIncEqualization.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_BtnIncEqualization.AutoConfig = true;
            this.m_BtnIncEqualization.EnableTimer = true;
            this.m_BtnIncEqualization.FlatAppearance.BorderSize = 0;
            this.m_BtnIncEqualization.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnIncEqualization.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnIncEqualization.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnIncEqualization.Hot = false;
            this.m_BtnIncEqualization.Location = new System.Drawing.Point(228, 45);
            this.m_BtnIncEqualization.LockHot = true;
            this.m_BtnIncEqualization.Margin = new System.Windows.Forms.Padding(0);
            this.m_BtnIncEqualization.MaxTimerInterval = 200;
            this.m_BtnIncEqualization.MinTimerInterval = 200;
            this.m_BtnIncEqualization.Name = "m_BtnIncEqualization";
            this.m_BtnIncEqualization.Size = new System.Drawing.Size(45, 45);
            this.m_BtnIncEqualization.TabIndex = 1;
            this.m_BtnIncEqualization.Text = "+";
            this.m_BtnIncEqualization.UseVisualStyleBackColor = true;
            this.m_BtnIncEqualization.MouseDownPress += new System.EventHandler(this.m_BtnIncEqualization_Click);
            this.m_BtnIncEqualization.Click += new System.EventHandler(this.m_BtnIncEqualization_Click);
            this.m_BtnIncEqualization.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BtnSym_MouseUp);
            // 
            // m_BtnDecApplifier
            // 
            this.m_BtnDecApplifier.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_BtnDecApplifier.AutoConfig = true;
            this.m_BtnDecApplifier.EnableTimer = true;
            this.m_BtnDecApplifier.FlatAppearance.BorderSize = 0;
            this.m_BtnDecApplifier.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnDecApplifier.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnDecApplifier.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnDecApplifier.Hot = false;
            this.m_BtnDecApplifier.Location = new System.Drawing.Point(109, 0);
            this.m_BtnDecApplifier.LockHot = true;
            this.m_BtnDecApplifier.Margin = new System.Windows.Forms.Padding(0);
            this.m_BtnDecApplifier.MaxTimerInterval = 200;
            this.m_BtnDecApplifier.MinTimerInterval = 200;
            this.m_BtnDecApplifier.Name = "m_BtnDecApplifier";
            this.m_BtnDecApplifier.Size = new System.Drawing.Size(43, 45);
            this.m_BtnDecApplifier.TabIndex = 1;
            this.m_BtnDecApplifier.Text = "-";
            this.m_BtnDecApplifier.UseVisualStyleBackColor = true;
            this.m_BtnDecApplifier.MouseDownPress += new System.EventHandler(this.m_BtnDecApplifier_Click);
            this.m_BtnDecApplifier.Click += new System.EventHandler(this.m_BtnDecApplifier_Click);
            this.m_BtnDecApplifier.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BtnSym_MouseUp);
            // 
            // m_BtnDecEqualization
            // 
            this.m_BtnDecEqualization.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_BtnDecEqualization.AutoConfig = true;
            this.m_BtnDecEqualization.EnableTimer = true;
            this.m_BtnDecEqualization.FlatAppearance.BorderSize = 0;
            this.m_BtnDecEqualization.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnDecEqualization.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnDecEqualization.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnDecEqualization.Hot = false;
            this.m_BtnDecEqualization.Location = new System.Drawing.Point(109, 45);
            this.m_BtnDecEqualization.LockHot = true;
            this.m_BtnDecEqualization.Margin = new System.Windows.Forms.Padding(0);
            this.m_BtnDecEqualization.MaxTimerInterval = 200;
            this.m_BtnDecEqualization.MinTimerInterval = 200;
            this.m_BtnDecEqualization.Name = "m_BtnDecEqualization";
            this.m_BtnDecEqualization.Size = new System.Drawing.Size(43, 45);
            this.m_BtnDecEqualization.TabIndex = 1;
            this.m_BtnDecEqualization.Text = "-";
            this.m_BtnDecEqualization.UseVisualStyleBackColor = true;
            this.m_BtnDecEqualization.MouseDownPress += new System.EventHandler(this.m_BtnDecEqualization_Click);
            this.m_BtnDecEqualization.Click += new System.EventHandler(this.m_BtnDecEqualization_Click);
            this.m_BtnDecEqualization.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BtnSym_MouseUp);
            // 
            // m_BtnDecDetail
            // 
            this.m_BtnDecDetail.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_BtnDecDetail.AutoConfig = true;
            this.m_BtnDecDetail.EnableTimer = true;
            this.m_BtnDecDetail.FlatAppearance.BorderSize = 0;
            this.m_BtnDecDetail.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnDecDetail.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnDecDetail.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnDecDetail.Hot = false;
            this.m_BtnDecDetail.Location = new System.Drawing.Point(109, 90);
            this.m_BtnDecDetail.LockHot = true;
            this.m_BtnDecDetail.Margin = new System.Windows.Forms.Padding(0);
            this.m_BtnDecDetail.MaxTimerInterval = 200;
            this.m_BtnDecDetail.MinTimerInterval = 200;
            this.m_BtnDecDetail.Name = "m_BtnDecDetail";
            this.m_BtnDecDetail.Size = new System.Drawing.Size(43, 45);
            this.m_BtnDecDetail.TabIndex = 1;
            this.m_BtnDecDetail.Text = "-";
            this.m_BtnDecDetail.UseVisualStyleBackColor = true;
            this.m_BtnDecDetail.MouseDownPress += new System.EventHandler(this.m_BtnDecDetail_Click);
            this.m_BtnDecDetail.Click += new System.EventHandler(this.m_BtnDecDetail_Click);
            this.m_BtnDecDetail.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BtnSym_MouseUp);
            // 
            // m_BtnDecNoiseMode
            // 
            this.m_BtnDecNoiseMode.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_BtnDecNoiseMode.AutoConfig = true;
            this.m_BtnDecNoiseMode.EnableTimer = true;
            this.m_BtnDecNoiseMode.FlatAppearance.BorderSize = 0;
            this.m_BtnDecNoiseMode.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnDecNoiseMode.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnDecNoiseMode.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnDecNoiseMode.Hot = false;
            this.m_BtnDecNoiseMode.Location = new System.Drawing.Point(109, 135);
            this.m_BtnDecNoiseMode.LockHot = true;
            this.m_BtnDecNoiseMode.Margin = new System.Windows.Forms.Padding(0);
            this.m_BtnDecNoiseMode.MaxTimerInterval = 200;
            this.m_BtnDecNoiseMode.MinTimerInterval = 200;
            this.m_BtnDecNoiseMode.Name = "m_BtnDecNoiseMode";
            this.m_BtnDecNoiseMode.Size = new System.Drawing.Size(43, 45);
            this.m_BtnDecNoiseMode.TabIndex = 1;
            this.m_BtnDecNoiseMode.Text = "-";
            this.m_BtnDecNoiseMode.UseVisualStyleBackColor = true;
            this.m_BtnDecNoiseMode.MouseDownPress += new System.EventHandler(this.m_BtnDecNoiseMode_Click);
            this.m_BtnDecNoiseMode.Click += new System.EventHandler(this.m_BtnDecNoiseMode_Click);
            this.m_BtnDecNoiseMode.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BtnSym_MouseUp);
            // 
            // m_BtnDecLShift
            // 
            this.m_BtnDecLShift.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_BtnDecLShift.AutoConfig = true;
            this.m_BtnDecLShift.EnableTimer = true;
            this.m_BtnDecLShift.FlatAppearance.BorderSize = 0;
            this.m_BtnDecLShift.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnDecLShift.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnDecLShift.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnDecLShift.Hot = false;
            this.m_BtnDecLShift.Location = new System.Drawing.Point(109, 191);
            this.m_BtnDecLShift.LockHot = true;
            this.m_BtnDecLShift.Margin = new System.Windows.Forms.Padding(0);
            this.m_BtnDecLShift.MaxTimerInterval = 200;
            this.m_BtnDecLShift.MinTimerInterval = 200;
            this.m_BtnDecLShift.Name = "m_BtnDecLShift";
            this.m_BtnDecLShift.Size = new System.Drawing.Size(43, 45);
            this.m_BtnDecLShift.TabIndex = 1;
            this.m_BtnDecLShift.Text = "-";
            this.m_BtnDecLShift.UseVisualStyleBackColor = true;
            this.m_BtnDecLShift.MouseDownPress += new System.EventHandler(this.m_BtnDecLShift_Click);
            this.m_BtnDecLShift.Click += new System.EventHandler(this.m_BtnDecLShift_Click);
            // 
            // m_BtnDecRShift
            // 
            this.m_BtnDecRShift.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_BtnDecRShift.AutoConfig = true;
            this.m_BtnDecRShift.EnableTimer = true;
            this.m_BtnDecRShift.FlatAppearance.BorderSize = 0;
            this.m_BtnDecRShift.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnDecRShift.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnDecRShift.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnDecRShift.Hot = false;
            this.m_BtnDecRShift.Location = new System.Drawing.Point(109, 237);
            this.m_BtnDecRShift.LockHot = true;
            this.m_BtnDecRShift.Margin = new System.Windows.Forms.Padding(0);
            this.m_BtnDecRShift.MaxTimerInterval = 200;
            this.m_BtnDecRShift.MinTimerInterval = 200;
            this.m_BtnDecRShift.Name = "m_BtnDecRShift";
            this.m_BtnDecRShift.Size = new System.Drawing.Size(43, 45);
            this.m_BtnDecRShift.TabIndex = 1;
            this.m_BtnDecRShift.Text = "-";
            this.m_BtnDecRShift.UseVisualStyleBackColor = true;
            this.m_BtnDecRShift.MouseDownPress += new System.EventHandler(this.m_BtnDecRShift_Click);
            this.m_BtnDecRShift.Click += new System.EventHandler(this.m_BtnDecRShift_Click);
            // 
            // m_TlpOKCancel
            // 
            this.m_TlpOKCancel.AutoConfig = true;
            this.m_TlpOKCancel.ColumnCount = 2;
            this.m_TlpOKCancel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.m_TlpOKCancel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.m_TlpOKCancel.Controls.Add(this.m_BtnSaveParameter, 0, 0);
            this.m_TlpOKCancel.Controls.Add(this.m_BtnResetParameter, 1, 0);
            this.m_TlpOKCancel.Controls.Add(this.m_BtnOK, 1, 1);
            this.m_TlpOKCancel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_TlpOKCancel.Location = new System.Drawing.Point(3, 509);
            this.m_TlpOKCancel.Name = "m_TlpOKCancel";
            this.m_TlpOKCancel.RowCount = 2;
            this.m_TlpOKCancel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.m_TlpOKCancel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.m_TlpOKCancel.Size = new System.Drawing.Size(274, 81);
            this.m_TlpOKCancel.TabIndex = 4;
            // 
            // m_BtnSaveParameter
            // 
            this.m_BtnSaveParameter.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_BtnSaveParameter.AutoConfig = true;
            this.m_BtnSaveParameter.BackColor = System.Drawing.Color.Transparent;
            this.m_BtnSaveParameter.EnableTimer = false;
            this.m_BtnSaveParameter.FlatAppearance.BorderSize = 0;
            this.m_BtnSaveParameter.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnSaveParameter.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnSaveParameter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnSaveParameter.Hot = false;
            this.m_BtnSaveParameter.Location = new System.Drawing.Point(23, 6);
            this.m_BtnSaveParameter.LockHot = true;
            this.m_BtnSaveParameter.Margin = new System.Windows.Forms.Padding(6);
            this.m_BtnSaveParameter.MaxTimerInterval = 200;
            this.m_BtnSaveParameter.MinTimerInterval = 50;
            this.m_BtnSaveParameter.Name = "m_BtnSaveParameter";
            this.m_BtnSaveParameter.Size = new System.Drawing.Size(90, 28);
            this.m_BtnSaveParameter.TabIndex = 2;
            this.m_BtnSaveParameter.Text = "Save Param";
            this.m_BtnSaveParameter.UseVisualStyleBackColor = false;
            this.m_BtnSaveParameter.Click += new System.EventHandler(this.m_BtnSaveParameter_Click);
            // 
            // m_BtnResetParameter
            // 
            this.m_BtnResetParameter.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_BtnResetParameter.AutoConfig = true;
            this.m_BtnResetParameter.BackColor = System.Drawing.Color.Transparent;
            this.m_BtnResetParameter.EnableTimer = false;
            this.m_BtnResetParameter.FlatAppearance.BorderSize = 0;
            this.m_BtnResetParameter.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnResetParameter.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnResetParameter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnResetParameter.Hot = false;
            this.m_BtnResetParameter.Location = new System.Drawing.Point(160, 6);
            this.m_BtnResetParameter.LockHot = true;
            this.m_BtnResetParameter.Margin = new System.Windows.Forms.Padding(6);
            this.m_BtnResetParameter.MaxTimerInterval = 200;
            this.m_BtnResetParameter.MinTimerInterval = 50;
            this.m_BtnResetParameter.Name = "m_BtnResetParameter";
            this.m_BtnResetParameter.Size = new System.Drawing.Size(90, 28);
            this.m_BtnResetParameter.TabIndex = 2;
            this.m_BtnResetParameter.Text = "Reset Param";
            this.m_BtnResetParameter.UseVisualStyleBackColor = false;
            this.m_BtnResetParameter.Click += new System.EventHandler(this.m_BtnResetParameter_Click);
            // 
            // m_BtnOK
            // 
            this.m_BtnOK.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_BtnOK.AutoConfig = true;
            this.m_BtnOK.BackColor = System.Drawing.Color.Transparent;
            this.m_BtnOK.EnableTimer = false;
            this.m_BtnOK.FlatAppearance.BorderSize = 0;
            this.m_BtnOK.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnOK.Hot = false;
            this.m_BtnOK.Location = new System.Drawing.Point(160, 46);
            this.m_BtnOK.LockHot = true;
            this.m_BtnOK.Margin = new System.Windows.Forms.Padding(6);
            this.m_BtnOK.MaxTimerInterval = 200;
            this.m_BtnOK.MinTimerInterval = 50;
            this.m_BtnOK.Name = "m_BtnOK";
            this.m_BtnOK.Size = new System.Drawing.Size(90, 29);
            this.m_BtnOK.TabIndex = 2;
            this.m_BtnOK.Text = "OK";
            this.m_BtnOK.UseVisualStyleBackColor = false;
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
            this.m_TlpTop.Location = new System.Drawing.Point(3, 3);
            this.m_TlpTop.Name = "m_TlpTop";
            this.m_TlpTop.RowCount = 1;
            this.m_TlpTop.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_TlpTop.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.m_TlpTop.Size = new System.Drawing.Size(274, 54);
            this.m_TlpTop.TabIndex = 5;
            // 
            // m_LblTitle
            // 
            this.m_LblTitle.AutoConfig = true;
            this.m_LblTitle.AutoShrinkFontSize = false;
            this.m_LblTitle.AutoSize = true;
            this.m_LblTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_LblTitle.Location = new System.Drawing.Point(10, 0);
            this.m_LblTitle.Margin = new System.Windows.Forms.Padding(10, 0, 3, 0);
            this.m_LblTitle.Name = "m_LblTitle";
            this.m_LblTitle.Size = new System.Drawing.Size(261, 54);
            this.m_LblTitle.TabIndex = 0;
            this.m_LblTitle.Text = "Adjust Parameter";
            this.m_LblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FrmAdjustParameter
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(280, 640);
            this.Controls.Add(this.m_TlpMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmAdjustParameter";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "FrmAdjustParameter";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmAdjustParameter_FormClosing);
            this.m_TlpMain.ResumeLayout(false);
            this.m_TlpViewOperation.ResumeLayout(false);
            this.m_TlpViewOperation.PerformLayout();
            this.m_TlpPatientSize.ResumeLayout(false);
            this.m_TlpSymphony.ResumeLayout(false);
            this.m_TlpSymphony.PerformLayout();
            this.m_TlpOKCancel.ResumeLayout(false);
            this.m_TlpTop.ResumeLayout(false);
            this.m_TlpTop.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Belrorel.Library.MiniControl.MiniTableLayoutPanel m_TlpMain;
        private Belrorel.Library.MiniControl.MiniLabel m_LblTitle;
        private Belrorel.Library.MiniControl.MiniTableLayoutPanel m_TlpViewOperation;
        private Belrorel.Library.MiniControl.MiniComboBox m_CboSourceView;
        private Belrorel.Library.MiniControl.MiniComboBox m_CboCopyToView;
        private Belrorel.Library.MiniControl.MiniButton m_BtnCopyTo;
        private Belrorel.Library.MiniControl.MiniTableLayoutPanel m_TlpPatientSize;
        private Belrorel.Library.MiniControl.MiniComboBox m_CboAlgorithm;
        private Belrorel.Library.MiniControl.MiniComboBox m_CboCurveType;
        private Belrorel.Library.MiniControl.MiniButton m_BtnPsLarge;
        private Belrorel.Library.MiniControl.MiniButton m_BtnPsMedium;
        private Belrorel.Library.MiniControl.MiniButton m_BtnPsSmall;
        private Belrorel.Library.MiniControl.MiniButton m_BtnPsPaediatric;
        private Belrorel.Library.MiniControl.MiniTableLayoutPanel m_TlpSymphony;
        private Belrorel.Library.MiniControl.MiniLabel m_LblApplifierCaption;
        private Belrorel.Library.MiniControl.MiniLabel m_LblEqualizationCaption;
        private Belrorel.Library.MiniControl.MiniLabel m_LblDetailCaption;
        private Belrorel.Library.MiniControl.MiniLabel m_LblNoiseModeCaption;
        private Belrorel.Library.MiniControl.MiniButton m_BtnDecApplifier;
        private Belrorel.Library.MiniControl.MiniLabel m_LblLShiftCaption;
        private Belrorel.Library.MiniControl.MiniLabel m_LblRShiftCaption;
        private Belrorel.Library.MiniControl.MiniLabel m_LblApplifier;
        private Belrorel.Library.MiniControl.MiniLabel m_LblEqualization;
        private Belrorel.Library.MiniControl.MiniLabel m_LblDetail;
        private Belrorel.Library.MiniControl.MiniLabel m_LblNoiseMode;
        private Belrorel.Library.MiniControl.MiniLabel m_LblLShift;
        private Belrorel.Library.MiniControl.MiniLabel m_LblRShift;
        private Belrorel.Library.MiniControl.MiniButton m_BtnIncApplifier;
        private Belrorel.Library.MiniControl.MiniButton m_BtnDecEqualization;
        private Belrorel.Library.MiniControl.MiniButton m_BtnDecDetail;
        private Belrorel.Library.MiniControl.MiniButton m_BtnDecNoiseMode;
        private Belrorel.Library.MiniControl.MiniButton m_BtnDecLShift;
        private Belrorel.Library.MiniControl.MiniButton m_BtnDecRShift;
        private Belrorel.Library.MiniControl.MiniButton m_BtnIncRShift;
        private Belrorel.Library.MiniControl.MiniButton m_BtnIncLShift;
        private Belrorel.Library.MiniControl.MiniButton m_BtnIncNoiseMode;
        private Belrorel.Library.MiniControl.MiniButton m_BtnIncDetail;
        private Belrorel.Library.MiniControl.MiniButton m_BtnIncEqualization;
        private Belrorel.Library.MiniControl.MiniTableLayoutPanel m_TlpOKCancel;
        private Belrorel.Library.MiniControl.MiniButton m_BtnSaveParameter;
        private Belrorel.Library.MiniControl.MiniButton m_BtnResetParameter;
        private Belrorel.Library.MiniControl.MiniButton m_BtnOK;
        private Belrorel.Library.MiniControl.MiniLabel m_LblFromCaption;
        private Belrorel.Library.MiniControl.MiniLabel m_LblToCaption;
        private Belrorel.Library.MiniControl.MiniTableLayoutPanel m_TlpTop;
    }
}
