using System.Drawing;
using System.Windows.Forms;
using Belrorel.Library.DataModel;

namespace Belrorel.Library.MVC.UI.Screens
{
    /// <summary>
    /// Stitching: entered with the stitch parameter of the exam or the review, the agent starts
    /// the stitch program, hands it the images and lets it stitch them; its save reply adds the
    /// stitched image to the study and the workflow goes back to the screen the images came from.
    /// </summary>
    public class StitchScreen : ScreenBase
    {
        #region Fields

        // One agent for the program: it listens for the stitch program's replies from its
        // construction on and is never stopped.
        private static StitchAgent s_StitchAgent;

        private readonly ListBox m_LstImages = new ListBox { Dock = DockStyle.Fill, BackColor = Color.FromArgb(48, 48, 48), ForeColor = Color.White };

        #endregion

        public StitchScreen()
            : base("Stitch")
        {
            if (s_StitchAgent == null)
            {
                s_StitchAgent = new StitchAgent();
            }
            Controls.Add(m_LstImages);
            m_LstImages.BringToFront();
        }

        public override void OnEnter(string fromScreen, object body)
        {
            base.OnEnter(fromScreen, body);
            BELROREL_STITCH_PARAMETER parameter = body as BELROREL_STITCH_PARAMETER;
            // Only a stitch parameter starts a stitch; the navigation bar brings the screen
            // forward without one.
            if (parameter == null)
            {
                return;
            }
            m_LstImages.Items.Clear();
            m_LstImages.Items.AddRange(parameter.ImageFileList.ToArray());
            s_StitchAgent.StartupStitch(FindForm());
            s_StitchAgent.LoadImage(parameter);
            s_StitchAgent.AutoStitch();
        }
    }
}
