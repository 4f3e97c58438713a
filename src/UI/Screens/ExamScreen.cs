using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Belrorel.Library.CommonLib.UIControl;
using Belrorel.Library.DataModel;
using Belrorel.Library.DataModel.XmlEntity;
using Belrorel.Library.DataModel.XmlEntity.Protocol;
using Belrorel.Library.MiniControl;
using Belrorel.Library.MVC.Model;
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace Belrorel.Library.MVC.UI.Screens
{
    /// <summary>
    /// The exam: the views of the studies handed in as viewers, the technique of the selected view
    /// on the device, the demo exposure whose image goes on to Process, the view edits and the
    /// completion of the study.
    /// </summary>
    public class ExamScreen : ScreenBase
    {
        #region Definition

        private const string strLogSource = "ExamScreen";
        private static readonly string[] PatientSizes = { "LARGE", "MEDIUM", "SMALL", "PAEDIATRIC" };

        private readonly AppSettingClass m_DR = ConfigManager.DROCUMResource;
        private readonly PatientInfoCtrl m_UcPatientInfo = new PatientInfoCtrl { Dock = DockStyle.Top, Name = "m_UcPatientInfo" };
        private readonly ImageViewerFlowLayoutPanel m_PnlViewers = new ImageViewerFlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, Name = "m_PnlViewers" };
        private readonly FlowLayoutPanel m_PnlTechnique = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 44 };
        private readonly FlowLayoutPanel m_PnlJobs = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 44 };
        private readonly Label m_LblTechnique = new Label { AutoSize = true, Margin = new Padding(12, 12, 3, 3), Name = "m_LblTechnique" };
        private readonly Label m_LblSequence = new Label { AutoSize = true, Margin = new Padding(12, 12, 3, 3), Name = "m_LblSequence" };
        private readonly Label m_LblDap = new Label { AutoSize = true, Margin = new Padding(12, 12, 3, 3), Name = "m_LblDap" };
        private readonly ComboBox m_CmbPatientSize = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 120, Margin = new Padding(3, 9, 3, 3), Name = "m_CmbPatientSize" };
        private readonly NumericUpDown m_NudSID = new NumericUpDown { Minimum = 50, Maximum = 300, Value = 100, Width = 60, Margin = new Padding(12, 9, 3, 3) };
        private readonly NumericUpDown m_NudFilter = new NumericUpDown { Minimum = 0, Maximum = 9, Width = 40, Margin = new Padding(12, 9, 3, 3) };
        private readonly ExamScreenMediator m_Mediator;

        /// <summary>The studies of the exam.</summary>
        private readonly List<BELROREL_WORK> m_WorkList = new List<BELROREL_WORK>();

        /// <summary>
        /// The second image of a dual-energy exposure, which came while the first was in Process;
        /// it goes to the next view to expose on the way back.
        /// </summary>
        private readonly Queue<BELROREL_IMAGE_INFO> m_PendingImages = new Queue<BELROREL_IMAGE_INFO>();

        private BELROREL_DUALENERGY_PARAMETER m_DualEnergyParameter;

        #endregion

        public ExamScreen()
            : base("Exam")
        {
            AddButton(m_PnlTechnique, "Exam_Btn_Table", () => HardwareAgent.Instance.CurrentWorkstation = (int)BELROREL_WORKSTATION.Table);
            AddButton(m_PnlTechnique, "Exam_Btn_Stand", () => HardwareAgent.Instance.CurrentWorkstation = (int)BELROREL_WORKSTATION.Stand);
            AddButton(m_PnlTechnique, "Exam_Btn_Mobile", () => HardwareAgent.Instance.CurrentWorkstation = (int)BELROREL_WORKSTATION.Mobile);
            m_CmbPatientSize.Items.AddRange(PatientSizes);
            m_CmbPatientSize.SelectedIndexChanged += (s, e) => RunJob(() => HardwareAgent.Instance.CurrentPatientSize = (string)m_CmbPatientSize.SelectedItem);
            m_PnlTechnique.Controls.Add(m_CmbPatientSize);
            m_PnlTechnique.Controls.Add(m_NudSID);
            AddButton(m_PnlTechnique, "Exam_Btn_SID", () => HardwareAgent.SetSID((int)m_NudSID.Value));
            m_PnlTechnique.Controls.Add(m_NudFilter);
            AddButton(m_PnlTechnique, "Exam_Btn_Filter", () => HardwareAgent.SetFilter(m_NudFilter.Value.ToString(CultureInfo.InvariantCulture)));
            m_PnlTechnique.Controls.Add(m_LblTechnique);

            AddButton(m_PnlJobs, "Exam_Btn_Expose", Expose);
            AddButton(m_PnlJobs, "VirtualMan_Btn_AddProtocol", AddProtocol);
            AddButton(m_PnlJobs, "Exam_Btn_EditView", EditView);
            AddButton(m_PnlJobs, "Exam_Btn_CopyView", CopyView);
            AddButton(m_PnlJobs, "Exam_Btn_DeleteView", DeleteView);
            AddButton(m_PnlJobs, "Exam_Btn_RejectImage", RejectImage);
            AddButton(m_PnlJobs, "Exam_Btn_RecoverImage", RecoverImage);
            AddButton(m_PnlJobs, "Navigate_Btn_Stitch", () => ExamAgent.Instance.GotoStitch(Viewers.ToArray(), ActiveViewer));
            AddButton(m_PnlJobs, "Exam_Btn_Complete", Complete);
            m_PnlJobs.Controls.Add(m_LblSequence);
            m_PnlJobs.Controls.Add(m_LblDap);

            Controls.Add(m_PnlViewers);
            Controls.Add(m_PnlJobs);
            Controls.Add(m_PnlTechnique);
            Controls.Add(m_UcPatientInfo);
            m_LblTitle.SendToBack();

            HardwareAgent.Instance.CurrentWorkstationChanged += Agent_CurrentWorkstationChanged;
            HardwareAgent.Instance.CurrentPatientSizeChanged += Agent_CurrentPatientSizeChanged;
            ExamAgent.Instance.CurrentWorkChanged += Agent_CurrentWorkChanged;
            m_Mediator = new ExamScreenMediator(this);
            MyFacade.getInstance().RegisterCustomMediator(m_Mediator);
            InitializeDeviceState();
        }

        #region Enter and refresh

        /// <summary>
        /// A BELROREL_EXAM_PARAMETER opens its studies; any other entry (back from Process, Review
        /// or Stitch) shows the open studies again with what was accepted meanwhile.
        /// </summary>
        public override void OnEnter(string fromScreen, object body)
        {
            base.OnEnter(fromScreen, body);
            BELROREL_EXAM_PARAMETER examParameter = body as BELROREL_EXAM_PARAMETER;
            if (examParameter != null)
            {
                StartExam(examParameter.WorkList);
                return;
            }
            // Stitch comes back with the study of the stitched image.
            BELROREL_WORK work = body as BELROREL_WORK;
            if (work != null && m_WorkList.Count > 0 && m_WorkList.All(w => w.StudyID != work.StudyID))
            {
                m_WorkList.Add(work);
            }
            RefreshViewers(fromScreen == "Process");
        }

        private void StartExam(List<BELROREL_WORK> works)
        {
            m_WorkList.Clear();
            m_WorkList.AddRange(works);
            m_PendingImages.Clear();
            m_DualEnergyParameter = null;

            BELROREL_WORK work = m_WorkList[0];
            ExamAgent.Instance.CurrentView = null;
            ExamAgent.Instance.CurrentWork = work;
            // The technique of a view is looked up by the patient size, which the exam sets first.
            HardwareAgent.Instance.CurrentPatientSize = string.IsNullOrEmpty(work.PatientSize) ? "MEDIUM" : work.PatientSize;
            m_CmbPatientSize.SelectedItem = HardwareAgent.Instance.CurrentPatientSize;
            m_UcPatientInfo.SetInfo(work);
            HardwareAgent.Instance.BeginWorkMode();
            if (ExamAgent.Instance.IsStitchStudy(work))
            {
                ExamAgent.Instance.SetStitchMode();
                ExamAgent.Instance.SetStitchInfo(work);
            }
            LoadViewers();
            SelectNextViewer();
        }

        /// <summary>
        /// Back from Process, a waiting image goes on to the next view; once every view of a
        /// dual-energy study has its image, the dual-energy program gets the pair.
        /// </summary>
        private void RefreshViewers(bool fromProcess)
        {
            if (m_WorkList.Count == 0)
            {
                return;
            }
            LoadViewers();
            SelectNextViewer();
            if (!fromProcess)
            {
                return;
            }
            if (m_PendingImages.Count > 0)
            {
                // After the switch that brought the exam forward has ended.
                BeginInvoke(new Action(TakePendingImage));
                return;
            }
            BELROREL_WORK work = ExamAgent.Instance.CurrentWork;
            List<ImageViewerExam> study = Viewers.Where(v => v.GetWork().StudyID == work.StudyID).ToList();
            if (ExamAgent.Instance.IsDualEnergyStudy(work) && study.Count >= 2 && study.All(v => v.IsFreeze && !v.IsReject))
            {
                StartupDualEnergy(work, study[0], study[1]);
            }
        }

        private void LoadViewers()
        {
            m_PnlViewers.ClearAll();
            List<ImageViewerExam> viewers = ExamAgent.Instance.GetImageViewers(m_WorkList, GetNormalImageViewer, GetFreezeImageViewer);
            m_PnlViewers.AddImageRange(viewers.ToArray());
            // The visit's accumulated DAP, which is stored with the study for the local list.
            m_LblDap.Text = m_DR["EditAPR_Lbl_DAP"] + " " + BusinessLogic.GetAccumulateDapOfVisit(ExamAgent.Instance.CurrentWork);
        }

        private ImageViewerExam GetNormalImageViewer(BELROREL_WORK work, BELROREL_VIEW view, BELROREL_LOCAL_IMAGE localImage)
        {
            ImageViewerExam viewer = new ImageViewerExam(work, view, localImage) { TitleTop = view.ViewDescription };
            viewer.MouseDown += (s, e) => SelectViewer(viewer);
            return viewer;
        }

        /// <summary>
        /// An accepted or rejected image with its thumbnail. The thumbnail is the .jpg beside the
        /// image, which CommonMethods.GetIcon makes with the viewer's DICOM2JPEG where it is missing;
        /// that Windows library isn't here under Mono (README), and the tile then stays without it.
        /// </summary>
        private ImageViewerExam GetFreezeImageViewer(BELROREL_WORK work, BELROREL_VIEW view, BELROREL_LOCAL_IMAGE localImage)
        {
            ImageViewerExam viewer = GetNormalImageViewer(work, view, localImage);
            viewer.IsFreeze = true;
            viewer.IsReject = localImage.ImageStatus == "REJECT";
            try
            {
                viewer.LoadImage(CommonMethods.Instance.GetIcon(localImage.ImageFileName, true));
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), strLogSource);
            }
            return viewer;
        }

        #endregion

        #region View selection

        private IEnumerable<ImageViewerExam> Viewers
        {
            get { return m_PnlViewers.Controls.OfType<ImageViewerExam>(); }
        }

        private ImageViewerExam ActiveViewer
        {
            get { return m_PnlViewers.ActiveImageViewer as ImageViewerExam; }
        }

        /// <summary>
        /// An exposed view, or one that holds its image (as the stitched view does).
        /// </summary>
        private static bool IsExposed(ImageViewerExam viewer)
        {
            return viewer.GetView().ExposeStatus == "EXPOSED" || viewer.IsFreeze;
        }

        /// <summary>
        /// The first view still to expose, else the first view; with no view there is no current
        /// view and exposure is disabled.
        /// </summary>
        private void SelectNextViewer()
        {
            ImageViewerExam viewer = Viewers.FirstOrDefault(v => !IsExposed(v)) ?? Viewers.FirstOrDefault();
            if (viewer != null)
            {
                SelectViewer(viewer);
            }
            else
            {
                ExamAgent.Instance.CurrentView = null;
                HardwareAgent.Instance.DisableExpose();
            }
        }

        /// <summary>
        /// The selected view's technique goes to the device and the exam room; exposure is enabled
        /// for a view still to expose and disabled for an exposed one.
        /// </summary>
        private void SelectViewer(ImageViewerExam viewer)
        {
            m_PnlViewers.ActiveImageViewer = viewer;
            BELROREL_WORK work = viewer.GetWork();
            List<ImageViewerExam> study = Viewers.Where(v => v.GetWork().StudyID == work.StudyID).ToList();
            try
            {
                ExamAgent.Instance.HandleCurrentViewChange(work, viewer.GetView(), !IsExposed(viewer), study.Count(v => !IsExposed(v)), study.Count, study.IndexOf(viewer));
            }
            catch (Exception ex)
            {
                // The view's technique is not in the settings.
                Loggers.LogForException.error(ex.ToString(), strLogSource);
                MsgBox.ShowOk(this, ex.Message, Name);
            }
            m_UcPatientInfo.SetInfo(ExamAgent.Instance.CurrentWork);
        }

        #endregion

        #region Technique

        private void ShowTechnique()
        {
            BELROREL_CURRENT_TECHNICAL technique = WorkFlow.Instance.CurrentTechnical;
            m_LblTechnique.Text = string.Format("{0}   {1} {2}   {3} {4}   {5} {6}   {7} {8}",
                (BELROREL_WORKSTATION)HardwareAgent.Instance.CurrentWorkstation,
                technique.nKVP, m_DR["Exam_Lbl_kVCaption"], technique.fmA, m_DR["Exam_Lbl_mACaption"],
                technique.fmS, m_DR["Exam_Lbl_msCaption"], technique.fFMA, m_DR["Exam_Lbl_mAsCaption"]);
        }

        private void Agent_CurrentWorkstationChanged(int workstation)
        {
            ShowTechnique();
        }

        /// <summary>
        /// The device takes the size in force with the patient, as it takes the current work's.
        /// </summary>
        private void Agent_CurrentPatientSizeChanged(string patientSize)
        {
            m_CmbPatientSize.SelectedItem = patientSize;
            Agent_CurrentWorkChanged(ExamAgent.Instance.CurrentWork);
        }

        /// <summary>
        /// The device takes the patient of the work that became current, before its technique.
        /// </summary>
        private void Agent_CurrentWorkChanged(BELROREL_WORK work)
        {
            HardwareProxy hardwareProxy = (HardwareProxy)MyFacade.getInstance().RetrieveProxy(HardwareProxy.NAME);
            hardwareProxy.HW_SetPatientInfo(work == null ? null : new BELROREL_PATIENT
            {
                strPatientName = work.PatientName,
                strPatientID = work.PatientID,
                strAge = work.PatientAge,
                strSex = work.PatientSex,
                strAccessionNumber = work.AccessionNum,
                strPatientSize = work.PatientSize,
                strStudyID = work.StudyID,
                dtDob = work.PatientDOB,
                strStudyDescription = work.StudyDescription
            });
        }

        /// <summary>
        /// The generator reports kV, mA, ms and mAs after each change of the technique; they are
        /// the technique the exposure records.
        /// </summary>
        private void SetGeneratorValue(string name, object body)
        {
            float value = Convert.ToSingle(body);
            BELROREL_CURRENT_TECHNICAL technique = WorkFlow.Instance.CurrentTechnical;
            switch (name)
            {
                case HW_NotificationType.NT_GEN_PARAM_KV:
                    technique.nKVP = value;
                    break;
                case HW_NotificationType.NT_GEN_PARAM_MA:
                    technique.fmA = value;
                    break;
                case HW_NotificationType.NT_GEN_PARAM_MS:
                    technique.fmS = value;
                    break;
                case HW_NotificationType.NT_GEN_PARAM_MAS:
                    technique.fFMA = value;
                    break;
            }
            ShowTechnique();
        }

        #endregion

        #region Exposure

        private void Expose()
        {
            if (WorkFlow.Instance.CurrentVersionT == VersionType.DEL)
            {
                ExamAgent.Instance.DemoExposureDEL(ExamAgent.Instance.CurrentView);
            }
            else
            {
                ExamAgent.Instance.DemoExposure(ExamAgent.Instance.CurrentView);
            }
        }

        /// <summary>
        /// The device's image for the selected view still to expose. The second image of a
        /// dual-energy exposure comes while its first is in Process (or the view is exposed): it
        /// waits and goes to the next view on the way back.
        /// </summary>
        private void TakeImage(BELROREL_IMAGE_INFO image)
        {
            ImageViewerExam viewer = ActiveViewer;
            if (WorkFlow.CurrentState == "Exam" && viewer != null && !IsExposed(viewer))
            {
                SendToProcess(viewer, image);
            }
            else if (ExamAgent.Instance.IsDualEnergyStudy(ExamAgent.Instance.CurrentWork))
            {
                m_PendingImages.Enqueue(image);
            }
        }

        private void TakePendingImage()
        {
            ImageViewerExam viewer = ActiveViewer;
            if (WorkFlow.CurrentState == "Exam" && m_PendingImages.Count > 0 && viewer != null && !IsExposed(viewer))
            {
                SendToProcess(viewer, m_PendingImages.Dequeue());
            }
        }

        /// <summary>
        /// The view becomes EXPOSED with the technique, its local image (made with the viewer) and
        /// the image go to Process.
        /// </summary>
        private void SendToProcess(ImageViewerExam viewer, BELROREL_IMAGE_INFO image)
        {
            BELROREL_WORK work = viewer.GetWork();
            BELROREL_LOCAL_IMAGE localImage = viewer.GetLocalImage();
            BELROREL_PROCESS_PARAMETER processParameter = new BELROREL_PROCESS_PARAMETER { FromState = "Exam" };
            ExamAgent.Instance.AssembleProcessParameter(ref processParameter, work, viewer.GetView(), localImage, image);
            AuditAgent.Instance.AcquisitionImageSuccessful(localImage.PrimarySopUID, string.Format("PID: {0}", work.PatientID));
            BusinessLogic.WriteSysLog(BusinessLogic.GetSysLog(string.Empty, "On Exam to Process", "On Exam to Process"));
            MessageExchange.NextStep("Exam", "Process", processParameter);
        }

        /// <summary>
        /// The high- and low-energy images to the dual-energy program; its bone and soft-tissue
        /// images come back with NT_RefreshExamFromDualEnergy.
        /// </summary>
        private void StartupDualEnergy(BELROREL_WORK work, ImageViewerExam high, ImageViewerExam low)
        {
            m_DualEnergyParameter = new BELROREL_DUALENERGY_PARAMETER
            {
                Work = work,
                ProcedureView = new BELROREL_PROCEDURE_VIEW { strViewID = high.GetView().ViewID, strBodyPartExamined = high.GetView().BodyPart },
                HighImageFile = high.GetLocalImage().ImageFileName,
                LowImageFile = low.GetLocalImage().ImageFileName
            };
            new DualEnergyAgent().StartupDualEnergy(WorkFlow.MainForm, m_DualEnergyParameter);
        }

        #endregion

        #region View edits

        private void AddProtocol()
        {
            BELROREL_WORK work = ExamAgent.Instance.CurrentWork;
            if (work == null)
            {
                return;
            }
            if (WorkFlow.Instance.CurrentVersionT == VersionType.DEL)
            {
                using (DEL.FrmAddProtocol form = new DEL.FrmAddProtocol(work, null, null))
                {
                    form.OnAddToStudyList += protocols => AddViewers(work, protocols);
                    form.ShowDialog(this);
                }
            }
            else
            {
                using (Standard.FrmAddProtocol form = new Standard.FrmAddProtocol(work))
                {
                    form.OnProtocolAccepted += protocols => AddViewers(work, protocols);
                    form.ShowDialog(this);
                }
            }
        }

        private void AddViewers(BELROREL_WORK work, List<BELROREL_PROTOCOL_INFO> protocols)
        {
            List<ImageViewerExam> viewers = ExamAgent.Instance.GetImageViewers(protocols, work, m_WorkList, GetNormalImageViewer);
            if (viewers != null)
            {
                m_PnlViewers.AddImageRange(viewers.ToArray());
            }
        }

        private void EditView()
        {
            ImageViewerExam viewer = ActiveViewer;
            if (viewer == null)
            {
                return;
            }
            // The edited view is selected again, so that its new technique goes to the device.
            Action<object> edit = selected =>
            {
                ExamAgent.Instance.EditViewInfo(new List<BELROREL_PROTOCOL_INFO> { new BELROREL_PROTOCOL_INFO { ViewInfo = selected as Views } }, viewer);
                SelectViewer(viewer);
            };
            if (WorkFlow.Instance.CurrentVersionT == VersionType.DEL)
            {
                using (DEL.FrmChangeView form = new DEL.FrmChangeView(viewer.GetWork()))
                {
                    form.OnViewSelected += edit;
                    form.ShowDialog(this);
                }
            }
            else
            {
                using (Standard.FrmEditView form = new Standard.FrmEditView(viewer.GetWork()))
                {
                    form.OnViewSelected += edit;
                    form.ShowDialog(this);
                }
            }
        }

        private void CopyView()
        {
            ImageViewerExam viewer = ActiveViewer;
            if (viewer == null)
            {
                return;
            }
            BELROREL_VIEW view = null;
            BELROREL_LOCAL_IMAGE localImage = null;
            ExamAgent.Instance.CopyView(viewer.GetView(), false, ref view, ref localImage);
            m_PnlViewers.AddImage(GetNormalImageViewer(viewer.GetWork(), view, localImage));
        }

        private void DeleteView()
        {
            ImageViewerExam viewer = ActiveViewer;
            if (viewer == null)
            {
                return;
            }
            ExamAgent.Instance.DeleteView(viewer.GetView(), viewer.GetLocalImage());
            m_PnlViewers.RemoveImageViewer(viewer);
            SelectNextViewer();
        }

        private void RejectImage()
        {
            ImageViewerExam viewer = ActiveViewer;
            if (viewer == null)
            {
                return;
            }
            ExamAgent.Instance.RejectImage(viewer.GetView(), viewer.GetLocalImage());
            viewer.IsReject = viewer.GetLocalImage().ImageStatus == "REJECT";
        }

        private void RecoverImage()
        {
            ImageViewerExam viewer = ActiveViewer;
            if (viewer == null)
            {
                return;
            }
            ExamAgent.Instance.RecoverRejectImage(viewer.GetLocalImage());
            viewer.IsReject = viewer.GetLocalImage().ImageStatus == "REJECT";
        }

        /// <summary>
        /// The studies become COMPLETED, their accepted images are sent where the settings name
        /// (behind the licence), the device leaves the work mode and the exam goes back to Local.
        /// </summary>
        private void Complete()
        {
            if (m_WorkList.Count == 0)
            {
                return;
            }
            WorklistProxy worklistProxy = (WorklistProxy)MyFacade.getInstance().RetrieveProxy(WorklistProxy.NAME);
            foreach (BELROREL_WORK work in m_WorkList)
            {
                work.StudyStatus = "COMPLETED";
                work.StudyEndDatetime = DateTime.Now;
                worklistProxy.UpdateWork(work);
            }
            ExamAgent.Instance.AutoSendImage(Viewers.Where(v => v.IsFreeze && !v.IsReject).Select(v => v.GetLocalImage()).ToList());
            if (ExamAgent.Instance.IsStitchStudy(ExamAgent.Instance.CurrentWork))
            {
                ExamAgent.Instance.CompleteStitch();
            }
            HardwareAgent.Instance.EndWorkMode();
            m_WorkList.Clear();
            m_PnlViewers.ClearAll();
            m_UcPatientInfo.Clear();
            MessageExchange.NextStep("Exam", "Local");
        }

        #endregion

        private void AddButton(Control panel, string resourceKey, Action job)
        {
            MiniButton button = new MiniButton
            {
                Text = m_DR[resourceKey],
                Name = "m_Btn" + resourceKey.Substring(resourceKey.LastIndexOf('_') + 1),
                AutoSize = true,
                Height = 36,
                FlatStyle = FlatStyle.Flat,
                ForeColor = Color.White
            };
            button.Click += (s, e) => RunJob(job);
            panel.Controls.Add(button);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                HardwareAgent.Instance.CurrentWorkstationChanged -= Agent_CurrentWorkstationChanged;
                HardwareAgent.Instance.CurrentPatientSizeChanged -= Agent_CurrentPatientSizeChanged;
                ExamAgent.Instance.CurrentWorkChanged -= Agent_CurrentWorkChanged;
                MyFacade.getInstance().RemoveCustomMediator(ExamScreenMediator.NAME);
                UnsubscribeDeviceState();
            }
            base.Dispose(disposing);
        }

        #region Device state

        private readonly FlowLayoutPanel m_PnlDeviceState = new FlowLayoutPanel { Dock = DockStyle.Right, Width = 300, FlowDirection = FlowDirection.TopDown, WrapContents = false, Name = "m_PnlDeviceState" };
        private float m_AECDose = -1f;
        private string m_XWindowOnInfo = string.Empty;
        private string m_PanelActualMode = "--";
        private string m_DeviceWarning = string.Empty;

        /// <summary>
        /// A line each for the generator, the tube, detectors A and B, the panel status with its
        /// countdown, and the device's warnings and errors, as HardwareAgent reports them.
        /// </summary>
        private void InitializeDeviceState()
        {
            foreach (string line in new[] { "Generator", "Tube", "DetectorA", "DetectorB", "Panel", "DeviceWarning" })
            {
                m_PnlDeviceState.Controls.Add(new Label { Name = "m_Lbl" + line, AutoSize = true, MaximumSize = new Size(290, 0), Margin = new Padding(6, 8, 3, 3) });
            }
            m_PnlDeviceState.Controls[5].ForeColor = Color.Orange;
            // Beside the viewers: docked after the bars, before the viewers fill the rest.
            Controls.Add(m_PnlDeviceState);
            m_PnlDeviceState.BringToFront();
            m_PnlViewers.BringToFront();

            HardwareAgent hw = HardwareAgent.Instance;
            hw.AECDoseChanged += Agent_AECDoseChanged;
            hw.GeneratorBatteryChanged += Agent_DeviceStateChanged;
            hw.GeneratorBatteryStatusChanged += Agent_DeviceStateChanged;
            hw.TubeHUChanged += Agent_DeviceStateChanged;
            hw.TubeHUStatusChanged += Agent_DeviceStateChanged;
            hw.GeneratorHUChanged += Agent_DeviceStateChanged;
            hw.GeneratorHUStatusChanged += Agent_DeviceStateChanged;
            hw.DetectorBatteryChanged += Agent_DeviceStateChanged;
            hw.DetectorBatteryChanged_B += Agent_DeviceStateChanged;
            hw.DetectorBatteryStatusChanged += Agent_DeviceStateChanged;
            hw.DetectorBatteryStatusChanged_B += Agent_DeviceStateChanged;
            hw.DetectorWifiChanged += Agent_DeviceStateChanged;
            hw.DetectorWifiChanged_B += Agent_DeviceStateChanged;
            hw.DetectorWifiStatusChanged += Agent_DeviceStateChanged;
            hw.DetectorWifiStatusChanged_B += Agent_DeviceStateChanged;
            hw.PanelTemperatureChanged += Agent_DeviceStateChanged;
            hw.PanelTemperatureChanged_B += Agent_DeviceStateChanged;
            hw.PanelTemperatureStatusChanged += Agent_DeviceStateChanged;
            hw.PanelTemperatureStatusChanged_B += Agent_DeviceStateChanged;
            hw.PanelTemperatureStatusChangedEx += Agent_DeviceStateChanged;
            hw.UpdatePanelStatus += Agent_DeviceStateChanged;
            hw.UpdateXWindowOnInfo += Agent_UpdateXWindowOnInfo;
            hw.PanelActualModeChanged += Agent_PanelActualModeChanged;
            hw.UpdateDeviceWarning += ShowDeviceWarning;
            hw.HWGenWarning += ShowDeviceWarning;
            hw.HWGenOffWarning += Agent_HWGenOffWarning;
            hw.ClearPnlMessage += Agent_DeviceWarningCleared;
            hw.DeviceReset += Agent_DeviceWarningCleared;
            hw.NotifyDetectorError += Agent_NotifyDetectorError;
            hw.RecoverLastImage += Agent_RecoverLastImage;
            hw.DualAcquisitedZeroImage += Agent_DualAcquisitedZeroImage;
        }

        private void UnsubscribeDeviceState()
        {
            HardwareAgent hw = HardwareAgent.Instance;
            hw.AECDoseChanged -= Agent_AECDoseChanged;
            hw.GeneratorBatteryChanged -= Agent_DeviceStateChanged;
            hw.GeneratorBatteryStatusChanged -= Agent_DeviceStateChanged;
            hw.TubeHUChanged -= Agent_DeviceStateChanged;
            hw.TubeHUStatusChanged -= Agent_DeviceStateChanged;
            hw.GeneratorHUChanged -= Agent_DeviceStateChanged;
            hw.GeneratorHUStatusChanged -= Agent_DeviceStateChanged;
            hw.DetectorBatteryChanged -= Agent_DeviceStateChanged;
            hw.DetectorBatteryChanged_B -= Agent_DeviceStateChanged;
            hw.DetectorBatteryStatusChanged -= Agent_DeviceStateChanged;
            hw.DetectorBatteryStatusChanged_B -= Agent_DeviceStateChanged;
            hw.DetectorWifiChanged -= Agent_DeviceStateChanged;
            hw.DetectorWifiChanged_B -= Agent_DeviceStateChanged;
            hw.DetectorWifiStatusChanged -= Agent_DeviceStateChanged;
            hw.DetectorWifiStatusChanged_B -= Agent_DeviceStateChanged;
            hw.PanelTemperatureChanged -= Agent_DeviceStateChanged;
            hw.PanelTemperatureChanged_B -= Agent_DeviceStateChanged;
            hw.PanelTemperatureStatusChanged -= Agent_DeviceStateChanged;
            hw.PanelTemperatureStatusChanged_B -= Agent_DeviceStateChanged;
            hw.PanelTemperatureStatusChangedEx -= Agent_DeviceStateChanged;
            hw.UpdatePanelStatus -= Agent_DeviceStateChanged;
            hw.UpdateXWindowOnInfo -= Agent_UpdateXWindowOnInfo;
            hw.PanelActualModeChanged -= Agent_PanelActualModeChanged;
            hw.UpdateDeviceWarning -= ShowDeviceWarning;
            hw.HWGenWarning -= ShowDeviceWarning;
            hw.HWGenOffWarning -= Agent_HWGenOffWarning;
            hw.ClearPnlMessage -= Agent_DeviceWarningCleared;
            hw.DeviceReset -= Agent_DeviceWarningCleared;
            hw.NotifyDetectorError -= Agent_NotifyDetectorError;
            hw.RecoverLastImage -= Agent_RecoverLastImage;
            hw.DualAcquisitedZeroImage -= Agent_DualAcquisitedZeroImage;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            ShowDeviceState();
        }

        /// <summary>
        /// The agent reports on the device's and its timers' threads: the lines are drawn on the
        /// screen's thread from the agent's current values.
        /// </summary>
        private void Agent_DeviceStateChanged<T>(T value)
        {
            if (IsHandleCreated && !IsDisposed)
            {
                BeginInvoke(new Action(ShowDeviceState));
            }
        }

        private void ShowDeviceState()
        {
            HardwareAgent hw = HardwareAgent.Instance;
            string[] lines =
            {
                string.Format("Generator: battery {0} ({1}), heat {2} ({3}), AEC dose {4}", Level(hw.CurrentGeneratorBattery, "%"),
                    hw.CurrentGeneratorBatteryStatus, Level(hw.CurrentGenHU, " HU"), hw.CurrentGeneratorHUStatus, Level(m_AECDose, string.Empty)),
                string.Format("Tube: heat {0} ({1})", Level(hw.CurrentTubeHu, " HU"), hw.CurrentTubeHUStatus),
                string.Format("Detector A: battery {0} ({1}), link {2} ({3}), {4} ({5})", Level(hw.CurrentDetectorBattery, "%"), hw.CurrentDetectorBatteryStatus,
                    Level(hw.CurrentDetectorWifi, "%"), hw.CurrentDetectorWifiStatus, Level(hw.CurrentPanelTemperature, " °C"), hw.CurrentPanelTemperatureStatus),
                string.Format("Detector B: battery {0} ({1}), link {2} ({3}), {4} ({5})", Level(hw.CurrentDetectorBattery_B, "%"), hw.CurrentDetectorBatteryStatus_B,
                    Level(hw.CurrentDetectorWifi_B, "%"), hw.CurrentDetectorWifiStatus_B, Level(hw.CurrentPanelTemperature_B, " °C"), hw.CurrentPanelTemperatureStatus_B),
                string.Format("Panel: {0} {1}, temperature {2}, actual mode {3}", hw.CurrentPanelStatus, m_XWindowOnInfo, hw.CurrentPanelTemperValue, m_PanelActualMode),
                m_DeviceWarning
            };
            for (int i = 0; i < lines.Length; i++)
            {
                m_PnlDeviceState.Controls[i].Text = lines[i];
            }
        }

        /// <summary>A value the device has not reported yet (below 0) shows as --.</summary>
        private static string Level(float value, string unit)
        {
            return value < 0 ? "--" : value.ToString(CultureInfo.InvariantCulture) + unit;
        }

        private void Agent_AECDoseChanged(float dose)
        {
            m_AECDose = dose;
            Agent_DeviceStateChanged(dose);
        }

        private void Agent_UpdateXWindowOnInfo(string status, string info)
        {
            m_XWindowOnInfo = info;
            Agent_DeviceStateChanged(info);
        }

        private void Agent_PanelActualModeChanged(bool enable)
        {
            m_PanelActualMode = enable ? "on" : "off";
            Agent_DeviceStateChanged(enable);
        }

        private void ShowDeviceWarning(string warning)
        {
            m_DeviceWarning = warning ?? string.Empty;
            Agent_DeviceStateChanged(warning);
        }

        private void Agent_HWGenOffWarning(string offWarning)
        {
            ShowDeviceWarning(string.Empty);
        }

        private void Agent_DeviceWarningCleared()
        {
            ShowDeviceWarning(string.Empty);
        }

        private void Agent_DualAcquisitedZeroImage(string info)
        {
            ShowDeviceWarning("Dual energy: the detector gave an empty image");
        }

        /// <summary>
        /// As the error's action says: LOG stays in the log, PROMPT shows on the warning line, and
        /// MSGBOX there too, beside the agent's message box whose OK starts the recovery.
        /// </summary>
        private void Agent_NotifyDetectorError(string error, HARDWAREMESSAGE.BELROREL_MSG_ACTION action)
        {
            if (action != HARDWAREMESSAGE.BELROREL_MSG_ACTION.LOG)
            {
                ShowDeviceWarning(error);
            }
        }

        /// <summary>
        /// The detector holds the last image: on OK (asked on the screen's thread) it is
        /// recovered, and comes as the image of the selected view.
        /// </summary>
        private void Agent_RecoverLastImage(string info)
        {
            BeginInvoke(new Action(() =>
            {
                if (MsgBox.ShowOkOrCancel(this, string.Format("The detector holds the last image ({0}). Recover it?", info), Name))
                {
                    HardwareAgent.Instance.HW_RecoverLastImage();
                }
            }));
        }

        #endregion

        #region Mediator

        /// <summary>
        /// The device's image, sequence and generator values and the refresh notifications, handed
        /// to the screen on its thread in the order they came.
        /// </summary>
        private class ExamScreenMediator : Mediator
        {
            public new const string NAME = "ExamScreenMediator";

            private readonly ExamScreen m_Screen;

            public ExamScreenMediator(ExamScreen screen)
                : base(NAME)
            {
                m_Screen = screen;
            }

            public override IList<string> ListNotificationInterests()
            {
                return new List<string>
                {
                    HW_NotificationType.NT_PANEL_INFO_PANEL_DATA_LEVEL, HW_NotificationType.NT_HW_SEQUENCE,
                    HW_NotificationType.NT_GEN_PARAM_KV, HW_NotificationType.NT_GEN_PARAM_MA,
                    HW_NotificationType.NT_GEN_PARAM_MS, HW_NotificationType.NT_GEN_PARAM_MAS,
                    NotificationType.NT_RefreshExamFromWork, NotificationType.NT_RefreshExamFromProcess,
                    NotificationType.NT_RefreshExamFromReview, NotificationType.NT_RefreshExamFromPrint,
                    NotificationType.NT_RefreshExamFromQueue, NotificationType.NT_RefreshExamFromStitch,
                    NotificationType.NT_RefreshExamFromDualEnergy
                };
            }

            public override void HandleNotification(INotification notification)
            {
                if (m_Screen.IsHandleCreated && !m_Screen.IsDisposed)
                {
                    m_Screen.BeginInvoke(new Action<string, object>(m_Screen.TakeNotification), notification.Name, notification.Body);
                }
            }
        }

        /// <summary>
        /// A fault of a job that a notification runs is logged, as the agents log theirs, and
        /// does not reach the message loop.
        /// </summary>
        private void TakeNotification(string name, object body)
        {
            try
            {
                switch (name)
                {
                    case HW_NotificationType.NT_PANEL_INFO_PANEL_DATA_LEVEL:
                        RunJob(() => TakeImage((BELROREL_IMAGE_INFO)body));
                        break;
                    case HW_NotificationType.NT_HW_SEQUENCE:
                        m_LblSequence.Text = body as string;
                        break;
                    case HW_NotificationType.NT_GEN_PARAM_KV:
                    case HW_NotificationType.NT_GEN_PARAM_MA:
                    case HW_NotificationType.NT_GEN_PARAM_MS:
                    case HW_NotificationType.NT_GEN_PARAM_MAS:
                        SetGeneratorValue(name, body);
                        break;
                    case NotificationType.NT_RefreshExamFromDualEnergy:
                        if (m_DualEnergyParameter != null)
                        {
                            new DualEnergyAgent().SaveDualImage(m_DualEnergyParameter);
                        }
                        RefreshViewers(false);
                        break;
                    default:
                        RefreshViewers(false);
                        break;
                }
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), strLogSource);
            }
        }

        #endregion
    }
}
