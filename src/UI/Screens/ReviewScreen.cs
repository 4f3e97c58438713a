using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AxXRViewerCtrlLib;
using Belrorel.Library.DataModel;
using Belrorel.Library.DataModel.XmlEntity.Protocol;
using Belrorel.Library.MiniControl;
using Belrorel.Library.MVC.Model;
using Belrorel.Library.MVC.UI.DEL;
using ImageProc;
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace Belrorel.Library.MVC.UI.Screens
{
    /// <summary>
    /// Review: the images of the studies handed in, the viewer tools, DICOM information,
    /// measurement calibration, moving an image to another view, sending to archive nodes, and on
    /// to processing or stitching.
    /// </summary>
    public class ReviewScreen : ScreenBase
    {
        #region Fields

        private const string strLogSource = "ReviewScreen";

        private readonly ImageViewControl m_ImageView = new ImageViewControl { Dock = DockStyle.Fill };
        private readonly ViewImageBasicToolbar m_Toolbar = new ViewImageBasicToolbar { Dock = DockStyle.Top };
        private readonly WWWLAdjustCtrl m_WWWLAdjust = new WWWLAdjustCtrl { Size = new Size(140, 48) };
        private readonly FlowLayoutPanel m_PnlJobs = new FlowLayoutPanel { Dock = DockStyle.Right, Width = 170, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };
        private readonly Label m_LblSendStatus = new Label { Name = "m_LblSendStatus", Dock = DockStyle.Bottom, Height = 28, TextAlign = ContentAlignment.MiddleLeft };

        #endregion

        public ReviewScreen()
            : base("Review")
        {
            m_Toolbar.SetViewer(m_ImageView);
            m_Toolbar.SetToolVisible(true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true);
            m_WWWLAdjust.Initialize(m_ImageView);

            m_PnlJobs.Controls.Add(m_WWWLAdjust);
            AddJobButton("Length", (s, e) => m_ImageView.Length());
            AddJobButton("Angle", (s, e) => m_ImageView.Angle());
            AddJobButton("DicomInformation", BtnDicomInformation_Click);
            AddJobButton("Calibrate", BtnCalibrate_Click);
            AddJobButton("UpdateView", BtnUpdateView_Click);
            AddJobButton("Send", BtnSend_Click);
            AddJobButton("Process", BtnProcess_Click);
            AddJobButton("Stitch", BtnStitch_Click);

            Controls.AddRange(new Control[] { m_ImageView, m_PnlJobs, m_LblSendStatus, m_Toolbar });
            // Docking goes from the last control to the first: the title on top, the viewer fills
            // what is left.
            m_LblTitle.SendToBack();
            m_ImageView.BringToFront();

            MyFacade.getInstance().RegisterCustomMediator(new ReviewScreenMediator(this));
        }

        /// <summary>
        /// The viewer inside ImageViewControl, which the agent's review calls take.
        /// </summary>
        private AxXRViewerCtrl Viewer
        {
            get { return m_ImageView.Controls.OfType<AxXRViewerCtrl>().First(); }
        }

        /// <summary>
        /// A study handed in replaces the images shown; back from Stitch, or from Process without
        /// a body (accepted or saved as new) while studies are shown, the studies shown are read
        /// again with the new image. Otherwise without a body the images stay.
        /// </summary>
        public override void OnEnter(string fromScreen, object body)
        {
            base.OnEnter(fromScreen, body);
            if (body is BELROREL_OUTPUT_PARAMETER)
            {
                m_ImageView.ClearScreen();
                ViewAgent.Instance.RefreshReview(body, Viewer);
            }
            else if ((fromScreen == "Stitch" && body is BELROREL_WORK)
                || (fromScreen == "Process" && body == null && OutputConstant.OutputParameter.WorkList != null))
            {
                m_ImageView.ClearScreen();
                ViewAgent.Instance.ReloadImage(Viewer);
                ViewAgent.Instance.SetLayoutFromNbOfImage(Viewer);
            }
        }

        #region Jobs

        private void BtnDicomInformation_Click(object sender, EventArgs e)
        {
            if (HotImage() == null)
            {
                return;
            }
            string dicomXmlFile = ViewAgent.Instance.SaveDicomXml(m_ImageView.GetDicomInfo());
            using (FrmDicomInformation dialog = new FrmDicomInformation(dicomXmlFile))
            {
                dialog.ShowDialog(this);
            }
        }

        /// <summary>
        /// Opens the calibration window beside the viewer with the length tool on: the line drawn
        /// on the hot image and the length entered give its pixel spacing.
        /// </summary>
        private void BtnCalibrate_Click(object sender, EventArgs e)
        {
            FrmMeasurementCalibration dialog = FrmMeasurementCalibration.Instance;
            dialog.OnMeasurementCalibration = length =>
                RunJob(() => ViewAgent.Instance.CalibrationOfMeasurement(m_ImageView.GetHotImageFileName(), length));
            dialog.OnMeasurementCalibrationCompleted = () => m_ImageView.OpenDicomImage(m_ImageView.GetHotImageFileName());
            m_ImageView.Length();
            dialog.Show();
            dialog.BringToFront();
        }

        /// <summary>
        /// Moves the hot image to another view: of a study of the same patient (FrmUpdateView) or,
        /// on DEL, to another view of its study (FrmChangeView).
        /// </summary>
        private void BtnUpdateView_Click(object sender, EventArgs e)
        {
            string file = HotImage();
            if (file == null)
            {
                return;
            }
            ViewProxy viewProxy = (ViewProxy)MyFacade.getInstance().RetrieveProxy(ViewProxy.NAME);
            var found = (from work in OutputConstant.OutputParameter.WorkList
                         from view in viewProxy.LoadViewImageByWork(work.StudyID)
                         where view.LocalImageList != null
                         from image in view.LocalImageList
                         where image.ImageFileName == file
                         select new { Work = work, View = view, Image = image }).FirstOrDefault();
            if (found == null)
            {
                ShowMessage("View_MsgBox_NoImageAvailable");
                return;
            }
            if (WorkFlow.Instance.CurrentVersionT == VersionType.DEL)
            {
                using (FrmChangeView dialog = new FrmChangeView(found.Work))
                {
                    dialog.OnViewSelected += views =>
                    {
                        Views target = (Views)views;
                        MoveImage(found.Work, new BELROREL_VIEW { ViewID = target.ViewID, ViewDescription = target.ViewDescription, ViewsObject = target }, found.Image);
                    };
                    dialog.ShowDialog(this);
                }
                return;
            }
            FrmUpdateView update = FrmUpdateView.Instance;
            Rectangle screen = RectangleToScreen(ClientRectangle);
            update.Init(new Rectangle(screen.Right - update.Width, screen.Top, update.Width, screen.Height), found.Work, found.View);
            update.OnAcceptNewAccessionNum += (work, view) => MoveImage(work, view, found.Image);
            update.ShowDialog(this);
            FrmUpdateView.CloseWindow();
        }

        /// <summary>
        /// The image row goes to the target view (a view picked from the protocols is added to the
        /// study first); the file takes the target view and series, rewritten in the processing
        /// control as ExamAgent.EditViewInfo rewrites a view, and the target study's patient and
        /// study values, with which it is archived.
        /// </summary>
        private void MoveImage(BELROREL_WORK work, BELROREL_VIEW view, BELROREL_LOCAL_IMAGE image)
        {
            ViewProxy viewProxy = (ViewProxy)MyFacade.getInstance().RetrieveProxy(ViewProxy.NAME);
            DicomProxy dicomProxy = (DicomProxy)MyFacade.getInstance().RetrieveProxy(DicomProxy.NAME);
            if (string.IsNullOrEmpty(view.SeriesInstanceUID))
            {
                viewProxy.AddViewsByWork(work, new List<BELROREL_VIEW> { view });
            }
            view.ExposeStatus = "EXPOSED";
            Loggers.LogForWorkFlow.info(string.Format("UpdateView -> DB: {0}", view.SeriesInstanceUID), strLogSource);
            viewProxy.UpdateView(view);
            // A processing control of its own: the Process screen's (WorkFlow.ImgProcCtrl) is
            // there only once Process has been opened.
            using (ImageProcControl processing = new ImageProcControl())
            {
                Loggers.LogForWorkFlow.info(string.Format("UpdateView -> DICOM: {0}", image.ImageFileName), strLogSource);
                processing.OpenDicomFile(image.ImageFileName);
                processing.SetSeriesImage(new BELROREL_SERIES_IMAGE { strSeriesInstanceUID = view.SeriesInstanceUID, nSeriesNumber = view.SeriesNumber });
                processing.SetProceView(new BELROREL_PROCEDURE_VIEW { strViewPosition = ConfigManager.View.GetViewsByViewID(view.ViewID).ViewPosition });
                processing.ReSetViewID(view.ViewID, view.ViewDescription);
                processing.UpDateImageProcess();
            }
            dicomProxy.PACS_UpdateDICOMImageInfo(work, work.WorkRef, new List<string> { image.ImageFileName });
            image.SeriesInstanceUID = view.SeriesInstanceUID;
            Loggers.LogForWorkFlow.info(string.Format("UpdateLocalImage -> DB: {0}", image.PrimarySopUID), strLogSource);
            viewProxy.UpdateLocalImage(image);
            m_ImageView.OpenDicomImage(image.ImageFileName);
        }

        /// <summary>
        /// Sends the selected images (else the hot one) to the nodes chosen in the dialog.
        /// </summary>
        private void BtnSend_Click(object sender, EventArgs e)
        {
            using (FrmSelectArchiveNode dialog = new FrmSelectArchiveNode())
            {
                dialog.SelectedDicomNode = nodes => ViewAgent.Instance.SendImage(this, nodes, ViewAgent.Instance.GetSelectedImages(Viewer));
                dialog.ShowDialog(this);
            }
        }

        private void BtnProcess_Click(object sender, EventArgs e)
        {
            MessageExchange.NextStep("Review", "Process", ViewAgent.Instance.GetProcessParameter(Viewer));
        }

        private void BtnStitch_Click(object sender, EventArgs e)
        {
            if (WorkFlow.Instance.CurrentVersionT == VersionType.DEL)
            {
                RunJob(() => ViewAgent.Instance.DEL_GotoStitch(m_ImageView, OutputConstant.OutputParameter));
            }
            else
            {
                RunJob(() => ViewAgent.Instance.GotoStitch(Viewer, OutputConstant.OutputParameter));
            }
        }

        #endregion

        /// <summary>
        /// The send status that the queue reports.
        /// </summary>
        internal void ShowSendStatus(string notification)
        {
            m_LblSendStatus.Text = "  " + ConfigManager.DROCUMResource["Review_Lbl_" + notification];
        }

        /// <summary>
        /// The hot image's file; null, with the message, when none is shown.
        /// </summary>
        private string HotImage()
        {
            string file = m_ImageView.GetHotImageFileName();
            if (string.IsNullOrEmpty(file))
            {
                ShowMessage("View_MsgBox_NoImageAvailable");
                return null;
            }
            return file;
        }

        private void AddJobButton(string job, EventHandler click)
        {
            MiniButton button = new MiniButton { Name = "m_Btn" + job, Text = ConfigManager.DROCUMResource["Review_Btn_" + job], Width = 140, Height = 40, FlatStyle = FlatStyle.Flat, ForeColor = Color.White };
            button.Click += click;
            m_PnlJobs.Controls.Add(button);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                MyFacade.getInstance().RemoveCustomMediator(ReviewScreenMediator.NAME);
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Takes the send queue's results (QueueStatusListener) to the Review screen.
    /// </summary>
    internal class ReviewScreenMediator : Mediator
    {
        public new const string NAME = "ReviewScreenMediator";

        public ReviewScreenMediator(ReviewScreen screen)
            : base(NAME, screen)
        {
        }

        public override IList<string> ListNotificationInterests()
        {
            return new List<string> { NotificationType.NT_SendFile_Successful, NotificationType.NT_SendFile_Failed };
        }

        public override void HandleNotification(INotification notification)
        {
            ReviewScreen screen = (ReviewScreen)ViewComponent;
            // The queue reports on its listener's thread.
            CommonMethods.Instance.Invoke(screen, screen.ShowSendStatus, notification.Name);
        }
    }
}
