/*
 * Drives one raw exposure through the image-processing control. Read pushes the current work,
 * technique, panel, collimator and image data into the control; Save accepts the processed image
 * and Cancel rejects it. Both outcomes update the local image record, pass the file to
 * physical-exam output and clear the control's process parameters. The mEditPostAPR flag links the
 * steps: UpdateTechnicalParam sets it, Read then leaves the edited technique alone, and a
 * completed Save or Cancel resets it. For dual-energy studies, each Read consumes one queued
 * parameter set from WorkFlow, and DualEnergySave opens a companion "B" file and runs Save on it.
 */
using System;
using System.IO;
using Belrorel.Library.DataModel;
using Belrorel.Library.DataModel.XmlEntity.Protocol;

namespace Belrorel.Library.MVC
{
    public class RawImageAgent:BaseImageAgent
    {
        public RawImageAgent(ImageProc.ImageProcControl ctrl, BELROREL_PROCESS_PARAMETER parameter)
            : base(ctrl, parameter)
        {
        }

        /// <summary>
        /// The steps run in a set order: shutter reset, dual-energy parameters, context setters,
        /// the full image, then the post-exposure technique and the patient name.
        /// </summary>
        public override void Read()
        {
            Loggers.LogForWorkFlow.info("----------- Read Image ------------", strLogSource);
            // This agent only handles images without a file list; any non-null ImageFileList
            // throws before the control is touched.
            if (m_ProcessParameter.ImageFileList != null)
            {
                throw new Exception("You should only use RawImageAgent instance for images came from Exam window; \r\n                        please use corresponding BaseImageAgent instance.");
            }
            // Runs first; the reserve shutter is cancelled at most once per study ID (see
            // CancelReserveShutter).
            CancelReserveShutter();
            #region 由上一次双能结果参数传入下次协议参数
            if (ExamAgent.Instance.IsDualEnergyStudy(ExamAgent.Instance.CurrentWork))
            {
                // Each call takes the head of DualEnergy_ParameterList. It broadcasts that set's
                // generator values as NT_GEN_PARAM_* notifications, copies them into both
                // WorkFlow's technique and this parameter's technique, and then removes the set.
                // With two sets queued, the first Read uses set 0 and the next Read uses what was
                // set 1.
                if (WorkFlow.Instance.DualEnergy_ParameterList != null && WorkFlow.Instance.DualEnergy_ParameterList.Count > 0)
                {
                    Loggers.LogForWorkFlow.info("Send DualEnergy Parameter List", strLogSource);
                    MyFacade.getInstance().SendNotification("NT_GEN_PARAM_WS", WorkFlow.Instance.DualEnergy_ParameterList[0].nWS);
                    MyFacade.getInstance().SendNotification("NT_GEN_PARAM_ET", WorkFlow.Instance.DualEnergy_ParameterList[0].nET);
                    MyFacade.getInstance().SendNotification("NT_GEN_PARAM_FO", WorkFlow.Instance.DualEnergy_ParameterList[0].nFO);
                    MyFacade.getInstance().SendNotification("NT_GEN_PARAM_FI", WorkFlow.Instance.DualEnergy_ParameterList[0].nAECFieldSel);
                    MyFacade.getInstance().SendNotification("NT_GEN_PARAM_FN", WorkFlow.Instance.DualEnergy_ParameterList[0].fAECDensity);
                    MyFacade.getInstance().SendNotification("NT_GEN_PARAM_KV", WorkFlow.Instance.DualEnergy_ParameterList[0].fKV);
                    MyFacade.getInstance().SendNotification("NT_GEN_PARAM_MA", WorkFlow.Instance.DualEnergy_ParameterList[0].fMA);
                    MyFacade.getInstance().SendNotification("NT_GEN_PARAM_MS", WorkFlow.Instance.DualEnergy_ParameterList[0].fMS);
                    MyFacade.getInstance().SendNotification("NT_GEN_PARAM_MAS", WorkFlow.Instance.DualEnergy_ParameterList[0].fMAS);
                    MyFacade.getInstance().SendNotification("NT_GEN_PARAM_AT", WorkFlow.Instance.DualEnergy_ParameterList[0].fPostMS);
                    MyFacade.getInstance().SendNotification("NT_GEN_PARAM_AP", WorkFlow.Instance.DualEnergy_ParameterList[0].fPostMAS);
                    MyFacade.getInstance().SendNotification("NT_GEN_PARAM_DAP", WorkFlow.Instance.DualEnergy_ParameterList[0].fDAP);

                    // The post-exposure time and mAs (fPostMS, fPostMAS), not the planned MS and
                    // MAS, become the technique's fmS and fFMA.
                    WorkFlow.Instance.CurrentTechnical.nKVP = WorkFlow.Instance.DualEnergy_ParameterList[0].fKV;
                    WorkFlow.Instance.CurrentTechnical.fmS = WorkFlow.Instance.DualEnergy_ParameterList[0].fPostMS;
                    WorkFlow.Instance.CurrentTechnical.fmA = WorkFlow.Instance.DualEnergy_ParameterList[0].fMA;
                    WorkFlow.Instance.CurrentTechnical.fFMA = WorkFlow.Instance.DualEnergy_ParameterList[0].fPostMAS;

                    m_ProcessParameter.CurrentTechnical.nKVP = WorkFlow.Instance.DualEnergy_ParameterList[0].fKV;
                    m_ProcessParameter.CurrentTechnical.fmS = WorkFlow.Instance.DualEnergy_ParameterList[0].fPostMS;
                    m_ProcessParameter.CurrentTechnical.fmA = WorkFlow.Instance.DualEnergy_ParameterList[0].fMA;
                    m_ProcessParameter.CurrentTechnical.fFMA = WorkFlow.Instance.DualEnergy_ParameterList[0].fPostMAS;

                    // Removing the set only after it has been copied keeps the list working as a
                    // queue; without this step every Read would reuse the same set.
                    WorkFlow.Instance.DualEnergy_ParameterList.RemoveAt(0);
                }
            }
            #endregion
            //从UI进来的系统，把collimator_zero 的值传给AEC
            Loggers.LogForWorkFlow.info(String.Format("SetCollimatorCenterInfo -> fCenterX: {0}，fCenterY: {1}", WorkFlow.Instance.Collimator_Zero.fWidth, WorkFlow.Instance.Collimator_Zero.fHeight), strLogSource);
            // The width and height of Collimator_Zero are passed as the centre X and Y, as the log
            // line labels them.
            m_ImgProcCtrl.SetCollimatorCenterInfo(WorkFlow.Instance.Collimator_Zero.fWidth, WorkFlow.Instance.Collimator_Zero.fHeight);

            // The storage path is WorkFlow's PPacsImagePath, and it is given for all four file
            // paths of the control.
            string imagepath = GetImageStoragePath();
            Loggers.LogForWorkFlow.info(String.Format("SetFilePath -> Image: {0}", imagepath), strLogSource);
            m_ImgProcCtrl.SetFilePath(imagepath, imagepath, imagepath, imagepath);

            // An empty or null workstation is replaced by UNKOWN_STATION in both string and
            // integer form, so the parameter-file lookup below always gets a non-empty value.
            if (String.IsNullOrEmpty(m_ProcessParameter.CurrentTechnical.strWorkStation))
            {
                m_ProcessParameter.CurrentTechnical.strWorkStation = ((int)BELROREL_WORKSTATION.UNKOWN_STATION).ToString();
                m_ProcessParameter.CurrentTechnical.nWorkStation = (int)BELROREL_WORKSTATION.UNKOWN_STATION;
            }
            Loggers.LogForWorkFlow.info(String.Format("Workstation: {0}", m_ProcessParameter.CurrentTechnical.strWorkStation), strLogSource);

            // The image-processing parameter XML is chosen by the workstation string.
            var configFileName = ConfigManager.GetImgProcParameterFileByWorkstation(m_ProcessParameter.CurrentTechnical.strWorkStation);
            Loggers.LogForWorkFlow.info(String.Format("SetImageProParamXMLFilename -> Image: {0}", configFileName), strLogSource);
            m_ImgProcCtrl.SetImageProParamXMLFilename(configFileName);
            Loggers.LogForWorkFlow.debug("SetWorkInfo -> Image", strLogSource);
            // The context setters for work, view, series, technique, panel, software and
            // collimator all run before SetFullImage, which passes the image together with its EXI
            // and ROI.
            m_ImgProcCtrl.SetWorkInfo(m_ProcessParameter.Work, m_ProcessParameter.WorkRef);
            Loggers.LogForWorkFlow.debug("SetProceView -> Image", strLogSource);
            m_ImgProcCtrl.SetProceView(m_ProcessParameter.ProcedureView);
            Loggers.LogForWorkFlow.debug("SetSeriesImage -> Image", strLogSource);
            m_ImgProcCtrl.SetSeriesImage(m_ProcessParameter.SeriesImage);
            Loggers.LogForWorkFlow.debug("SetCurrentTech -> Image", strLogSource);
            m_ImgProcCtrl.SetCurrentTech(m_ProcessParameter.CurrentTechnical);
            Loggers.LogForWorkFlow.debug("SetPanelInfo -> Image", strLogSource);
            m_ImgProcCtrl.SetPanelInfo(m_ProcessParameter.PanelInfo);
            Loggers.LogForWorkFlow.debug("SetSoftWare -> Image", strLogSource);
            m_ImgProcCtrl.SetSoftWare(m_ProcessParameter.SoftwareInfo);
            Loggers.LogForWorkFlow.debug("SetCollimatorInfo -> Image", strLogSource);
            m_ImgProcCtrl.SetCollimatorInfo(m_ProcessParameter.Collimator);
            Loggers.LogForWorkFlow.info("SetFullImage -> Image...", strLogSource);
            m_ImgProcCtrl.SetFullImage(m_ProcessParameter.ImageInfo, m_ProcessParameter.EXI, m_ProcessParameter.ROI);
            Loggers.LogForWorkFlow.info("SetFullImage -> Image done", strLogSource);
        
            // In post-APR edit mode this whole block is skipped, so the technique sent above is
            // the edited one and the post-exposure values stay untouched.
            if (!mEditPostAPR)
            {
                // Any exception inside this block is swallowed, so a failure here still leaves the
                // image loaded and UpdatePatientName still runs.
                try
                {
                    if (!ExamAgent.Instance.IsDualEnergyStudy(ExamAgent.Instance.CurrentWork))
                    {
                        // With IsHideAPR, WorkFlow's shared technique is overwritten with -1001
                        // and empty strings before the post values are read. A post value of -1
                        // then yields -1001: for example, CurrentMAPost = -1 sets fmA to -1001.
                        if (Constants.IsHideAPR)
                        {
                            WorkFlow.Instance.CurrentTechnical.nKVP = -1001;
                            WorkFlow.Instance.CurrentTechnical.fmS = -1001;
                            WorkFlow.Instance.CurrentTechnical.fmA = -1001;
                            WorkFlow.Instance.CurrentTechnical.fFMA = -1001;
                            WorkFlow.Instance.CurrentTechnical.fDAP = -1001;
                            WorkFlow.Instance.CurrentTechnical.nAECDensity = -1001;
                            WorkFlow.Instance.CurrentTechnical.strWorkStation = string.Empty;
                            WorkFlow.Instance.CurrentTechnical.strGrid = string.Empty;
                            WorkFlow.Instance.CurrentTechnical.nSID = -1001;
                        }
                        // A value of -1 means no post-exposure value. For example, CurrentMAPost =
                        // 12.5 sets fmA to 12.5, while -1 keeps WorkFlow's fmA.
                        m_ProcessParameter.CurrentTechnical.fmA = WorkFlow.Instance.CurrentMAPost == -1 ? WorkFlow.Instance.CurrentTechnical.fmA : WorkFlow.Instance.CurrentMAPost;
                        m_ProcessParameter.CurrentTechnical.fmS = WorkFlow.Instance.CurrentMSPost == -1 ? WorkFlow.Instance.CurrentTechnical.fmS : WorkFlow.Instance.CurrentMSPost;
                        m_ProcessParameter.CurrentTechnical.fFMA = WorkFlow.Instance.CurrentMASPost == -1 ? WorkFlow.Instance.CurrentTechnical.fFMA : WorkFlow.Instance.CurrentMASPost;
                        Loggers.LogForWorkFlow.debug(string.Format("SetHWCurrentTech -> Image CurrentMA{0},CurrentMS{1},CurrentMAS{2}",
                                                                    m_ProcessParameter.CurrentTechnical.fmA, m_ProcessParameter.CurrentTechnical.fmS, m_ProcessParameter.CurrentTechnical.fFMA), strLogSource);
                        // The technique is sent a second time, with update-info mode switched on
                        // for this call only.
                        m_ImgProcCtrl.SetEnableUpdateInfoMode(true);
                        m_ImgProcCtrl.SetCurrentTech(m_ProcessParameter.CurrentTechnical);
                        m_ImgProcCtrl.SetEnableUpdateInfoMode(false);

                       // Resetting the post values to -1 makes the next Read fall back to
                       // WorkFlow's technique unless new post values are set in between.
                       WorkFlow.Instance.CurrentMAPost = -1;
                       WorkFlow.Instance.CurrentMSPost = - 1;
                       WorkFlow.Instance.CurrentMASPost = -1;
                    }
                }
                catch { }
            }
            UpdatePatientName();
        }

