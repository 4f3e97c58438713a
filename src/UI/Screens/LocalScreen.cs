/*
 * Builds a local study browser in code: a query bar, a multi-select study list, a preview panel
 * and a row of job buttons, then registers a nested PureMVC mediator that it removes again when
 * the screen is disposed. Entering the screen or pressing Query turns the fields into criteria and
 * sends them as a notification. The mediator receives the resulting work list and hands it to
 * FillList, which rebuilds the rows and previews. Buttons act on the selected works through one
 * WorkAgent, and several jobs branch on whether the current version is DEL. A send success or
 * failure notification triggers a new query.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Belrorel.Library.CommonLib.UIControl;
using Belrorel.Library.DataModel;
using Belrorel.Library.DataModel.XmlEntity.Other;
using Belrorel.Library.MiniControl;
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace Belrorel.Library.MVC.UI.Screens
{
    /// <summary>
    /// The local study list: the query fields send NT_LocalWorklistCommand, the answer
    /// (NT_RefreshLocalWorklist) fills the list, and the buttons run the WorkAgent jobs on the
    /// selected studies.
    /// </summary>
    public class LocalScreen : ScreenBase
    {
        #region Fields

        private const string strLogSource = "LocalScreen";

        private readonly WorkAgent m_WorkAgent;
        /// <summary>
        /// Last list received by FillList, never null after a fill; GotoExam, GotoView and
        /// GotoPrint get it alongside the selection, and it may hold works that got no row.
        /// </summary>
        private List<BELROREL_WORK> m_Works = new List<BELROREL_WORK>();

        private readonly FlowLayoutPanel m_PnlQuery = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
        private readonly TextBox m_TxtPatientID = new TextBox { Name = "m_TxtPatientID", Width = 100 };
        private readonly TextBox m_TxtPatientName = new TextBox { Name = "m_TxtPatientName", Width = 120 };
        private readonly TextBox m_TxtAccessionNum = new TextBox { Name = "m_TxtAccessionNum", Width = 120 };
        private readonly DateTimePicker m_DtpFrom = new DateTimePicker { Name = "m_DtpFrom", Width = 130, Format = DateTimePickerFormat.Short, ShowCheckBox = true, Checked = false };
        private readonly DateTimePicker m_DtpTo = new DateTimePicker { Name = "m_DtpTo", Width = 130, Format = DateTimePickerFormat.Short, ShowCheckBox = true, Checked = false };
        private readonly ComboBox m_CboStudyStatus = new ComboBox { Name = "m_CboStudyStatus", Width = 110, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly FlowLayoutPanel m_PnlButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
        private readonly MiniListView m_LsvWorks = new MiniListView { Name = "m_LsvWorks", Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false, MultiSelect = true };
        private readonly ImageViewerFlowLayoutPanel m_PnlPreviews = new ImageViewerFlowLayoutPanel { Name = "m_PnlPreviews", Dock = DockStyle.Right, Width = 270, AutoScroll = true };

        #endregion

        public LocalScreen()
            : base("Local")
        {
            // The same agent supplies the column headers below and builds each row in FillList, so
            // headers and cells come from one source.
            m_WorkAgent = new WorkAgent(WorkFlow.MainForm);

            // The empty first entry lets a chosen status be cleared again; RefreshList passes the
            // combo's text as is, so an empty text goes into the criteria.
            m_CboStudyStatus.Items.AddRange(new object[] { string.Empty, "SCHEDULED", "IN PROGRESS", "COMPLETED" });
            AddQueryField("Patient ID", m_TxtPatientID);
            AddQueryField("Name", m_TxtPatientName);
            AddQueryField("Accession No.", m_TxtAccessionNum);
            AddQueryField("Study date from", m_DtpFrom);
            AddQueryField("to", m_DtpTo);
            AddQueryField("Status", m_CboStudyStatus);
            // Query calls RefreshList directly rather than through RunJob.
            m_PnlQuery.Controls.Add(NewButton("m_BtnQuery", "Query", RefreshList));

            // The rows' first cell is the item's own (empty) text; the configured columns follow.
            m_LsvWorks.Columns.Add(string.Empty, 0);
            // Header order must match cell order: FillList appends the CreateListViewItemEx cells
            // after the item's own cells, just as the Ex headers follow the base headers here.
            foreach (ColumnHeaderInfo header in m_WorkAgent.m_ColumnHeaderInfoList.Concat(m_WorkAgent.m_ColumnHeaderInfoListEx))
            {
                m_LsvWorks.Columns.Add(header.Name, 120);
            }
            // Each selection change clears and reloads the preview panel for the whole current
            // selection.
            m_LsvWorks.SelectedIndexChanged += (s, e) => ShowPreviews();
            // Double-click goes through OpenStudy, which ignores anything but exactly one selected
            // row.
            m_LsvWorks.DoubleClick += (s, e) => RunJob(OpenStudy);

            // Delete requeries from its callback through BeginInvoke so the list is rebuilt on the
            // UI thread. Lock passes refresh = true so NewButton requeries right after it. Waiting
            // room is the one button not wrapped in RunJob.
            m_PnlButtons.Controls.AddRange(new Control[]
                {
                    NewButton("m_BtnExam", ConfigManager.DROCUMResource["Work_Btn_Exam"], () => RunJob(GotoExam)),
                    NewButton("m_BtnEditPatient", "Edit patient", () => RunJob(EditPatient)),
                    NewButton("m_BtnDelete", "Delete", () => RunJob(() => m_WorkAgent.DeleteWorks(SelectedWorks, deleted => BeginInvoke(new Action(RefreshList))))),
                    NewButton("m_BtnLock", "Lock / unlock", () => RunJob(() => m_WorkAgent.LockSwitch(SelectedWorks)), true),
                    NewButton("m_BtnExport", "Export", () => RunJob(() => m_WorkAgent.Export(SelectedWorks))),
                    NewButton("m_BtnReview", "Review", () => RunJob(GotoView)),
                    NewButton("m_BtnPrint", "Print", () => RunJob(() => m_WorkAgent.GotoPrint(SelectedWorks, m_Works))),
                    NewButton("m_BtnReport", "Report", () => RunJob(() => m_WorkAgent.GotoReport(SelectedWorks, uid => ReportAgent.Instance.StartupReport(uid)))),
                    NewButton("m_BtnSend", "Send", () => RunJob(SendImages)),
                    NewButton("m_BtnWaitingRoom", "Waiting room", () => m_WorkAgent.SendParameterToWaitingRoom(SelectedWorks))
                });

            // WinForms docks the control added last first, so the query bar takes the top edge,
            // then the buttons the bottom, the previews the right, and the list fills what is
            // left; sending the title label to the back docks it before all of them.
            Controls.Add(m_LsvWorks);
            Controls.Add(m_PnlPreviews);
            Controls.Add(m_PnlButtons);
            Controls.Add(m_PnlQuery);
            m_LblTitle.SendToBack();

            // The name is computed once and captured, so the Disposed handler removes exactly the
            // mediator registered here.
            string mediatorName = GetType().Namespace + "." + Name;
            MyFacade.getInstance().RegisterCustomMediator(new LocalScreenMediator(mediatorName, this));
            Disposed += (s, e) => MyFacade.getInstance().RemoveCustomMediator(mediatorName);
        }

        #region Properties

        /// <summary>
        /// Read on every call, so a change of the global version takes effect on the next job or
        /// preview.
        /// </summary>
        private bool IsDEL
        {
            get { return WorkFlow.Instance.CurrentVersionT == VersionType.DEL; }
        }

        private List<BELROREL_WORK> SelectedWorks
        {
            // Builds a new list on each read from the rows' Tags, which must hold a BELROREL_WORK;
            // with no selection it is empty.
            get { return m_LsvWorks.SelectedItems.Cast<ListViewItem>().Select(i => (BELROREL_WORK)i.Tag).ToList(); }
        }

        #endregion

        /// <summary>
        /// Each time the screen is entered it requeries, so the list never shows results left over
        /// from an earlier visit.
        /// </summary>
        public override void OnEnter(string fromScreen, object body)
        {
            base.OnEnter(fromScreen, body);
            RefreshList();
        }

        #region List

        /// <summary>
        /// Queries the local studies with the keys of the query fields; the answer comes back
        /// through the mediator.
        /// </summary>
        private void RefreshList()
        {
            // An unchecked picker leaves its bound at DateTime.MinValue. A checked end day D
            // becomes D 23:59:59.9999999, so studies from any time on that day fall inside the
            // range; a checked start is that day at midnight.
            BELROREL_WORKLIST_QUERY_CRITERIA criteria = new BELROREL_WORKLIST_QUERY_CRITERIA
                {
                    PatientID = m_TxtPatientID.Text.Trim(),
                    PatientName = m_TxtPatientName.Text.Trim(),
                    AccessionNum = m_TxtAccessionNum.Text.Trim(),
                    StudyStatus = m_CboStudyStatus.Text,
                    AdmittingTimeStart = m_DtpFrom.Checked ? m_DtpFrom.Value.Date : DateTime.MinValue,
                    AdmittingTimeEnd = m_DtpTo.Checked ? m_DtpTo.Value.Date.AddDays(1).AddTicks(-1) : DateTime.MinValue
                };
            // Nothing returns here: the answer arrives as NT_RefreshLocalWorklist, and the
            // mediator passes it to FillList.
            MyFacade.getInstance().SendNotification(NotificationType.NT_LocalWorklistCommand, criteria);
        }

        private void FillList(List<BELROREL_WORK> works)
        {
            // A null body becomes an empty list, which clears the rows and keeps m_Works non-null.
            m_Works = works ?? new List<BELROREL_WORK>();
            // BeginUpdate and EndUpdate keep the list from repainting once per added row.
            m_LsvWorks.BeginUpdate();
            m_LsvWorks.Items.Clear();
            foreach (BELROREL_WORK work in m_Works)
            {
                ListViewItem item = m_WorkAgent.CreateListViewItem(work);
                // Works the agent cannot turn into a row are skipped but stay in m_Works.
                if (item == null)
                {
                    continue;
                }
                List<string> subItemsEx = m_WorkAgent.CreateListViewItemEx(work);
                if (subItemsEx != null)
                {
                    item.SubItems.AddRange(subItemsEx.ToArray());
                }
                m_LsvWorks.Items.Add(item);
            }
            m_LsvWorks.EndUpdate();
            // Clearing the items dropped the selection, so this empties the previews and calls the
            // agent with an empty selection.
            ShowPreviews();
        }

        private void ShowPreviews()
        {
            // The panel is cleared before loading, so a failure below leaves it empty rather than
            // showing the old selection.
            m_PnlPreviews.ClearAll();
            List<BELROREL_WORK> works = SelectedWorks;
            try
            {
                if (!IsDEL)
                {
                    m_PnlPreviews.AddImageRange(m_WorkAgent.GetPreviewsOfLocal(works).ToArray());
                    return;
                }
                // Only the first selected work's status picks the thumbnail source; other selected
                // works do not affect the choice.
                ThumbnailInfo thumbnails = works.Count > 0 && works[0].StudyStatus == "COMPLETED"
                    ? m_WorkAgent.DEL_GetCompletedThumbnailList(works)
                    : m_WorkAgent.DEL_GetThumbnailList(works);
                foreach (ThumbnailView view in thumbnails.ThumbnailViews)
                {
                    // Accepted views are shown frozen and rejected views marked as rejected; any
                    // other status sets neither flag.
                    ImageViewerProcess image = new ImageViewerProcess
                        {
                            TitleTop = view.ViewDescription,
                            IsFreeze = view.ViewStatus == BELROREL_THUMBNAILVIEW_STATUS.ACCEPT,
                            IsReject = view.ViewStatus == BELROREL_THUMBNAILVIEW_STATUS.REJECT
                        };
                    image.LoadImage(view.ThumbnailFileName);
                    m_PnlPreviews.AddImage(image);
                }
            }
            catch (BusinessException)
            {
                // No preview for this selection (none, several, or no views).
            }
            catch (Exception ex)
            {
                // Any other failure is logged under this screen's source name and leaves the panel
                // empty.
                Loggers.LogForException.error(ex.ToString(), strLogSource);
            }
        }

        #endregion

        #region Jobs

        private void GotoExam()
        {
            if (IsDEL)
            {
                m_WorkAgent.DEL_GotoExam(SelectedWorks, m_Works);
            }
            else
            {
                m_WorkAgent.GotoExam(SelectedWorks, m_Works);
            }
        }

        private void OpenStudy()
        {
            List<BELROREL_WORK> works = SelectedWorks;
            // With zero or several rows selected, the double-click does nothing.
            if (works.Count != 1)
            {
                return;
            }
            if (IsDEL)
            {
                m_WorkAgent.DEL_OpenUncompletedStudy(works[0]);
            }
            else
            {
                m_WorkAgent.OpenStudy(works[0]);
            }
        }

        private void EditPatient()
        {
            List<BELROREL_WORK> works = SelectedWorks;
            m_WorkAgent.EditPatient(works);
            // The same list is passed on as the body of the switch to the NewPatient screen.
            MessageExchange.NextStep("Local", "NewPatient", works);
        }

        private void GotoView()
        {
            if (IsDEL)
            {
                m_WorkAgent.DEL_GotoView(SelectedWorks, m_Works);
            }
            else
            {
                m_WorkAgent.GotoView(SelectedWorks, m_Works);
            }
        }

        /// <summary>
        /// The archive node dialog publishes the chosen nodes (WorkFlow.DestinationArchiveNodes);
        /// Send then queues the accepted images.
        /// </summary>
        private void SendImages()
        {
            // The using block disposes the dialog on every path. The selection is read only after
            // an OK, so sending uses the rows selected when the dialog closes.
            using (FrmSelectArchiveNode dialog = new FrmSelectArchiveNode())
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    m_WorkAgent.SendImages(this, SelectedWorks);
                }
            }
        }

        #endregion

        /// <summary>
        /// Runs the job, then requeries if refresh is set; if the job throws, the requery is
        /// skipped.
        /// </summary>
        private MiniButton NewButton(string name, string text, Action job, bool refresh = false)
        {
            MiniButton button = new MiniButton { Name = name, Text = text, Width = 96, Height = 40, FlatStyle = FlatStyle.Flat, ForeColor = Color.White };
            button.Click += (s, e) =>
                {
                    job();
                    if (refresh)
                    {
                        RefreshList();
                    }
                };
            return button;
        }

        private void AddQueryField(string caption, Control field)
        {
            // The caption is added before its field, so the call order in the constructor sets the
            // left-to-right order of the query bar.
            m_PnlQuery.Controls.Add(new Label { Text = caption, AutoSize = true, Margin = new Padding(6, 8, 0, 0) });
            m_PnlQuery.Controls.Add(field);
        }

        #region Mediator

        /// <summary>
        /// Takes the list the local worklist command answers with, and refreshes the list when the
        /// send queue reports a study sent or failed (SendStatus).
        /// </summary>
        private class LocalScreenMediator : Mediator
        {
            /// <summary>
            /// The screen is the view component, which MyPage reads back.
            /// </summary>
            public LocalScreenMediator(string mediatorName, LocalScreen screen)
                : base(mediatorName, screen)
            {
            }

            private LocalScreen MyPage
            {
                // The as cast yields null if the view component is not a LocalScreen.
                get { return ViewComponent as LocalScreen; }
            }

            public override IList<string> ListNotificationInterests()
            {
                // The two send notifications fall to the default branch of HandleNotification and
                // requery; only the worklist answer fills the list.
                return new List<string>
                    {
                        NotificationType.NT_RefreshLocalWorklist,
                        NotificationType.NT_SendFile_Successful,
                        NotificationType.NT_SendFile_Failed
                    };
            }

            public override void HandleNotification(INotification notification)
            {
                switch (notification.Name)
                {
                    case NotificationType.NT_RefreshLocalWorklist:
                        // A body that is not a work list arrives as null, and FillList treats it
                        // as an empty result.
                        CommonMethods.Instance.Invoke(MyPage, MyPage.FillList, notification.Body as List<BELROREL_WORK>);
                        break;
                    default:
                        // Raised on the queue listener's thread, which must not wait for the UI.
                        if (MyPage.IsHandleCreated)
                        {
                            // BeginInvoke throws when the control has no window handle, so
                            // notifications that come before the screen is shown, or after its
                            // handle is gone, are dropped.
                            MyPage.BeginInvoke(new Action(MyPage.RefreshList));
                        }
                        break;
                }
            }
        }

        #endregion
    }
}
