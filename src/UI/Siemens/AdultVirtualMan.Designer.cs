using Belrorel.Library.MiniControl;
namespace Belrorel.Library.MVC.UI.Siemens
{
    partial class AdultVirtualMan
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private MiniPanel m_PnlBodyPart;
        private System.Windows.Forms.PictureBox picSkull;
        private System.Windows.Forms.PictureBox picCspine;
        private System.Windows.Forms.PictureBox picScapula;
        private System.Windows.Forms.PictureBox picThorax;
        private System.Windows.Forms.PictureBox picAbdomen;
        private System.Windows.Forms.PictureBox picPelvis;
        private System.Windows.Forms.PictureBox picLowerLimb;
        private System.Windows.Forms.PictureBox picUpperLimb;
        private System.Windows.Forms.PictureBox picSpine;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdultVirtualMan));
            this.m_PnlBodyPart = new MiniPanel();
            this.picSkull = new System.Windows.Forms.PictureBox();
            this.picSpine = new System.Windows.Forms.PictureBox();
            this.picCspine = new System.Windows.Forms.PictureBox();
            this.picScapula = new System.Windows.Forms.PictureBox();
            this.picThorax = new System.Windows.Forms.PictureBox();
            this.picAbdomen = new System.Windows.Forms.PictureBox();
            this.picPelvis = new System.Windows.Forms.PictureBox();
            this.picLowerLimb = new System.Windows.Forms.PictureBox();
            this.picUpperLimb = new System.Windows.Forms.PictureBox();
            this.m_PnlBodyPart.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picSkull)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSpine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCspine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picScapula)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picThorax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picAbdomen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPelvis)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLowerLimb)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picUpperLimb)).BeginInit();
            this.SuspendLayout();
            // 
            // m_PnlBodyPart
            // 
            this.m_PnlBodyPart.AutoConfig = true;
            this.m_PnlBodyPart.AutoScroll = true;
            this.m_PnlBodyPart.BackColor = System.Drawing.Color.Black;
            this.m_PnlBodyPart.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_PnlBodyPart.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_PnlBodyPart.Controls.Add(this.picSkull);
            this.m_PnlBodyPart.Controls.Add(this.picSpine);
            this.m_PnlBodyPart.Controls.Add(this.picCspine);
            this.m_PnlBodyPart.Controls.Add(this.picScapula);
            this.m_PnlBodyPart.Controls.Add(this.picThorax);
            this.m_PnlBodyPart.Controls.Add(this.picAbdomen);
            this.m_PnlBodyPart.Controls.Add(this.picPelvis);
            this.m_PnlBodyPart.Controls.Add(this.picLowerLimb);
            this.m_PnlBodyPart.Controls.Add(this.picUpperLimb);
            this.m_PnlBodyPart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_PnlBodyPart.Location = new System.Drawing.Point(0, 0);
            this.m_PnlBodyPart.Margin = new System.Windows.Forms.Padding(0);
            this.m_PnlBodyPart.Name = "m_PnlBodyPart";
            this.m_PnlBodyPart.Padding = new System.Windows.Forms.Padding(6);
            this.m_PnlBodyPart.Size = new System.Drawing.Size(262, 800);
            this.m_PnlBodyPart.TabIndex = 12;
            // 
            // picSkull
            // 
            this.picSkull.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.picSkull.BackColor = System.Drawing.Color.Transparent;
            this.picSkull.Image = ((System.Drawing.Image)(resources.GetObject("picSkull.Image")));
            this.picSkull.Location = new System.Drawing.Point(89, 42);
            this.picSkull.Name = "picSkull";
            this.picSkull.Size = new System.Drawing.Size(74, 100);
            this.picSkull.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picSkull.TabIndex = 9;
            this.picSkull.TabStop = false;
            // 
            // picSpine
            // 
            this.picSpine.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.picSpine.Image = ((System.Drawing.Image)(resources.GetObject("picSpine.Image")));
            this.picSpine.Location = new System.Drawing.Point(115, 144);
            this.picSpine.Name = "picSpine";
            this.picSpine.Size = new System.Drawing.Size(23, 260);
            this.picSpine.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picSpine.TabIndex = 16;
            this.picSpine.TabStop = false;
            // 
            // picCspine
            // 
            this.picCspine.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.picCspine.Image = ((System.Drawing.Image)(resources.GetObject("picCspine.Image")));
            this.picCspine.Location = new System.Drawing.Point(65, 134);
            this.picCspine.Name = "picCspine";
            this.picCspine.Size = new System.Drawing.Size(123, 36);
            this.picCspine.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picCspine.TabIndex = 10;
            this.picCspine.TabStop = false;
            // 
            // picScapula
            // 
            this.picScapula.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.picScapula.Image = ((System.Drawing.Image)(resources.GetObject("picScapula.Image")));
            this.picScapula.Location = new System.Drawing.Point(32, 163);
            this.picScapula.Name = "picScapula";
            this.picScapula.Size = new System.Drawing.Size(187, 45);
            this.picScapula.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picScapula.TabIndex = 11;
            this.picScapula.TabStop = false;
            // 
            // picThorax
            // 
            this.picThorax.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.picThorax.Image = ((System.Drawing.Image)(resources.GetObject("picThorax.Image")));
            this.picThorax.Location = new System.Drawing.Point(62, 208);
            this.picThorax.Name = "picThorax";
            this.picThorax.Size = new System.Drawing.Size(128, 80);
            this.picThorax.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picThorax.TabIndex = 13;
            this.picThorax.TabStop = false;
            // 
            // picAbdomen
            // 
            this.picAbdomen.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.picAbdomen.Image = ((System.Drawing.Image)(resources.GetObject("picAbdomen.Image")));
            this.picAbdomen.Location = new System.Drawing.Point(64, 281);
            this.picAbdomen.Name = "picAbdomen";
            this.picAbdomen.Size = new System.Drawing.Size(122, 80);
            this.picAbdomen.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picAbdomen.TabIndex = 14;
            this.picAbdomen.TabStop = false;
            // 
            // picPelvis
            // 
            this.picPelvis.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.picPelvis.Image = ((System.Drawing.Image)(resources.GetObject("picPelvis.Image")));
            this.picPelvis.Location = new System.Drawing.Point(58, 355);
            this.picPelvis.Name = "picPelvis";
            this.picPelvis.Size = new System.Drawing.Size(135, 76);
            this.picPelvis.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picPelvis.TabIndex = 15;
            this.picPelvis.TabStop = false;
            // 
            // picLowerLimb
            // 
            this.picLowerLimb.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.picLowerLimb.Image = ((System.Drawing.Image)(resources.GetObject("picLowerLimb.Image")));
            this.picLowerLimb.Location = new System.Drawing.Point(58, 424);
            this.picLowerLimb.Name = "picLowerLimb";
            this.picLowerLimb.Size = new System.Drawing.Size(133, 330);
            this.picLowerLimb.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picLowerLimb.TabIndex = 17;
            this.picLowerLimb.TabStop = false;
            // 
            // picUpperLimb
            // 
            this.picUpperLimb.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.picUpperLimb.Image = ((System.Drawing.Image)(resources.GetObject("picUpperLimb.Image")));
            this.picUpperLimb.Location = new System.Drawing.Point(26, 204);
            this.picUpperLimb.Name = "picUpperLimb";
            this.picUpperLimb.Size = new System.Drawing.Size(200, 260);
            this.picUpperLimb.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picUpperLimb.TabIndex = 12;
            this.picUpperLimb.TabStop = false;
            // 
            // AdultVirtualMan
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_PnlBodyPart);
            this.Name = "AdultVirtualMan";
            this.Size = new System.Drawing.Size(262, 800);
            this.m_PnlBodyPart.ResumeLayout(false);
            this.m_PnlBodyPart.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picSkull)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSpine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCspine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picScapula)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picThorax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picAbdomen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPelvis)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLowerLimb)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picUpperLimb)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