        #region Overrides of BaseImageAgent

        /// <summary>
        /// Raises MarkOutOfShutterException when the control reports 1 for a mark outside the
        /// shutter, unless Exam_AutoAcceptImage is yes. That throw happens before anything is
        /// cleared, so mEditPostAPR survives a refused save.
        /// </summary>
        public override string Save()
        {
            if (m_ImgProcCtrl.IS_MarkOutOfShutter() == 1 && !ConfigManager.WorkFlowConfig["Exam_AutoAcceptImage"].Ex_IsYes())
                throw new MarkOutOfShutterException();

            Loggers.LogForWorkFlow.info("AcceptImageProcess -> Image...", strLogSource);
            // The control returns the accepted file's path. The database, archive, post-APR and
            // audit steps run only if that file exists, but the control is cleared and the edit
            // flag reset either way.
            string filePath = m_ImgProcCtrl.AcceptImageProcess();
            Loggers.LogForWorkFlow.info("AcceptImageProcess -> Image done", strLogSource);
            Loggers.LogForWorkFlow.info(String.Format("Accepted Image: {0}", filePath), strLogSource);

            if (File.Exists(filePath))
            {
                // 更新 Local Image 记录
                m_ProcessParameter.LocalImage.ImageFileName = filePath;
                m_ProcessParameter.LocalImage.ImageStatus = "ACCEPT";
                m_ProcessParameter.LocalImage.Reserve4 = "NORMAL";
                Loggers.LogForWorkFlow.info(String.Format("UpdateLocalImage -> DB: {0}", m_ProcessParameter.LocalImage.PrimarySopUID), strLogSource);
                m_ViewProxy.UpdateLocalImage(m_ProcessParameter.LocalImage);

                // 归档通过后的图像，但是保留图像
                Loggers.LogForWorkFlow.info(String.Format("Archive image file -> PPACS: {0}", filePath), strLogSource);
                m_DicomProxy.PPACS_Send(filePath);
                CommonMethods.Instance.PhysicalExam_OutputFile(filePath);
                // In post-APR edit mode the stored view takes the values of the saved DICOM header,
                // so the database matches the edited technique.
                if (mEditPostAPR)
                {
                    BELROREL_VIEW view = m_ViewProxy.GetView(m_ProcessParameter.LocalImage.SeriesInstanceUID);
                    // The view record is filled from the header of the file just accepted.
                    DicomDataSet.ReadFile(filePath, null, null, view, null);
                    Loggers.LogForWorkFlow.info(String.Format("Edit POSTAPR. UpdateView -> DB: {0}", view.SeriesInstanceUID), strLogSource);
                    m_ViewProxy.UpdateView(view);
                }
                // Rec audit: Acquisition image successful
                AuditAgent.Instance.AcquisitionImageSuccessful(
                    m_ProcessParameter.LocalImage.PrimarySopUID,
                    string.Format("PID: {0}", m_ProcessParameter.Work.PatientID));
            }
            else
            {
                Loggers.LogForWorkFlow.error(String.Format("Accepted image not exist: {0}", filePath), strLogSource);
            }

            Loggers.LogForWorkFlow.debug("ClearProcessParm -> Image", strLogSource);
            m_ImgProcCtrl.ClearProcessParm();
            mEditPostAPR = false;

            return filePath;
        }

