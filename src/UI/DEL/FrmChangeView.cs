/*
 * A borderless dialog kept off the taskbar shows patient details, a body-part picker and a view
 * list. Picking a body part loads that part's "VIEW" protocol entries into the list, and choosing
 * an entry notifies OnViewSelected subscribers and closes the window.
 */
using System;
using System.Windows.Forms;
using Belrorel.Library.DataModel;
using Belrorel.Library.DataModel.XmlEntity.Protocol;

namespace Belrorel.Library.MVC.UI.DEL
{
    public partial class FrmChangeView : Form
    {
        private MiniSelectedSet m_ViewSet;

        public FrmChangeView(BELROREL_WORK work)
        {
            InitializeComponent();
            ShowInTaskbar = false;
            // Only the patient header is skipped on a null work; the picker still receives it.
            if(work!=null)
            m_UcPatientInfo.SetInfo(work);
            m_VirtualMan.Init(work);
            m_VirtualMan.SetSpecialProtocolStatus(false);
            m_ViewSet.HideProtocolSelection();
        }

        public event Action<object> OnViewSelected
        {
            // CloseWindow is subscribed ahead of each added handler, so two subscribers put it on
            // the list twice; remove takes one copy off per handler.
            add
            {
                m_ViewSet.OnSelectProtocol += CloseWindow;
                m_ViewSet.OnSelectProtocol += value;
            }
            remove
            {
                m_ViewSet.OnSelectProtocol -= value;
                m_ViewSet.OnSelectProtocol -= CloseWindow;
            }
        }

        private void UcVirtualMan_OnSelectBodyPart(string protocolMode, BodyDescription bd)
        {
            m_ViewSet.LoadProtocol("VIEW",bd);
        }

        private void FrmChangeView_Load(object sender, EventArgs e)
        {
            // Wired here rather than in the constructor, so picks only reach the view list once
            // the form has loaded.
            m_VirtualMan.OnSelectBodyPart += UcVirtualMan_OnSelectBodyPart;
        }

        public void CloseWindow(object views)
        {
            Close();
        }

        private void m_BtnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
