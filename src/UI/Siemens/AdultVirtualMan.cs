/*
 * A body diagram control with nine picture boxes, one per body region, each of which gets an
 * image, a tooltip and body-part data. Initialize builds the map from picture box to image path
 * and then calls LoadVirtualManPictures. After that, LoadBodyPart puts each region's
 * BodyDescription into the box's Tag, and SetToolTip labels each box. The tooltip labels are the
 * same strings that LoadBodyPart matches against strName, so the label shown on hover names the
 * region whose entry sits in Tag.
 */
using Belrorel.Library.MiniControl;
using Belrorel.Library.DataModel.XmlEntity.Protocol;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Belrorel.Library.MVC;

namespace Belrorel.Library.MVC.UI.Siemens
{
    public partial class AdultVirtualMan : AbstractVirtualMan
    {
        /// <summary>
        /// A single tooltip serves all nine picture boxes. Its texts are assigned in SetToolTip.
        /// </summary>
        private readonly MiniToolTip m_ToolTip = new MiniToolTip();
        public AdultVirtualMan()
        {
            InitializeComponent();
        }

        ~AdultVirtualMan()
        {
            if (m_ToolTip != null)
            {
                m_ToolTip.Dispose();
            }
        }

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

        /// <summary>
        /// The map is filled before the pictures, Tags and tooltips are set. Calling this again
        /// replaces the map and reassigns every Tag.
        /// </summary>
        public override void Initialize()
        {
            BodypartImageDict = new Dictionary<PictureBox, string>
            {
                {picSkull, Constants.PatientHeadImgPath},
                {picCspine, Constants.PatientNeckImgPath},
                {picScapula, Constants.PatientShoulderImgPath},
                {picUpperLimb, Constants.PatientArmsImgPath},
                {picThorax, Constants.PatientThoraxImgPath},
                {picAbdomen, Constants.PatientAbdomenImgPath},
                {picPelvis, Constants.PatientPelvisImgPath},
                {picSpine, Constants.PatientSpineImgPath},
                {picLowerLimb, Constants.PatientLegsImgPath}
            };
            LoadVirtualManPictures();
            LoadBodyPart();
            SetToolTip();
        }

        private void LoadBodyPart()
        {
            List<BodyDescription> lstBody = new List<BodyDescription>();
            // In procedure mode the list comes from the procedure config; otherwise it comes from
            // the view's examined body parts. Either way the entries are copied into a new local
            // list.
            lstBody.AddRange(ProtocolOperation.IsProcedureMode ? ConfigManager.Procedure.GetBodyPart() : ConfigManager.View.GetBodyPartExamined());
            // Names are compared ignoring case, so an entry named "Skull" still matches "SKULL".
            // If two entries share a name, the first one wins. If none matches, Tag is null, and
            // code reading Tag must allow for that.
            picSkull.Tag = lstBody.FirstOrDefault(b => b.strName.Equals("SKULL", System.StringComparison.OrdinalIgnoreCase));
            picCspine.Tag = lstBody.FirstOrDefault(b => b.strName.Equals("CSPINE", System.StringComparison.OrdinalIgnoreCase));
            picScapula.Tag = lstBody.FirstOrDefault(b => b.strName.Equals("SCAPULA", System.StringComparison.OrdinalIgnoreCase));
            picUpperLimb.Tag = lstBody.FirstOrDefault(b => b.strName.Equals("UPPER LIMB", System.StringComparison.OrdinalIgnoreCase));
            picThorax.Tag = lstBody.FirstOrDefault(b => b.strName.Equals("THORAX", System.StringComparison.OrdinalIgnoreCase));
            picAbdomen.Tag = lstBody.FirstOrDefault(b => b.strName.Equals("ABDOMEN", System.StringComparison.OrdinalIgnoreCase));
            picPelvis.Tag = lstBody.FirstOrDefault(b => b.strName.Equals("PELVIS", System.StringComparison.OrdinalIgnoreCase));
            picSpine.Tag = lstBody.FirstOrDefault(b => b.strName.Equals("SPINE", System.StringComparison.OrdinalIgnoreCase));
            picLowerLimb.Tag = lstBody.FirstOrDefault(b => b.strName.Equals("LOWER LIMB", System.StringComparison.OrdinalIgnoreCase));
        }
    }
}