        /// <summary>
        /// Marks a post-APR edit: Read keeps the edited technique and Save takes the view record
        /// from the saved header.
        /// </summary>
        public override void UpdateTechnicalParam()
        {
            mEditPostAPR = true;
        }

        /// <summary>
        /// Always throws; raw images have no save-as path.
        /// </summary>
        public override string SaveAs()
        {
            throw new Exception("We don't have SaveAs function for raw images");
        }

        /// <summary>
        /// Unlike Save, a mark outside the shutter blocks rejection regardless of
        /// Exam_AutoAcceptImage. At least one reason is required: reason[0] is logged and stored as
        /// the comment, and an empty array throws IndexOutOfRangeException after RejectImageProcess
        /// has run but before the control is cleared.
        /// </summary>
        public override void Cancel(params string[] reason)
        {
            if (m_ImgProcCtrl.IS_MarkOutOfShutter() == 1)
                throw new MarkOutOfShutterException();

            Loggers.LogForWorkFlow.info("RejectImageProcess -> Image...", strLogSource);
            string filePath = m_ImgProcCtrl.RejectImageProcess();
            Loggers.LogForWorkFlow.info("RejectImageProcess -> Imag done", strLogSource);
            Loggers.LogForWorkFlow.info(String.Format("Rejected Image File: {0}", filePath), strLogSource);
            Loggers.LogForWorkFlow.debug(String.Format("Reject Reason: {0}", reason[0]), strLogSource);

            if (File.Exists(filePath))
            {
                // 更新 Local Image 记录
                m_ProcessParameter.LocalImage.ImageFileName = filePath;
                m_ProcessParameter.LocalImage.Comments = reason[0];
                m_ProcessParameter.LocalImage.ImageStatus = "REJECT";
                m_ProcessParameter.LocalImage.Reserve4 = "NORMAL";
                Loggers.LogForWorkFlow.info(String.Format("UpdateLocalImage -> DB: {0}", m_ProcessParameter.LocalImage.PrimarySopUID), strLogSource);
                m_ViewProxy.UpdateLocalImage(m_ProcessParameter.LocalImage);

                // 输出 Physical Exam Image
                CommonMethods.Instance.PhysicalExam_OutputFile(filePath);
            }
            else
            {
                Loggers.LogForWorkFlow.error(String.Format("Rejected image file not exist: {0}", filePath), strLogSource);
            }

            Loggers.LogForWorkFlow.debug("ClearProcessParm -> Image", strLogSource);
            m_ImgProcCtrl.ClearProcessParm();
            // Cancel refreshes the patient name after clearing; Save does not.
            UpdatePatientName();
            mEditPostAPR = false;
        }

