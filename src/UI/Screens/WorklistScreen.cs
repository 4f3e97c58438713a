using System.Collections.Generic;
using System.Windows.Forms;
using Belrorel.Library.DataModel;
using Belrorel.Library.MVC.Model;
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace Belrorel.Library.MVC.UI.Screens
{
    /// <summary>
    /// The RIS worklist: a query sends NT_RemoteWorklistCommand and the mediator lists the works
    /// of NT_RefreshWorklist; the selection is saved to the local database or opened for exam.
    /// </summary>
    public class WorklistScreen : ScreenBase
    {
        #region Fields

        private readonly WorkAgent m_WorkAgent;
        private readonly DicomProxy m_DicomProxy;
        private readonly WorkListPanel m_PnlWorks;
        private readonly WorklistMediator m_Mediator;

        #endregion

        public WorklistScreen()
            : base("Worklist")
        {
            m_WorkAgent = new WorkAgent(WorkFlow.MainForm);
            m_DicomProxy = (DicomProxy)MyFacade.getInstance().RetrieveProxy(DicomProxy.NAME);
            m_PnlWorks = new WorkListPanel(m_WorkAgent, "Scheduled") { Dock = DockStyle.Fill };
            m_PnlWorks.AddButton("m_BtnQuery", "Query", true, (s, e) => Query());
            m_PnlWorks.AddButton("m_BtnSaveToLocal", "Save to local", false,
                (s, e) => RunJob(() => m_WorkAgent.SaveToLocal(m_PnlWorks.SelectedWorks, m_PnlWorks.Works, m_PnlWorks.RemoveWorks)));
            m_PnlWorks.AddButton("m_BtnExam", "Exam", false, (s, e) => RunJob(GotoExam));
            m_PnlWorks.WorkActivated += work => RunJob(() => m_WorkAgent.OpenWorklistStudy(work, m_PnlWorks.RemoveWorks));
            Controls.Add(m_PnlWorks);
            m_PnlWorks.BringToFront();

            m_Mediator = new WorklistMediator(this);
            MyFacade.getInstance().RegisterCustomMediator(m_Mediator);
            Disposed += (s, e) => MyFacade.getInstance().RemoveCustomMediator(m_Mediator.MediatorName);
        }

        #region Jobs

        /// <summary>
        /// Echoes the RIS first and shows the code's message when it does not answer; the query
        /// still goes out, and the worklist settings decide whether it runs after a failed echo.
        /// </summary>
        private void Query()
        {
            if (!m_DicomProxy.RIS_Init())
            {
                MsgBox.ShowOk(this, ConfigManager.DataFlowNotify["InitRISError"], Name);
            }
            MyFacade.getInstance().SendNotification(NotificationType.NT_WorklistCommand, m_PnlWorks.GetCriteria());
        }

        private void GotoExam()
        {
            if (WorkFlow.Instance.CurrentVersionT == VersionType.DEL)
            {
                m_WorkAgent.DEL_GotoExamForWorklist(m_PnlWorks.SelectedWorks, m_PnlWorks.Works, m_PnlWorks.RemoveWorks);
            }
            else
            {
                m_WorkAgent.GotoExamForWorklist(m_PnlWorks.SelectedWorks, m_PnlWorks.Works, m_PnlWorks.RemoveWorks);
            }
        }

        #endregion

        #region Mediator

        /// <summary>
        /// Lists the works of NT_RefreshWorklist.
        /// </summary>
        private class WorklistMediator : Mediator
        {
            public WorklistMediator(WorklistScreen screen)
                : base("WorklistScreenMediator", screen)
            {
            }

            public override IList<string> ListNotificationInterests()
            {
                return new List<string> { NotificationType.NT_RefreshWorklist };
            }

            public override void HandleNotification(INotification notification)
            {
                WorkListPanel panel = ((WorklistScreen)ViewComponent).m_PnlWorks;
                CommonMethods.Instance.Invoke(panel, panel.ShowWorks, notification.Body as IEnumerable<BELROREL_WORK>);
            }
        }

        #endregion
    }
}
