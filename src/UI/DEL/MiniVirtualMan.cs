/*
 * A WinForms control that shows a body figure made of six clickable pictures and two mode buttons,
 * "Often Used" and "Stitch", and reports each selection through OnSelectBodyPart. Init must be
 * called once after construction. It fills BodypartImageDict before the base
 * LoadVirtualManPictures call, tags each picture with its body-part record, applies localized
 * texts, subscribes to the base BodyPartChanged event, and then selects "Often Used". The two
 * buttons' Hot flags track which mode is active, and a body-part pick clears both flags.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Belrorel.Library.DataModel;
using Belrorel.Library.DataModel.XmlEntity;
using Belrorel.Library.DataModel.XmlEntity.Protocol;
using Belrorel.Library.MiniControl;
using Belrorel.Library.MVC.UI.Siemens;

namespace Belrorel.Library.MVC.UI.DEL
{
    public class MiniVirtualMan : AbstractVirtualMan
    {
        private IContainer components;
        private MiniTableLayoutPanel m_TlpMain;
        private MiniButton m_BtnOftenUsed;
        private MiniButton m_BtnStitch;
        private MiniPanel m_PnlBodyPart;
        private PictureBox picLowerLimb;
        private PictureBox picSpine;
        private PictureBox picSkull;
        private PictureBox picThorax;
        private PictureBox picAbdomen;
        private PictureBox picUpperLimb;

        /// <summary>
        /// Created with the control and disposed in the finalizer, not through components.
        /// </summary>
        private readonly MiniToolTip m_ToolTip = new MiniToolTip();

        /// <summary>
        /// The first argument is "PROCEDURE" when ProtocolOperation.IsProcedureMode is true and
        /// "VIEW" otherwise, but Stitch always sends "PROCEDURE". The second is the picked
        /// picture's record, or a new BodyDescription named "Often Used" or "STITCH".
        /// </summary>
        public event Action<string, BodyDescription> OnSelectBodyPart;

        public MiniVirtualMan()
        {
            this.InitializeComponent();
        }

        ~MiniVirtualMan()
        {
            if (m_ToolTip!=null)
            {
                m_ToolTip.Dispose();
            }
        }

        /// <summary>
        /// Keyed lookups in ConfigManager.DROCUMResource replace the designer's default button
        /// texts "Often Used" and "Stitch".
        /// </summary>
        private void SetToolTip()
        {
            var resource = ConfigManager.DROCUMResource;
            m_ToolTip.SetToolTip(picSkull, resource["VirtualMan_Btn_PSkull"]);
            m_ToolTip.SetToolTip(picUpperLimb, resource["VirtualMan_Btn_PUpperExtremities"]);
            m_ToolTip.SetToolTip(picThorax, resource["VirtualMan_Btn_PThorax"]);
            m_ToolTip.SetToolTip(picAbdomen, resource["VirtualMan_Btn_PAbdomen"]);
            m_ToolTip.SetToolTip(picSpine, resource["VirtualMan_Btn_PSpine"]);
            m_ToolTip.SetToolTip(picLowerLimb, resource["VirtualMan_Btn_PDownExtremities"]);

            m_BtnOftenUsed.Text = resource["VirtualMan_Btn_OftenUsed"];
            m_BtnStitch.Text = resource["VirtualMan_Btn_Stitch"];
        }

        /// <summary>
        /// The final BtnOftenUsed_Click raises OnSelectBodyPart only if a handler is already
        /// attached. Subscribe before calling Init to receive the initial "Often Used" selection.
        /// </summary>
        public void Init(BELROREL_WORK work)
        {
            BodypartImageDict = new Dictionary<PictureBox, string>
                                    {
                                        {picSkull,Constants.CtSkullImgPath},
                                        {picUpperLimb,Constants.CtUpperLimbImgPath},
                                        {picThorax,Constants.CtThoraxImgPath},
                                        {picAbdomen,Constants.CtAbdomenImgPath},
                                        {picSpine,Constants.CtSpineImgPath},
                                        {picLowerLimb,Constants.CtLowerLimbImgPath}
                                    };
			LoadVirtualManPictures();
			LoadBodyPart();
            SetToolTip();
            BodyPartChanged += Cartoon_OnBodyPartChanged;            
            BtnOftenUsed_Click(null, null);
        }

        /// <summary>
        /// With visible true, Stitch shows only when the "AddProtocol_Advanced_Stitch" setting is
        /// yes and VerifySTITCH(false) passes. Whenever Stitch ends up hidden, Often Used is
        /// widened to span both table columns.
        /// </summary>
        public void SetSpecialProtocolStatus(bool visible)
        {
            if (visible)
            {
                var visibleFlag = ConfigManager.WorkFlowConfig["AddProtocol_Advanced_Stitch"].Ex_IsYes() &&
                                  CustomDogCheck.Instance.VerifySTITCH(false);
                m_BtnStitch.Visible = visibleFlag;
                if (!visibleFlag)
                {
                    m_TlpMain.SetColumnSpan(m_BtnOftenUsed,2);
                }
            }
            else
            {
                m_BtnStitch.Visible = false;
                m_TlpMain.SetColumnSpan(m_BtnOftenUsed, 2);
            }
        }

        /// <summary>
        /// The source list depends on the mode: procedure body parts in procedure mode, examined
        /// view body parts otherwise. Names match case-insensitively, and the first match wins. A
        /// name with no match leaves that picture's Tag null.
        /// </summary>
        private void LoadBodyPart()
        {
            var bodyParts = new List<BodyDescription>();
            bodyParts.AddRange(ProtocolOperation.IsProcedureMode
                                   ? ConfigManager.Procedure.GetBodyPart()
                                   : ConfigManager.View.GetBodyPartExamined());
            picSkull.Tag = bodyParts.FirstOrDefault(b => b.strName.Equals("SKULL", StringComparison.OrdinalIgnoreCase));
            picUpperLimb.Tag =
                bodyParts.FirstOrDefault(b => b.strName.Equals("UPPER LIMB", StringComparison.OrdinalIgnoreCase));
            picThorax.Tag = bodyParts.FirstOrDefault(b => b.strName.Equals("THORAX", StringComparison.OrdinalIgnoreCase));
            picAbdomen.Tag =
                bodyParts.FirstOrDefault(b => b.strName.Equals("ABDOMEN", StringComparison.OrdinalIgnoreCase));
            picSpine.Tag = bodyParts.FirstOrDefault(b => b.strName.Equals("SPINE", StringComparison.OrdinalIgnoreCase));
            picLowerLimb.Tag =
                bodyParts.FirstOrDefault(b => b.strName.Equals("LOWER LIMB", StringComparison.OrdinalIgnoreCase));
        }  

        /// <summary>
        /// A body-part pick turns off both button highlights, then forwards the record with the
        /// current mode string.
        /// </summary>
        private void Cartoon_OnBodyPartChanged(BodyDescription bd)
        {
            m_BtnOftenUsed.Hot = false;
            m_BtnStitch.Hot = false;
            if (OnSelectBodyPart == null)
            {
                return;
            }
            if (ProtocolOperation.IsProcedureMode)
            {
                OnSelectBodyPart("PROCEDURE", bd);
            }
            else
            {
                OnSelectBodyPart("VIEW", bd);
            }
        }

        /// <summary>
        /// Hot acts as a guard, so clicking the already active button raises nothing again. The
        /// highlight changes even when no handler is attached. Init calls this with null arguments,
        /// which is fine because neither argument is used.
        /// </summary>
        private void BtnOftenUsed_Click(object sender, EventArgs e)
        {
            if (m_BtnOftenUsed.Hot)
            {
                return;
            }
            ClearSelection();
            m_BtnStitch.Hot = false;
            m_BtnOftenUsed.Hot = true;
            if (OnSelectBodyPart == null)
            {
                return;
            }
            if (ProtocolOperation.IsProcedureMode)
            {
                OnSelectBodyPart("PROCEDURE", new BodyDescription { strName = "Often Used" });
            }
            else
            {
                OnSelectBodyPart("VIEW", new BodyDescription { strName = "Often Used" });
            }
        }

        /// <summary>
        /// The same guard and highlight swap as Often Used apply here. The category is fixed to
        /// "PROCEDURE" whatever the current mode is.
        /// </summary>
        private void BtnStitch_Click(object sender, EventArgs e)
        {
            if (m_BtnStitch.Hot)
            {
                return;
            }
            ClearSelection();
            m_BtnOftenUsed.Hot = false;
            m_BtnStitch.Hot = true;
            if (OnSelectBodyPart == null)
            {
                return;
            }
            OnSelectBodyPart("PROCEDURE", new BodyDescription { strName = "STITCH" });
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: two 50% columns. Row 0 is 60 px high and holds the two buttons. Row 1
        /// fills the rest and holds the body panel, which spans both columns. The six pictures are
        /// absolutely positioned inside that panel and auto-sized to their images.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(MiniVirtualMan));
            this.m_PnlBodyPart = new MiniPanel();
            this.picLowerLimb = new PictureBox();
            this.picSpine = new PictureBox();
            this.picSkull = new PictureBox();
            this.picThorax = new PictureBox();
            this.picAbdomen = new PictureBox();
            this.picUpperLimb = new PictureBox();
            this.m_TlpMain = new MiniTableLayoutPanel();
            this.m_BtnOftenUsed = new MiniButton();
            this.m_BtnStitch = new MiniButton();
            this.m_PnlBodyPart.SuspendLayout();
            ((ISupportInitialize)(this.picLowerLimb)).BeginInit();
            ((ISupportInitialize)(this.picSpine)).BeginInit();
            ((ISupportInitialize)(this.picSkull)).BeginInit();
            ((ISupportInitialize)(this.picThorax)).BeginInit();
            ((ISupportInitialize)(this.picAbdomen)).BeginInit();
            ((ISupportInitialize)(this.picUpperLimb)).BeginInit();
            this.m_TlpMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_PnlBodyPart
            // 
            this.m_PnlBodyPart.AutoConfig = true;
            this.m_PnlBodyPart.BackColor = Color.FromArgb(195, 214, 204);
            this.m_PnlBodyPart.BackgroundImageLayout = ImageLayout.Center;
            this.m_TlpMain.SetColumnSpan(this.m_PnlBodyPart, 2);
            this.m_PnlBodyPart.Controls.Add(this.picLowerLimb);
            this.m_PnlBodyPart.Controls.Add(this.picSpine);
            this.m_PnlBodyPart.Controls.Add(this.picSkull);
            this.m_PnlBodyPart.Controls.Add(this.picThorax);
            this.m_PnlBodyPart.Controls.Add(this.picAbdomen);
            this.m_PnlBodyPart.Controls.Add(this.picUpperLimb);
            this.m_PnlBodyPart.Dock = DockStyle.Fill;
            this.m_PnlBodyPart.Location = new Point(3, 63);
            this.m_PnlBodyPart.Name = "m_PnlBodyPart";
            this.m_PnlBodyPart.Size = new Size(354, 734);
            this.m_PnlBodyPart.TabIndex = 1;
            // 
            // picLowerLimb
            // 
            this.picLowerLimb.Anchor = AnchorStyles.None;
            this.picLowerLimb.BackColor = Color.Transparent;
            this.picLowerLimb.Image = (Image)resources.GetObject("picLowerLimb.Image");
            this.picLowerLimb.Location = new Point(105, 437);
            this.picLowerLimb.Name = "picLowerLimb";
            this.picLowerLimb.Size = new Size(145, 294);
            this.picLowerLimb.SizeMode = PictureBoxSizeMode.AutoSize;
            this.picLowerLimb.TabIndex = 5;
            this.picLowerLimb.TabStop = false;
            // 
            // picSpine
            // 
            this.picSpine.Anchor = AnchorStyles.None;
            this.picSpine.BackColor = Color.Transparent;
            this.picSpine.Image = (Image)resources.GetObject("picSpine.Image");
            this.picSpine.Location = new Point(164, 137);
            this.picSpine.Name = "picSpine";
            this.picSpine.Size = new Size(32, 304);
            this.picSpine.SizeMode = PictureBoxSizeMode.AutoSize;
            this.picSpine.TabIndex = 4;
            this.picSpine.TabStop = false;
            // 
            // picSkull
            // 
            this.picSkull.Anchor = AnchorStyles.None;
            this.picSkull.BackColor = Color.Transparent;
            this.picSkull.Image = (Image)resources.GetObject("picSkull.Image");
            this.picSkull.Location = new Point(131, 20);
            this.picSkull.Name = "picSkull";
            this.picSkull.Size = new Size(95, 107);
            this.picSkull.SizeMode = PictureBoxSizeMode.AutoSize;
            this.picSkull.TabIndex = 0;
            this.picSkull.TabStop = false;
            // 
            // picThorax
            // 
            this.picThorax.Anchor = AnchorStyles.None;
            this.picThorax.BackColor = Color.Transparent;
            this.picThorax.Image = (Image)resources.GetObject("picThorax.Image");
            this.picThorax.Location = new Point(113, 131);
            this.picThorax.Name = "picThorax";
            this.picThorax.Size = new Size(128, 150);
            this.picThorax.SizeMode = PictureBoxSizeMode.AutoSize;
            this.picThorax.TabIndex = 2;
            this.picThorax.TabStop = false;
            // 
            // picAbdomen
            // 
            this.picAbdomen.Anchor = AnchorStyles.None;
            this.picAbdomen.BackColor = Color.Transparent;
            this.picAbdomen.Image = (Image)resources.GetObject("picAbdomen.Image");
            this.picAbdomen.Location = new Point(99, 284);
            this.picAbdomen.Name = "picAbdomen";
            this.picAbdomen.Size = new Size(158, 150);
            this.picAbdomen.SizeMode = PictureBoxSizeMode.AutoSize;
            this.picAbdomen.TabIndex = 3;
            this.picAbdomen.TabStop = false;
            // 
            // picUpperLimb
            // 
            this.picUpperLimb.Anchor = AnchorStyles.None;
            this.picUpperLimb.BackColor = Color.Transparent;
            this.picUpperLimb.Image = (Image)resources.GetObject("picUpperLimb.Image");
            this.picUpperLimb.Location = new Point(26, 138);
            this.picUpperLimb.Name = "picUpperLimb";
            this.picUpperLimb.Size = new Size(303, 325);
            this.picUpperLimb.SizeMode = PictureBoxSizeMode.AutoSize;
            this.picUpperLimb.TabIndex = 1;
            this.picUpperLimb.TabStop = false;
            // 
            // m_TlpMain
            // 
            this.m_TlpMain.AutoConfig = true;
            this.m_TlpMain.ColumnCount = 2;
            this.m_TlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.m_TlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.m_TlpMain.Controls.Add(this.m_PnlBodyPart, 0, 1);
            this.m_TlpMain.Controls.Add(this.m_BtnOftenUsed, 0, 0);
            this.m_TlpMain.Controls.Add(this.m_BtnStitch, 1, 0);
            this.m_TlpMain.Dock = DockStyle.Fill;
            this.m_TlpMain.Location = new Point(0, 0);
            this.m_TlpMain.Name = "m_TlpMain";
            this.m_TlpMain.RowCount = 2;
            this.m_TlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 60F));
            this.m_TlpMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.m_TlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.m_TlpMain.Size = new Size(360, 800);
            this.m_TlpMain.TabIndex = 14;
            // 
            // m_BtnOftenUsed
            // 
            this.m_BtnOftenUsed.Anchor = AnchorStyles.None;
            this.m_BtnOftenUsed.AutoConfig = true;
            this.m_BtnOftenUsed.EnableTimer = false;
            this.m_BtnOftenUsed.Hot = false;
            this.m_BtnOftenUsed.Location = new Point(30, 5);
            this.m_BtnOftenUsed.LockHot = true;
            this.m_BtnOftenUsed.MaxTimerInterval = 200;
            this.m_BtnOftenUsed.MinTimerInterval = 50;
            this.m_BtnOftenUsed.Name = "m_BtnOftenUsed";
            this.m_BtnOftenUsed.Size = new Size(120, 49);
            this.m_BtnOftenUsed.TabIndex = 14;
            this.m_BtnOftenUsed.Text = "Often Used";
            this.m_BtnOftenUsed.UseVisualStyleBackColor = true;
            this.m_BtnOftenUsed.Click += new EventHandler(this.BtnOftenUsed_Click);
            // 
            // m_BtnStitch
            // 
            this.m_BtnStitch.Anchor = AnchorStyles.None;
            this.m_BtnStitch.AutoConfig = true;
            this.m_BtnStitch.EnableTimer = false;
            this.m_BtnStitch.Hot = false;
            this.m_BtnStitch.Location = new Point(210, 5);
            this.m_BtnStitch.LockHot = true;
            this.m_BtnStitch.MaxTimerInterval = 200;
            this.m_BtnStitch.MinTimerInterval = 50;
            this.m_BtnStitch.Name = "m_BtnStitch";
            this.m_BtnStitch.Size = new Size(120, 49);
            this.m_BtnStitch.TabIndex = 14;
            this.m_BtnStitch.Text = "Stitch";
            this.m_BtnStitch.UseVisualStyleBackColor = true;
            this.m_BtnStitch.Click += new EventHandler(this.BtnStitch_Click);
            // 
            // MiniVirtualMan
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.m_TlpMain);
            this.Name = "MiniVirtualMan";
            this.Size = new Size(360, 800);
            this.m_PnlBodyPart.ResumeLayout(false);
            this.m_PnlBodyPart.PerformLayout();
            ((ISupportInitialize)(this.picLowerLimb)).EndInit();
            ((ISupportInitialize)(this.picSpine)).EndInit();
            ((ISupportInitialize)(this.picSkull)).EndInit();
            ((ISupportInitialize)(this.picThorax)).EndInit();
            ((ISupportInitialize)(this.picAbdomen)).EndInit();
            ((ISupportInitialize)(this.picUpperLimb)).EndInit();
            this.m_TlpMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
