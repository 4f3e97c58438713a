/*
 * Shows a child-sized body diagram made of nine body-part pictures on top of AbstractVirtualMan.
 * The constructor only builds the designer controls. Initialize must then be called: it maps each
 * picture box to its child image, runs the base picture loading, tags each box with its
 * BodyDescription and attaches tooltips. ProtocolOperation.IsProcedureMode decides which body-part
 * catalogue supplies the tags.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Belrorel.Library.DataModel.XmlEntity;
using Belrorel.Library.DataModel.XmlEntity.Protocol;
using Belrorel.Library.MiniControl;

namespace Belrorel.Library.MVC.UI.Siemens
{
    public partial class ChildVirtualMan : AbstractVirtualMan
    {
        public ChildVirtualMan()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The tooltip is released here when the control is finalized, not in Dispose.
        /// </summary>
        ~ ChildVirtualMan()
        {
            if (m_ToolTip != null) { m_ToolTip.Dispose(); }
        }

        private readonly MiniToolTip m_ToolTip = new MiniToolTip();

        /// <summary>
        /// The tooltip texts match the names that LoadBodyPart looks up for the same boxes.
        /// </summary>
        private void SetToolTip()
        {
            m_ToolTip.SetToolTip(picSkull, "SKULL");
            m_ToolTip.SetToolTip(picCspine, "CSPINE");
            m_ToolTip.SetToolTip(picScapula, "SCAPULA");
            m_ToolTip.SetToolTip(picUpperLimb, "UPPER LIMB");
            m_ToolTip.SetToolTip(picThorax, "THORAX");
            m_ToolTip.SetToolTip(picAbdomen, "ABDOMEN");
            m_ToolTip.SetToolTip(picPelvis, "PELVIS");
            m_ToolTip.SetToolTip(picSpine, "SPINE");
            m_ToolTip.SetToolTip(picLowerLimb, "LOWER LIMB");
        }

        public override void Initialize()
        {
            // The dictionary is assigned before LoadVirtualManPictures, the base method called
            // next; each Initialize call replaces any earlier dictionary.
            BodypartImageDict = new Dictionary<PictureBox, string>()
            {
                {picSkull, Constants.ChildHeadImgPath},
                {picCspine, Constants.ChildNeckImgPath},
                {picScapula, Constants.ChildShoulderImgPath},
                {picUpperLimb, Constants.ChildArmsImgPath},
                {picThorax, Constants.ChildThoraxImgPath},
                {picAbdomen, Constants.ChildAbdomenImgPath},
                {picPelvis, Constants.ChildPelvisImgPath},
                {picSpine, Constants.ChildSpineImgPath},
                {picLowerLimb, Constants.ChildLegsImgPath}
            };

            LoadVirtualManPictures();
            LoadBodyPart();
            SetToolTip();
        }

        private void LoadBodyPart()
        {
            var bodyParts = new List<BodyDescription>();
            // In procedure mode the parts come from the procedure catalogue, otherwise from the
            // view catalogue's examined body parts.
            bodyParts.AddRange(ProtocolOperation.IsProcedureMode
                    ? ConfigManager.Procedure.GetBodyPart()
                    : ConfigManager.View.GetBodyPartExamined());

            // Names compare ignoring case; a box gets a null Tag when no entry matches, and the
            // first entry wins if a name repeats.
            picSkull.Tag = bodyParts.FirstOrDefault(b => b.strName.Equals("SKULL", System.StringComparison.OrdinalIgnoreCase));
            picCspine.Tag = bodyParts.FirstOrDefault(b => b.strName.Equals("CSPINE", System.StringComparison.OrdinalIgnoreCase));
            picScapula.Tag = bodyParts.FirstOrDefault(b => b.strName.Equals("SCAPULA", System.StringComparison.OrdinalIgnoreCase));
            picUpperLimb.Tag = bodyParts.FirstOrDefault(b => b.strName.Equals("UPPER LIMB", System.StringComparison.OrdinalIgnoreCase));
            picThorax.Tag = bodyParts.FirstOrDefault(b => b.strName.Equals("THORAX", System.StringComparison.OrdinalIgnoreCase));
            picAbdomen.Tag = bodyParts.FirstOrDefault(b => b.strName.Equals("ABDOMEN", System.StringComparison.OrdinalIgnoreCase));
            picPelvis.Tag = bodyParts.FirstOrDefault(b => b.strName.Equals("PELVIS", System.StringComparison.OrdinalIgnoreCase));
            picSpine.Tag = bodyParts.FirstOrDefault(b => b.strName.Equals("SPINE", System.StringComparison.OrdinalIgnoreCase));
            picLowerLimb.Tag = bodyParts.FirstOrDefault(b => b.strName.Equals("LOWER LIMB", System.StringComparison.OrdinalIgnoreCase));
        }
    }
}
