/*
 * Singleton helper that views call to work with an XRViewer control and the DICOM files it shows.
 * It gathers the paths of selected, hot or all images, swapping in a secondary-capture copy for
 * any image whose measurement status is set. It also sends images to DICOM nodes and audits each
 * one, lays out the viewer grid, and builds the parameters for leaving Review. Finally, it turns a
 * calibration line into pixel spacing. RefreshReview and ReloadImage both write
 * OutputConstant.OutputParameter, and ReloadImage reads its work list back from it. The DicomProxy
 * is taken from the facade once, when Instance is first read, so the facade must already hold it
 * by then.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Xsl;
using System.Windows.Forms;

using Belrorel.Library.DataModel;
using Belrorel.Library.DataModel.XmlEntity;
using Belrorel.Library.DataModel.XmlEntity.NetWork;
using Belrorel.Library.MVC.Model;
using Belrorel.Library.MVC.UI;
using AxXRViewerCtrlLib;

using ECOMPDicomCLR;

namespace Belrorel.Library.MVC
{
    /// <summary>
    /// 视图代理(主要功能是View使用的功能函数)
    /// </summary>
    public class ViewAgent
    {
        /// <summary>
        /// Created on the first access of Instance and kept for the life of the process.
        /// </summary>
        static ViewAgent _instance;
        static readonly Object LockObj = new Object();
        /// <summary>
        /// Every read takes LockObj, so two threads reading at once still get one shared instance.
        /// </summary>
        public static ViewAgent Instance
        {
            get
            {
                lock (LockObj)
                {
                    return _instance ?? (_instance = new ViewAgent());
                }
            }
        }

        /// <summary>
        /// Private, so Instance is the only way to obtain the object.
        /// </summary>
        ViewAgent()
        {
            strLogSource = GetType().Name;
            // Fetched only here; if the facade returns no DicomProxy under that name, the as-cast
            // leaves m_DicomProxy null for every later call.
            m_DicomProxy = MyFacade.getInstance().RetrieveProxy(DicomProxy.NAME) as DicomProxy;
        }

        private readonly DicomProxy m_DicomProxy;

        private readonly string strLogSource;

        #region Print

        /// <summary>
        /// 保存Dicom信息到XML文件
        /// </summary>
        /// <param name="xmlInfo"></param>
        /// <returns></returns>
        public String SaveDicomXml(String xmlInfo)
        {
            // Writes the given XML text to a fixed file in the application temp folder and returns
            // its path, which LoadDicomXml can then transform.
            Loggers.LogForWorkFlow.info("Save dicom information to xml...", strLogSource);

            // The StreamWriter below cannot create missing folders, so the temp folder is created
            // first.
            if (!Directory.Exists(WorkFlow.Instance.AppSysTempPath))
            {
                Directory.CreateDirectory(WorkFlow.Instance.AppSysTempPath);
            }

            // Built by plain concatenation, so AppSysTempPath must end with a separator: a temp
            // path of D:\Temp\ yields D:\Temp\Dicom.xml.
            String tempXml = String.Format("{0}Dicom.xml", WorkFlow.Instance.AppSysTempPath);

            // Append is false, so each call overwrites the previous Dicom.xml; every caller writes
            // to this same one file.
            StreamWriter sw = new StreamWriter(tempXml, false, Encoding.UTF8);
            sw.Write(xmlInfo);
            sw.Flush();
            sw.Close();

            Loggers.LogForWorkFlow.info("Save dicom information to xml done", strLogSource);

            return tempXml;
        }


        /// <summary>
        /// 装载XML信息转换
        /// </summary>
        /// <param name="dicomXmlFile"></param>
        /// <returns></returns>
        public String LoadDicomXml(String dicomXmlFile)
        {
            // Returns the transformed text, or an empty string when either the XML file or the
            // stylesheet is missing; callers cannot tell those two cases apart except through the
            // error log.
            Loggers.LogForWorkFlow.info("Load dicom information...", strLogSource);

            //xml 文件不存在
            if (!File.Exists(dicomXmlFile))
            {
                Loggers.LogForWorkFlow.error(String.Format("Xml dicom information not exist: {0}", dicomXmlFile), strLogSource);

                return "";
            }

            // The stylesheet path is built like the temp path, so AppConfigPath also needs a
            // trailing separator.
            String xslFilePath = String.Format("{0}DICOMDataSet.xsl", WorkFlow.Instance.AppConfigPath);

            if (!File.Exists(xslFilePath))
            {
                Loggers.LogForWorkFlow.error(String.Format("Xslt file not exist: {0}", xslFilePath), strLogSource);

                return "";
            }

            // The stylesheet is loaded and compiled again on every call.
            XslCompiledTransform trans = new XslCompiledTransform();
            trans.Load(xslFilePath);
            using (StringWriter output = new StringWriter())
            {
                // Reads the XML from the file path, passes no XSLT arguments, and collects the
                // result in memory so it can be returned as a string.
                trans.Transform(dicomXmlFile, null, output);

                return output.ToString();
            }
        }


        #endregion Print


        #region No Print

        /// <summary>
        /// 选择打印触发后读取选择图像路径列表 
        /// </summary>
        /// <returns></returns>
        public List<String> GetSelectedImages(AxXRViewerCtrl viewCtrl)
        {
            // Returns the existing files for the images selected in the viewer or, when none are
            // selected, for the hot image; each one is replaced by its converted copy when it
            // carries measurements.
            Loggers.LogForWorkFlow.info("Get selected images...", strLogSource);

            List<String> listFiles = new List<String>();

            // Indexes 0 to iSelCount-1 are read through GetSelectedFileNameAt; a count of zero
            // skips the loop and falls through to the hot-image branch.
            int iSelCount = viewCtrl.GetNbOfSelectedImages();

            Loggers.LogForWorkFlow.info(String.Format("Select image count: {0}", iSelCount), strLogSource);

            //选择对象
            for (int i = 0; i < iSelCount; i++)
            {
                String dicomFileName = viewCtrl.GetSelectedFileNameAt(i);

                #region 处理测量转换

                // Paths not found on disk are skipped without logging, so the list can be shorter
                // than the selection count.
                if (File.Exists(dicomFileName))
                {
                    // When the proxy reports measurements on the file, the viewer writes a
                    // secondary capture beside it with M before the extension: D:\img\0001.dcm
                    // becomes D:\img\0001M.dcm. A name without a dot makes LastIndexOf return -1,
                    // and Substring then throws ArgumentOutOfRangeException.
                    if (m_DicomProxy.GetDcmMeasruementStatus(dicomFileName))
                    {
                        String strTempFile = String.Format("{0}M.dcm", dicomFileName.Substring(0, dicomFileName.LastIndexOf('.')));
                        viewCtrl.SecondCaptureToDicomFileEx(dicomFileName, 0,
                            1,
                            1,
                            1, 
                            1, strTempFile);

                        Loggers.LogForWorkFlow.info(String.Format("Source image{0}, ConvertMeasurementImage{1}", dicomFileName, strTempFile), strLogSource);

                        // From here on the converted copy, not the source file, is what gets
                        // listed and returned.
                        dicomFileName = strTempFile;
                    }

                    listFiles.Add(dicomFileName);

                    Loggers.LogForWorkFlow.info(String.Format("Selected image({0}): {1}", i, dicomFileName), strLogSource);
                }
                #endregion 处理测量转换

            }

            // The hot-image fallback runs only when nothing is selected; it applies the same
            // existence check and measurement conversion as the loop above.
            if (iSelCount == 0)
            {
                String dicomFileName = viewCtrl.GetHotImageFileName();
                if (File.Exists(dicomFileName))
                {
                    #region 处理测量转换

                    if (m_DicomProxy.GetDcmMeasruementStatus(dicomFileName))
                    {
                        String strTempFile = String.Format("{0}M.dcm", dicomFileName.Substring(0, dicomFileName.LastIndexOf('.')));
                        viewCtrl.SecondCaptureToDicomFileEx(dicomFileName, 0,
                            1,
                            1,
                            1,
                            1, strTempFile);

                        Loggers.LogForWorkFlow.info(String.Format("Source image{0}, ConvertMeasurementImage{1}", dicomFileName, strTempFile), strLogSource);

                        dicomFileName = strTempFile;
                    }

                    #endregion 处理测量转换

                    listFiles.Add(dicomFileName);

                    Loggers.LogForWorkFlow.info(String.Format("Hot image: {0}", dicomFileName), strLogSource);
                }
            }

            Loggers.LogForWorkFlow.info("Get selected images done", strLogSource);

            return listFiles;
        }

        /// <summary>
        /// 选择全部打印触发后读取选择图像路径列表 
        /// </summary>
        /// <returns></returns>
        public List<String> GetAllImages(AxXRViewerCtrl viewCtrl)
        {
            // Works like GetSelectedImages, but walks every image in the viewer by index through
            // GetDicomFileNameAt and has no hot-image fallback, so an empty viewer yields an empty
            // list.
            Loggers.LogForWorkFlow.info("Get all images...", strLogSource);

            List<String> listFiles = new List<String>();

            int iCount = viewCtrl.GetNbOfImage();

            Loggers.LogForWorkFlow.info(String.Format("Image count: {0}", iCount), strLogSource);

            for (int i = 0; i < iCount; i++)
            {
                String dicomFileName = viewCtrl.GetDicomFileNameAt(i);
                if (File.Exists(dicomFileName))
                {
                    #region 处理测量转换

                    if (m_DicomProxy.GetDcmMeasruementStatus(dicomFileName))
                    {
                        String strTempFile = String.Format("{0}M.dcm", dicomFileName.Substring(0, dicomFileName.LastIndexOf('.')));
                        viewCtrl.SecondCaptureToDicomFileEx(dicomFileName, 0,
                            1,
                            1,
                            1,
                            1, strTempFile);

                        Loggers.LogForWorkFlow.info(String.Format("Source image{0}, ConvertMeasurementImage{1}", dicomFileName, strTempFile), strLogSource);

                        dicomFileName = strTempFile;
                    }

                    #endregion 处理测量转换

                    listFiles.Add(dicomFileName);

                    Loggers.LogForWorkFlow.debug(String.Format("Image file: {0}", dicomFileName), strLogSource);
                }
            }

            Loggers.LogForWorkFlow.info("Get all images done", strLogSource);

            return listFiles;
        }

        public void SendImage(Control ctrl, List<DicomNode> listNodes, List<String> imageFiles)
        {
            // The checks run in a fixed order, each ending the method early: dongle, send nodes,
            // images, then user confirmation. Nothing is sent or audited unless all of them pass.
            if (!CustomDogCheck.Instance.VerifyPACS(true))
            {
                Loggers.LogForWorkFlow.fatal("No Dongle or Dongle is invalid", strLogSource);
                return;
            }


            // Message texts come from the resource table by key, so the wording shown depends on
            // the loaded resources.
            AppSettingClass appSetting = ConfigManager.DROCUMResource;

            if (listNodes == null || listNodes.Count == 0)
            {
                MsgBox.ShowOk(ctrl, appSetting["View_MsgBox_NoSendNodeAvailable"], "", appSetting["MsgBox_Ok"]);
                return;
            }

            if (imageFiles == null || imageFiles.Count == 0)
            {
                MsgBox.ShowOk(ctrl, appSetting["View_MsgBox_NoImageAvailable"], "", appSetting["MsgBox_Ok"]);
                return;
            }

            if (!MsgBox.ShowOkOrCancel(ctrl, appSetting["View_MsgBox_SendImage"], "", appSetting["MsgBox_Ok"], appSetting["MsgBox_Cancel"]))
            {
                return;
            }

            Loggers.LogForWorkFlow.info("Send image...", strLogSource);

            // Nodes and files are handed to the proxy in one call; the audit entries below are
            // written after it returns.
            m_DicomProxy.PACS_Send(listNodes, imageFiles);

            Loggers.LogForWorkFlow.info("Send image done", strLogSource);

            // Writes one export audit entry per file, keyed by the SOP Instance UID read from that
            // file's header; the entries are then committed together.
            imageFiles.ForEach(i =>
                AuditAgent.Instance.ExportImageSuccessful(DICOMUtilityRef.GetImageInfoFromDicomFile(i).SOPInstanceUID, string.Format("Send File, Filename: {0}", i)));

            AuditAgent.Instance.Commit();
        }

        #endregion No Print

        #region Review(RefreshReview、GotoStitch)

        /// <summary>
        /// 刷新Review界面
        /// </summary>
        /// <param name="body"></param>
        /// <param name="viewerCtrl"></param>
        public void RefreshReview(Object body, AxXRViewerCtrl viewerCtrl)
        {
            // A body of another type, a null body, or one with no image list returns at once,
            // leaving the shared output parameter and the viewer layout untouched.
            BELROREL_OUTPUT_PARAMETER outputParameter = body as BELROREL_OUTPUT_PARAMETER;

            if (outputParameter == null || outputParameter.ImageFileList == null)
            {
                return;
            }

            // Replaces the shared parameter from which ReloadImage later reads its work list.
            OutputConstant.OutputParameter = outputParameter;

            // An empty list opens nothing, but the layout is still recomputed from whatever the
            // viewer already holds.
            if (outputParameter.ImageFileList.Count > 0)
            {
                foreach (String imgFile in outputParameter.ImageFileList)
                {
                    Loggers.LogForWorkFlow.info(String.Format("OpenDicomFile -> XRViewer: {0}", imgFile), strLogSource);

                    viewerCtrl.OpenDicomFile(imgFile);
                }
            }
            //根据图片数量设置布局
            SetLayoutFromNbOfImage(viewerCtrl);
        }

        /// <summary>
        /// 根据图片数量设置布局
        /// </summary>
        /// <param name="viewerCtrl"></param>
        public void SetLayoutFromNbOfImage(AxXRViewerCtrl viewerCtrl)
        {
            // Counts every image loaded in the viewer, not only the ones just opened.
            int imageCount = viewerCtrl.GetNbOfImage();

            Loggers.LogForWorkFlow.info(String.Format("GetNbOfImage -> XRViewer: {0}", imageCount), strLogSource);

            // Counts map to grids as follows: 1 gives 1x1, 2 gives 1x2, 3 or 4 give 2x2, and 5 or
            // more give 4x4; for example, 7 images give a 4x4 grid. A zero or negative count
            // leaves the layout as it is.
            switch (imageCount)
            {
                case 1:
                    //1*1
                    Loggers.LogForWorkFlow.info("SetLayout -> XRViewer: 1X1", strLogSource);
                    viewerCtrl.SetLayout(1, 1);
                    break;
                case 2:
                    //1*2
                    Loggers.LogForWorkFlow.info("SetLayout -> XRViewer: 1X2", strLogSource);
                    viewerCtrl.SetLayout(1, 2);
                    break;
                default:
                    //2*2
                    if (imageCount > 2 && imageCount <= 4)
                    {
                        Loggers.LogForWorkFlow.info("SetLayout -> XRViewer: 2X2", strLogSource);
                        viewerCtrl.SetLayout(2, 2);
                  
                    }
                    //4*4
                    else if (imageCount > 4)
                    {
                        Loggers.LogForWorkFlow.info("SetLayout -> XRViewer: 4X4", strLogSource);
                        viewerCtrl.SetLayout(4, 4);
                    }
                    break;
            }
        }

        /// <summary>
        /// 得到下一步参数
        /// </summary>
        /// <returns></returns>
        public BELROREL_PROCESS_PARAMETER GetProcessParameter(AxXRViewerCtrl viewerCtrl)
        {
            // The result always has FromState Review and a list holding at most one file: the hot
            // image, added only when both it and its raw counterpart exist on disk.
            BELROREL_PROCESS_PARAMETER processParameter = new BELROREL_PROCESS_PARAMETER { FromState = "Review", ImageFileList = new List<string>() };

            String selectImage = viewerCtrl.GetHotImageFileName();

            // An .emi hot image returns the empty parameter; EndsWith here is case-sensitive, so a
            // name ending in .EMI is not caught by that check.
            Loggers.LogForWorkFlow.info(String.Format("Hot image -> XRViewer: {0}", selectImage), strLogSource);

            //如果得到的图片为.emi文件
            if (selectImage.EndsWith(".emi"))
            {
                return processParameter;
            }

            if (File.Exists(selectImage))
            {
                // GetRaw maps the image path to its raw file, and the hot image is accepted only
                // if that file exists.
                String rawImageFile = CommonMethods.Instance.GetRaw(selectImage);
                Loggers.LogForWorkFlow.debug(String.Format("Raw image: {0}", rawImageFile), strLogSource);

                if (File.Exists(rawImageFile))
                {
                    processParameter.ImageFileList.Add(selectImage);
                }
            }

            return processParameter;
        }

        ///  <summary>
        ///  Review Stitch
        ///  </summary>
        ///  <param name="viewerCtrl"></param>
        public void GotoStitch(AxXRViewerCtrl viewerCtrl, BELROREL_OUTPUT_PARAMETER outputParameter)
        {
            // Validates the viewer selection and, if it passes, moves the workflow from Review to
            // Stitch; any failed rule throws before the system log is written or the step changes.
            Loggers.LogForWorkFlow.info("Goto stitch...", strLogSource);

            //选择图片数量
            int count = viewerCtrl.GetNbOfSelectedImages();

            Loggers.LogForWorkFlow.info(String.Format("Select image count: {0}", count), strLogSource);

            // At least two selected images are needed to stitch.
            if (count < 2)
            {
                throw new LessThanTwoImageExceptionToStitch();
            }
            
            BELROREL_STITCH_PARAMETER nextParameter = new BELROREL_STITCH_PARAMETER { ImageFileList = new List<string>() };

            // Each selected path must not be an .emi file and must carry the same study ID as the
            // first image that matched a work.
            for (int i = 0; i < count; i++)
            {
                String selectedImage = viewerCtrl.GetSelectedFileNameAt(i);

                Loggers.LogForWorkFlow.debug(String.Format("Selected image: {0}", selectedImage), strLogSource);

                //选中图片中有.emi文件
                if (selectedImage.EndsWith(".emi"))
                {
                    throw new SelectedStitchImageToStitchException();
                }

                // Study IDs are later compared with string equality, which is ordinal and
                // case-sensitive.
                String studyId = GetStudyIDByImage(selectedImage);
                Loggers.LogForWorkFlow.debug(String.Format("StudyId of selected image: {0}", studyId), strLogSource);

                //选中图片来自多个Study
                if (nextParameter.Work == null)
                {
                    // The first image whose study ID matches an entry in outputParameter.WorkList
                    // fixes Work. While no match is found Work stays null, so the mixed-study
                    // check applies only after a match.
                    foreach (BELROREL_WORK work in outputParameter.WorkList)
                    {
                        if (work.StudyID == studyId)
                        {
                            nextParameter.Work = work;
                            break;
                        }
                    }
                }
                else if (studyId != nextParameter.Work.StudyID)
                {
                    throw new SelectedMoreThanOneStudyToStitchException();
                }

                nextParameter.ImageFileList.Add(selectedImage);
            }

            if (nextParameter.ImageFileList.Count < 2)
            {
                throw new LessThanTwoImageExceptionToStitch();
            }

            nextParameter.FromState = "Review";

            // The system log entry is written only after every image has passed the checks.
            BusinessLogic.WriteSysLog(BusinessLogic.GetSysLog("02060047", "On Review to Stitch", "On Review to Stitch", null, null, null));

            // Hands the collected files and the matched work to the Stitch step, tagged as coming
            // from Review.
            MessageExchange.NextStep("Review", "Stitch", nextParameter);
            
        }

        /// <summary>
        /// Applies the same rules as GotoStitch, but takes its paths from the ImageViewControl's
        /// GetSelectedOrHotImageFileNames list instead of indexing the XRViewer selection.
        /// </summary>
        public void DEL_GotoStitch(ImageViewControl viewCtrl, BELROREL_OUTPUT_PARAMETER outputParameter)
        {
            Loggers.LogForWorkFlow.info("Goto stitch...", strLogSource);

            List<String> selectedOrHotImageFileNames = viewCtrl.GetSelectedOrHotImageFileNames();

            Loggers.LogForWorkFlow.info(String.Format("Select image count: {0}", selectedOrHotImageFileNames.Count), strLogSource);

            if (selectedOrHotImageFileNames.Count < 2)
            {
                throw new LessThanTwoImageExceptionToStitch();
            }

            BELROREL_STITCH_PARAMETER nextParameter = new BELROREL_STITCH_PARAMETER { ImageFileList = new List<string>() };

            foreach (String selectedImage in selectedOrHotImageFileNames)
            {
                //选中图片中有.emi文件
                if (selectedImage.EndsWith(".emi"))
                {
                    throw new SelectedStitchImageToStitchException();
                }

                String studyId = GetStudyIDByImage(selectedImage);
                Loggers.LogForWorkFlow.debug(String.Format("StudyId of selected image: {0}", studyId), strLogSource);

                //选中图片来自多个Study
                if (nextParameter.Work == null)
                {
                    foreach (BELROREL_WORK work in outputParameter.WorkList)
                    {
                        if (work.StudyID == studyId)
                        {
                            nextParameter.Work = work;
                            break;
                        }
                    }
                }
                else if (studyId != nextParameter.Work.StudyID)
                {
                    throw new SelectedMoreThanOneStudyToStitchException();
                }

                nextParameter.ImageFileList.Add(selectedImage);
            }

            if (nextParameter.ImageFileList.Count < 2)
            {
                throw new LessThanTwoImageExceptionToStitch();
            }

            nextParameter.FromState = "Review";

            BusinessLogic.WriteSysLog(BusinessLogic.GetSysLog("02060047", "On Review to Stitch", "On Review to Stitch", null, null, null));

            MessageExchange.NextStep("Review", "Stitch", nextParameter);
        }

        /// <summary>
        /// 根据图片路径获得StudyId
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public String GetStudyIDByImage(String fileName)
        {
            // Reads the DICOM file into a fresh BELROREL_WORK and returns only its StudyID; the
            // other arguments to ReadFile are passed as null.
            BELROREL_WORK work = new BELROREL_WORK();
            DicomDataSet.ReadFile(fileName, work, null, null, null);
            return work.StudyID;
        }

        #endregion Review(RefreshReview、GotoStitch)

        #region Stitch(ReloadImage、LoadStitchStudy)

        /// <summary>
        /// 重新加载图片
        /// </summary>
        public void ReloadImage(AxXRViewerCtrl viewerCtrl)
        {
            // Rebuilds the shared image list from the views that ViewProxy loads for every work in
            // OutputConstant.OutputParameter, opening each file in the viewer. Without a ViewProxy
            // it returns before clearing anything.
            ViewProxy viewProxy = MyFacade.getInstance().RetrieveProxy(ViewProxy.NAME) as ViewProxy;

            if (viewProxy == null)
            {
                return;
            }

            // The list is cleared first so that it ends up holding exactly the files opened below.
            OutputConstant.OutputParameter.ImageFileList.Clear();

            List<BELROREL_VIEW> viewList;
            foreach (BELROREL_WORK work in OutputConstant.OutputParameter.WorkList)
            {
                Loggers.LogForWorkFlow.debug(String.Format("LoadViewImageByWork -> DB: StudyId({0})", work.StudyID), strLogSource);

                viewList = viewProxy.LoadViewImageByWork(work.StudyID);
                if (viewList != null)
                {
                    foreach (BELROREL_VIEW view in viewList)
                    {
                        if (view.LocalImageList != null)
                        {
                            foreach (BELROREL_LOCAL_IMAGE localImage in view.LocalImageList)
                            {
                                // Only images with status ACCEPT whose file exists are added and
                                // opened, in work, then view, then image order.
                                if (localImage.ImageStatus == "ACCEPT" && File.Exists(localImage.ImageFileName))
                                {
                                    OutputConstant.OutputParameter.ImageFileList.Add(localImage.ImageFileName);

                                    Loggers.LogForWorkFlow.info(String.Format("OpenDicomFile -> XRViewer: {0}", localImage.ImageFileName), strLogSource);

                                    viewerCtrl.OpenDicomFile(localImage.ImageFileName);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 加载Stitch图片
        /// </summary>
        /// <param name="work"></param>
        /// <returns></returns>
        public List<string> LoadStitchStudy(BELROREL_WORK work)
        {
            // Applies the same ACCEPT and file-exists filter as ReloadImage, but for one work
            // only, and returns the paths without touching the viewer or the shared parameter.
            var list = new List<string>();
            
            ViewProxy viewProxy = MyFacade.getInstance().RetrieveProxy(ViewProxy.NAME) as ViewProxy;
            Loggers.LogForWorkFlow.debug(String.Format("LoadViewImageByWork -> DB: StudyId({0})", work.StudyID), strLogSource);
            List<BELROREL_VIEW> viewList = viewProxy.LoadViewImageByWork(work.StudyID);

            // No views gives an empty list rather than null.
            if (viewList == null || viewList.Count == 0)
                return list;

            // Flattens every view's image list in order; File.Exists is tested before the status,
            // so each image is checked on disk even when it is not accepted.
            list.AddRange(
                  from view in viewList where view.LocalImageList != null 
                  from localImage in view.LocalImageList 
                  select new { view, localImage } 
                  into pair
                  where File.Exists(pair.localImage.ImageFileName) 
                  && pair.localImage.ImageStatus == "ACCEPT" 
                  select pair.localImage.ImageFileName
                    );

            return list;
        }

        #endregion Stitch(ReloadImage、LoadStitchStudy)

        #region Measurement(CalibrationOfMeasurement)

        /// <summary>
        /// 标尺校准
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="calibratedLength"></param>
        /// <returns></returns>
        public bool CalibrationOfMeasurement(String fileName, String calibratedLength)
        {
            // Derives pixel spacing from a drawn calibration line and a real length entered by the
            // user, writes it into the DICOM file, and returns true; every failure is raised as an
            // exception, never as false.
            MeasurementItemRef itemRef = m_DicomProxy.DCM_GetMeasurementInfoFromDicomFile(fileName);
            if (itemRef == null || String.IsNullOrEmpty(itemRef.PostItText))
            {
                // Missing measurement info or an empty PostItText means there is no calibration
                // line to use.
                throw new NoCalibrateLineException();
            }

            float length = 0f;
            try
            {
                // Convert.ToSingle parses with the current culture, so the decimal separator must
                // match the system locale, and a null string gives 0. Any parse error is rethrown
                // as CalibratedLengthFormatException.
                length = Convert.ToSingle(calibratedLength);
            }
            catch (Exception)
            {
                throw new CalibratedLengthFormatException();
            }

            // PostItText must be XML with Begin and End elements carrying integer X and Y
            // attributes; a missing element makes First throw InvalidOperationException.
            XDocument xdoc = XDocument.Parse(itemRef.PostItText);

            int x1 = Convert.ToInt32(xdoc.Root.Descendants("Begin").First().Attribute("X").Value);
            int y1 = Convert.ToInt32(xdoc.Root.Descendants("Begin").First().Attribute("Y").Value);
            int x2 = Convert.ToInt32(xdoc.Root.Descendants("End").First().Attribute("X").Value);
            int y2 = Convert.ToInt32(xdoc.Root.Descendants("End").First().Attribute("Y").Value);

            // Spacing is the real length divided by the line's pixel length, rounded to three
            // decimals: Begin (0,0), End (300,400) and a length of 50 give 50 / 500 = 0.1.
            // Coinciding points give a zero divisor, so the result is infinity or NaN.
            double ps = Math.Round(length / Math.Sqrt(Math.Pow(x1 - x2, 2) + Math.Pow(y1 - y2, 2)), 3);

            Loggers.LogForWorkFlow.info(String.Format("PixelSpacing: {0}", ps), strLogSource);

            // Row and column spacing both get the same value, joined by a backslash as in a DICOM
            // multi-value, and formatted with the invariant culture so 0.1 stays 0.1 on any
            // locale.
            MeasurementItemRef countminf = new MeasurementItemRef { PixelSpacing = String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}\\{1}", ps, ps) };
            m_DicomProxy.DCM_SetMeasurementInfoToDicomFile(fileName, countminf);
            
            return true;
        }
        #endregion
    }
}
