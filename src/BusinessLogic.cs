/*
 * Static workflow helpers that sit between image-processing, DICOM and database proxies fetched
 * from the MyFacade registry. Image actions take delegates that do the actual file work and return
 * a filename or series record. The methods then check the file and write ACCEPT or REJECT status
 * through ViewProxy, skipping the database step when that proxy is absent. Other groups compute
 * DAP text, push patient and view data to the exam room, and copy the current technique into an
 * exposed view. The SysLog group builds XML entries sent to a local message queue, with a shared
 * static tick counter measuring the time between entries.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Messaging;
using System.Text;
using Belrorel.Library.CommonLib;
using Belrorel.Library.DataModel;
using Belrorel.Library.DataModel.XmlEntity.Other;
using Belrorel.Library.MVC.MVC.Model;
using Belrorel.Library.MVC.Model;

namespace Belrorel.Library.MVC
{
    public static class BusinessLogic
    {
        #region ImageProcess

        /// <summary>
        /// Only forwards the parameter to the supplied reader; all reading happens inside the
        /// delegate, as in ReadDcmImage below.
        /// </summary>
        public static void ReadRawImage(BELROREL_PROCESS_PARAMETER m_ProcessParameter, Action<BELROREL_PROCESS_PARAMETER> read)
        {
            read(m_ProcessParameter);
        }

        public static void ReadDcmImage(BELROREL_PROCESS_PARAMETER m_ProcessParameter, Action<BELROREL_PROCESS_PARAMETER> read)
        {
            read(m_ProcessParameter);
        }

        private const string strLogSource = "BusinessLogic";

        /// <summary>
        /// The accept delegate performs the acceptance and returns the resulting file path. The
        /// record is marked ACCEPT/NORMAL and saved only when that file exists on disk. A missing
        /// file leaves localImage untouched and is only logged. A missing ViewProxy changes the
        /// object in memory without saving it.
        /// </summary>
        public static void AcceptRawImage(BELROREL_LOCAL_IMAGE localImage, Func<string> accept)
        {
            var imageFilename = accept();
            if (File.Exists(imageFilename))
            {
                localImage.ImageStatus = "ACCEPT";
                localImage.Reserve4 = "NORMAL";
                localImage.ImageFileName = imageFilename;
                var proxy = MyFacade.getInstance().RetrieveProxy(ViewProxy.NAME) as ViewProxy;
                if (proxy != null)
                {
                    Loggers.LogForWorkFlow.info(string.Format("UpdateLocalImage -> DB: PrimarySopUID({0})", localImage.PrimarySopUID), strLogSource);
                    proxy.UpdateLocalImage(localImage);
                }
            }
            else
            {
                Loggers.LogForWorkFlow.error(string.Format("Accept image file not exist: {0}", imageFilename), strLogSource);
            }
        }

        public static void ImageSave(Func<string> save)
        {
            save();
        }

        /// <summary>
        /// Asks the DICOM proxy for a new UID and hands it to saveAs, which writes the image and
        /// returns the series record; if no DicomProxy is registered, saveAs receives an empty
        /// string. The returned record's strReserve5 becomes the new local image's file name, and
        /// the new row is added as ACCEPT/NORMAL before it is returned.
        /// </summary>
        public static BELROREL_LOCAL_IMAGE ImageSaveAs(Func<string, BELROREL_SERIES_IMAGE> saveAs)
        {
            var dicomProxy = MyFacade.getInstance().RetrieveProxy(DicomProxy.NAME) as DicomProxy;

            var sopUID = "";

            if (dicomProxy != null)
                dicomProxy.DCM_CreateUId(ref sopUID);

            var belrorelSeriesImage = saveAs(sopUID);

            var localImage = new BELROREL_LOCAL_IMAGE
            {
                SeriesInstanceUID = belrorelSeriesImage.strSeriesInstanceUID,
                PrimarySopUID = belrorelSeriesImage.strPrimarySopUID,
                SecondarySopUID = belrorelSeriesImage.strSecondarySopUID,
                CreatedDatetime = DateTime.Now,
                ImageStatus = "ACCEPT",
                Reserve4 = "NORMAL",
                ImageFileName = belrorelSeriesImage.strReserve5
            };

            var proxy = MyFacade.getInstance().RetrieveProxy(ViewProxy.NAME) as ViewProxy;
            if (proxy != null)
            {
                Loggers.LogForWorkFlow.info(string.Format("AddLocalImage -> DB: PrimarySopUID({0})", localImage.PrimarySopUID), strLogSource);
                proxy.AddLocalImage(localImage);
            }

            return localImage;
        }

        /// <summary>
        /// Order matters: the new image is saved and inserted first, and only then is the original
        /// marked REJECT with the fixed comment "Change View". If saveAs throws, the original
        /// record keeps its status.
        /// </summary>
        public static BELROREL_LOCAL_IMAGE ImageReprocessRejectOriginal(BELROREL_LOCAL_IMAGE localImage, Func<string, BELROREL_SERIES_IMAGE> saveAs)
        {
            var newLocalImage = ImageSaveAs(saveAs);

            Loggers.LogForWorkFlow.info(string.Format("Rejected Image: {0}", localImage.ImageFileName), strLogSource);
            Loggers.LogForWorkFlow.debug("Reject Reason: Change View", strLogSource);
            localImage.Comments = "Change View";
            localImage.ImageStatus = "REJECT";
            localImage.Reserve4 = "NORMAL";

            var proxy = MyFacade.getInstance().RetrieveProxy(ViewProxy.NAME) as ViewProxy;
            if (proxy != null)
            {
                Loggers.LogForWorkFlow.info(string.Format("UpdateLocalImage -> DB: PrimarySopUID({0})", localImage.PrimarySopUID), strLogSource);
                proxy.UpdateLocalImage(localImage);
            }

            return newLocalImage;
        }

        /// <summary>
        /// The reject delegate receives the reason and returns the path of the rejected file. As
        /// with acceptance, the record gets the new path, the reason as Comments and REJECT status
        /// only when that file exists.
        /// </summary>
        public static void RejectRawImage(BELROREL_LOCAL_IMAGE localImage, string reason, Func<string, string> reject)
        {
            var rejectedFilename = reject(reason);
            Loggers.LogForWorkFlow.info(string.Format("Rejected Image: {0}", rejectedFilename), strLogSource);
            Loggers.LogForWorkFlow.debug(string.Format("Reject Reason: {0}", reason), strLogSource);
            if (File.Exists(rejectedFilename))
            {
                localImage.ImageFileName = rejectedFilename;
                localImage.Comments = reason;
                localImage.ImageStatus = "REJECT";
                localImage.Reserve4 = "NORMAL";
                var proxy = MyFacade.getInstance().RetrieveProxy(ViewProxy.NAME) as ViewProxy;
                if (proxy != null)
                {
                    Loggers.LogForWorkFlow.info(string.Format("UpdateLocalImage -> DB: PrimarySopUID({0})", localImage.PrimarySopUID), strLogSource);
                    proxy.UpdateLocalImage(localImage);
                }
            }
            else
            {
                Loggers.LogForWorkFlow.error(string.Format("Rejected image file not exist: {0}", rejectedFilename), strLogSource);
            }
        }

        public static void DiscardReprocess(Action reject)
        {
            reject();
        }

        #endregion

        #region Marks

        public static ImageMarks LoadPredefinedMarks()
        {
            return ConfigManager.Marks;
        }

        /// <summary>
        /// Builds a mark from the text and the MarkFont and MarkFontSize settings; MarkFontSize has
        /// to be an integer string, or Convert.ToInt32 throws.
        /// </summary>
        public static Mark LoadMark(string content)
        {
            var appSetting = ConfigManager.ImageProcControl;
            return new Mark
            {
                Text = content,
                Font = appSetting["MarkFont"],
                Size = Convert.ToInt32(appSetting["MarkFontSize"])
            };
        }


        #endregion

        #region CalibrateFactory

        /// <summary>
        /// Writes the XML into Dicom.xml under the system temp folder, creating the folder first,
        /// and returns the file path; an existing file is overwritten.
        /// </summary>
        public static string SaveDicomXml(string xmlInfo)
        {
            if (!Directory.Exists(WorkFlow.Instance.AppSysTempPath))
            {
                Directory.CreateDirectory(WorkFlow.Instance.AppSysTempPath);
            }

            // The path is plain concatenation, so AppSysTempPath needs a trailing separator; for
            // example "D:\Tmp\" gives "D:\Tmp\Dicom.xml".
            var dicomXmlPath = string.Format("{0}Dicom.xml", WorkFlow.Instance.AppSysTempPath);
            // Encoding.UTF8 makes the writer emit a byte-order mark before the text.
            var streamWriter = new StreamWriter(dicomXmlPath, false, Encoding.UTF8);
            streamWriter.Write(xmlInfo);
            streamWriter.Flush();
            streamWriter.Close();

            return dicomXmlPath;
        }
        #endregion

        public static int GetWWWLStep()
        {
            return 100;
        }

        /// <summary>
        /// Gathers the file of every local image of the study, plus the raw file derived from each,
        /// into one list without duplicates or empty names. It then sends the list with the new
        /// patient ID to the DICOM proxy for rewriting.
        /// </summary>
        public static void UpdateImage(BELROREL_WORK work, BELROREL_WORKREF workRef, string newPid)
        {
            var proxy = (ViewProxy)MyFacade.getInstance().RetrieveProxy(ViewProxy.NAME);
            var localImages = proxy.LoadViewImageByWork(work.StudyID).SelectMany(v => v.LocalImageList);

            var allImageFilenames = new List<string>();
            foreach (var localImage in localImages)
            {
                // A file already in the list is skipped together with its raw counterpart, so two
                // images sharing one file produce a single pair of entries.
                if (string.IsNullOrEmpty(localImage.ImageFileName) || allImageFilenames.Contains(localImage.ImageFileName))
                    continue;

                allImageFilenames.Add(localImage.ImageFileName);
                var raw = CommonMethods.Instance.GetRaw(localImage.ImageFileName);
                Loggers.LogForWorkFlow.info(string.Format("New raw image file: {0}", raw), strLogSource);
                if (!allImageFilenames.Contains(raw))
                    allImageFilenames.Add(raw);
            }

            // work.PatientID is replaced only when there is at least one file to update; with no
            // files neither the work object nor DICOM is touched.
            if (allImageFilenames.Count > 0)
            {
                Loggers.LogForWorkFlow.info("UpdateDICOMImageInfo -> DICOM", strLogSource);
                var dicomProxy = (DicomProxy)MyFacade.getInstance().RetrieveProxy(DicomProxy.NAME);
                work.PatientID = newPid;
                dicomProxy.PACS_UpdateDICOMImageInfo(work, workRef, allImageFilenames);
            }

        }

        /// <summary>
        /// Sync parameter to exam room.
        /// </summary>
        /// <param name="work"></param>
        /// <param name="view"></param>
        /// <param name="unexposedViewCount"></param>
        /// <param name="totalViewCount"></param>
        public static void SyncExamRoom(BELROREL_WORK work, BELROREL_VIEW view, int unexposedViewCount, int totalViewCount)
        {
            // Exceptions thrown inside, including from a view without ViewsObject, are logged and
            // not rethrown, so the sync never interrupts the caller.
            try
            {
                // When the exam room is not connected nothing is sent and only a warning is
                // logged.
                if (!Constants.IsExamRoomConnected)
                {
                    Loggers.LogForWorkFlow.warn("Exam room not connect", strLogSource);
                    return;
                }

                Loggers.LogForWorkFlow.info("Send parameter to exam room...", strLogSource);

                var iconFilename = string.Empty;
                if (!string.IsNullOrEmpty(view.ViewsObject.ViewIconName))
                {
                    // TrimEnd strips any trailing characters from the set '.', 'g', 'i', 'f'
                    // rather than a literal suffix; for example "chest.gif" becomes "chest" and
                    // then "chest.large.gif". An empty icon name leaves the file name empty.
                    iconFilename = view.ViewsObject.ViewIconName.TrimEnd(".gif".ToCharArray()) + ".large.gif";
                }

                BELROREL_EXAMROOM_PARAMETER parameter = new BELROREL_EXAMROOM_PARAMETER
                {
                    PID = work.PatientID,
                    PatientName = work.PatientName,
                    Sex = work.PatientSex,
                    BirthDate = work.PatientDOB,
                    Age = work.PatientAge,
                    StudyDescription = work.StudyDescription,
                    ViewDescription = view.ViewDescription,
                    ViewIconFileName = iconFilename,
                    NoExposeViewCount = unexposedViewCount.ToString(),
                    TotalViewCount = totalViewCount.ToString()
                };

                DROCServiceProxy.Instance.SendParameter(DROCService.Contract.ModuleType.XR, DROCService.Contract.MessageType.BELROREL_PARAMETER, parameter);

                Loggers.LogForWorkFlow.info("Send parameter to exam room done", strLogSource);
            }
            catch (Exception e)
            {
                Loggers.LogForException.error(e.ToString(), strLogSource);
            }
        }

        /// <summary>
        /// Copies the technique values of WorkFlow.Instance.CurrentTechnical into the view and
        /// stamps the current time and workstation. It then marks the view EXPOSED and saves it,
        /// and sets each image of the series to ACCEPT with type NORMAL. A null view does nothing.
        /// </summary>
        public static void SaveExposureParametersForConventionalMode(BELROREL_VIEW view)
        {
            // Errors are logged and swallowed; because the view is saved before its images, a
            // failure while updating images leaves the view EXPOSED with some images unchanged.
            try
            {
                if (view == null)
                {
                    return;
                }
                Loggers.LogForWorkFlow.info("Save exposure parameter of direct...", strLogSource);
                var viewProxy =
                    (ViewProxy)MyFacade.getInstance().RetrieveProxy(ViewProxy.NAME);

                view.PerformedDatetime = DateTime.Now;
                view.TechMode = (short)WorkFlow.Instance.CurrentTechnical.nExposureStyle;
                view.KW = (short)WorkFlow.Instance.CurrentTechnical.nKW;
                view.KVP = WorkFlow.Instance.CurrentTechnical.nKVP;
                view.AECFilm = WorkFlow.Instance.CurrentTechnical.nAECFilm.ToString();
                view.AECField = WorkFlow.Instance.CurrentTechnical.strAECField;
                view.AECDensity = WorkFlow.Instance.CurrentTechnical.nAECDensity;
                view.MA = WorkFlow.Instance.CurrentTechnical.fmA;
                view.MS = WorkFlow.Instance.CurrentTechnical.fmS;
                view.MAS = WorkFlow.Instance.CurrentTechnical.fFMA;
                view.SID = (short)WorkFlow.Instance.CurrentTechnical.nSID;
                view.DAP = WorkFlow.Instance.CurrentTechnical.fDAP;
                view.FocalSpot = WorkFlow.Instance.CurrentTechnical.nFocalSpot.ToString();
                view.GridType = WorkFlow.Instance.CurrentTechnical.strGrid;
                // The filter comes from the view's own settings, not from the technique.
                view.FilterType = view.ViewsObject.CollimatorFilter;
                view.Reserve1 = HardwareAgent.Instance.CurrentWorkstation.ToString();
                view.Reserve4 = WorkFlow.Instance.CurrentTechnical.strCollimatorSize;
                view.ExposeStatus = "EXPOSED";
                Loggers.LogForWorkFlow.info(string.Format("UpdateView -> DB: SeriesInstanceUID({0})", view.SeriesInstanceUID), strLogSource);
                viewProxy.UpdateView(view);
                var images = viewProxy.GetImages(view.SeriesInstanceUID);
                foreach (var image in images)
                {
                    image.ImageStatus = "ACCEPT";
                    image.ImageType = "NORMAL";
                    Loggers.LogForWorkFlow.info(string.Format("UpdateLocalImage -> DB: PrimarySopUID({0})", image.PrimarySopUID), strLogSource);
                    viewProxy.UpdateLocalImage(image);
                }
                Loggers.LogForWorkFlow.info("Save exposure parameter of direct done", strLogSource);
            }
            catch (Exception e)
            {
                Loggers.LogForException.error(e.ToString(), strLogSource);
            }
        }

        /// <summary>
        /// Returns the DAP as text in the configured unit, rounded to DapPrecision digits and
        /// followed by the unit unless bWithUnit is false.
        /// </summary>
        public static string GetDapValue(float fDap, bool bWithUnit = true)
        {
            // Single.Epsilon is the smallest positive float, so only an exact zero yields "NA".
            if (Math.Abs(fDap - 0) < Single.Epsilon)
                return "NA";

            // The value is scaled from dGycm^2: uGym^2 multiplies by 10 and mGycm^2 by 100, and
            // any other unit string leaves it unchanged. For example 1.5 with unit mGycm^2 and
            // precision 2 gives "150mGycm^2".
            switch (Constants.DapUnit.Trim())
            {
                case "dGycm^2":
                    break;
                case "uGym^2":
                    fDap = fDap * 10;
                    break;
                case "mGycm^2":
                    fDap = fDap * 100;
                    break;
            }
            if (!bWithUnit)
                return string.Format("{0}", Math.Round(fDap, Constants.DapPrecision));
            else
            {
                return string.Format("{0}{1}", Math.Round(fDap, Constants.DapPrecision), Constants.DapUnit);
            }
        }

        /// <summary>
        /// Sums DAP over every view of every local work matching this patient's name and ID, stores
        /// the raw sum in work.Reserve2 and saves the work, then returns the formatted value.
        /// </summary>
        public static string GetAccumulateDapOfVisit(BELROREL_WORK work)
        {

            // Returns an empty string, without touching the database, when DAP display is off, a
            // proxy is missing or no matching works exist.
            if (!Constants.IsDAPShow)
                return "";

            Loggers.LogForWorkFlow.info(string.Format("GetAccumulateDapOfVisit: PID({0}), PatientName({1})", work.PatientID, work.PatientName), strLogSource);

            var worklistProxy = MyFacade.getInstance().RetrieveProxy(WorklistProxy.NAME) as WorklistProxy;
            if (worklistProxy == null) return "";
            var viewProxy = MyFacade.getInstance().RetrieveProxy(ViewProxy.NAME) as ViewProxy;
            if (viewProxy == null) return "";
            var localWorks = worklistProxy.GetLocalWorks(new BELROREL_WORKLIST_QUERY_CRITERIA
            {
                PatientName = work.PatientName,
                PatientID = work.PatientID
            });

            List<BELROREL_WORK> works = localWorks;
            if (works == null || works.Count == 0)
                return "";

            // Works whose view list is null or empty add nothing. For example, two works with
            // views of 1.2 and 0.8 give 2.0, stored unscaled. The returned text goes through
            // GetDapValue's unit conversion and shows "NA" for a total of zero.
            var accumulateDAP = works.Select(w => viewProxy.GetViews(w.StudyID))
                                     .Where(listView => listView != null && listView.Count != 0)
                                     .Sum(listView => listView.Sum(v => v.DAP));
            work.Reserve2 = accumulateDAP.ToString();
            Loggers.LogForWorkFlow.info(string.Format("Save Acc DAP({0}) -> DB", accumulateDAP), strLogSource);
            worklistProxy.UpdateWork(work);

            var s = GetDapValue(accumulateDAP);
            Loggers.LogForWorkFlow.info(string.Format("Acc DAP({0})", s), strLogSource);
            return s;
        }

        #region SysLog

        /// <summary>
        /// Ticks of the previous timestamp, shared by all callers; it starts at zero, so the first
        /// entry's elapsed time is out of range and shows as zero.
        /// </summary>
        private static long lastTimeTicks = 0;
        /// <summary>
        /// Fills missing Logger, TimeStamp, APId and ThreadId with defaults, formats the entry as a
        /// SysLog XML document and sends it to the local private queue BELRORELLog. A null entry is
        /// ignored.
        /// </summary>
        public static void WriteSysLog(BELROREL_SYS_LOG sysLog)
        {
            if (sysLog == null)
            {
                return;
            }

            // Called before the TimeStamp check, so the elapsed-time counter restarts on every
            // entry, even when the caller supplies its own timestamp and this value is dropped.
            string ts = GetSecondEllaps(lastTimeTicks);
            if (string.IsNullOrEmpty(sysLog.Logger))
            {
                sysLog.Logger = "DROCWorkFlow";
            }
            if (string.IsNullOrEmpty(sysLog.TimeStamp))
            {
                sysLog.TimeStamp = DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss.fff");
                sysLog.TimeStamp = sysLog.TimeStamp + " " + ts; //追加时差
            }
            if (string.IsNullOrEmpty(sysLog.APId))
            {
                int pid = Process.GetCurrentProcess().Id;
                sysLog.APId = LogHelper.GetHex(pid);
                // The hex process ID is forced to exactly six characters, padded with trailing
                // spaces or cut.
                sysLog.APId = sysLog.APId.Length < 6 ? sysLog.APId.PadRight(6, ' ') : sysLog.APId.Substring(0, 6);
            }
            if (string.IsNullOrEmpty(sysLog.ThreadId))
            {
                int threadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
                sysLog.ThreadId = LogHelper.GetHex(threadId);
                // The thread ID is forced to three characters the same way and then wrapped in
                // parentheses.
                sysLog.ThreadId = sysLog.ThreadId.Length < 3 ? sysLog.ThreadId.PadRight(3, ' ') : sysLog.ThreadId.Substring(0, 3);
                sysLog.ThreadId = "(" + sysLog.ThreadId + ")";
            }

            // Placeholders 0 to 7 match the arguments of string.Format below in order.
            string strPattern = new StringBuilder()
                .Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?>\r\n")
                .Append("<SysLog Logger=\"{0}\" Level=\"{1}\">\r\n")
                .Append("<Category>{2}</Category>\r\n")
                .Append("<Timestamp>{3}</Timestamp>\r\n")
                .Append("<ErrorNumber xml:space=\"preserve\">{4}</ErrorNumber>\r\n")
                .Append("<APId>{5}</APId>\r\n")
                .Append("<ThreadId>{6}</ThreadId>\r\n")
                .Append("<ErrorText>{7}</ErrorText>\r\n")
                .Append("</SysLog>").ToString();

            var path = ".\\Private$\\BELRORELLog";
            var label = "";
            // LogText goes through SecurityElement.Escape, so characters such as < and & become
            // XML entities inside ErrorText.
            var xmlContent = string.Format(strPattern,
                sysLog.Logger,
                sysLog.Level,
                sysLog.Category,
                sysLog.TimeStamp,
                sysLog.LogNumber,
                sysLog.APId,
                sysLog.ThreadId,
                System.Security.SecurityElement.Escape(sysLog.LogText));

            // The formatter is set up for a string body, so the XML text travels as a serialized
            // string with an empty label.
            MSMQSender.Send(path, label, xmlContent, new XmlMessageFormatter(new[] { typeof(string) }));
        }

        /// <summary>
        /// Returns the seconds since startTimeTicks as an eight-character value in brackets and
        /// records now as lastTimeTicks. Values above 100,000,000 seconds become "[0.000000 s]".
        /// For example 1.5 s gives "1.5", padded with zeros to "[1.500000 s]".
        /// </summary>
        private static string GetSecondEllaps(long startTimeTicks)
        {
            DateTime theTime = DateTime.Now;
            long temp = theTime.Ticks - startTimeTicks; //Timespan 等于 100 纳秒
            float ef = temp / 10000000f; //1秒 为10000000 百纳秒 
            string str;
            if (ef > 100000000f)
            {
                str = "[0.000000 s]";
            }
            else
            {
                str = ef.ToString();
                str = str.Length > 8 ? str.Substring(0, 8) : str.PadRight(8, '0');
                str = "[" + str + " s]";

            }

            lastTimeTicks = theTime.Ticks;

            return str;
        }

        /// <summary>
        /// Builds an entry from the log number and the specification text; level, category and
        /// padded error number are all derived from characters three and four of logNumber.
        /// </summary>
        public static BELROREL_SYS_LOG GetSysLog(string logNumber, string summary, string specification, string comment = null, string reason = null, string solution = null)
        {
            var sysLog = new BELROREL_SYS_LOG();
            sysLog.LogNumber = GetErrorNumber(logNumber);
            sysLog.LogText = specification;
            sysLog.Level = GetLogLevel(logNumber);
            sysLog.Category = GetLogCategory(logNumber);
            return sysLog;
        }

        /// <summary>
        /// Characters three and four select the type, so logNumber must have at least four
        /// characters or Substring throws. Types 01 to 04 keep the first eight characters, padded
        /// with spaces, and every other type, like an empty input, becomes eight spaces. For
        /// example "AB021" becomes "AB021   ".
        /// </summary>
        public static string GetErrorNumber(string logNumber)
        {
            if (string.IsNullOrEmpty(logNumber))
            {
                return "        ";
            }
            var type = logNumber.Substring(2, 2);

            switch (type)
            {
                case "01":
                case "02":
                case "03":
                case "04":
                    logNumber = logNumber.Length >= 8 ? logNumber.Substring(0, 8) : logNumber.PadRight(8, ' ');
                    break;
                case "05":
                case "06":
                case "07":
                case "08":
                default:
                    logNumber = "        ";
                    break;
            }
            return logNumber;
        }

        /// <summary>
        /// Type 01 maps to WARNING, 02 and 03 to ERROR, 04 to FATAL, and anything else, including
        /// an empty number, to INFO.
        /// </summary>
        private static string GetLogLevel(string logNumber)
        {
            if (string.IsNullOrEmpty(logNumber))
            {
                return "INFO";
            }

            var start = logNumber.Substring(2, 2);
            switch (start)
            {
                case "01":
                    return "WARNING";
                case "02":
                case "03":
                    return "ERROR";
                case "04":
                    return "FATAL";
                case "05":
                    return "INFO";
                case "06":
                case "07":
                case "08":
                default:
                    return "INFO";
            }
        }

        /// <summary>
        /// One letter per type: 01 W, 02 R, 03 E, 04 F, 06 A, 07 T; 05, 08, unknown types and an
        /// empty number give I.
        /// </summary>
        private static string GetLogCategory(string logNumber)
        {
            if (string.IsNullOrEmpty(logNumber))
            {
                return "I";
            }
            var type = logNumber.Substring(2, 2);

            switch (type)
            {
                case "01":
                    return "W";
                case "02":
                    return "R";
                case "03":
                    return "E";
                case "04":
                    return "F";
                case "05":
                    return "I";
                case "06":
                    return "A";
                case "07":
                    return "T";
                case "08":
                default:
                    return "I";
            }
        }

        /// <summary>
        /// User levels T, A and M each read their own yes/no setting; any other level has no image
        /// QC privilege.
        /// </summary>
        public static bool IsUserHasImageQcPrivilege(BELROREL_USER user)
        {
            switch (user.Userlevel)
            {
                case "T":
                    return ConfigManager.SystemConfig["Tech_ImageQC_Enabled"].Ex_IsYes();

                case "A":
                    return ConfigManager.SystemConfig["Apps_ImageQC_Enabled"].Ex_IsYes();

                case "M":
                    return ConfigManager.SystemConfig["Mgr_ImageQC_Enabled"].Ex_IsYes();
            }

            return false;
        }

        /// <summary>
        /// Uses the same level mapping as image QC, reading the support report settings instead.
        /// </summary>
        public static bool IsUserHasSupportPrivilege(BELROREL_USER user)
        {
            switch (user.Userlevel)
            {
                case "T":
                    return ConfigManager.SystemConfig["Tech_SupportReport_Enalbed"].Ex_IsYes();

                case "A":
                    return ConfigManager.SystemConfig["Apps_SupportReport_Enalbed"].Ex_IsYes();

                case "M":
                    return ConfigManager.SystemConfig["Mgr_SupportReport_Enalbed"].Ex_IsYes();
            }

            return false;
        }

        #endregion
    }
}
