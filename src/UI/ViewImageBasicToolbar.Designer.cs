namespace Belrorel.Library.MVC.UI
{
    partial class ViewImageBasicToolbar
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_BtnPan = new Belrorel.Library.MiniControl.MiniButton();
            this.m_BtnZoomIn = new Belrorel.Library.MiniControl.MiniButton();
            this.m_BtnZoomOut = new Belrorel.Library.MiniControl.MiniButton();
            this.m_BtnFitWindow = new Belrorel.Library.MiniControl.MiniButton();
            this.m_BtnPixeltoPixel = new Belrorel.Library.MiniControl.MiniButton();
            this.m_BtnRotateLeft = new Belrorel.Library.MiniControl.MiniButton();
            this.m_BtnRotateRight = new Belrorel.Library.MiniControl.MiniButton();
            this.m_BtnFlipHorizontal = new Belrorel.Library.MiniControl.MiniButton();
            this.m_BtnFlipVertical = new Belrorel.Library.MiniControl.MiniButton();
            this.m_BtnInvert = new Belrorel.Library.MiniControl.MiniButton();
            this.m_BtnPoint = new Belrorel.Library.MiniControl.MiniButton();
            this.m_BtnZoom = new Belrorel.Library.MiniControl.MiniButton();
            this.m_BtnMagnify = new Belrorel.Library.MiniControl.MiniButton();
            this.m_BtnTrueSize = new Belrorel.Library.MiniControl.MiniButton();
            this.m_BtnReset = new Belrorel.Library.MiniControl.MiniButton();
            this.m_FlpPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.m_BtnSameMagnification = new Belrorel.Library.MiniControl.MiniButton();
            this.m_BtnGetLastAcquisitionData = new Belrorel.Library.MiniControl.MiniButton();
            this.m_FlpPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_BtnPan
            // 
            this.m_BtnPan.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_BtnPan.AutoConfig = true;
            this.m_BtnPan.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_BtnPan.EnableTimer = false;
            this.m_BtnPan.FlatAppearance.BorderSize = 0;
            this.m_BtnPan.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnPan.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnPan.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnPan.Hot = false;
            this.m_BtnPan.Location = new System.Drawing.Point(69, 3);
            this.m_BtnPan.LockHot = true;
            this.m_BtnPan.MaxTimerInterval = 200;
            this.m_BtnPan.MinTimerInterval = 50;
            this.m_BtnPan.Name = "m_BtnPan";
            this.m_BtnPan.Size = new System.Drawing.Size(60, 60);
            this.m_BtnPan.TabIndex = 12;
            this.m_BtnPan.Text = "Pan";
            this.m_BtnPan.UseVisualStyleBackColor = true;
            this.m_BtnPan.Click += new System.EventHandler(this.m_BtnPan_Click);
            // 
            // m_BtnZoomIn
            // 
            this.m_BtnZoomIn.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_BtnZoomIn.AutoConfig = true;
            this.m_BtnZoomIn.AutoSize = true;
            this.m_BtnZoomIn.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_BtnZoomIn.EnableTimer = false;
            this.m_BtnZoomIn.FlatAppearance.BorderSize = 0;
            this.m_BtnZoomIn.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnZoomIn.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnZoomIn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnZoomIn.Hot = false;
            this.m_BtnZoomIn.Location = new System.Drawing.Point(267, 3);
            this.m_BtnZoomIn.LockHot = true;
            this.m_BtnZoomIn.MaxTimerInterval = 200;
            this.m_BtnZoomIn.MinTimerInterval = 50;
            this.m_BtnZoomIn.Name = "m_BtnZoomIn";
            this.m_BtnZoomIn.Size = new System.Drawing.Size(59, 60);
            this.m_BtnZoomIn.TabIndex = 12;
            this.m_BtnZoomIn.Text = "Zoom In ";
            this.m_BtnZoomIn.UseVisualStyleBackColor = true;
            this.m_BtnZoomIn.Click += new System.EventHandler(this.m_BtnZoomIn_Click);
            // 
            // m_BtnZoomOut
            // 
            this.m_BtnZoomOut.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_BtnZoomOut.AutoConfig = true;
            this.m_BtnZoomOut.AutoSize = true;
            this.m_BtnZoomOut.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_BtnZoomOut.EnableTimer = false;
            this.m_BtnZoomOut.FlatAppearance.BorderSize = 0;
            this.m_BtnZoomOut.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnZoomOut.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnZoomOut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnZoomOut.Hot = false;
            this.m_BtnZoomOut.Location = new System.Drawing.Point(332, 3);
            this.m_BtnZoomOut.LockHot = true;
            this.m_BtnZoomOut.MaxTimerInterval = 200;
            this.m_BtnZoomOut.MinTimerInterval = 50;
            this.m_BtnZoomOut.Name = "m_BtnZoomOut";
            this.m_BtnZoomOut.Size = new System.Drawing.Size(61, 60);
            this.m_BtnZoomOut.TabIndex = 12;
            this.m_BtnZoomOut.Text = "Zoom Ou";
            this.m_BtnZoomOut.UseVisualStyleBackColor = true;
            this.m_BtnZoomOut.Click += new System.EventHandler(this.m_BtnZoomOut_Click);
            // 
            // m_BtnFitWindow
            // 
            this.m_BtnFitWindow.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_BtnFitWindow.AutoConfig = true;
            this.m_BtnFitWindow.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_BtnFitWindow.EnableTimer = false;
            this.m_BtnFitWindow.FlatAppearance.BorderSize = 0;
            this.m_BtnFitWindow.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnFitWindow.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnFitWindow.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnFitWindow.Hot = false;
            this.m_BtnFitWindow.Location = new System.Drawing.Point(464, 3);
            this.m_BtnFitWindow.LockHot = true;
            this.m_BtnFitWindow.MaxTimerInterval = 200;
            this.m_BtnFitWindow.MinTimerInterval = 50;
            this.m_BtnFitWindow.Name = "m_BtnFitWindow";
            this.m_BtnFitWindow.Size = new System.Drawing.Size(60, 60);
            this.m_BtnFitWindow.TabIndex = 12;
            this.m_BtnFitWindow.Text = "Fit Window";
            this.m_BtnFitWindow.UseVisualStyleBackColor = true;
            this.m_BtnFitWindow.Click += new System.EventHandler(this.m_BtnFitWindow_Click);
            // 
            // m_BtnPixeltoPixel
            // 
            this.m_BtnPixeltoPixel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_BtnPixeltoPixel.AutoConfig = true;
            this.m_BtnPixeltoPixel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_BtnPixeltoPixel.EnableTimer = false;
            this.m_BtnPixeltoPixel.FlatAppearance.BorderSize = 0;
            this.m_BtnPixeltoPixel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnPixeltoPixel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnPixeltoPixel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnPixeltoPixel.Hot = false;
            this.m_BtnPixeltoPixel.Location = new System.Drawing.Point(530, 3);
            this.m_BtnPixeltoPixel.LockHot = true;
            this.m_BtnPixeltoPixel.MaxTimerInterval = 200;
            this.m_BtnPixeltoPixel.MinTimerInterval = 50;
            this.m_BtnPixeltoPixel.Name = "m_BtnPixeltoPixel";
            this.m_BtnPixeltoPixel.Size = new System.Drawing.Size(60, 60);
            this.m_BtnPixeltoPixel.TabIndex = 12;
            this.m_BtnPixeltoPixel.Text = "Pixel to Pixel";
            this.m_BtnPixeltoPixel.UseVisualStyleBackColor = true;
            this.m_BtnPixeltoPixel.Click += new System.EventHandler(this.m_BtnPixeltoPixel_Click);
            // 
            // m_BtnRotateLeft
            // 
            this.m_BtnRotateLeft.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_BtnRotateLeft.AutoConfig = true;
            this.m_BtnRotateLeft.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_BtnRotateLeft.EnableTimer = false;
            this.m_BtnRotateLeft.FlatAppearance.BorderSize = 0;
            this.m_BtnRotateLeft.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnRotateLeft.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnRotateLeft.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnRotateLeft.Hot = false;
            this.m_BtnRotateLeft.Location = new System.Drawing.Point(664, 3);
            this.m_BtnRotateLeft.LockHot = true;
            this.m_BtnRotateLeft.MaxTimerInterval = 200;
            this.m_BtnRotateLeft.MinTimerInterval = 50;
            this.m_BtnRotateLeft.Name = "m_BtnRotateLeft";
            this.m_BtnRotateLeft.Size = new System.Drawing.Size(60, 60);
            this.m_BtnRotateLeft.TabIndex = 12;
            this.m_BtnRotateLeft.Text = "Rotate L90";
            this.m_BtnRotateLeft.UseVisualStyleBackColor = true;
            this.m_BtnRotateLeft.Click += new System.EventHandler(this.m_BtnRotateLeft_Click);
            // 
            // m_BtnRotateRight
            // 
            this.m_BtnRotateRight.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_BtnRotateRight.AutoConfig = true;
            this.m_BtnRotateRight.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_BtnRotateRight.EnableTimer = false;
            this.m_BtnRotateRight.FlatAppearance.BorderSize = 0;
            this.m_BtnRotateRight.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnRotateRight.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnRotateRight.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnRotateRight.Hot = false;
            this.m_BtnRotateRight.Location = new System.Drawing.Point(730, 3);
            this.m_BtnRotateRight.LockHot = true;
            this.m_BtnRotateRight.MaxTimerInterval = 200;
            this.m_BtnRotateRight.MinTimerInterval = 50;
            this.m_BtnRotateRight.Name = "m_BtnRotateRight";
            this.m_BtnRotateRight.Size = new System.Drawing.Size(60, 60);
            this.m_BtnRotateRight.TabIndex = 12;
            this.m_BtnRotateRight.Text = "Rotate R90";
            this.m_BtnRotateRight.UseVisualStyleBackColor = true;
            this.m_BtnRotateRight.Click += new System.EventHandler(this.m_BtnRotateRight_Click);
            // 
            // m_BtnFlipHorizontal
            // 
            this.m_BtnFlipHorizontal.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_BtnFlipHorizontal.AutoConfig = true;
            this.m_BtnFlipHorizontal.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_BtnFlipHorizontal.EnableTimer = false;
            this.m_BtnFlipHorizontal.FlatAppearance.BorderSize = 0;
            this.m_BtnFlipHorizontal.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnFlipHorizontal.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnFlipHorizontal.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnFlipHorizontal.Hot = false;
            this.m_BtnFlipHorizontal.Location = new System.Drawing.Point(796, 3);
            this.m_BtnFlipHorizontal.LockHot = true;
            this.m_BtnFlipHorizontal.MaxTimerInterval = 200;
            this.m_BtnFlipHorizontal.MinTimerInterval = 50;
            this.m_BtnFlipHorizontal.Name = "m_BtnFlipHorizontal";
            this.m_BtnFlipHorizontal.Size = new System.Drawing.Size(60, 60);
            this.m_BtnFlipHorizontal.TabIndex = 12;
            this.m_BtnFlipHorizontal.Text = "Flip Horizontal";
            this.m_BtnFlipHorizontal.UseVisualStyleBackColor = true;
            this.m_BtnFlipHorizontal.Click += new System.EventHandler(this.m_BtnFlipHorizontal_Click);
            // 
            // m_BtnFlipVertical
            // 
            this.m_BtnFlipVertical.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_BtnFlipVertical.AutoConfig = true;
            this.m_BtnFlipVertical.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_BtnFlipVertical.EnableTimer = false;
            this.m_BtnFlipVertical.FlatAppearance.BorderSize = 0;
            this.m_BtnFlipVertical.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnFlipVertical.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnFlipVertical.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnFlipVertical.Hot = false;
            this.m_BtnFlipVertical.Location = new System.Drawing.Point(862, 3);
            this.m_BtnFlipVertical.LockHot = true;
            this.m_BtnFlipVertical.MaxTimerInterval = 200;
            this.m_BtnFlipVertical.MinTimerInterval = 50;
            this.m_BtnFlipVertical.Name = "m_BtnFlipVertical";
            this.m_BtnFlipVertical.Size = new System.Drawing.Size(60, 60);
            this.m_BtnFlipVertical.TabIndex = 12;
            this.m_BtnFlipVertical.Text = "Flip Vertical";
            this.m_BtnFlipVertical.UseVisualStyleBackColor = true;
            this.m_BtnFlipVertical.Click += new System.EventHandler(this.m_BtnFlipVertical_Click);
            // 
            // m_BtnInvert
            // 
            this.m_BtnInvert.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_BtnInvert.AutoConfig = true;
            this.m_BtnInvert.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_BtnInvert.EnableTimer = false;
            this.m_BtnInvert.FlatAppearance.BorderSize = 0;
            this.m_BtnInvert.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnInvert.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnInvert.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnInvert.Hot = false;
            this.m_BtnInvert.Location = new System.Drawing.Point(928, 3);
            this.m_BtnInvert.LockHot = true;
            this.m_BtnInvert.MaxTimerInterval = 200;
            this.m_BtnInvert.MinTimerInterval = 50;
            this.m_BtnInvert.Name = "m_BtnInvert";
            this.m_BtnInvert.Size = new System.Drawing.Size(60, 60);
            this.m_BtnInvert.TabIndex = 13;
            this.m_BtnInvert.Text = "Invert";
            this.m_BtnInvert.UseVisualStyleBackColor = true;
            this.m_BtnInvert.Click += new System.EventHandler(this.m_BtnInvert_Click);
            // 
            // m_BtnPoint
            // 
            this.m_BtnPoint.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_BtnPoint.AutoConfig = true;
            this.m_BtnPoint.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_BtnPoint.EnableTimer = false;
            this.m_BtnPoint.FlatAppearance.BorderSize = 0;
            this.m_BtnPoint.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnPoint.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnPoint.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnPoint.Hot = false;
            this.m_BtnPoint.Location = new System.Drawing.Point(3, 3);
            this.m_BtnPoint.LockHot = true;
            this.m_BtnPoint.MaxTimerInterval = 200;
            this.m_BtnPoint.MinTimerInterval = 50;
            this.m_BtnPoint.Name = "m_BtnPoint";
            this.m_BtnPoint.Size = new System.Drawing.Size(60, 60);
            this.m_BtnPoint.TabIndex = 1;
            this.m_BtnPoint.Text = "Point";
            this.m_BtnPoint.UseVisualStyleBackColor = true;
            this.m_BtnPoint.Click += new System.EventHandler(this.m_BtnPoint_Click);
            // 
            // m_BtnZoom
            // 
            this.m_BtnZoom.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_BtnZoom.AutoConfig = true;
            this.m_BtnZoom.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_BtnZoom.EnableTimer = false;
            this.m_BtnZoom.FlatAppearance.BorderSize = 0;
            this.m_BtnZoom.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnZoom.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnZoom.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnZoom.Hot = false;
            this.m_BtnZoom.Location = new System.Drawing.Point(201, 3);
            this.m_BtnZoom.LockHot = true;
            this.m_BtnZoom.MaxTimerInterval = 200;
            this.m_BtnZoom.MinTimerInterval = 50;
            this.m_BtnZoom.Name = "m_BtnZoom";
            this.m_BtnZoom.Size = new System.Drawing.Size(60, 60);
            this.m_BtnZoom.TabIndex = 4;
            this.m_BtnZoom.Text = "Zoom";
            this.m_BtnZoom.UseVisualStyleBackColor = true;
            this.m_BtnZoom.Click += new System.EventHandler(this.m_BtnZoom_Click);
            // 
            // m_BtnMagnify
            // 
            this.m_BtnMagnify.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_BtnMagnify.AutoConfig = true;
            this.m_BtnMagnify.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_BtnMagnify.EnableTimer = false;
            this.m_BtnMagnify.FlatAppearance.BorderSize = 0;
            this.m_BtnMagnify.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnMagnify.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnMagnify.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnMagnify.Hot = false;
            this.m_BtnMagnify.Location = new System.Drawing.Point(135, 3);
            this.m_BtnMagnify.LockHot = true;
            this.m_BtnMagnify.MaxTimerInterval = 200;
            this.m_BtnMagnify.MinTimerInterval = 50;
            this.m_BtnMagnify.Name = "m_BtnMagnify";
            this.m_BtnMagnify.Size = new System.Drawing.Size(60, 60);
            this.m_BtnMagnify.TabIndex = 12;
            this.m_BtnMagnify.Text = "Magnify";
            this.m_BtnMagnify.UseVisualStyleBackColor = true;
            this.m_BtnMagnify.Click += new System.EventHandler(this.m_BtnMagnify_Click);
            // 
            // m_BtnTrueSize
            // 
            this.m_BtnTrueSize.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_BtnTrueSize.AutoConfig = true;
            this.m_BtnTrueSize.AutoSize = true;
            this.m_BtnTrueSize.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_BtnTrueSize.EnableTimer = false;
            this.m_BtnTrueSize.FlatAppearance.BorderSize = 0;
            this.m_BtnTrueSize.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnTrueSize.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnTrueSize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnTrueSize.Hot = false;
            this.m_BtnTrueSize.Location = new System.Drawing.Point(596, 3);
            this.m_BtnTrueSize.LockHot = true;
            this.m_BtnTrueSize.MaxTimerInterval = 200;
            this.m_BtnTrueSize.MinTimerInterval = 50;
            this.m_BtnTrueSize.Name = "m_BtnTrueSize";
            this.m_BtnTrueSize.Size = new System.Drawing.Size(62, 60);
            this.m_BtnTrueSize.TabIndex = 12;
            this.m_BtnTrueSize.Text = "True Size";
            this.m_BtnTrueSize.UseVisualStyleBackColor = true;
            this.m_BtnTrueSize.Click += new System.EventHandler(this.m_BtnTrueSize_Click);
            // 
            // m_BtnReset
            // 
            this.m_BtnReset.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_BtnReset.AutoConfig = true;
            this.m_BtnReset.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_BtnReset.EnableTimer = false;
            this.m_BtnReset.FlatAppearance.BorderSize = 0;
            this.m_BtnReset.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnReset.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnReset.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnReset.Hot = false;
            this.m_BtnReset.Location = new System.Drawing.Point(994, 3);
            this.m_BtnReset.LockHot = true;
            this.m_BtnReset.MaxTimerInterval = 200;
            this.m_BtnReset.MinTimerInterval = 50;
            this.m_BtnReset.Name = "m_BtnReset";
            this.m_BtnReset.Size = new System.Drawing.Size(60, 60);
            this.m_BtnReset.TabIndex = 13;
            this.m_BtnReset.Text = "Reset";
            this.m_BtnReset.UseVisualStyleBackColor = true;
            this.m_BtnReset.Click += new System.EventHandler(this.m_BtnReset_Click);
            // 
            // m_FlpPanel
            // 
            this.m_FlpPanel.AutoSize = true;
            this.m_FlpPanel.Controls.Add(this.m_BtnPoint);
            this.m_FlpPanel.Controls.Add(this.m_BtnPan);
            this.m_FlpPanel.Controls.Add(this.m_BtnMagnify);
            this.m_FlpPanel.Controls.Add(this.m_BtnZoom);
            this.m_FlpPanel.Controls.Add(this.m_BtnZoomIn);
            this.m_FlpPanel.Controls.Add(this.m_BtnZoomOut);
            this.m_FlpPanel.Controls.Add(this.m_BtnSameMagnification);
            this.m_FlpPanel.Controls.Add(this.m_BtnFitWindow);
            this.m_FlpPanel.Controls.Add(this.m_BtnPixeltoPixel);
            this.m_FlpPanel.Controls.Add(this.m_BtnTrueSize);
            this.m_FlpPanel.Controls.Add(this.m_BtnRotateLeft);
            this.m_FlpPanel.Controls.Add(this.m_BtnRotateRight);
            this.m_FlpPanel.Controls.Add(this.m_BtnFlipHorizontal);
            this.m_FlpPanel.Controls.Add(this.m_BtnFlipVertical);
            this.m_FlpPanel.Controls.Add(this.m_BtnInvert);
            this.m_FlpPanel.Controls.Add(this.m_BtnReset);
            this.m_FlpPanel.Controls.Add(this.m_BtnGetLastAcquisitionData);
            this.m_FlpPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_FlpPanel.Location = new System.Drawing.Point(0, 0);
            this.m_FlpPanel.Name = "m_FlpPanel";
            this.m_FlpPanel.Size = new System.Drawing.Size(1123, 89);
            this.m_FlpPanel.TabIndex = 2;
            // 
            // m_BtnSameMagnification
            // 
            this.m_BtnSameMagnification.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_BtnSameMagnification.AutoConfig = true;
            this.m_BtnSameMagnification.AutoSize = true;
            this.m_BtnSameMagnification.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_BtnSameMagnification.EnableTimer = false;
            this.m_BtnSameMagnification.FlatAppearance.BorderSize = 0;
            this.m_BtnSameMagnification.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnSameMagnification.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnSameMagnification.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnSameMagnification.Hot = false;
            this.m_BtnSameMagnification.Location = new System.Drawing.Point(399, 3);
            this.m_BtnSameMagnification.LockHot = true;
            this.m_BtnSameMagnification.MaxTimerInterval = 200;
            this.m_BtnSameMagnification.MinTimerInterval = 50;
            this.m_BtnSameMagnification.Name = "m_BtnSameMagnification";
            this.m_BtnSameMagnification.Size = new System.Drawing.Size(59, 60);
            this.m_BtnSameMagnification.TabIndex = 14;
            this.m_BtnSameMagnification.Text = "Same M ";
            this.m_BtnSameMagnification.UseVisualStyleBackColor = true;
            this.m_BtnSameMagnification.Click += new System.EventHandler(this.m_BtnSameMagnification_Click);
            // 
            // m_BtnGetLastAcquisitionData
            // 
            this.m_BtnGetLastAcquisitionData.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_BtnGetLastAcquisitionData.AutoConfig = true;
            this.m_BtnGetLastAcquisitionData.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_BtnGetLastAcquisitionData.EnableTimer = false;
            this.m_BtnGetLastAcquisitionData.FlatAppearance.BorderSize = 0;
            this.m_BtnGetLastAcquisitionData.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnGetLastAcquisitionData.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnGetLastAcquisitionData.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnGetLastAcquisitionData.Hot = false;
            this.m_BtnGetLastAcquisitionData.Location = new System.Drawing.Point(1060, 3);
            this.m_BtnGetLastAcquisitionData.LockHot = true;
            this.m_BtnGetLastAcquisitionData.MaxTimerInterval = 200;
            this.m_BtnGetLastAcquisitionData.MinTimerInterval = 50;
            this.m_BtnGetLastAcquisitionData.Name = "m_BtnGetLastAcquisitionData";
            this.m_BtnGetLastAcquisitionData.Size = new System.Drawing.Size(60, 60);
            this.m_BtnGetLastAcquisitionData.TabIndex = 13;
            this.m_BtnGetLastAcquisitionData.UseVisualStyleBackColor = true;
            this.m_BtnGetLastAcquisitionData.Click += new System.EventHandler(this.m_BtnGetLastAcquisitionData_Click);
            // 
            // ViewImageBasicToolbar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.m_FlpPanel);
            this.Name = "ViewImageBasicToolbar";
            this.Size = new System.Drawing.Size(1123, 89);
            this.m_FlpPanel.ResumeLayout(false);
            this.m_FlpPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Belrorel.Library.MiniControl.MiniButton m_BtnPan;
        private Belrorel.Library.MiniControl.MiniButton m_BtnZoomIn;
        private Belrorel.Library.MiniControl.MiniButton m_BtnZoomOut;
        private Belrorel.Library.MiniControl.MiniButton m_BtnFitWindow;
        private Belrorel.Library.MiniControl.MiniButton m_BtnPixeltoPixel;
        private Belrorel.Library.MiniControl.MiniButton m_BtnRotateLeft;
        private Belrorel.Library.MiniControl.MiniButton m_BtnRotateRight;
        private Belrorel.Library.MiniControl.MiniButton m_BtnFlipHorizontal;
        private Belrorel.Library.MiniControl.MiniButton m_BtnFlipVertical;
        private Belrorel.Library.MiniControl.MiniButton m_BtnInvert;
        private Belrorel.Library.MiniControl.MiniButton m_BtnMagnify;
        private Belrorel.Library.MiniControl.MiniButton m_BtnZoom;
        private Belrorel.Library.MiniControl.MiniButton m_BtnPoint;
        private Belrorel.Library.MiniControl.MiniButton m_BtnTrueSize;
        private Belrorel.Library.MiniControl.MiniButton m_BtnReset;
        private System.Windows.Forms.FlowLayoutPanel m_FlpPanel;
        private Belrorel.Library.MiniControl.MiniButton m_BtnSameMagnification;
        private Belrorel.Library.MiniControl.MiniButton m_BtnGetLastAcquisitionData;
    }
}
