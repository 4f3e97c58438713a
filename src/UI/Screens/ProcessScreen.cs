/*
 * Shows one image in ImageProcessControl and ends it through one of two agent paths chosen by the
 * running version. For DEL, the process agent built in the constructor reads, accepts and rejects
 * the image. Otherwise OnEnter creates a RawImageAgent or a DcmImageAgent, and the screen moves on
 * to Exam or Review itself. The buttons test whether m_ImageAgent is null to pick the path, and
 * m_Parameter keeps the entered body for Reject, EditAPR and ShowPatient. The button panel stays
 * disabled until OnEnter receives a parameter, and each button runs its action through RunJob.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Belrorel.Library.DataModel;
using Belrorel.Library.MiniControl;
using ImageProc;

namespace Belrorel.Library.MVC.UI.Screens
{
    /// <summary>
    /// The Process screen: the acquired image (from the exam) or a stored image (from Review) in
    /// ImageProcessControl, with its tools, accepted or rejected by the agents. The DEL variant
    /// works through ProcessDELAgent; the others through RawImageAgent or DcmImageAgent.
    /// </summary>
    public class ProcessScreen : ScreenBase
    {
        #region Fields

        private readonly ImageProcessControl m_ImageProcessControl = new ImageProcessControl { Dock = DockStyle.Fill };
        private readonly PatientInfoCtrl m_PatientInfo = new PatientInfoCtrl { Dock = DockStyle.Top };
        private readonly FlowLayoutPanel m_PnlButtons = new FlowLayoutPanel { Dock = DockStyle.Right, Width = 150, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };
        private readonly Panel m_PnlTools = new Panel { Dock = DockStyle.Bottom, Height = 160 };
        private readonly ViewImageBasicToolbar m_Toolbar = new ViewImageBasicToolbar { Dock = DockStyle.Top, Height = 80 };
        private readonly WWWLAdjustCtrl m_WWWLAdjust = new WWWLAdjustCtrl { Dock = DockStyle.Left };
        /// <summary>
        /// Kept as fields because OnEnter enables or disables them for each image.
        /// </summary>
        private readonly MiniButton m_BtnSaveAsNew;
        private readonly MiniButton m_BtnEditAPR;
        private readonly MiniButton m_BtnAdjustParameter;
        private readonly ProcessBaseAgent m_ProcessAgent;
        /// <summary>
        /// Null on the DEL path; on the other path it is set on each entry.
        /// </summary>
        private BaseImageAgent m_ImageAgent;
        private BELROREL_PROCESS_PARAMETER m_Parameter;

        #endregion

        public ProcessScreen()
            : base("Process")
        {
            m_ImageProcessControl.Initialize();
            // The version is read once here, so the process agent's kind stays fixed for this
            // screen, while OnEnter checks the version again on each entry.
            m_ProcessAgent = WorkFlow.Instance.CurrentVersionT == VersionType.DEL
                ? new ProcessDELAgent(m_ImageProcessControl)
                : new ProcessBaseAgent(m_ImageProcessControl);
            m_Toolbar.SetViewer(m_ImageProcessControl);
            m_Toolbar.SetToolVisible(true, true, false, true, true, true, false, true, false, false, true, true, true, true, true, true, false);
            m_WWWLAdjust.Initialize(m_ImageProcessControl);
            m_PnlTools.Controls.AddRange(new Control[] { m_WWWLAdjust, m_Toolbar });

            AddButton("m_BtnAccept", "Process_Btn_Accept", Accept);
            AddButton("m_BtnReject", "Process_Btn_Reject", Reject);
            m_BtnSaveAsNew = AddButton("m_BtnSaveAsNew", "Process_Btn_SaveAsNew", SaveAsNew);
            m_BtnEditAPR = AddButton("m_BtnEditAPR", "Process_Btn_EditAPR", EditAPR);
            m_BtnAdjustParameter = AddButton("m_BtnAdjustParameter", "Process_Btn_AdjustParameter",
                () => m_ImageProcessControl.CustomSymphony(this, new Rectangle(m_ImageProcessControl.PointToScreen(Point.Empty), FrmAdjustParameter.Instance.Size)));
            AddButton("m_BtnAddComment", "Process_Btn_AddComment", AddComment);
            AddButton("m_BtnClearMarks", "Process_Btn_ClearMarks", m_ImageProcessControl.ClearMark);
            AddButton("m_BtnAutoShutter", "Process_Btn_AutoShutter", () => m_ImageProcessControl.SetShutter(Constants.AutoClipSize));
            AddButton("m_BtnRemoveShutter", "Process_Btn_RemoveShutter", m_ImageProcessControl.RemoveShutter);

            Controls.Add(m_PatientInfo);
            Controls.Add(m_PnlButtons);
            Controls.Add(m_PnlTools);
            Controls.Add(m_ImageProcessControl);
            m_ImageProcessControl.BringToFront();
            m_LblTitle.SendToBack();
            // Disabled until OnEnter gets a parameter, so no button runs while m_Parameter is
            // null.
            m_PnlButtons.Enabled = false;
        }

        /// <summary>
        /// Takes the BELROREL_PROCESS_PARAMETER of the exam (a raw image, no file list) or of
        /// Review (the stored image file) and reads the image into the control.
        /// </summary>
        public override void OnEnter(string fromScreen, object body)
        {
            base.OnEnter(fromScreen, body);
            var parameter = body as BELROREL_PROCESS_PARAMETER;
            if (parameter == null)
            {
                return;
            }
            m_Parameter = parameter;
            m_PnlButtons.Enabled = true;
            // A body with no file list is the raw image from the exam: only it may edit the
            // technique, and only a stored image may be saved as new.
            bool raw = parameter.ImageFileList == null;
            m_BtnSaveAsNew.Enabled = !raw;
            m_BtnEditAPR.Enabled = raw;
            m_BtnAdjustParameter.Enabled = m_ProcessAgent.HasCustomSymphonyPermission;
            m_PatientInfo.Clear();
            RunJob(() =>
            {
                if (WorkFlow.Instance.CurrentVersionT == VersionType.DEL)
                {
                    // Cleared so that Accept, Reject and EditAPR take the process agent's path.
                    m_ImageAgent = null;
                    m_ProcessAgent.SetProcessParameter(parameter);
                    // The mode follows the body: raw when there is no file list, else one mode
                    // when LocalImage is set and another when it is not.
                    if (raw)
                    {
                        m_ProcessAgent.SetRawProcessMode();
                    }
                    else if (parameter.LocalImage != null)
                    {
                        m_ProcessAgent.SetReprocessRejectOriginalMode();
                    }
                    else
                    {
                        m_ProcessAgent.SetReprocessSaveAsNewMode();
                    }
                    m_ProcessAgent.ReadImage();
                    ShowPatient();
                    return;
                }
                ImageProcControl imgProcCtrl = (ImageProcControl)m_ImageProcessControl.Controls["m_ImgProcCtrl"];
                m_ImageAgent = raw ? (BaseImageAgent)new RawImageAgent(imgProcCtrl, parameter) : new DcmImageAgent(imgProcCtrl, parameter);
                // The agent is given ShowPatient to call back, rather than this screen calling it
                // after Read.
                m_ImageAgent.UpdatePatientName = ShowPatient;
                m_ImageAgent.Read();
            });
        }

        #region Jobs

        private void Accept()
        {
            // On the DEL path only AcceptImage is called; no screen change is made from here.
            if (m_ImageAgent == null)
            {
                m_ProcessAgent.AcceptImage();
                return;
            }
            m_ImageAgent.Save();
            // A raw image goes back to Exam and a stored one to Review.
            MessageExchange.NextStep("Process", m_ImageAgent is RawImageAgent ? "Exam" : "Review");
        }

        /// <summary>
        /// An acquired image is rejected with a reason chosen or typed in FrmAddComment (which
        /// refuses an empty one; closing it keeps the image); a reprocessed one is dropped.
        /// </summary>
        private void Reject()
        {
            // A stored image is rejected without asking for a reason.
            if (m_Parameter.ImageFileList != null)
            {
                Reject(null);
                return;
            }
            FrmAddComment.Instance.ShowWindow(this, ConfigManager.DROCUMResource["Process_Lbl_RejectReason"],
                ConfigManager.RejectReason.GetDataWithoutRepeat(), reason => RunJob(() => Reject(reason)));
        }

        private void Reject(string reason)
        {
            if (m_ImageAgent == null)
            {
                m_ProcessAgent.RejectImage(reason);
            }
            else if (m_ImageAgent is RawImageAgent)
            {
                // The raw image is cancelled with its reason, and the screen then returns to Exam.
                m_ImageAgent.Cancel(reason);
                MessageExchange.NextStep("Process", "Exam");
            }
            else
            {
                // DcmImageAgent returns to Review itself.
                m_ImageAgent.Cancel();
            }
        }

        private void SaveAsNew()
        {
            // The control's ImageSaveAs is handed to BusinessLogic, and then the screen goes to
            // Review.
            BusinessLogic.ImageSaveAs(m_ImageProcessControl.ImageSaveAs);
            MessageExchange.NextStep("Process", "Review");
        }

        /// <summary>
        /// The edited technique is kept for the image: read again with it and, on accept, the view
        /// takes it from the written header.
        /// </summary>
        private void EditAPR()
        {
            // The dialog edits the body's technique in place.
            FrmEditAPR.Instance.ShowWindow(this, ConfigManager.DROCUMResource["Process_Btn_EditAPR"], m_Parameter.CurrentTechnical, technical => RunJob(() =>
            {
                // Both paths read the image again; only the image-agent path first takes the
                // edited technique through UpdateTechnicalParam.
                if (m_ImageAgent == null)
                {
                    m_ProcessAgent.ReadImage();
                    return;
                }
                m_ImageAgent.UpdateTechnicalParam();
                m_ImageAgent.Read();
            }));
        }

        private void AddComment()
        {
            // The chosen comment passes through the process agent's VerifyImageMark before it is
            // added as a mark.
            FrmAddComment.Instance.ShowWindow(this, ConfigManager.DROCUMResource["Process_Btn_AddComment"],
                ConfigManager.ImageComment.GetDataWithoutRepeat(), comment => m_ImageProcessControl.AddMark(m_ProcessAgent.VerifyImageMark(comment)));
        }

        #endregion

        /// <summary>
        /// The patient of the exam's work, else of the opened image file.
        /// </summary>
        private void ShowPatient()
        {
            // The exam's body carries the work; otherwise a new work is filled from the header of
            // the first image file.
            BELROREL_WORK work = m_Parameter.Work;
            if (work == null)
            {
                work = new BELROREL_WORK();
                DicomDataSet.ReadFile(m_Parameter.ImageFileList[0], work);
            }
            m_PatientInfo.SetInfo(work);
        }

        private MiniButton AddButton(string name, string resourceKey, Action job)
        {
            var button = new MiniButton { Name = name, Text = ConfigManager.DROCUMResource[resourceKey], Width = 130, Height = 40, FlatStyle = FlatStyle.Flat, ForeColor = Color.White };
            button.Click += (s, e) => RunJob(job);
            m_PnlButtons.Controls.Add(button);
            return button;
        }
    }
}
