namespace Belrorel.Library.MVC.UI
{
    partial class ImageViewControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImageViewControl));
            this._xrViewerCtrl = new AxXRViewerCtrlLib.AxXRViewerCtrl();
            ((System.ComponentModel.ISupportInitialize)(this._xrViewerCtrl)).BeginInit();
            this.SuspendLayout();
            // 
            // _xrViewerCtrl
            // 
            this._xrViewerCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._xrViewerCtrl.Enabled = true;
            this._xrViewerCtrl.Location = new System.Drawing.Point(0, 0);
            this._xrViewerCtrl.Margin = new System.Windows.Forms.Padding(0);
            this._xrViewerCtrl.Name = "_xrViewerCtrl";
            this._xrViewerCtrl.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("_xrViewerCtrl.OcxState")));
            this._xrViewerCtrl.Size = new System.Drawing.Size(1008, 744);
            this._xrViewerCtrl.TabIndex = 0;
            this._xrViewerCtrl.OnSelChangeEx += new AxXRViewerCtrlLib._DXRViewerCtrlEvents_OnSelChangeExEventHandler(this._xrViewerCtrl_OnSelChangeEx);
            // 
            // ImageViewControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._xrViewerCtrl);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ImageViewControl";
            this.Size = new System.Drawing.Size(1008, 744);
            ((System.ComponentModel.ISupportInitialize)(this._xrViewerCtrl)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private AxXRViewerCtrlLib.AxXRViewerCtrl _xrViewerCtrl;
    }
}