        #endregion

        #region Overrides of BaseImageAgent

        public override string GetImageStoragePath()
        {
            try
            {
                return WorkFlow.Instance.PPacsImagePath;
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), strLogSource);
                return WorkFlow.Instance.PPacsImagePath;
            }
        }

        #endregion

        /// <summary>
        /// Static, so every RawImageAgent shares it: a new agent for the same study does not cancel
        /// the reserve shutter again.
        /// </summary>
        private static string _previousStudyId = "";
        private bool mEditPostAPR = false;

        /// <summary>
        /// Skips when there is no parameter, no work, or the study ID equals the last one seen.
        /// Reading twice in study S cancels once, and switching to study T cancels again.
        /// </summary>
        private void CancelReserveShutter()
        {
            // can't remove "Reserve Shutter" until we remove "ReadRawImage();", and the capture in exam view by event
            if (m_ProcessParameter == null || m_ProcessParameter.Work == null || m_ProcessParameter.Work.StudyID == _previousStudyId)
                return;
            _previousStudyId = m_ProcessParameter.Work.StudyID;
            Loggers.LogForWorkFlow.debug("CancelReserveShutter -> Image", strLogSource);
            m_ImgProcCtrl.CancelReserveShutter();
        }

        #region  Overrides of BaseImageAgent

        /// <summary>
        /// Needs a non-null, non-empty ImageFileList because it reads element 0. The "B" file is
        /// processed only if it exists, and "1" is returned in both cases. If GetDirectoryName
        /// returns null, the empty string makes the B path relative.
        /// </summary>
        public override string DualEnergySave()
        {
            Loggers.LogForWorkFlow.info("................................Dual Energy ExImage Process.....................................................", strLogSource);
            // The "B" file name is built in the folder of the first list file. For example,
            // "C:\img\1.dcm" gives "C:\img\1B.dcm".
            string dcmBPath = Path.Combine(Path.GetDirectoryName(m_ProcessParameter.ImageFileList[0]) ?? string.Empty, Path.GetFileNameWithoutExtension(m_ProcessParameter.ImageFileList[0]) + "B.dcm");
            // 是否是dcmb存在
            if (File.Exists(dcmBPath))
            {
                Loggers.LogForWorkFlow.info(String.Format("Image file: {0}", dcmBPath), strLogSource);
                // The path returned by Save is dropped here; the caller only sees "1".
                DualEnergyImageProcess(dcmBPath);
                
            }
            return "1";
           
        }

        private void DualEnergyImageProcess(string dcmpath)
        {
            Loggers.LogForWorkFlow.info("OpenDicomFile -> Image...", strLogSource);
            // The B path passed in is opened. Then Save runs the normal
            // accept flow on it.
            m_ImgProcCtrl.OpenDicomFile(dcmpath);
            Loggers.LogForWorkFlow.info("OpenDicomFile -> Image done", strLogSource);
            // The workstation is read from the opened file through the control, not from the
            // process parameter, to choose the parameter file before saving.
            UpdatePatientName();
            Loggers.LogForWorkFlow.info(String.Format("Workstation: {0}", m_ImgProcCtrl.WorkStation), strLogSource);
            var configFileName = ConfigManager.GetImgProcParameterFileByWorkstation(m_ImgProcCtrl.WorkStation);
            Loggers.LogForWorkFlow.info(String.Format("SetImageProParamXMLFilename -> Image: {0}", configFileName), strLogSource);
            m_ImgProcCtrl.SetImageProParamXMLFilename(configFileName);
            // Any MarkOutOfShutterException thrown by Save passes straight out of DualEnergySave.
            Save();

        }

        #endregion
    }

}
