using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Belrorel.Library.CommonLib.UIControl;
using Belrorel.Library.DataModel;
using Belrorel.Library.DataModel.XmlEntity.NetWork;
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace Belrorel.Library.MVC.UI.Screens
{
    /// <summary>
    /// The studies of an archive node: the local archive (NT_PPACSWorklistCommand) or a
    /// configured node (NT_RemotePACSWorklistCommand); the selection is retrieved to the local
    /// archive, reviewed, printed or previewed.
    /// </summary>
    public class RemoteScreen : ScreenBase
    {
        #region Fields

        private readonly WorkAgent m_WorkAgent;
        private readonly DicomNode m_LocalNode;
        private readonly ArchiveNodesSelector m_NodesSelector = new ArchiveNodesSelector { Name = "m_NodesSelector", Dock = DockStyle.Left };
        private readonly WorkListPanel m_PnlWorks;
        private readonly FlowLayoutPanel m_PnlPreviews = new FlowLayoutPanel { Name = "m_PnlPreviews", Dock = DockStyle.Bottom, Height = 160, AutoScroll = true };
        private readonly RemoteMediator m_Mediator;

        /// <summary>
        /// The node the listed studies came from.
        /// </summary>
        private DicomNode m_QueriedNode;

        #endregion

        public RemoteScreen()
            : base("Remote")
        {
            m_WorkAgent = new WorkAgent(WorkFlow.MainForm);
            m_LocalNode = WorkAgent.GetLocalDicomNode();
            m_QueriedNode = m_LocalNode;
            m_NodesSelector.Initialize(new[] { m_LocalNode }.Concat(ConfigManager.GetDicomNodes() ?? new List<DicomNode>()));

            m_PnlWorks = new WorkListPanel(m_WorkAgent, "Study date") { Dock = DockStyle.Fill };
            m_PnlWorks.AddButton("m_BtnQuery", "Query", true, (s, e) => Query());
            m_PnlWorks.AddButton("m_BtnRetrieve", "Save to local", false,
                (s, e) => RunRemoteJob(() => m_WorkAgent.SaveToLocalForRemote(m_PnlWorks.SelectedWorks)));
            m_PnlWorks.AddButton("m_BtnReview", "Review", false,
                (s, e) => RunRemoteJob(() => m_WorkAgent.ShowViewsOfSamePatientForRemote(m_PnlWorks.SelectedWorks, m_PnlWorks.Works)));
            m_PnlWorks.AddButton("m_BtnPrint", "Print", false,
                (s, e) => RunRemoteJob(() => m_WorkAgent.GotoPrintForRemote(m_PnlWorks.SelectedWorks, m_PnlWorks.Works)));
            m_PnlWorks.AddButton("m_BtnPreview", "Preview", false,
                (s, e) => RunRemoteJob(() => ShowPreviews(m_WorkAgent.GetPreviewsOfRemote(m_PnlWorks.SelectedWorks))));
            m_PnlWorks.WorkActivated += work => RunRemoteJob(() => m_WorkAgent.ShowViewOfExactStudyForRemote(work));

            Controls.Add(m_PnlWorks);
            Controls.Add(m_PnlPreviews);
            Controls.Add(m_NodesSelector);
            // Docked from the back: the title over the whole width, then the nodes, the
            // previews and the works.
            m_LblTitle.SendToBack();
            m_PnlWorks.BringToFront();

            m_Mediator = new RemoteMediator(this);
            MyFacade.getInstance().RegisterCustomMediator(m_Mediator);
            Disposed += (s, e) => MyFacade.getInstance().RemoveCustomMediator(m_Mediator.MediatorName);
        }

        #region Jobs

        /// <summary>
        /// Queries the chosen node: the local archive through the PPACS command, any other node
        /// through the remote PACS command with the criteria and the node.
        /// </summary>
        private void Query()
        {
            DicomNode node = m_NodesSelector.GetSelectedDicomNodes().FirstOrDefault();
            if (node == null)
            {
                return;
            }
            m_QueriedNode = node;
            ShowPreviews(null);
            BELROREL_WORKLIST_QUERY_CRITERIA criteria = m_PnlWorks.GetCriteria();
            if (node == m_LocalNode)
            {
                MyFacade.getInstance().SendNotification(NotificationType.NT_PPACSWorklistCommand, criteria);
            }
            else
            {
                MyFacade.getInstance().SendNotification(NotificationType.NT_RemotePACSWorklistCommand, new object[] { criteria, node });
            }
        }

        /// <summary>
        /// The remote jobs of the agent act on WorkAgent.RetrieveDestination, which every new
        /// WorkAgent clears: it is set to the node of the listed studies before each job.
        /// </summary>
        private void RunRemoteJob(Action job)
        {
            WorkAgent.RetrieveDestination = m_QueriedNode;
            RunJob(job);
        }

        private void ShowPreviews(List<ImageViewerProcess> images)
        {
            m_PnlPreviews.Controls.Clear();
            foreach (ImageViewerProcess image in images ?? new List<ImageViewerProcess>())
            {
                image.Size = new Size(140, 140);
                m_PnlPreviews.Controls.Add(image);
            }
        }

        #endregion

        #region Mediator

        /// <summary>
        /// Lists the studies of NT_RefreshRemotePACSWorklist and NT_RefreshPPACSWorklist.
        /// </summary>
        private class RemoteMediator : Mediator
        {
            public RemoteMediator(RemoteScreen screen)
                : base("RemoteScreenMediator", screen)
            {
            }

            public override IList<string> ListNotificationInterests()
            {
                return new List<string> { NotificationType.NT_RefreshRemotePACSWorklist, NotificationType.NT_RefreshPPACSWorklist };
            }

            public override void HandleNotification(INotification notification)
            {
                WorkListPanel panel = ((RemoteScreen)ViewComponent).m_PnlWorks;
                CommonMethods.Instance.Invoke(panel, panel.ShowWorks, notification.Body as IEnumerable<BELROREL_WORK>);
            }
        }

        #endregion
    }
}
