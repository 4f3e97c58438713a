/*
 * Shows the guide text given to the constructor as read-only text in a borderless window, and sets
 * the title and close-button text from ConfigManager.DROCUMResource on load. With no title bar,
 * the window is dragged by the layout panel: a left-button MouseDown records where the cursor sits
 * relative to the form, and each left-button MouseMove places the form so that point stays under
 * the cursor.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Belrorel.Library.MiniControl;
using Belrorel.Library.DataModel.XmlEntity;
using Belrorel.Library.CommonLib;

namespace Belrorel.Library.MVC.UI
{
    /// <summary>
    /// QC guide window class.
    /// </summary>
    public partial class FrmQCGuide : MiniForm
    {

        /// <summary>
        /// Cursor position relative to the form's top-left corner, captured on left-button
        /// MouseDown.
        /// </summary>
        private Point offset;

        private string strLogSource = "DROC.QCQuide";

        /// <summary>
        /// constructor.
        /// </summary>
        public FrmQCGuide(string guide)
        {
            InitializeComponent();
            m_TxtGuide.Text = guide;
            m_TxtGuide.ReadOnly = true;
        }

        /// <summary>
        /// load language resource
        /// </summary>
        private void LoadResource()
        {
            try
            {
                AppSettingClass cfg = ConfigManager.DROCUMResource;

                m_LblTitle.Text = cfg["QCGuide_Lbl_Title"];
                m_BtnClose.Text = cfg["QCGuide_Btn_Close"];
            }
            catch (Exception ex)
            {
                // A failed lookup is only logged, leaving the designer's default texts in place.
                Loggers.LogForWorkFlow.warn(ex.Message, strLogSource);
            }
        }

        /// <summary>
        /// form load event.
        /// </summary>
        private void FrmQCGuide_Load(object sender, EventArgs e)
        {
            LoadResource();
        }
        
        /// <summary>
        /// close button click event, close form.
        /// </summary>
        private void m_BtnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Mouse down event of form.
        /// </summary>
        private void m_Tlp_MouseDown(object sender, MouseEventArgs e)
        {
            if (MouseButtons.Left != e.Button)
                return;

            Point pt = this.PointToScreen(e.Location);
            // Example: form at (100, 50), press at screen point (130, 60), giving offset (30, 10).
            this.offset = new Point(pt.X - this.Left, pt.Y - this.Top);
        }

        /// <summary>
        /// Mouse move event for move form.
        /// </summary>
        private void m_Tlp_MouseMove(object sender, MouseEventArgs e)
        {
            if (MouseButtons.Left != e.Button)
                return;

            Point pt = Control.MousePosition;
            // With offset (30, 10) and the cursor now at (200, 80), the form moves to (170, 70).
            this.Location = new Point(pt.X - this.offset.X, pt.Y - this.offset.Y);
        }
    }
}
