/*
 * Hosts an image processing control, created in Initialize, and forwards the IViewImage operations
 * to it, logging most calls under one source tag. Initialize docks the control and gives it its
 * XML configuration and icon paths. It also registers the control in WorkFlow.ImgProcCtrl if no
 * control is registered there yet. ReadRawImage and ReadDcmImage load an image with its work, view
 * and exposure data; accept, update, save-as and reject then write the processed image, clear the
 * processing parameters and hand the resulting file to CommonMethods. The remaining members drive
 * histogram, shutter, mask, mark, rotation, flip, zoom and window settings. Initialize must run
 * before any other member, because they all use the inner control, which stays null until then.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ImageProc;
using Belrorel.Library.DataModel;
using Belrorel.Library.DataModel.XmlEntity.Protocol;

namespace Belrorel.Library.MVC.UI
{
    public partial class ImageProcessControl : UserControl, IViewImage
    {
        /// <summary>
        /// Passed as the source argument of every log call in this class, so all its entries share
        /// one tag.
        /// </summary>
        private const string StrLogSource = "ImageProcessControl";

        /// <summary>
        /// Stays null until Initialize runs; every other member dereferences it, so calling them
        /// earlier throws NullReferenceException.
        /// </summary>
        private ImageProcControl m_ImgProcCtrl = null;

        /// <summary>
        /// Not raised in this class. CustomSymphony(Control, Rectangle) combines the handlers
        /// attached at that moment into FrmAdjustParameter.OnAdjustParameterCompleted. Handlers
        /// added to this event afterwards are not carried over.
        /// </summary>
        public event Action OnCustomSymphonyCompleted;

        /// <summary>
        /// Builds only the empty designer layout; the image control is added in Initialize.
        /// </summary>
        public ImageProcessControl()
        {
            InitializeComponent();
        }

        public void Initialize()
        {
            m_ImgProcCtrl = new ImageProcControl();
            // Fill docking makes the inner control cover the whole user control and follow its
            // size.
            m_ImgProcCtrl.Dock = DockStyle.Fill;
            m_ImgProcCtrl.Name = "m_ImgProcCtrl";
            this.Controls.Add(m_ImgProcCtrl);

            Loggers.LogForWorkFlow.info("Initialize image...", StrLogSource);

            Loggers.LogForWorkFlow.info(string.Format("SetXmlFilePath -> Image: ({0}ImageProcControl.xml,{1}DicomFileConfigure.xml,{2}ImageShowTag.xml)"
                , WorkFlow.Instance.AppConfigPath, WorkFlow.Instance.AppConfigPath, WorkFlow.Instance.AppConfigPath), StrLogSource);
            // The three file names are appended directly to AppConfigPath with no separator, so
            // that path must already end with one.
            m_ImgProcCtrl.SetXmlFilePath(string.Format("{0}ImageProcControl.xml", WorkFlow.Instance.AppConfigPath)
                , string.Format("{0}DicomFileConfigure.xml", WorkFlow.Instance.AppConfigPath)
                , string.Format("{0}ImageShowTag.xml", WorkFlow.Instance.AppConfigPath));

            // Path.Combine builds StartupPath\Theme\AppIcon, and a separator is appended so the
            // inner control receives a folder path ending in a separator, the same form as
            // AppConfigPath.
            string strLocalPath = System.IO.Path.Combine(Application.StartupPath, "Theme", "AppIcon") + System.IO.Path.DirectorySeparatorChar;
            Loggers.LogForWorkFlow.info(string.Format("SetLocalPath -> Image: {0}", strLocalPath), StrLogSource);
            m_ImgProcCtrl.SetLocalPath(strLocalPath);

            // Only the first control created gets registered; if more instances of this class are
            // created, WorkFlow.ImgProcCtrl keeps pointing at the first one.
            if (WorkFlow.ImgProcCtrl == null)
            {
                WorkFlow.ImgProcCtrl = m_ImgProcCtrl;
            }

            Loggers.LogForWorkFlow.info("Initialize image done", StrLogSource);
        }

        #region IViewImage Members

        /// <summary>
        /// Pushes all exposure data into the inner control in a fixed order. The steps are: storage
        /// path, workstation, parameter file, work and view data, then the full image, and finally
        /// a second technical update carrying the post-exposure mA, ms and mAs. It also writes back
        /// into processParameter: a default workstation, WorkRef and the three current values.
        /// </summary>
        public void ReadRawImage(BELROREL_PROCESS_PARAMETER processParameter)
        {
            Loggers.LogForWorkFlow.info("Read Image...", StrLogSource);

            // The overload taking a work ignores its argument and returns
            // WorkFlow.Instance.PPacsImagePath; that one folder is used for all four file path
            // slots.
            string strImageStoragePath = GetImageStoragePath(processParameter.Work);
            Loggers.LogForWorkFlow.info(string.Format("SetFilePath -> Image: {0}", strImageStoragePath), StrLogSource);
            m_ImgProcCtrl.SetFilePath(strImageStoragePath, strImageStoragePath, strImageStoragePath, strImageStoragePath);

            // if workstation is empty, default visible body part
            if (string.IsNullOrEmpty(processParameter.CurrentTechnical.strWorkStation))
            {
                // The string and numeric forms are set together so that both describe CHEST. This
                // must happen before the lookup below, which selects the parameter file by the
                // workstation string.
                processParameter.CurrentTechnical.strWorkStation = BELROREL_WORKSTATION.CHEST.ToString();
                processParameter.CurrentTechnical.nWorkStation = (int)BELROREL_WORKSTATION.CHEST;
            }
            Loggers.LogForWorkFlow.info(string.Format("Workstation: {0}", processParameter.CurrentTechnical.strWorkStation), StrLogSource);

            string strImgProcParameterFile = ConfigManager.GetImgProcParameterFileByWorkstation(processParameter.CurrentTechnical.strWorkStation);
            Loggers.LogForWorkFlow.info(string.Format("SetImageProParamXMLFilename -> Image: {0}", strImgProcParameterFile), StrLogSource);
            m_ImgProcCtrl.SetImageProParamXMLFilename(strImgProcParameterFile);

            Loggers.LogForWorkFlow.debug("SetWorkInfo -> Image", StrLogSource);

            // Copies WorkRef from the work into the parameter object, so the two values passed to
            // SetWorkInfo agree.
            processParameter.WorkRef = processParameter.Work.WorkRef;

            m_ImgProcCtrl.SetWorkInfo(processParameter.Work, processParameter.WorkRef);

            Loggers.LogForWorkFlow.debug("SetProceView -> Image", StrLogSource);
            m_ImgProcCtrl.SetProceView(processParameter.ProcedureView);

            Loggers.LogForWorkFlow.debug("SetSeriesImage -> Image", StrLogSource);
            m_ImgProcCtrl.SetSeriesImage(processParameter.SeriesImage);

            Loggers.LogForWorkFlow.debug("SetCurrentTech -> Image", StrLogSource);
            m_ImgProcCtrl.SetCurrentTech(processParameter.CurrentTechnical);

            Loggers.LogForWorkFlow.debug("SetPanelInfo -> Image", StrLogSource);
            m_ImgProcCtrl.SetPanelInfo(processParameter.PanelInfo);

            Loggers.LogForWorkFlow.debug("SetSoftWare -> Image", StrLogSource);
            m_ImgProcCtrl.SetSoftWare(processParameter.SoftwareInfo);

            Loggers.LogForWorkFlow.debug("SetCollimatorInfo -> Image", StrLogSource);
            m_ImgProcCtrl.SetCollimatorInfo(processParameter.Collimator);

            Loggers.LogForWorkFlow.info("SetFullImage -> Image...", StrLogSource);
            // Runs after every descriptive setter above, so the image is loaded with the work,
            // view, technical, panel, software and collimator data already in place.
            m_ImgProcCtrl.SetFullImage(processParameter.ImageInfo, processParameter.EXI, processParameter.ROI);
            Loggers.LogForWorkFlow.info("SetFullImage -> Image done", StrLogSource);

            // The empty catch swallows any failure in this block. The image stays loaded and "Read
            // Image done" is still logged. If the failure happens before the reset at the end, the
            // post values keep their current values.
            try
            {
                // This changes the shared WorkFlow.Instance.CurrentTechnical, not
                // processParameter. Exposure fields become -1001, and the workstation and grid
                // become empty.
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

                // A post value of -1 means no value was captured, so the value is taken from
                // WorkFlow.Instance.CurrentTechnical. For example, CurrentMAPost = 200 gives fmA =
                // 200. With CurrentMAPost = -1 and IsHideAPR set, fmA becomes -1001.
                processParameter.CurrentTechnical.fmA = WorkFlow.Instance.CurrentMAPost == -1 ? WorkFlow.Instance.CurrentTechnical.fmA : WorkFlow.Instance.CurrentMAPost;
                processParameter.CurrentTechnical.fmS = WorkFlow.Instance.CurrentMSPost == -1 ? WorkFlow.Instance.CurrentTechnical.fmS : WorkFlow.Instance.CurrentMSPost;
                processParameter.CurrentTechnical.fFMA = WorkFlow.Instance.CurrentMASPost == -1 ? WorkFlow.Instance.CurrentTechnical.fFMA : WorkFlow.Instance.CurrentMASPost;
                Loggers.LogForWorkFlow.debug(string.Format("SetHWCurrentTech -> Image CurrentMA{0},CurrentMS{1},CurrentMAS{2}", processParameter.CurrentTechnical.fmA, processParameter.CurrentTechnical.fmS, processParameter.CurrentTechnical.fFMA), StrLogSource);
                // The second SetCurrentTech call is wrapped in update-info mode, switched on just
                // before it and off just after. SetProcedureInfo uses the same pattern when it
                // resends view data.
                m_ImgProcCtrl.SetEnableUpdateInfoMode(true);
                m_ImgProcCtrl.SetCurrentTech(processParameter.CurrentTechnical);
                m_ImgProcCtrl.SetEnableUpdateInfoMode(false);

                // Resets the post values to the "not captured" marker, so the next image does not
                // reuse them.
                WorkFlow.Instance.CurrentMAPost = -1;
                WorkFlow.Instance.CurrentMSPost = -1;
                WorkFlow.Instance.CurrentMASPost = -1;
            }
            catch { }

            Loggers.LogForWorkFlow.info("Read Image done", StrLogSource);
        }

        /// <summary>
        /// Only the first entry of ImageFileList is opened, and an empty list throws before
        /// anything is set. The storage folder is derived from that file's own directory, not from
        /// PPacsImagePath.
        /// </summary>
        public void ReadDcmImage(BELROREL_PROCESS_PARAMETER processParameter)
        {
            Loggers.LogForWorkFlow.info("Open Image...", StrLogSource);
            string strDcmFile = processParameter.ImageFileList[0];

            string strImageStoragePath = GetImageStoragePath(strDcmFile);
            Loggers.LogForWorkFlow.info(string.Format("SetFilePath -> Image: {0}", strImageStoragePath), StrLogSource);
            m_ImgProcCtrl.SetFilePath(strImageStoragePath, strImageStoragePath, strImageStoragePath, strImageStoragePath);

            Loggers.LogForWorkFlow.info("OpenDicomFile -> Image...", StrLogSource);
            m_ImgProcCtrl.OpenDicomFile(strDcmFile);
            Loggers.LogForWorkFlow.info(string.Format("Image file: {0}", strDcmFile), StrLogSource);
            Loggers.LogForWorkFlow.info("OpenDicomFile -> Image done", StrLogSource);

            Loggers.LogForWorkFlow.info(string.Format("Workstation: {0}", m_ImgProcCtrl.WorkStation), StrLogSource);
            // Must follow OpenDicomFile, because the workstation that selects the parameter file
            // is read back from the opened file through the inner control.
            string strImgProcParameterFile = ConfigManager.GetImgProcParameterFileByWorkstation(m_ImgProcCtrl.WorkStation);
            Loggers.LogForWorkFlow.info(string.Format("SetImageProParamXMLFilename -> Image: {0}", strImgProcParameterFile), StrLogSource);
            m_ImgProcCtrl.SetImageProParamXMLFilename(strImgProcParameterFile);
        }

        public string AcceptRawImage()
        {
            // When the inner control reports 1, a MarkOutOfShutterException is thrown before any
            // processing, and nothing is written or cleared. UpdateDcmImage, ImageSaveAs and
            // RejectRawImage apply the same check.
            if (m_ImgProcCtrl.IS_MarkOutOfShutter() == 1)
            {
                Loggers.LogForWorkFlow.warn("Mark out of shutter -> Image", StrLogSource);
                throw new MarkOutOfShutterException();
            }

            Loggers.LogForWorkFlow.info("Accept Image...", StrLogSource);

            Loggers.LogForWorkFlow.info("AcceptImageProcess -> Image...", StrLogSource);
            // The returned path is logged, passed to PhysicalExam_OutputFile and returned to the
            // caller.
            string strCurrentDcmFile = m_ImgProcCtrl.AcceptImageProcess();
            Loggers.LogForWorkFlow.info(string.Format("Image file: {0}", strCurrentDcmFile), StrLogSource);
            Loggers.LogForWorkFlow.info("AcceptImageProcess -> Image done", StrLogSource);

            Loggers.LogForWorkFlow.debug("ClearProcessParm -> Image", StrLogSource);
            // Processing parameters are cleared after the file is written, so the next image
            // starts without the adjustments made to this one.
            m_ImgProcCtrl.ClearProcessParm();

            Loggers.LogForWorkFlow.info("Accept Image done", StrLogSource);

            CommonMethods.Instance.PhysicalExam_OutputFile(strCurrentDcmFile);
            return strCurrentDcmFile;
        }

        public string UpdateDcmImage()
        {
            if (m_ImgProcCtrl.IS_MarkOutOfShutter() == 1)
            {
                Loggers.LogForWorkFlow.warn("Mark out of shutter -> Image", StrLogSource);
                throw new MarkOutOfShutterException();
            }

            Loggers.LogForWorkFlow.info("Save Image...", StrLogSource);

            Loggers.LogForWorkFlow.info("UpdateImageProcess -> Image...", StrLogSource);
            // Follows the accept sequence, but the inner control's update step writes the file.
            string strCurrentDcmFile = m_ImgProcCtrl.UpDateImageProcess();
            Loggers.LogForWorkFlow.info(string.Format("Image file: {0}", strCurrentDcmFile), StrLogSource);

            Loggers.LogForWorkFlow.info("UpdateImageProcess -> Image done", StrLogSource);

            Loggers.LogForWorkFlow.debug("ClearProcessParm -> Image", StrLogSource);
            m_ImgProcCtrl.ClearProcessParm();

            Loggers.LogForWorkFlow.info("Save Image done", StrLogSource);

            CommonMethods.Instance.PhysicalExam_OutputFile(strCurrentDcmFile);
            return strCurrentDcmFile;
        }

        /// <summary>
        /// Writes the processed image as a new instance with the given SOP UID beside the opened
        /// file and returns its series, SOP UIDs and file name (strReserve5).
        /// </summary>
        public BELROREL_SERIES_IMAGE ImageSaveAs(string sopUid)
        {
            if (m_ImgProcCtrl.IS_MarkOutOfShutter() == 1)
            {
                Loggers.LogForWorkFlow.warn("Mark out of shutter -> Image", StrLogSource);
                throw new MarkOutOfShutterException();
            }

            Loggers.LogForWorkFlow.info("SaveAsImageProcess -> Image...", StrLogSource);
            string strNewDcmFile = m_ImgProcCtrl.SaveAsImageProcess(sopUid);
            Loggers.LogForWorkFlow.info(string.Format("Image file: {0}", strNewDcmFile), StrLogSource);

            var view = new BELROREL_VIEW();
            var localImage = new BELROREL_LOCAL_IMAGE();
            // The new file is read back so the result carries the series UID and secondary SOP UID
            // actually stored in it. Only the view and local image objects are supplied; the first
            // two arguments are null.
            DicomDataSet.ReadFile(strNewDcmFile, null, null, view, localImage);

            Loggers.LogForWorkFlow.debug("ClearProcessParm -> Image", StrLogSource);
            m_ImgProcCtrl.ClearProcessParm();

            CommonMethods.Instance.PhysicalExam_OutputFile(strNewDcmFile);
            // strPrimarySopUID is the caller's sopUid as passed in, not a value read from the
            // file.
            return new BELROREL_SERIES_IMAGE
            {
                strSeriesInstanceUID = view.SeriesInstanceUID,
                strPrimarySopUID = sopUid,
                strSecondarySopUID = localImage.SecondarySopUID,
                strReserve5 = strNewDcmFile
            };
        }

        public string RejectRawImage(string reason)
        {
            if (m_ImgProcCtrl.IS_MarkOutOfShutter() == 1)
            {
                Loggers.LogForWorkFlow.warn("Mark out of shutter -> Image", StrLogSource);
                throw new MarkOutOfShutterException();
            }

            Loggers.LogForWorkFlow.info("Reject Image...", StrLogSource);

            Loggers.LogForWorkFlow.info("RejectImageProcess -> Image...", StrLogSource);
            // Same sequence as accept, with the inner control's reject step producing the file
            // that is then output and returned.
            string strCurrentDcmFile = m_ImgProcCtrl.RejectImageProcess();
            Loggers.LogForWorkFlow.info(string.Format("Image file: {0}", strCurrentDcmFile), StrLogSource);
            Loggers.LogForWorkFlow.info("RejectImageProcess -> Image done", StrLogSource);

            Loggers.LogForWorkFlow.debug("ClearProcessParm -> Image", StrLogSource);
            m_ImgProcCtrl.ClearProcessParm();

            Loggers.LogForWorkFlow.info("Reject Image done", StrLogSource);

            CommonMethods.Instance.PhysicalExam_OutputFile(strCurrentDcmFile);
            return strCurrentDcmFile;
        }

        /// <summary>
        /// Unlike accept, update and reject, this runs no shutter check and writes no file; it only
        /// discards the processing parameters.
        /// </summary>
        public void DiscardReprocess()
        {
            Loggers.LogForWorkFlow.debug("ClearProcessParm -> Image", StrLogSource);
            m_ImgProcCtrl.ClearProcessParm();
        }
        #endregion

        #region IViewImage tools

        public Control ShowHistogram(Point p, Size s, Control f)
        {
            Loggers.LogForWorkFlow.debug("SetHistogramIsShow -> Image: IsShow", StrLogSource);
            m_ImgProcCtrl.SetHistogramIsShow(HistViewShow.IsShow);
            Loggers.LogForWorkFlow.debug("SetHistogramLocation -> Image", StrLogSource);
            // The histogram is inset by 4 pixels on each side. For example, p = (10, 20) and s =
            // (200, 100) give location (14, 24) and size (192, 92). The control returned by the
            // inner control is passed back to the caller.
            return m_ImgProcCtrl.SetHistogramLocation(new Point(p.X + 4, p.Y + 4), new Size(s.Width - 8, s.Height - 8), f);
        }

        public void HideHistogram()
        {
            Loggers.LogForWorkFlow.debug("SetHistogramIsShow -> Image: NotShow", StrLogSource);
            m_ImgProcCtrl.SetHistogramIsShow(HistViewShow.NotShow);
        }

        public void RefreshHistogramLocation(Point p, Size s)
        {
            Loggers.LogForWorkFlow.debug("RefreshHistogramLocation -> Image", StrLogSource);
            // Unlike ShowHistogram, the point and size are passed on unchanged, with no 4-pixel
            // inset.
            m_ImgProcCtrl.RefreshHistogramLocation(p, s);
        }

        public bool IsESAMode()
        {
            // Compares the inner control's current mode. If it is in another mode, both IsESAMode
            // and IsSymphonyMode return false.
            return m_ImgProcCtrl.GetImageProcessMode() == ImageProcMode.ESA_MODE;
        }

        public bool IsSymphonyMode()
        {
            return m_ImgProcCtrl.GetImageProcessMode() == ImageProcMode.SYMPHONY_MODE;
        }

        public void ESAProcess()
        {
            Loggers.LogForWorkFlow.info("SetImageProcessMode -> Image: ESA", StrLogSource);
            m_ImgProcCtrl.SetImageProcessMode(ImageProcMode.ESA_MODE);
        }

        public void SymphonyProcess()
        {
            Loggers.LogForWorkFlow.info("SetImageProcessMode -> Image: Symphony", StrLogSource);
            m_ImgProcCtrl.SetImageProcessMode(ImageProcMode.SYMPHONY_MODE);
        }

        public void CustomSymphony()
        {
            Loggers.LogForWorkFlow.info("showsymphony -> Image", StrLogSource);
            // This overload uses the inner control's own symphony display; the overload below
            // opens the shared FrmAdjustParameter window.
            m_ImgProcCtrl.showsymphony();
        }

        public void CustomSymphony(Control parent, Rectangle bounds)
        {
            // The handlers are attached again on every call, and the window is initialised with
            // the given bounds and this control's inner image control before being shown over
            // parent.
            FrmAdjustParameter.OnAdjustParameterCompleted += OnCustomSymphonyCompleted;
            FrmAdjustParameter.Instance.Init(bounds, m_ImgProcCtrl);
            FrmAdjustParameter.Instance.Show(parent);
        }

        public void SetCurveMode(string curveMode)
        {
            // Null or empty curve modes are ignored without logging.
            if (!string.IsNullOrEmpty(curveMode))
            {
                Loggers.LogForWorkFlow.info(string.Format("SetCurveMode -> Image: {0}", curveMode), StrLogSource);
                m_ImgProcCtrl.SetCurveMode(curveMode);
            }
        }

        public void ResetHistogram()
        {
            Loggers.LogForWorkFlow.info("ReSetHistView -> Image", StrLogSource);
            m_ImgProcCtrl.ReSetHistView();
        }

        public void SetShutter(object oFormat)
        {
            // ToString is called before any check, so a null oFormat throws. An empty string is
            // ignored. The value Constants.AutoClipSize selects auto crop and returns. Any other
            // string is passed to the inner control as the shutter format.
            string strFormat = oFormat.ToString();
            if (!string.IsNullOrEmpty(strFormat))
            {
                if (strFormat.Equals(Constants.AutoClipSize))
                {
                    Loggers.LogForWorkFlow.info("SetAutoCrop -> Image", StrLogSource);
                    m_ImgProcCtrl.SetAutoCrop();
                    return;
                }
                Loggers.LogForWorkFlow.info(string.Format("SetShutterString -> Image: {0}", strFormat), StrLogSource);
                m_ImgProcCtrl.SetShutterString(strFormat);
            }
        }

        public void RemoveShutter()
        {
            Loggers.LogForWorkFlow.info("RemoveShutter -> Image", StrLogSource);
            m_ImgProcCtrl.RemoveShutter();
        }

        public void RecoverShutter()
        {
            Loggers.LogForWorkFlow.info("ReCoverShutter -> Image", StrLogSource);
            m_ImgProcCtrl.ReCoverShutter();
        }

        public void SaveShutter()
        {
            Loggers.LogForWorkFlow.info("ReserveShutter -> Image", StrLogSource);
            // SaveShutter maps to the inner control's ReserveShutter; RecoverShutter maps to its
            // ReCoverShutter.
            m_ImgProcCtrl.ReserveShutter();
        }

        public void ClearMask()
        {
            Loggers.LogForWorkFlow.info("ClearMaskPoint -> Image", StrLogSource);
            m_ImgProcCtrl.ClearMaskPoint();
        }

        public void SetMaskMode()
        {
            Loggers.LogForWorkFlow.info("SetMousePloyMaskMode -> Image: MouseMask", StrLogSource);
            m_ImgProcCtrl.SetMousePloyMaskMode(MouseMode.MouseMask);
        }

        public bool HasMask
        {
            get
            {
                // Reports the inner control's mask mode flag as is.
                return m_ImgProcCtrl.GetMaskMode();
            }
        }

        public void ResetImage()
        {
            Loggers.LogForWorkFlow.info("ReSetImageProcess -> Image", StrLogSource);
            // Same call as Reset in the soft key region; both reset the image processing.
            m_ImgProcCtrl.ReSetImageProcess();
        }

        public void Rotate(int angle)
        {
            Loggers.LogForWorkFlow.info(string.Format("RotateImageAnyDegree -> Image: {0}", angle), StrLogSource);
            m_ImgProcCtrl.RotateImageAnyDegree(angle);
        }

        public int GetCurrentImageRotation()
        {
            return m_ImgProcCtrl.GetCurrentImageRotation();
        }

        public void SetViewInfo(Belrorel.Library.DataModel.XmlEntity.Protocol.Views view)
        {
            // Sends only the view ID and description, without update-info mode and without
            // logging, unlike SetProcedureInfo.
            m_ImgProcCtrl.ReSetViewID(view.ViewID, view.ViewDescription);
        }

        public void SetProcedureInfo(BELROREL_VIEW view)
        {
            Loggers.LogForWorkFlow.debug("ReSetProceView -> Image", StrLogSource);
            m_ImgProcCtrl.SetEnableUpdateInfoMode(true);
            // The three body part fields all take BodyPartExamined, and the image ID repeats the
            // view ID. The SOP instance UID is left empty. Institution and station names come from
            // the station configuration, and the procedure code comes from the current work in
            // ExamAgent.
            BELROREL_PROCEDURE_VIEW pView = new BELROREL_PROCEDURE_VIEW()
            {
                strViewID = view.ViewsObject.ViewID,
                strViewDescription = view.ViewDescription,
                strInstitutionName = ConfigManager.Station["InstitutionName"],
                strStationName = ConfigManager.Station["StationName"],
                strAnatomicRegion = view.ViewsObject.AnatomicRegion,
                strBodyPartExamined = view.ViewsObject.BodyPartExamined,
                strBodyPart = view.ViewsObject.BodyPartExamined,
                strBodyPartDescription = view.ViewsObject.BodyPartExamined,
                strImageHorizontalFlip = view.ViewsObject.ImageHorizontalFlip,
                strImageID = view.ViewsObject.ViewID,
                strImageLaterality = view.ViewsObject.ImageLaterality,
                strImageRotate = view.ViewsObject.ImageRotate,
                strCollimatorSize = view.ViewsObject.CollimatorSize,
                strLabelPosition = view.ViewsObject.LabelPosition,
                strLabelStyle = view.ViewsObject.LabelStyle,
                strPatientOrientationColumn = view.ViewsObject.PatientOrientationColumn,
                strPatientOrientationRow = view.ViewsObject.PatientOrientationRow,
                strProcedureCode = ExamAgent.Instance.CurrentWork.PerformedProtocolCodeValue,
                strSOPInstanceUID = "",
                strViewPosition = view.ViewsObject.ViewPosition,
                strStandPos = view.ViewsObject.StandPos
            };
            // Sent while update-info mode is on, and the mode is switched off right after.
            m_ImgProcCtrl.SetProceView(pView);
            m_ImgProcCtrl.SetEnableUpdateInfoMode(false);
        }
        #endregion

        #region IViewImage For Image Storage
        public string GetImageStoragePath(BELROREL_WORK work)
        {
            // The work argument is not read; every work maps to the same PPacsImagePath folder.
            return WorkFlow.Instance.PPacsImagePath;
        }

        public string GetImageStoragePath(string dcmfullfilename)
        {
            System.IO.FileInfo fi = new System.IO.FileInfo(dcmfullfilename);
            // Returns the file's folder with a trailing separator. For example, C:\data\a.dcm
            // gives C:\data\.
            return fi.DirectoryName + System.IO.Path.DirectorySeparatorChar;
        }
        #endregion

        #region IViewImage For Mark
        public void AddMark(string content)
        {
            if (string.IsNullOrEmpty(content)) { return; }
            // Uses the default font and size from Constants; empty content is ignored here and in
            // the overload.
            AddMark(content, Constants.Font, Constants.FontSize);
        }

        public void AddMark(string content, string font, int size)
        {
            if (string.IsNullOrEmpty(content)) { return; }
            Loggers.LogForWorkFlow.info(string.Format("AddMark -> Image: {0}, Font({1}), FontSize({2})", content, font, size), StrLogSource);
            m_ImgProcCtrl.AddMark(content, font, size);
        }

        public void ClearMark()
        {
            Loggers.LogForWorkFlow.info("ClearMarks -> Image", StrLogSource);
            m_ImgProcCtrl.ClearMarks();
        }
        #endregion

        #region IViewImage For SoftKey
        public void Point()
        {
            Loggers.LogForWorkFlow.debug("SetMousePointMode -> Image", StrLogSource);
            m_ImgProcCtrl.SetMousePointMode();
        }

        public void Magnify()
        {
            Loggers.LogForWorkFlow.debug("SetMouseMagn -> Image", StrLogSource);
            m_ImgProcCtrl.SetMouseMagn();
        }

        public void SameMagnification()
        {
        }

        public void TrueSize()
        {
        }

        public void Pan()
        {
            Loggers.LogForWorkFlow.debug("SetMousePanMode -> Image", StrLogSource);
            m_ImgProcCtrl.SetMousePanMode();
        }

        public void Zoom()
        {
            Loggers.LogForWorkFlow.debug("SetMouseZoomMode -> Image", StrLogSource);
            m_ImgProcCtrl.SetMouseZoomMode();
        }

        public void ZoomIn()
        {
            m_ImgProcCtrl.Zoom(-1);
        }

        public void ZoomOut()
        {
            m_ImgProcCtrl.Zoom(4);
        }

        public void FitWindow()
        {
            Loggers.LogForWorkFlow.debug("FitWindowShow -> Image", StrLogSource);
            m_ImgProcCtrl.FitWindowShow();
            Loggers.LogForWorkFlow.debug("SetMousePointMode -> Image", StrLogSource);
            // After fitting the image, the mouse is returned to point mode, so any zoom or pan
            // mode is dropped.
            m_ImgProcCtrl.SetMousePointMode();
        }

        public void PixelToPixel()
        {
            Loggers.LogForWorkFlow.debug("OriginalShow -> Image", StrLogSource);
            m_ImgProcCtrl.OriginalShow();
        }

        public void RotateL90()
        {
            // Computes the new angle from the current one rather than sending a 90-degree step.
            // Adding 360 keeps the result non-negative, because C# % keeps the sign of the
            // dividend. Rotating left from 0 gives (0 - 90 + 360) % 360 = 270.
            int rotate = (GetCurrentImageRotation() - 90 + 360) % 360;//left rotation
            Rotate(rotate);
        }

        public void RotateR90()
        {
            // Rotating right from 270 gives (270 + 90 + 360) % 360 = 0, so the angle stays within
            // 0 to 359.
            int rotate = (GetCurrentImageRotation() + 90 + 360) % 360;//right rotation
            Rotate(rotate);
        }

        public void FlipHorizontal()
        {
            Loggers.LogForWorkFlow.info("FlipImage -> Image: HFlip", StrLogSource);
            m_ImgProcCtrl.FlipImage(ImageFlipRotate.FlipH);
        }

        public void FlipVertical()
        {
            Loggers.LogForWorkFlow.info("FlipImage -> Image: VFlip", StrLogSource);
            m_ImgProcCtrl.FlipImage(ImageFlipRotate.FlipV);
        }

        public void Invert()
        {
            Loggers.LogForWorkFlow.info("InvertGrayScale -> Image", StrLogSource);
            m_ImgProcCtrl.InvertGrayScale();
        }

        public void Reset()
        {
            Loggers.LogForWorkFlow.info("ReSetImageProcess -> Image", StrLogSource);
            m_ImgProcCtrl.ReSetImageProcess();
        }

        public void DecreaseWW(int v)
        {
            // Decrease is an increase by the negated amount, so it shares the clamp at zero.
            IncreaseWW(-1 * v);
        }

        public void IncreaseWW(int v)
        {
            int ww = 0;
            int wl = 0;
            // Both values are read and both are written back, with only the width changed.
            m_ImgProcCtrl.GetWWWL(ref ww, ref wl);
            // Width is clamped at zero. For example, ww = 100 with v = -150 gives 0, not -50.
            int newWW = Math.Max(0, ww + v);
            m_ImgProcCtrl.SetWWWL(newWW, wl);
        }

        public void DecreaseWL(int v)
        {
            IncreaseWL(-1 * v);
        }

        public void IncreaseWL(int v)
        {
            int ww = 0;
            int wl = 0;
            m_ImgProcCtrl.GetWWWL(ref ww, ref wl);
            // Level is clamped at zero the same way; wl = 30 with v = -50 gives 0, and the width
            // is written back unchanged.
            int newWL = Math.Max(0, wl + v);
            m_ImgProcCtrl.SetWWWL(ww, newWL);
        }

        public int SaveImageDataJPG(string jpgImageFile)
        {
            Loggers.LogForWorkFlow.info(string.Format("SaveImagDataJPG -> Image: {0}", jpgImageFile), StrLogSource);
            // Returns the inner control's integer result unchanged.
            return m_ImgProcCtrl.SaveImagDataJPG(jpgImageFile);
        }

        public void SetPreViewImage(BELROREL_IMAGE_INFO imageInfo)
        {
            Loggers.LogForWorkFlow.info("SetPreViewImage -> Image", StrLogSource);
            m_ImgProcCtrl.SetPreViewImage(imageInfo);
        }

        public bool SetImageControlGetFocus
        {
            set
            {
                // Write-only property: the value goes straight to the inner control's
                // m_bCatchFocus field, and nothing here reads it back.
                m_ImgProcCtrl.m_bCatchFocus = value;
            }
        }
        #endregion
    }
}
