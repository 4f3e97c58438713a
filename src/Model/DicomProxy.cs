/*
 * Wraps the DICOM library behind a PureMVC proxy. It starts and stops the local DICOM server and
 * its Windows services, echoes and queries the modality worklist, sends MPPS create and set
 * messages, and queries or retrieves studies from archive nodes. It also submits image files to
 * the send-file queue and inspects or manages the print and send-file queues. The SCU objects are
 * held in fields and re-targeted with SetDestination before each operation, while each archive
 * call builds a fresh PPacsByBusRef. Worklist results become BELROREL_WORK objects with RegSource
 * "W", and MPPSStudy acts only on works marked that way. Most public methods catch exceptions, log
 * them and report failure as false or null instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using Belrorel.Library.DataModel;
using Belrorel.Library.DataModel.XmlEntity.NetWork;
using BELROREL.PPACS;
using ECOMPDicomCLR;
using PureMVC.Patterns;
using MediModality = ECOMPDicomCLR.ModalityRef;
using MWLItem = ECOMPDicomCLR.ModalityWorklistItemRef;
using DicomNode = Belrorel.Library.DataModel.XmlEntity.NetWork.DicomNode;

namespace Belrorel.Library.MVC.Model
{
    /// <summary>
    /// One instance of each SCU is kept for the proxy's lifetime. Dispose releases only the
    /// send-file and print queue clients.
    /// </summary>
    public class DicomProxy : Proxy, IDisposable
    {
        /// <summary>
        /// Passed to the Proxy base constructor as the registration name, and used as the source
        /// tag on every log line written here.
        /// </summary>
        public static readonly string NAME = "DicomProxy";

        /// <summary>
        /// Return codes that library calls are compared against. Most callers test for SUCCESS (1)
        /// only. RIS_GetWork is the one place that checks FAILED (-3), so any other non-success
        /// code from its DoQuery still counts as a usable result.
        /// </summary>
        private static class EDCM_STATUS
        {
            public const int SUCCESS = 1;
            public const int FAILED = -3;
        }

        /// <summary>
        /// Written only by DCM_PrepareServer, so EPPACS_Status reads false until that method has
        /// run.
        /// </summary>
        private bool _Eppacs_Status;
        public bool EPPACS_Status { get { return _Eppacs_Status; } }

        /// <summary>
        /// A static counter shared by all instances and never reset. Each worklist item without a
        /// PatientID increments it, and the value is padded to three digits (7 becomes "007").
        /// PadLeft does not truncate, so from 1000 on the suffix grows to four digits.
        /// </summary>
        private static int ncount;

        /// <summary>
        /// Static so that the instance methods RIS_Init and RIS_GetWork and the static
        /// TestConnection overloads share the same echo client.
        /// </summary>
        private static readonly DICOMEchoRef Echo = new DICOMEchoRef();
        /// <summary>
        /// Started by DCM_PrepareServer and stopped by DCM_ExitServer, with the same 2u argument in
        /// both places.
        /// </summary>
        private readonly DICOMServerRef _dicomServer = new DICOMServerRef();
        private readonly ModalityWorklistSCURef _modalityWorklistScu = new ModalityWorklistSCURef();
        private readonly MPPSSCURef _mppsScu = new MPPSSCURef();
        private readonly SendFileQueueSCURef _sendFileQueueScu = new SendFileQueueSCURef();
        private readonly PrintQueueSCURef _printQueueScu = new PrintQueueSCURef();

        /// <summary>
        /// Overwritten with a new PPacsByBusRef at the start of every archive operation, so no
        /// state carries over from one call to the next.
        /// </summary>
        private PPacsByBusRef _pArchive;

        /// <summary>
        /// Keeps the text after the last backslash; LastIndexOf finds the separator before the
        /// queue name, so the value is "PPACS.SENDFILE".
        /// </summary>
        private readonly string _msmqSendFile =
            ".\\Private$\\PPACS.SENDFILE".Substring(".\\Private$\\PPACS.SENDFILE".LastIndexOf('\\') + 1);

        /// <summary>
        /// Derived the same way as _msmqSendFile, giving "PPACS.PRINTFILM".
        /// </summary>
        private readonly string _msmqPrintFilm =
            ".\\Private$\\PPACS.PRINTFILM".Substring(".\\Private$\\PPACS.PRINTFILM".LastIndexOf('\\') + 1);

        public DicomProxy() : base(NAME)
        {
        }

        /// <summary>
        /// 生成UID 并检测CUP能力
        /// </summary>
        /// <param name="strUID"></param> 输入为空 返回为UID字符串
        /// <returns>传入的UID字符串</returns>
        public bool DCM_CreateUId(ref string strUID)
        {
            // The CPU check runs before any UID work. If it fails, the method returns false and
            // strUID keeps whatever the caller passed in.
            CheckTool check = new CheckTool();
            bool ret = check.CheckCPU();
            if (ret == false)
                 return false;
            // The library fills strUID through the ref parameter. Only a return code of exactly 1
            // counts as success.
            return DICOMServerRef.CreateUID(ref strUID) == EDCM_STATUS.SUCCESS;
        }
        /// <summary>
        /// Startup sequence: log files, helper services, library initialisation, then the server
        /// itself. Only a failed Prepare or StartServer makes it return false; the service status
        /// goes to EPPACS_Status instead.
        /// </summary>
        public bool DCM_PrepareServer(bool bDetailDICOMLog)
        {
            // Each of the three log paths sits under AppStartPath\log. A failure to set one is
            // only logged, and startup continues.
            if (DICOMServerRef.SetLogFileName_Query(Path.Combine(WorkFlow.Instance.AppStartPath, "log", "QueryServices.log")) != EDCM_STATUS.SUCCESS)
                Loggers.LogForException.error("Setting the log file path of DICOM Qurey failed!", NAME);

            if (DICOMServerRef.SetLogFileName_Queue(Path.Combine(WorkFlow.Instance.AppStartPath, "log", "QueueServices.log")) != EDCM_STATUS.SUCCESS)
                Loggers.LogForException.error("Setting the log file path of DICOM Queue failed!", NAME);

            if (DICOMServerRef.SetLogFileName_MPPS(Path.Combine(WorkFlow.Instance.AppStartPath, "log", "MPPSServices.log")) != EDCM_STATUS.SUCCESS)
                Loggers.LogForException.error("Setting the log file path of DICOM MPPS failed!", NAME);

            // This service is stopped before the status check below and is not restarted in this
            // method.
            CommonMethods.StopService("ePPACSKillDeadWood");

            #region 检查ePPACS的状态
            // Matches the exact ServiceName among installed services. If it is not installed, the
            // else branch marks the status false and makes no start attempt.
            var sc = ServiceController.GetServices().Where(s => s.ServiceName == "ePPACS").ToList();
            if (sc.Any())
            {
                _Eppacs_Status = false;
                ServiceController ctrl = sc.First();
                int count = 0;
                // Retry loop: up to three start attempts, each followed by a one-second sleep and
                // a Refresh. Refresh is needed because ServiceController caches Status, and
                // without it the loop would never see the service come up. If the service is still
                // not running after three attempts, the error is logged and the loop ends.
                while (ctrl.Status != ServiceControllerStatus.Running)
                {
                    if(ctrl.Status != ServiceControllerStatus.Running && count < 3)
                    {
                        CommonMethods.StartService("ePPACS");
                        System.Threading.Thread.Sleep(1000);
                        ctrl.Refresh();
                        count++;
                        continue;
                    }
                    else if(ctrl.Status != ServiceControllerStatus.Running && count >= 3)
                    {
                        Loggers.LogForException.error("The ePPACS service ReStart failed", NAME);
                        break;
                    }
                }
                // Taken from the controller's last refreshed state, so it is true whenever the
                // service reached Running, including when it was already running before the loop.
                _Eppacs_Status = ctrl.Status == ServiceControllerStatus.Running;
            }
            else
            {
                _Eppacs_Status = false;
            }
            #endregion 检查ePPACS的状态

            // Started without waiting for or checking its status.
            CommonMethods.StartService("ePPACSRetrieve");

            // Prepare must succeed before anything else. If IsInited still does not report success
            // afterwards, Prepare is tried once more and a second failure also returns false.
            if (DICOMServerRef.Prepare() != EDCM_STATUS.SUCCESS)
            {
                return false;
            }

            if (DICOMServerRef.IsInited() != EDCM_STATUS.SUCCESS)
            {
                if (DICOMServerRef.Prepare() != EDCM_STATUS.SUCCESS)
                    return false;
            }

            // The log level is set only after initialisation has succeeded.
            DICOMServerRef.SetLogLevel(2);

            // The result reflects only StartServer; a service that failed to start does not change
            // this return value.
            return _dicomServer.StartServer(2u) == EDCM_STATUS.SUCCESS;
        }
        /// <summary>
        /// Stops the server first and calls Quit only if the library reports itself initialised. If
        /// StopServer fails, the method returns before Quit, so the library stays initialised.
        /// </summary>
        public bool DCM_ExitServer()
        {
            if (_dicomServer.StopServer(2u) != EDCM_STATUS.SUCCESS)
            {
                return false;
            }

            if (DICOMServerRef.IsInited() == EDCM_STATUS.SUCCESS)
            {
                if (DICOMServerRef.Quit() != EDCM_STATUS.SUCCESS)
                    return false;
            }

            return true;
        }
        /// <summary>
        /// True here only means StartService did not throw. It does not check that the service
        /// reached the running state.
        /// </summary>
        public bool DCM_StartPACSPersonalServer()
        {
            try
            {
                CommonMethods.StartService("ePPACS");
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// As with the start method, true means only that StopService returned without throwing.
        /// </summary>
        public bool DCM_StopPACSPersonalServer()
        {
            try
            {
                CommonMethods.StopService("ePPACS");
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Verifies the configured worklist server with a DICOM echo. A server State of "0" is
        /// logged as not connected but returns true, so a disabled worklist does not fail
        /// initialisation.
        /// </summary>
        public bool RIS_Init()
        {
            try
            {
                Server server = ConfigManager.WorklistConfigure.worklist.server;
                if (server.State == "0")
                {
                    BusinessLogic.WriteSysLog(BusinessLogic.GetSysLog("08010001", "Worklist modality not connected", "Worklist modality not connected"));
                    Loggers.LogForDicomProxy.info("Worklist not connect", NAME);
                    return true;
                }
                BusinessLogic.WriteSysLog(BusinessLogic.GetSysLog("08050001", "Echo worklist modality", string.Format("Echo worklist modality: IP({0}), Port({1}), CalledAETitle({2}), CallingAETitle({3})", server.HostIP, server.HostPort, server.CallingAETitle, server.CalledAETitle)));

                // Arguments follow the same order as TestConnection: host, port, then the calling
                // AE title before the called one. Any non-success code or exception yields false.
                return Echo.Send(server.HostIP, server.HostPort, server.CallingAETitle, server.CalledAETitle) == EDCM_STATUS.SUCCESS;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void RIS_Exit()
        {
        }

        public bool PACS_Init(IntPtr hWnd)
        {
            return true;
        }

        public bool PACS_Exit()
        {
            return true;
        }

        /// <summary>
        /// Delegates to the registered ViewProxy. If that proxy is missing, the as-cast gives null
        /// and the resulting exception is caught, so the caller gets null.
        /// </summary>
        public List<string> PACS_GetFileNameByStudyID(string strStudyID)
        {
            try
            {
                ViewProxy viewproxy = MyFacade.getInstance().RetrieveProxy(ViewProxy.NAME) as ViewProxy;
                List<string> fileNameList;
                viewproxy.GetFileNameByStudyID(strStudyID, out fileNameList);
                return fileNameList;
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), NAME);
                return null;
            }
        }

        /// <summary>
        /// The lookup root comes from GetPPacsImagePath. A null root or any exception ends in a
        /// logged error and a null result.
        /// </summary>
        public string PACS_GetFileNameByUID(string strSOPUID)
        {
            try
            {
                ViewProxy viewproxy = MyFacade.getInstance().RetrieveProxy(ViewProxy.NAME) as ViewProxy;
                string fileName;
                viewproxy.GetFileNameBySOPInstanceUID(strSOPUID, GetPPacsImagePath(), out fileName);
                return fileName;
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), NAME);
                return null;
            }
        }


        /// <summary>
        /// Queries the local DICOM node at study level. Items whose conversion throws come back as
        /// null from TypeConvert_ToWork and are dropped. Query errors are not caught and reach the
        /// caller.
        /// </summary>
        public List<BELROREL_WORK> PACS_LoadStudyInfo(BELROREL_WORKLIST_QUERY_CRITERIA criteria)
        {
            var queryItems = new List<QueryItemRef>();
            var querySCU = new QuerySCURef();
            var selfDicomNode = ConfigManager.GetLocalDicomNode();
            querySCU.SetDestination(TypeConvert(selfDicomNode));
            querySCU.DoQueryStudy(TypeConvert(criteria), queryItems);
            return queryItems.Select(TypeConvert_ToWork).Where(w => w != null).ToList();
        }

        /// <summary>
        /// An image-level query keyed only by StudyInstanceUID. Each result is resolved to a local
        /// file name through TypeConvert_ToSeries, which means one ViewProxy lookup per returned
        /// image.
        /// </summary>
        public List<BELROREL_SERIES_IMAGE> PACS_LoadImagesInfo(BELROREL_WORK workclr)
        {
            var queryItems = new List<QueryItemRef>();
            var querySCU = new QuerySCURef();
            var selfDicomNode = ConfigManager.GetLocalDicomNode();
            querySCU.SetDestination(TypeConvert(selfDicomNode));
            querySCU.DoQueryImage(new QueryItemRef {StudyInstanceUID = workclr.StudyInstanceUID}, queryItems);
            return queryItems.Select(TypeConvert_ToSeries).ToList();
        }

        public bool PACS_UpdateDICOMImageInfo(BELROREL_WORK workclr, BELROREL_WORKREF workrefclr, List<string> fileNameList)
        {
            MWLItem item;

            try
            {
                Loggers.LogForDicomProxy.info("Update dicom image...", NAME);

                // This changes the caller's work object. The assignment must come before
                // TypeConvert_ToMWLItem, which reads comments, pregnancy status and requesting
                // physician from WorkRef.
                workclr.WorkRef = workrefclr;

                // Files are processed in list order. A missing file returns false at once, but the
                // files before it have already been rewritten and submitted to the archive.
                foreach (string fileName in fileNameList)
                {
                    item = TypeConvert_ToMWLItem(workclr);

                    Loggers.LogForDicomProxy.info(string.Format("Dicom image: {0}", fileName), NAME);

                    if (!File.Exists(fileName))
                    {
                        Loggers.LogForDicomProxy.error(string.Format("Dicom image not exist: {0}", fileName), NAME);
                        return false;
                    }

                    // A PatientAge of "NA" is written to the file as an empty value.
                    if (item.PatientAge == "NA")
                        item.PatientAge = "";

                    // A failed tag update is only logged. The loop continues, and the file is
                    // still passed on for archiving.
                    if (!DICOMUtilityRef.UpdateDicomFileStudyInfo(fileName, item))
                    {
                        Loggers.LogForException.error(string.Format("Update dicom file failed: {0}", fileName), NAME);
                    }

                    // Only names ending in ".dcm" are added to the archive, so other files are
                    // updated but not archived. PPACS_Send swallows its own errors, so archiving
                    // problems never change this method's result.
                    if (fileName.EndsWith(".dcm"))
                    {
                        PPACS_Send(fileName);
                    }
                }

                Loggers.LogForDicomProxy.info("Update dicom image done", NAME);

                return true;
            }
            catch (Exception e)
            {
                Loggers.LogForException.error(e.ToString(), NAME);
                return false;
            }
        }

        /// <summary>
        /// Same file loop as the study-info overload, but it writes only the image number into each
        /// file.
        /// </summary>
        public bool PACS_UpdateDICOMImageInfo(List<string> fileNameList, int ImageNumber)
        {
            try
            {
                Loggers.LogForDicomProxy.info("Update dicom imagenumber...", NAME);

                foreach (string fileName in fileNameList)
                {
                    if (!File.Exists(fileName))
                    {
                        Loggers.LogForDicomProxy.error(string.Format("Dicom image not exist: {0}", fileName), NAME);
                        return false;
                    }

                    if (!DICOMUtilityRef.UpdateDicomFileImageNumber(fileName, ImageNumber))
                    {
                        Loggers.LogForException.error(string.Format("Update dicom file failed: {0}", fileName), NAME);
                    }

                    if (fileName.EndsWith(".dcm"))
                    {
                        PPACS_Send(fileName);
                    }
                }

                Loggers.LogForDicomProxy.info("Update dicom image done", NAME);

                return true;
            }
            catch (Exception e)
            {
                Loggers.LogForException.error(e.ToString(), NAME);
                return false;
            }
        }

        /// <summary>
        /// A thin pass-through. Any exception from the library is logged and turned into false.
        /// </summary>
        public bool PACS_UpdateStitchImageInfo(string fileName, string studyId, string studyInstanceUid)
        {
            try
            {
                return DICOMUtilityRef.UpdateStitchImageInfo(fileName, studyId, studyInstanceUid);
            }
            catch (Exception e)
            {
                Loggers.LogForException.error(e.ToString(), NAME);
                return false;
            }
        }

        /// <summary>
        /// 删除病例:文件与PAC上的病例数据
        /// </summary>
        /// <param name="workclr"></param>
        /// <param name="workrefclr"></param>
        /// <returns></returns>
        public bool PACS_DeleteStudy(BELROREL_WORK workclr, BELROREL_WORKREF workrefclr = null)
        {
            try
            {
                // True means DeleteStudy returned without throwing. The library's own result is
                // not checked.
                _pArchive = new PPacsByBusRef();
                _pArchive.DeleteStudy(workclr.StudyInstanceUID);
                return true;
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), NAME);
                return false;
            }
        }

        /// <summary>
        /// 删除图片 文件和数据库
        /// </summary>
        /// <param name="seriesImageclr"></param>
        /// <returns></returns>
        public bool PACS_DeleteImage(BELROREL_SERIES_IMAGE seriesImageclr)
        {
            try
            {
                // Deletes the image by its primary SOP instance UID through a new archive client.
                // As with study deletion, success means no exception.
                _pArchive = new PPacsByBusRef();
                _pArchive.DeleteImage(seriesImageclr.strPrimarySopUID);
                return true;
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), NAME);
                return false;
            }
        }
        public bool PACS_LockStudy(bool bLock, BELROREL_WORK workclr, BELROREL_WORKREF workrefclr = null)
        {
            try
            {
                _pArchive = new PPacsByBusRef();
                // If StudyStatus contains "LOCKED", the method returns true before calling the
                // archive, whichever value bLock has. A null StudyStatus throws here and ends as
                // false.
                if (workclr.StudyStatus.Contains("LOCKED"))
                    return true;
                _pArchive.LockStudy(workclr.StudyInstanceUID, bLock);
                return true;
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), NAME);
                return false;
            }
        }

        /// <summary>
        /// 保存等待导出的病例
        /// </summary>
        /// <param name="FileName"></param>
        public void PACS_MoveFileToArchive(string FileName)
        {
            // Errors are logged and not reported, so callers cannot tell whether the move
            // happened.
            try
            {
                Loggers.LogForWorkFlow.info(string.Format("PACS_MoveFileToArchive -> DICOMPath: {0}", FileName), NAME);
                _pArchive = new PPacsByBusRef();
                _pArchive.MoveFileToArchive(FileName);
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), NAME);
            }
        }

        /// <summary>
        /// Echoes the worklist server, then runs a C-FIND and replaces the contents of works with
        /// the converted results. Returns false when the server is disabled, when the echo fails
        /// and EchoFailProcess is "0", when DoQuery returns FAILED, or on any exception.
        /// </summary>
        public bool RIS_GetWork(List<BELROREL_WORK> works, List<BELROREL_WORKREF> workrefs, BELROREL_WORKLIST_QUERY_CRITERIA worklistcriteria)
        {
            try
            {
                Loggers.LogForDicomProxy.info("------------->> Query worklist...", NAME);

                var server = ConfigManager.WorklistConfigure.worklist.server;
                // Unlike RIS_Init, a disabled worklist server makes this method return false.
                if (server.State == "0")
                {
                    BusinessLogic.WriteSysLog(BusinessLogic.GetSysLog("08010001", "Worklist modality not connected", "Worklist modality not connected"));
                    Loggers.LogForDicomProxy.warn("Worklist not connect", NAME);
                    return false;
                }
                BusinessLogic.WriteSysLog(BusinessLogic.GetSysLog("08050001", "Echo worklist modality", string.Format("Echo worklist modality: IP({0}), Port({1}), CalledAETitle({2}), CallingAETitle({3})", server.HostIP, server.HostPort, server.CallingAETitle, server.CalledAETitle)));
                bool worklistgood = Echo.Send(server.HostIP, server.HostPort, server.CallingAETitle, server.CalledAETitle) == EDCM_STATUS.SUCCESS;
                // A failed echo aborts only when EchoFailProcess is "0". With any other setting,
                // the query is still attempted after the failed echo.
                if (!worklistgood && ConfigManager.WorklistConfigure.worklist.EchoFailProcess == "0")
                {
                    Loggers.LogForDicomProxy.warn("Worklist EchoFailProcess: 0", NAME);
                    return false;
                }

                BusinessLogic.WriteSysLog(BusinessLogic.GetSysLog("08050002", "Do query worklist", string.Format("Do query worklist: IP({0}), Port({1}), CallingAETitle({2}), CalledgAETitle({3})", server.HostIP, server.HostPort, server.CallingAETitle, server.CalledAETitle)));

                // Destination arguments use the same calling-then-called order as the echo above.
                _modalityWorklistScu.SetDestination(server.HostIP, server.HostPort, server.CallingAETitle, server.CalledAETitle);

                var items = new List<ECOMPDicomCLR.ModalityWorklistItemRef>();
                // The criteria argument selects the instance overload that builds the worklist
                // query.
                MWLItem query = TypeConvert_ToMWLItem(worklistcriteria);

                BusinessLogic.WriteSysLog(BusinessLogic.GetSysLog("08050003", "--> Worklist query criteria", string.Format("--> Worklist query criteria: {0}({1})", "PatientName", worklistcriteria.PatientName)));
                BusinessLogic.WriteSysLog(BusinessLogic.GetSysLog("08050003", "--> Worklist query criteria", string.Format("--> Worklist query criteria: {0}({1})", "PatientID", worklistcriteria.PatientID)));
                BusinessLogic.WriteSysLog(BusinessLogic.GetSysLog("08050003", "--> Worklist query criteria", string.Format("--> Worklist query criteria: {0}({1})", "AccessionNum", worklistcriteria.AccessionNum)));
                BusinessLogic.WriteSysLog(BusinessLogic.GetSysLog("08050003", "--> Worklist query criteria", string.Format("--> Worklist query criteria: {0}({1})", "Start AdmittingTime", worklistcriteria.AdmittingTimeStart.ToShortDateString())));
                BusinessLogic.WriteSysLog(BusinessLogic.GetSysLog("08050003", "--> Worklist query criteria", string.Format("--> Worklist query criteria: {0}({1})", "End AdmittingTime", worklistcriteria.AdmittingTimeEnd.ToShortDateString())));

                // Only the FAILED code (-3) aborts. Any other status, success or not, goes on to
                // read whatever items were returned.
                int status = _modalityWorklistScu.DoQuery(query, items);
                if (status == EDCM_STATUS.FAILED)
                {
                    return false;
                }

                // works is cleared only after a usable query, so the caller's list keeps its old
                // entries on every failure path.
                works.Clear();


                Loggers.LogForDicomProxy.info(string.Format("Result item count: {0}", items.Count), NAME);
                // The MWLItem overload of TypeConvert is chosen by the item type. Each conversion
                // maps fields through configuration and may create a PatientID.
                works.AddRange(items.Select(TypeConvert));
                return true;
            }
            catch (Exception e)
            {
                Loggers.LogForDicomProxy.error(string.Format("Get worklist failed: {0}", e), NAME);
                return false;
            }
            finally
            {
                // The finally block writes the closing log line on every path, including the early
                // returns and caught exceptions.
                Loggers.LogForDicomProxy.info("------------->> Query worklist done", NAME);
            }
        }

        /// <summary>
        /// Drives the MPPS state for one work. It acts only on worklist-sourced works (RegSource
        /// "W") and only when the MPPS configuration is enabled. A fresh work gets a new MPPS UID
        /// and SCHEDULED, and is then created (becoming IN PROGRESS or FAILED). Later calls send
        /// updates, for example with mppsstatus "COMPLETED" to close the step.
        /// </summary>
        public void MPPSStudy(BELROREL_WORK work, string mppsstatus = null)
        {
            if (work.RegSource != "W")
                return;
            if (!ConfigManager.Mpps.Default.Ex_IsYes())
            {
                Loggers.LogForDicomProxy.warn("MPPS not connect", NAME);
                return;
            }

            var mpps = ConfigManager.Mpps;
            // SetDestination's result is the only connection check. On failure, the work's MPPS
            // status and UID stay as they were.
            if (_mppsScu.SetDestination(mpps.HostIP, mpps.HostPort, mpps.CallingAETitle, mpps.CalledAETitle) != EDCM_STATUS.SUCCESS)
            {
                Loggers.LogForDicomProxy.error(string.Format("MPPS echo failed: IP({0}), Port({1}), CallingAETitle({2}), CalledAETitle({3})", mpps.HostIP, mpps.HostPort, mpps.CallingAETitle, mpps.CalledAETitle), NAME);
                return;
            }

            Loggers.LogForDicomProxy.warn(string.Format("MPPS Study: StudyInstanceUID({0})", work.StudyInstanceUID), NAME);

            // A UID is created only once per work. After that, MppsInstanceUID links every later
            // update to the same performed procedure step.
            if (string.IsNullOrEmpty(work.MppsInstanceUID))
            {
                string uiddir = string.Empty;
                DCM_CreateUId(ref uiddir);
                work.MppsInstanceUID = uiddir;
                work.MppsStatus = "SCHEDULED";
            }

            // Any status other than SCHEDULED goes to SetMPPS, including FAILED. In that case
            // FAILED is sent again unless mppsstatus is "COMPLETED".
            switch (work.MppsStatus)
            {
                case "SCHEDULED":
                    CreateMPPS(work);
                    break;
                default:
                    if(!string.IsNullOrEmpty(mppsstatus) && mppsstatus == "COMPLETED")
                    {
                        work.MppsStatus = "COMPLETED";
                    }
                    SetMPPS(work);
                    break;
            }
        }

        /// <summary>
        /// Builds an N-CREATE item in the IN PROGRESS state, stamped with the local date and time
        /// in DICOM DA (yyyyMMdd) and TM (HHmmss) form.
        /// </summary>
        private void CreateMPPS(BELROREL_WORK work)
        {
            // TypeConvert already fills the AE title and step ID, and sets the status from
            // work.MppsStatus (SCHEDULED here). The lines below override the status.
            var item = TypeConvert(work);
            item.PerformedStationAETitle = ConfigManager.GetLocalDicomNode().Acrnema;

            item.PerformedProcedureStepStatus = "IN PROGRESS";
            item.PerformedProcedureStepStartDate = DateTime.Now.ToString("yyyyMMdd");
            item.PerformedProcedureStepStartTime = DateTime.Now.ToString("HHmmss");
            // Step ID precedence: ScheduledProcedureStepID, then RequestedProcedureID, then the
            // fixed "1234".
            item.PerformedProcedureStepID = string.IsNullOrEmpty(work.ScheduledProcedureStepID) ? work.RequestedProcedureID : work.ScheduledProcedureStepID;
            if(string.IsNullOrEmpty(item.PerformedProcedureStepID))
                item.PerformedProcedureStepID = "1234";
            // The create result goes back into the work: IN PROGRESS on success, FAILED otherwise.
            work.MppsStatus = _mppsScu.CreateMPPS(item) == EDCM_STATUS.SUCCESS
                                     ? "IN PROGRESS"
                                     : "FAILED";
        }

        /// <summary>
        /// Sends an N-SET with the current status. On success, work.MppsStatus stays unchanged, for
        /// example COMPLETED.
        /// </summary>
        private void SetMPPS(BELROREL_WORK work)
        {
            var item = TypeConvert(work);

            var viewproxy = MyFacade.getInstance().RetrieveProxy(ViewProxy.NAME) as ViewProxy;
            // The dose value is the sum of DAP over all views of the study, formatted with the
            // current culture's default ToString.
            item.ImageAreaDoseProduct = viewproxy.GetViews(work.StudyID).Sum(v => v.DAP).ToString();

            if (_mppsScu.SetMPPS(item) != EDCM_STATUS.SUCCESS)
            {
                work.MppsStatus = "FAILED";
            }
        }

        /// <summary>
        /// Builds one performed-series entry per stored view of the study, each listing that view's
        /// local images with a fixed SOP class UID. TypeConvert(BELROREL_WORK) calls this, so every
        /// MPPS create and set loads the study's views.
        /// </summary>
        private static List<PerformedSeriesSequenceRef> GetPerformedSeriesSequencesRefFromWork(BELROREL_WORK work)
        {
            var dicmViewProxy = MyFacade.getInstance().RetrieveProxy(ViewProxy.NAME) as ViewProxy;
            return dicmViewProxy.LoadViewImageByWork(work.StudyID).Select(view => new PerformedSeriesSequenceRef
            {
                OperatorName = work.Operatename,
                RetrieveAETitle = ConfigManager.GetLocalDicomNode().Acrnema,
                SeriesInstanceUID = view.SeriesInstanceUID,
                ReferencedImageSequence = view.LocalImageList.Select(image => new UIDSequenceMacroRef
                {
                    ReferencedSOPClassUID = "1.2.840.10008.5.1.4.1.1.1.1",
                    ReferencedSOPInstanceUID = image.PrimarySopUID
                }).ToList()
            }).ToList();
        }

        /// <summary>
        /// Static query against an arbitrary source node, with dest recorded as the move
        /// destination. The query runs immediately, but conversion is deferred: items are turned
        /// into works only when the caller enumerates the result.
        /// </summary>
        public static IEnumerable<BELROREL_WORK> PACS_Query(DicomNode src, DicomNode dest, BELROREL_WORKLIST_QUERY_CRITERIA criteria)
        {
            var queryItems = new List<QueryItemRef>();
            var querySCU = new QuerySCURef();
            querySCU.SetDestination(TypeConvert(src));
            querySCU.SetMoveDestination(TypeConvert(dest));
            querySCU.DoQueryStudy(TypeConvert(criteria), queryItems);
            return queryItems.Select(TypeConvert_ToWork).Where(w => w != null);
        }

        /// <summary>
        /// Moves a study from src to dest, reads the image-level records back from dest, and
        /// registers the study, its series and its images locally. It then records audit entries.
        /// On an exception, anything already added stays registered and a study import failure is
        /// audited.
        /// </summary>
        public static void PACS_Retrieve(DicomNode src, DicomNode dest, BELROREL_WORK work, BELROREL_WORKREF workRef = null)
        {
            try
            {
                var queryItems = new List<QueryItemRef>();
                var retrieveDest = TypeConvert(dest);
                var querySCU = new QuerySCURef();
                querySCU.SetDestination(TypeConvert(src));
                querySCU.SetMoveDestination(retrieveDest);
                // Both the query source and the move destination are set on querySCU before this
                // move is issued.
                querySCU.LoadImagebyStudyUID(work.StudyInstanceUID);
                // The destination is switched to the retrieve target, so the image query that
                // follows reads back what the move delivered.
                querySCU.SetDestination(retrieveDest);
                //档案号图片 导入的时候   归档服务器动态接收+返回。
                querySCU.DoQueryImage(new QueryItemRef {StudyInstanceUID = work.StudyInstanceUID}, queryItems);
                // The work is added before its views and images are registered.
                var worklistproxy = MyFacade.getInstance().RetrieveProxy(WorklistProxy.NAME) as WorklistProxy;
                worklistproxy.AddWork(work, workRef, null);
                var viewproxy = MyFacade.getInstance().RetrieveProxy(ViewProxy.NAME) as ViewProxy;
                var viewResult = queryItems.Select(TypeConvert_ToView).Where(i => i != null).ToList();
                viewResult.ForEach(v => viewproxy.AddView(v));
                var imageResult = queryItems.Select(TypeConvert_ToImage).Where(i => i != null).ToList();
                // Every retrieved image is marked ACCEPT before it is stored locally.
                imageResult.ForEach(i =>
                {
                    i.ImageStatus = "ACCEPT";
                    viewproxy.AddLocalImage(i);
                });
                AuditAgent.Instance.ImportStudySuccessful(work.StudyInstanceUID, string.Format("PID: {0}", work.PatientID));
                imageResult.ForEach(i => AuditAgent.Instance.ImportImageSuccessful(i.PrimarySopUID, string.Format("PID: {0}", work.PatientID)));
                // The study and image audit entries are committed together after all local
                // additions. A failure before this point skips the success audit entirely.
                AuditAgent.Instance.Commit();
            }
            catch (Exception e)
            {
                Loggers.LogForException.error("PACS_Retrieve Exception: " + e, NAME);
                AuditAgent.Instance.ImportStudyFailed(work.StudyInstanceUID, null);
            }
        }
        public bool GetDcmMeasruementStatus(string DcmPath)
        {
            return false;
        }


        /// <summary>
        /// Fans a file list out to several nodes. A null or empty node list or file list returns
        /// silently. An exception stops the remaining nodes and is only logged.
        /// </summary>
        public void PACS_Send(List<DicomNode> nodes, List<string> imageFiles)
        {
            try
            {
                if (nodes == null || nodes.Count == 0)
                    return;
                if (imageFiles == null || imageFiles.Count == 0)
                    return;
                nodes.ForEach(n => PACS_Send(n, imageFiles));
            }
            catch (Exception e)
            {
                Loggers.LogForException.error(e.ToString(), NAME);
            }
        }

        /// <summary>
        /// OutFileType controls which files go to the node. "1" sends only the raw companion and
        /// skips images without one. "2" sends the image, then its raw companion if present. "3"
        /// sends the image plus its raw, GSPS and org companions. Any other or missing value sends
        /// the image alone.
        /// </summary>
        public void PACS_Send(DicomNode node, List<string> imagefiles)
        {
            try
            {
                Loggers.LogForDicomProxy.info("Send image...", NAME);

                // Read once per call, so all files in the list use the same mode.
                String ScuInType = ConfigManager.WorkFlowConfig["OutFileType"];

                foreach (var fileName in imagefiles)
                {
                    switch (ScuInType)
                    {
                        case "1":
                            string fileName_raw_1 = CommonMethods.Instance.GetRaw(fileName);
                            if (!File.Exists(fileName_raw_1))
                            {
                                Loggers.LogForDicomProxy.debug(string.Format("Raw image file not exist: {0}", fileName_raw_1), NAME);
                                continue;
                            }
                            PACS_Send(node, fileName_raw_1);
                            break;
                        case "2":
                            PACS_Send(node, fileName);
                            string fileName_raw_2 = CommonMethods.Instance.GetRaw(fileName);
                            if (!File.Exists(fileName_raw_2))
                            {
                                Loggers.LogForDicomProxy.debug(string.Format("Raw image file not exist: {0}", fileName_raw_2), NAME);
                                continue;
                            }
                            PACS_Send(node, fileName_raw_2);
                            break;
                        case "3":
                            PACS_Send(node, fileName);
                            SendRaw(node, fileName);
                            SendGsps(node, fileName);
                            SendOrg(node, fileName);
                            break;
                        default:
                            PACS_Send(node, fileName);
                            break;
                    }
                }
                Loggers.LogForDicomProxy.info("Send image done", NAME);
            }
            catch (Exception e)
            {
                Loggers.LogForException.error(e.ToString(), NAME);
            }
        }

        /// <summary>
        /// Used only in mode "3". The raw path comes from CommonMethods.GetRaw; a missing file is
        /// logged at debug level.
        /// </summary>
        private void SendRaw(DicomNode node, string imgFile)
        {
            string raw = CommonMethods.Instance.GetRaw(imgFile);
            if (!File.Exists(raw))
            {
                Loggers.LogForDicomProxy.debug(string.Format("Raw image file not exist: {0}", raw), NAME);
            }
            PACS_Send(node, raw);
        }

        /// <summary>
        /// Mode "3" companion: the GSPS path from CommonMethods.GetGsps.
        /// </summary>
        private void SendGsps(DicomNode node, string imgFile)
        {
            string gsps = CommonMethods.Instance.GetGsps(imgFile);
            if (!File.Exists(gsps))
            {
                Loggers.LogForDicomProxy.debug(string.Format("GSPS file not exist: {0}", gsps), NAME);
            }
            PACS_Send(node, gsps);
        }

        /// <summary>
        /// Mode "3" companion: the org path from CommonMethods.GetOrg.
        /// </summary>
        private void SendOrg(DicomNode node, string imgFile)
        {
            string org = CommonMethods.Instance.GetOrg(imgFile);
            if (!File.Exists(org))
            {
                Loggers.LogForDicomProxy.debug(string.Format("Org file not exist: {0}", org), NAME);
            }
            PACS_Send(node, org);
        }

        /// <summary>
        /// 发送图像文件
        /// </summary>
        /// <param name="node"></param>
        /// <param name="fileName"></param>
        private void PACS_Send(DicomNode node, string fileName)
        {
            try
            {
                DicomNode local = ConfigManager.GetLocalDicomNode();
                // Jobs go to the queue service on the local host at port "5053", with the local AE
                // title as both calling and called. The real target's host, port and AE are
                // carried inside each job.
                _sendFileQueueScu.SetDestination(local.HostName, "5053", local.Acrnema, local.Acrnema);
                
                //支持带后处理图片的发送，优先使用图像名+M 带后处理图片
                string tmfileName = fileName.Substring(0, fileName.LastIndexOf('.')) + "M.dcm";
                // A post-processed variant is preferred. "C:\img\a.dcm" becomes "C:\img\aM.dcm",
                // and "a.raw" would also map to "aM.dcm". A name without '.' makes Substring
                // throw, so nothing is sent and only the error is logged.
                if (File.Exists(tmfileName))
                    fileName = tmfileName;
               
                Loggers.LogForDicomProxy.info(string.Format("SubmitSendFileJob: IP({0}), Port({1}), CallingAE({2}), CalledAE({3}), FileName({4})", node.HostName, node.HostPort, local.Acrnema, node.Acrnema, fileName), NAME);
                // The calling AE is the local node and the called AE is the target node, as the
                // log line above shows.
                _sendFileQueueScu.SubmitSendFileJob(node.HostName, node.HostPort, local.Acrnema, node.Acrnema, fileName);

                //发送SR信息
                string fileNameSr = Path.Combine(Path.GetDirectoryName(fileName), "SRd." + Path.GetFileName(fileName));
                // The SR companion is found by prefixing "SRd." to the file actually sent, so
                // "C:\img\aM.dcm" looks for "C:\img\SRd.aM.dcm". It is queued only if that file
                // exists.
                if (File.Exists(fileNameSr))
                {
                    Loggers.LogForDicomProxy.info(string.Format("SubmitSendFileJob: IP({0}), Port({1}), CallingAE({2}), CalledAE({3}), FileName({4})", node.HostName, node.HostPort, local.Acrnema, node.Acrnema, fileNameSr), NAME);
                    _sendFileQueueScu.SubmitSendFileJob(node.HostName, node.HostPort, local.Acrnema, node.Acrnema, fileNameSr);
                }
            }
            catch (Exception e)
            {
                Loggers.LogForException.error(e.ToString(), NAME);
            }
        }

        /// <summary>
        /// Adds one file to the archive through a new client. Failures are logged and not reported
        /// back.
        /// </summary>
        public void PPACS_Send(string fileName)
        {
            try
            {
                _pArchive = new PPacsByBusRef();
                Loggers.LogForDicomProxy.info(string.Format("AddFileToArchive -> PPACS: {0}", fileName), NAME);
                _pArchive.AddFileToArchive(fileName);
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), NAME);
            }
        }
        
        /// <summary>
        /// 从打印服务返回查询结果
        /// 给出过滤条件 根据日期查询
        /// </summary>
        /// <param name="dest"></param>
        /// <param name="criteria"></param>
        /// <returns></returns>
        public List<BELROREL_PRINT_QUEUE_ITEM> GetPrintFilmQueue(DicomNode dest, BELROREL_WORKLIST_QUERY_CRITERIA criteria)
        {
            _printQueueScu.SetDestination(dest.HostName, "5054", dest.Acrnema, dest.Acrnema);
            var items = new List<PrintSubmitQueueItemRef>();
            _printQueueScu.GetStatus(items);
            List<BELROREL_PRINT_QUEUE_ITEM> lstResult = TypeConvertWX(items, criteria);
            return lstResult;
        }

        /// <summary>
        /// 从图像服务返回查询结果，给出过滤条件
        /// </summary>
        /// <param name="dest"></param>
        /// <param name="criteria"></param>
        /// <returns></returns>
        public List<BELROREL_SENDFILE_QUEUE_ITEM> GetSendFileQueue(DicomNode dest, BELROREL_WORKLIST_QUERY_CRITERIA criteria)
        {
            _sendFileQueueScu.SetDestination(dest.HostName, "5053", dest.Acrnema, dest.Acrnema);
            var items = new List<SendFileQueueItemRef>();
            DateTime startDate = criteria.AdmittingTimeStart;
            DateTime endDate = criteria.AdmittingTimeEnd;
            // An end bound of MinValue or MinValue plus one day counts as not entered and is
            // widened to DateTime.MaxValue, so the range has no upper limit.
            if ((endDate == DateTime.MinValue) || (endDate == DateTime.MinValue.AddDays(1)))    // 用增加一天来判断用户未填写此项
            {
                endDate = DateTime.MaxValue;
            }
            string date = string.Format("{0}-{1}", startDate.ToString("yyyyMMdd"), endDate.ToString("yyyyMMdd"));
            SendFileQueueItemRef query = new SendFileQueueItemRef
            {
                QueueIssueDate = date
            };

            // The status code is not checked. An unsuccessful query simply leaves items empty, and
            // an empty list is returned.
            _sendFileQueueScu.DoQuery(query, items);
            var result = items.Select(TypeConvert);
            return result.ToList();
        }

        /// <summary>
        /// Returns GlobalData.SystemPath. It yields null only if constructing the archive client
        /// throws.
        /// </summary>
        public string GetPPacsRootPath()
        {
            try
            {
                _pArchive = new PPacsByBusRef();
                string Root = string.Empty;

                if (string.IsNullOrEmpty(Root))
                    Root = GlobalData.SystemPath;
                return Root;
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), NAME);
                return null;
            }
}

        /// <summary>
        /// Returns GlobalData.ImagePath, the root PACS_GetFileNameByUID searches under. It yields
        /// null only if constructing the archive client throws.
        /// </summary>
        public string GetPPacsImagePath()
        {
            try
            {
                _pArchive = new PPacsByBusRef();
                string Root = string.Empty;
                if (string.IsNullOrEmpty(Root))
                    Root = GlobalData.ImagePath;
                return Root;
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), NAME);
                return null;
            }
        }

        /// <summary>
        /// 由于打印机繁忙等原因 会返回临时失败。 可以考虑重发 临时失败是一种状态。
        /// </summary>
        /// <param name="dest"></param>
        /// <param name="printfilmqueueitemsclr"></param>
        /// <returns></returns>
        public bool PACS_ResubmitPrintFilmQueue(DicomNode dest, BELROREL_PRINT_QUEUE_ITEM printfilmqueueitemsclr)
        {
            _printQueueScu.SetDestination(dest.HostName, "5054", dest.Acrnema, dest.Acrnema);
            PrintSubmitQueueItemRef item = new PrintSubmitQueueItemRef {ReferencedSOPInstanceUID = printfilmqueueitemsclr.strReferencedSOPInstanceUID};
            return _printQueueScu.Resubmit(item) == EDCM_STATUS.SUCCESS;
        }

        /// <summary>
        /// 暂停打印机服务中的某个作业
        /// </summary>
        /// <param name="dest"></param>
        /// <param name="printfilmqueueitemsclr"></param>
        /// <returns></returns>
        public bool PACS_SuspendPrintFilmQueue(DicomNode dest, BELROREL_PRINT_QUEUE_ITEM printfilmqueueitemsclr)
        {
            // Suspends the job identified by its queue job ID, on port "5054".
            _printQueueScu.SetDestination(dest.HostName, "5054", dest.Acrnema, dest.Acrnema);
            PrintSubmitQueueItemRef item = new PrintSubmitQueueItemRef { QueueJobID = printfilmqueueitemsclr.strQueueJobID};
            return _printQueueScu.Suspend(item) == EDCM_STATUS.SUCCESS;
        }

        /// <summary>
        /// 删除打印机服务中的某个作业
        /// </summary>
        /// <param name="dest"></param>
        /// <param name="printfilmqueueitemsclr"></param>
        /// <returns></returns>
        public bool PACS_DeletePrintFilmQueue(DicomNode dest, BELROREL_PRINT_QUEUE_ITEM printfilmqueueitemsclr)
        {
            // Deletes the job identified by its queue job ID, with the same addressing as suspend.
            _printQueueScu.SetDestination(dest.HostName, "5054", dest.Acrnema, dest.Acrnema);
            PrintSubmitQueueItemRef item = new PrintSubmitQueueItemRef { QueueJobID = printfilmqueueitemsclr.strQueueJobID };
            return _printQueueScu.Delete(item) == EDCM_STATUS.SUCCESS;
        }

        /// <summary>
        /// 发送队列中的重试
        /// </summary>
        /// <param name="dest"></param>
        /// <param name="sendfileQueueclr"></param>
        /// <returns></returns>
        public bool PACS_ResubmitSendFileQueue(DicomNode dest, BELROREL_SENDFILE_QUEUE_ITEM sendfileQueueclr)
        {
            _sendFileQueueScu.SetDestination(dest.HostName, "5053", dest.Acrnema, dest.Acrnema);
            
            SendFileQueueItemRef item = new SendFileQueueItemRef { QueueJobID = sendfileQueueclr.strInstanceCreatorUID };
            return _sendFileQueueScu.Resubmit(item) == EDCM_STATUS.SUCCESS;
        }

        /// <summary>
        /// 发送队列中的暂停
        /// </summary>
        /// <param name="dest"></param>
        /// <param name="sendfileQueueclr"></param>
        /// <returns></returns>
        public bool PACS_SuspendSendFileQueue(DicomNode dest, BELROREL_SENDFILE_QUEUE_ITEM sendfileQueueclr)
        {
            // Suspends a send job, using the same job-ID round trip as resubmit.
            _sendFileQueueScu.SetDestination(dest.HostName, "5053", dest.Acrnema, dest.Acrnema);
            SendFileQueueItemRef item = new SendFileQueueItemRef { QueueJobID = sendfileQueueclr.strInstanceCreatorUID };
            return _sendFileQueueScu.Suspend(item) == EDCM_STATUS.SUCCESS;
        }

        /// <summary>
        /// 发送队列中的删除
        /// </summary>
        /// <param name="dest"></param>
        /// <param name="sendfileQueueclr"></param>
        /// <returns></returns>
        public bool PACS_DeleteSendFileQueue(DicomNode dest, BELROREL_SENDFILE_QUEUE_ITEM sendfileQueueclr)
        {
            // Deletes a send job, using the same job-ID round trip as resubmit.
            _sendFileQueueScu.SetDestination(dest.HostName, "5053", dest.Acrnema, dest.Acrnema);
            SendFileQueueItemRef item = new SendFileQueueItemRef {QueueJobID = sendfileQueueclr.strInstanceCreatorUID};
            return _sendFileQueueScu.Delete(item) == EDCM_STATUS.SUCCESS;
        }

        /// <summary>
        /// Maps a work back into worklist tags for rewriting DICOM files. An unset birth date
        /// (MinValue) becomes an empty string. Without a WorkRef, the four fields it supplies are
        /// left empty rather than throwing.
        /// </summary>
        private static ECOMPDicomCLR.ModalityWorklistItemRef TypeConvert_ToMWLItem(BELROREL_WORK work)
        {
            return new ECOMPDicomCLR.ModalityWorklistItemRef
            {
                StudyInstanceUID = work.StudyInstanceUID,
                AccessionNumber = work.AccessionNum,
                PatientID = work.PatientID,
                PatientName = work.PatientName,
                PatientAge = work.PatientAge,
                PatientBirthDate = work.PatientDOB == DateTime.MinValue ? "" : work.PatientDOB.ToString("yyyyMMdd"),
                PatientSex = work.PatientSex,
                OtherPatientIDs = work.OtherPatientID,
                OtherPatientNames = work.OtherPatientName,
                RequestedProcedureDescription = work.StudyDescription,
                PatientComments = work.WorkRef == null ? "" : work.WorkRef.PatientComments,
                StudyComments = work.WorkRef == null ? "" : work.WorkRef.StudyComments,
                PregnancyStatus = work.WorkRef == null ? "" : work.WorkRef.PregnancyStatus,
                RequestingPhysician = work.WorkRef == null ? "" : work.WorkRef.RequestingPhysician,
                ReferringPhysicianName = work.RefPhysician,
                
            };
        }

        /// <summary>
        /// Builds the MPPS item shared by create and set. It fills the same step ID fallback chain
        /// as CreateMPPS ending in "1234", and loads the performed series from the stored views.
        /// </summary>
        private static ECOMPDicomCLR.MPPSItemRef TypeConvert(BELROREL_WORK work)
        {
            var item = new ECOMPDicomCLR.MPPSItemRef
            {
                SOPInstanceUID = work.MppsInstanceUID,

                PatientName = work.PatientName,
                PatientID = work.PatientID,

                StudyInstanceUID = work.StudyInstanceUID,
                RequestedProcedureID = work.RequestedProcedureID,
                ScheduledProcedureStepID = work.ScheduledProcedureStepID,

                Modality = work.Modality,

                AccessionNumber = work.AccessionNum,
                StudyID = work.StudyID,

                PerformedStationAETitle = ConfigManager.GetLocalDicomNode().Acrnema,
                PerformedSeriesSequence = GetPerformedSeriesSequencesRefFromWork(work),
                PerformedProcedureStepID = string.IsNullOrEmpty(work.ScheduledProcedureStepID) ? work.RequestedProcedureID : work.ScheduledProcedureStepID
            };
            if (string.IsNullOrEmpty(item.PerformedProcedureStepID))
                item.PerformedProcedureStepID = "1234";
            // When TrimEqualNoCase matches "COMPLETED", the item is stamped with the current end
            // date and time. Any other status is copied through unchanged.
            if ("COMPLETED".TrimEqualNoCase(work.MppsStatus))
            {
                item.PerformedProcedureStepStatus = "COMPLETED";
                item.PerformedProcedureStepEndDate = DateTime.Now.ToString("yyyyMMdd");
                item.PerformedProcedureStepEndTime = DateTime.Now.ToString("HHmmss");
            }
            else
            {
                item.PerformedProcedureStepStatus = work.MppsStatus;
            }
            return item;
        }

        /// <summary>
        /// Turns one worklist response into a BELROREL_WORK. Fields are copied through the
        /// configured item map, a PatientID is created if missing, and dates, the protocol code and
        /// the requested procedure code are handled separately. Most date and code parse failures
        /// are logged and replaced with fallbacks rather than thrown.
        /// </summary>
        public BELROREL_WORK TypeConvert(MWLItem item)
        {
            #region 初始化

            Loggers.LogForDicomProxy.debug("Convert worklist item...", NAME);


            // RegSource "W" is what later makes MPPSStudy act on this work. The study and MPPS
            // statuses both start at SCHEDULED.
            var work = new BELROREL_WORK
            {
                RegSource = "W",
                StudyStatus = "SCHEDULED",
                MppsStatus = "SCHEDULED",
                StudyEndDatetime = DateTime.Now,
                Modality = ConfigManager.WorklistConfigure.worklist.Modality
            };


            // WorkRef must exist before the mapping loop, because targets with the
            // BELROREL_WORKREF prefix are written into it.
            work.WorkRef = new BELROREL_WORKREF();
            var mwltype = item.GetType();
            var worktype = work.GetType();
            var workreftype = work.WorkRef.GetType();


            var config = ConfigManager.WorklistConfigure;
            #endregion

            #region 常用Worklist值转换



            // Each enabled map entry names a property on the worklist item and a target.
            // "BELROREL_WORK.X" or a bare "X" writes to the work, and "BELROREL_WORKREF.X" writes
            // to WorkRef. Values are copied only when both properties exist and have identical
            // types, so string-to-DateTime pairs are skipped here and handled by the date blocks
            // below. This loop has no try, so a failure in it reaches the caller.
            config.worklist.data.ToList().ForEach(c =>
            {
                if (Convert.ToInt32(c.Used) == 0)
                    return;

                if (c.TargetItemName.Contains("PerformedProtocolCodeValue"))
                    return;

                var property = mwltype.GetProperty(c.ItemName);
                var tp = c.TargetItemName.Split('.');
                if (tp[0] == "BELROREL_WORK")
                {
                    // Trim is applied before the prefix is cut. "BELROREL_WORK.StudyDescription"
                    // therefore yields the property name "StudyDescription".
                    var prop = worktype.GetProperty(c.TargetItemName.Trim().Substring("BELROREL_WORK.".Length));
                    if (property != null && prop != null && property.PropertyType == prop.PropertyType)
                        prop.SetValue(work, property.GetValue(item, null), null);
                }
                else if (tp[0] == "BELROREL_WORKREF")
                {
                    var prop = workreftype.GetProperty(c.TargetItemName.Trim().Substring("BELROREL_WORKREF.".Length));
                    if (property != null && prop != null && property.PropertyType == prop.PropertyType)
                        prop.SetValue(work.WorkRef, property.GetValue(item, null), null);
                }
                else
                {
                    var prop = worktype.GetProperty(c.TargetItemName);
                    if (property != null && prop != null && property.PropertyType == prop.PropertyType)
                        prop.SetValue(work, property.GetValue(item, null), null);
                }
            });

            Loggers.LogForDicomProxy.debug(string.Format("StudyInstanceUID: {0}", work.StudyInstanceUID), NAME);
            Loggers.LogForDicomProxy.debug(string.Format("AccessionNum: {0}", work.AccessionNum), NAME);

            if (string.IsNullOrEmpty(work.PatientID))
            {
                //如果modalityworklist工作单中病人ID为空，则自动产生
                ncount++;
                // The generated ID is "#", then ten digits of month, day and time, then the
                // three-digit counter. It is 14 characters while the counter stays below 1000.
                work.PatientID = "#" + DateTime.Now.ToString("MMddHHmmss") + ncount.ToString().PadLeft(3, '0');
            }


            Loggers.LogForDicomProxy.debug(string.Format("PatientID: {0}", work.PatientID), NAME);
            Loggers.LogForDicomProxy.debug(string.Format("PatientName: {0}", work.PatientName), NAME);

            // Locations longer than 255 characters are cut to their first 255.
            if (!string.IsNullOrEmpty(work.CurrentPatientLocation)&& work.CurrentPatientLocation.Length>255)
            {
                work.CurrentPatientLocation = work.CurrentPatientLocation.Substring(0, 255);
            }

            #endregion
            #region DOB
            // The birth date is parsed only when its mapping is enabled and must be exactly
            // yyyyMMdd. An empty, null or malformed value logs an error and sets the date of birth
            // to now.
            try
            {
                if (Convert.ToInt32(config["PatientBirthDate"].Used) != 0)
                    work.PatientDOB = DateTime.ParseExact(item.PatientBirthDate, "yyyyMMdd",
                                                      CultureInfo.InvariantCulture);
            }
            catch
            {
                Loggers.LogForDicomProxy.error(string.Format("PatientDOB: {0}", item.PatientBirthDate), NAME);
                work.PatientDOB = DateTime.Now;
            }

            Loggers.LogForDicomProxy.debug(string.Format("PatientDOB: {0}", work.PatientDOB.ToShortDateString()), NAME);

            // Age is computed from the date of birth only when the age mapping is disabled. After
            // a failed parse it is therefore computed from the current time.
            if (Convert.ToInt32(config["PatientBirthDate"].Used) != 0
                && Convert.ToInt32(config["PatientAge"].Used) == 0)
            {
                work.PatientAge = WorklistProxy.GetActAge(work.PatientDOB);
            }
#endregion

#region AdmittingTime, ScheduledStartDateTime

            // Admitting date and time are joined into yyyyMMddHHmmss, or the date alone is parsed
            // when the time mapping is disabled. No fraction is stripped here, so a time such as
            // "083015.5" fails the parse and the value becomes now.
            try
            {
                if (Convert.ToInt32(config["AdmittingDate"].Used) != 0)
                {
                    work.AdmittingTime = Convert.ToInt32(config["AdmittingTime"].Used) != 0
                        ? DateTime.ParseExact(
                            item.AdmittingDate + item.AdmittingTime,
                            "yyyyMMddHHmmss",
                            CultureInfo.InvariantCulture)
                        : DateTime.ParseExact(
                            item.AdmittingDate,
                            "yyyyMMdd",
                            CultureInfo.InvariantCulture);
                }
            }
            catch
            {
                
                Loggers.LogForDicomProxy.error(string.Format("AdmittingTime: {0}", item.AdmittingDate), NAME);
                work.AdmittingTime = DateTime.Now;
            }

            Loggers.LogForDicomProxy.debug(string.Format("AdmittingTime: {0}", work.AdmittingTime), NAME);
#endregion

#region StudyDate, StartDateTime

            try
            {
                // A fractional part of the scheduled time is dropped before parsing, so
                // "093000.123" is read as "093000".
                if (Convert.ToInt32(config["ScheduledProcedureStepStartDate"].Used) != 0)
                {
                    work.ScheduledStartDateTime =
                        Convert.ToInt32(config["ScheduledProcedureStepStartTime"].Used) != 0
                            ? DateTime.ParseExact(
                                item.ScheduledProcedureStepStartDate + item.ScheduledProcedureStepStartTime.Split('.')[0],
                                "yyyyMMddHHmmss",
                                CultureInfo.InvariantCulture)
                            : DateTime.ParseExact(
                                item.ScheduledProcedureStepStartDate,
                                "yyyyMMdd",
                                CultureInfo.InvariantCulture);
                }

                // When the scheduled start date is mapped onto BELROREL_WORK.AdmittingTime, it
                // overrides the admitting date parsed above. A parse failure here resets only
                // ScheduledStartDateTime, and AdmittingTime keeps its earlier value.
                if (Convert.ToInt32(config["ScheduledProcedureStepStartDate"].Used) != 0 && config["ScheduledProcedureStepStartDate"].TargetItemName == "BELROREL_WORK.AdmittingTime")
                {
                    work.AdmittingTime = Convert.ToInt32(config["ScheduledProcedureStepStartTime"].Used) != 0
                            ? DateTime.ParseExact(
                                item.ScheduledProcedureStepStartDate + item.ScheduledProcedureStepStartTime.Split('.')[0],
                                "yyyyMMddHHmmss",
                                CultureInfo.InvariantCulture)
                            : DateTime.ParseExact(
                                item.ScheduledProcedureStepStartDate,
                                "yyyyMMdd",
                                CultureInfo.InvariantCulture);
                }
                
            }
            catch
            {
                // Only ScheduledStartDateTime falls back to now in this handler.
                Loggers.LogForDicomProxy.error(string.Format("ScheduledProcedureStepStartDate: {0}", item.ScheduledProcedureStepStartDate), NAME);
                work.ScheduledStartDateTime = DateTime.Now;
            }
#endregion 
            #region 检查号，检查协议
            // Only the first scheduled protocol code item is used. Any exception in this block is
            // logged, and the conversion continues.
            var protocolCode0 = item.ScheduledProtocolCodeSequence;
            try
            {
                if (protocolCode0 != null && protocolCode0.Count > 0)
                {
                    var protocol = protocolCode0[0];
                    foreach (var c in config.worklist.data)
                    {
                        // Each copy depends on a matching ItemName and TargetItemName pair in the
                        // map. The Used flag is read by name through the config indexer rather
                        // than from the current entry.
                        if (c.ItemName.Equals("ScheduledProcedureStepCodeValue"))
                        {                  
                            if (c.TargetItemName.Equals("ScheduledProtocolCodeValue") || c.TargetItemName.Equals("BELROREL_WORK.ScheduledProtocolCodeValue"))
                            {
                                if (Convert.ToInt32(config["ScheduledProcedureStepCodeValue"].Used) != 0)
                                {
                                    work.ScheduledProtocolCodeValue = protocol.CodeValue;
                                }                                
                            }
                        }
                        if (c.ItemName.Equals("ScheduledProcedureStepCodeMeaning"))
                        {
                            if (c.TargetItemName.Equals("PerformedProtocolCodeMeaning") || c.TargetItemName.Equals("BELROREL_WORK.PerformedProtocolCodeMeaning"))
                            {
                                if (Convert.ToInt32(config["ScheduledProcedureStepCodeMeaning"].Used) != 0)
                                {
                                    work.PerformedProtocolCodeMeaning = protocol.CodeMeaning;
                                }                                
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Loggers.LogForDicomProxy.error(e.ToString(), NAME);
            }
            


            //修改检查描述
            var protocolCode1 = item.RequestedProcedureCodeSequence;
            // Only the first requested procedure code item is used. Its meaning and value go
            // wherever the map entries for RequestedProcedureCodeMeaning and
            // RequestedProcedureCodeValue point.
            try
            {
                if (protocolCode1 != null && protocolCode1.Count > 0)
                {
                    var requestedProtocol = protocolCode1[0];
                    // The requested procedure code is written through reflection. Targets without
                    // a BELROREL_WORK or BELROREL_WORKREF prefix are skipped here, unlike the
                    // general mapping loop.
                    config.worklist.data.ToList().ForEach(c =>
                    {
                        if (Convert.ToInt32(c.Used) == 0)
                            return;

                        if (c.TargetItemName.Contains("PerformedProtocolCodeValue"))
                            return;

                        if (c.ItemName.Equals("RequestedProcedureCodeMeaning"))
                        {
                            var tp = c.TargetItemName.Split('.');
                            if (tp[0] == "BELROREL_WORK")
                            {
                                var prop = worktype.GetProperty(
                                    c.TargetItemName.Trim().Substring("BELROREL_WORK.".Length));
                                if (requestedProtocol != null && prop != null)
                                {
                                    prop.SetValue(work, requestedProtocol.CodeMeaning, null);
                                }
                            }
                            else if (tp[0] == "BELROREL_WORKREF")
                            {
                                var prop = workreftype.GetProperty(
                                    c.TargetItemName.Trim().Substring("BELROREL_WORKREF.".Length));
                                if (requestedProtocol != null && prop != null)
                                {
                                    prop.SetValue(work.WorkRef, requestedProtocol.CodeMeaning, null);
                                }
                            }
                        }
                        if (c.ItemName.Equals("RequestedProcedureCodeValue"))
                        {
                            var tp = c.TargetItemName.Split('.');
                            if (tp[0] == "BELROREL_WORK")
                            {
                                var prop = worktype.GetProperty(
                                    c.TargetItemName.Trim().Substring("BELROREL_WORK.".Length));
                                if (requestedProtocol != null && prop != null)
                                {
                                    prop.SetValue(work, requestedProtocol.CodeValue, null);
                                }
                            }
                            else if (tp[0] == "BELROREL_WORKREF")
                            {
                                var prop = workreftype.GetProperty(
                                    c.TargetItemName.Trim().Substring("BELROREL_WORKREF.".Length));
                                if (requestedProtocol != null && prop != null)
                                {
                                    prop.SetValue(work.WorkRef, requestedProtocol.CodeValue, null);
                                }
                            }
                        }
                    }
                    );
                }
                else
                {
                    // An absent or empty requested sequence is logged at info level and leaves the
                    // mapped fields untouched.
                    Loggers.LogForDicomProxy.info("No Requested Procedure Sequence returned", NAME);
                }
            }
            catch (Exception e)
            {
                Loggers.LogForDicomProxy.error(e.ToString(), NAME);
            }

            // Runs after both code blocks. An empty study description falls back to the protocol
            // code meaning, if that was filled.
            if (string.IsNullOrEmpty(work.StudyDescription) && !string.IsNullOrEmpty(work.PerformedProtocolCodeMeaning))
            {
                work.StudyDescription = work.PerformedProtocolCodeMeaning;
            }
            #endregion // 检查号，检查协议
            #region 输出日志
            Loggers.LogForDicomProxy.debug(string.Format("ScheduledProtocolCodeValue: {0}", work.ScheduledProtocolCodeValue), NAME);
            Loggers.LogForDicomProxy.debug(string.Format("PerformedProtocolCodeMeaning: {0}", work.PerformedProtocolCodeMeaning), NAME);
           
            Loggers.LogForDicomProxy.debug(string.Format("StudyDescription: {0}", work.StudyDescription), NAME);
            
            
            Loggers.LogForDicomProxy.debug(string.Format("RefPhysician: {0}", work.RefPhysician), NAME);
            Loggers.LogForDicomProxy.debug(string.Format("RequestingPhysician: {0}", work.WorkRef.RequestingPhysician), NAME);

            Loggers.LogForDicomProxy.debug(string.Format("PatientComments: {0}", work.WorkRef.PatientComments), NAME);
           
            
            Loggers.LogForDicomProxy.debug(string.Format("StudyComments: {0}", work.WorkRef.StudyComments), NAME);

            Loggers.LogForDicomProxy.debug("Convert worklist item done", NAME);

            #endregion
            return work;
        }

        private static IEnumerable<BELROREL_PRINT_QUEUE_ITEM> TypeConvert(PrintSubmitQueueItemRef item)
        {
            // Yields one entry per referenced image UID, built lazily, so parse errors appear only
            // when the result is enumerated. Each time field is cut to its first six characters
            // (HHmmss), and a shorter time makes Substring throw.
            return Enumerable.Range(0, item.arReferencedImageSOPInstanceUID.Count)
                .Select(n => new BELROREL_PRINT_QUEUE_ITEM
                {
                    strReferencedSOPInstanceUID = item.ReferencedSOPInstanceUID,
                    strPatientID = item.PatientID,
                    strPatientName = item.PatientName,
                    strAccessionNumber = item.AccessionNumber,
                    strBodyPartExamined = item.BodyPartExamined,
                    dtQueueScheduleStartDateTime = string.IsNullOrEmpty(item.QueueScheduleStartDate) | string.IsNullOrEmpty(item.QueueScheduleStartTime) ? DateTime.MinValue : 
                        DateTime.ParseExact(item.QueueScheduleStartDate + item.QueueScheduleStartTime.Substring(0,6), "yyyyMMddHHmmss", CultureInfo.InvariantCulture),
                    dtQueueScheduleEndDateTime = string.IsNullOrEmpty(item.QueueScheduleEndDate) | string.IsNullOrEmpty(item.QueueScheduleEndTime) ? DateTime.MinValue : 
                        DateTime.ParseExact(item.QueueScheduleEndDate + item.QueueScheduleEndTime.Substring(0, 6), "yyyyMMddHHmmss", CultureInfo.InvariantCulture),
                    dtQueueIssueDateTime = string.IsNullOrEmpty(item.QueueIssueDate) | string.IsNullOrEmpty(item.QueueIssueTime) ? DateTime.MinValue : 
                        DateTime.ParseExact(item.QueueIssueDate + item.QueueIssueTime.Substring(0, 6), "yyyyMMddHHmmss", CultureInfo.InvariantCulture),
                    dtQueueCompleteDateTime = string.IsNullOrEmpty(item.QueueCompleteDate) | string.IsNullOrEmpty(item.QueueCompleteTime) ? DateTime.MinValue : 
                        DateTime.ParseExact(item.QueueCompleteDate + item.QueueCompleteTime.Substring(0, 6), "yyyyMMddHHmmss", CultureInfo.InvariantCulture),
                    strQueuePriority = item.QueuePriority,
                    strQueueStatus = item.QueueStatus,
                    strRemoteAETitle = item.RemoteAETitle,
                    strSOPInstanceUID = item.arReferencedStudyInstanceUID[n]

                });
        }

        /// <summary>
        /// 增加过滤条件
        /// </summary>
        /// <param name="item"></param>
        /// <param name="criteria"></param>
        /// <returns></returns>
        private static List<BELROREL_PRINT_QUEUE_ITEM> TypeConvertWX(List<PrintSubmitQueueItemRef> item, BELROREL_WORKLIST_QUERY_CRITERIA criteria)
        {
            //将DICOM日期格式转化字段
            List<BELROREL_PRINT_QUEUE_ITEM> lstResult = new List<BELROREL_PRINT_QUEUE_ITEM>();
            // A null or empty job list gives an empty result, and criteria is not read in that
            // case.
            if ((null == item) || item.Count <= 0)
            {
                return lstResult;
            }
            foreach (PrintSubmitQueueItemRef TempItem in item)
            {
                BELROREL_PRINT_QUEUE_ITEM lcTempItem = new BELROREL_PRINT_QUEUE_ITEM();
                lcTempItem.strQueueJobID = TempItem.QueueJobID;
                lcTempItem.strReferencedSOPInstanceUID = TempItem.ReferencedSOPInstanceUID;
                lcTempItem.strPatientID = TempItem.PatientID;
                lcTempItem.strPatientName = TempItem.PatientName;
                lcTempItem.strAccessionNumber = TempItem.AccessionNumber;
                lcTempItem.strBodyPartExamined = TempItem.BodyPartExamined;
                // Date and time are combined only when both are present, otherwise the value is
                // MinValue. The time is truncated to HHmmss, and a time shorter than six
                // characters throws out of this method and out of GetPrintFilmQueue.
                lcTempItem.dtQueueScheduleStartDateTime =
                    string.IsNullOrEmpty(TempItem.QueueScheduleStartDate) |
                    string.IsNullOrEmpty(TempItem.QueueScheduleStartTime) ? DateTime.MinValue :
                        DateTime.ParseExact(
                            TempItem.QueueScheduleStartDate + TempItem.QueueScheduleStartTime.Substring(0, 6),
                            "yyyyMMddHHmmss",
                            CultureInfo.InvariantCulture);
                lcTempItem.dtQueueScheduleEndDateTime =
                    string.IsNullOrEmpty(TempItem.QueueScheduleEndDate) |
                    string.IsNullOrEmpty(TempItem.QueueScheduleEndTime) ? DateTime.MinValue :
                        DateTime.ParseExact(
                            TempItem.QueueScheduleEndDate + TempItem.QueueScheduleEndTime.Substring(0, 6),
                            "yyyyMMddHHmmss",
                            CultureInfo.InvariantCulture);
                lcTempItem.dtQueueIssueDateTime = string.IsNullOrEmpty(TempItem.QueueIssueDate) |
                    string.IsNullOrEmpty(TempItem.QueueIssueTime) ? DateTime.MinValue :
                        DateTime.ParseExact(TempItem.QueueIssueDate + TempItem.QueueIssueTime.Substring(0, 6),
                        "yyyyMMddHHmmss",
                        CultureInfo.InvariantCulture);
                lcTempItem.dtQueueCompleteDateTime = string.IsNullOrEmpty(TempItem.QueueCompleteDate) |
                    string.IsNullOrEmpty(TempItem.QueueCompleteTime) ? DateTime.MinValue :
                        DateTime.ParseExact(TempItem.QueueCompleteDate + TempItem.QueueCompleteTime.Substring(0, 6),
                        "yyyyMMddHHmmss",
                        CultureInfo.InvariantCulture);
                lcTempItem.strQueuePriority = TempItem.QueuePriority;
                lcTempItem.strQueueStatus = TempItem.QueueStatus;
                lcTempItem.strRemoteAETitle = TempItem.RemoteAETitle;
                // Only the first referenced study UID is kept, or an empty string when there is
                // none.
                lcTempItem.strSOPInstanceUID = (null == TempItem.arReferencedStudyInstanceUID) || (TempItem.arReferencedStudyInstanceUID.Count <= 0) ? "" : TempItem.arReferencedStudyInstanceUID[0];

                //添加过滤条件 根据日期判断
                DateTime startDate = criteria.AdmittingTimeStart;
                DateTime endDate = criteria.AdmittingTimeEnd;
                // Same unset-end-date rule as GetSendFileQueue: MinValue or MinValue plus one day
                // means no upper limit.
                if ((endDate == DateTime.MinValue) || (endDate == DateTime.MinValue.AddDays(1)))    // 用增加一天来判断用户未填写此项
                {
                    endDate = DateTime.MaxValue;
                }
                // Both bounds are inclusive and compared as full DateTimes, so an end bound at
                // midnight excludes jobs issued later that day. A job with no issue date gets
                // MinValue and is kept only when the start bound is also MinValue.
                if ((lcTempItem.dtQueueIssueDateTime >= startDate) && (lcTempItem.dtQueueIssueDateTime <= endDate))
                {
                    lstResult.Add(lcTempItem);
                }
            }

            return lstResult;

        }

        private static BELROREL_SENDFILE_QUEUE_ITEM TypeConvert(SendFileQueueItemRef item)
        {
            // The job ID is stored in both strInstanceCreatorUID and strSOPInstanceUID. The queue
            // operations above read it back from strInstanceCreatorUID.
            return new BELROREL_SENDFILE_QUEUE_ITEM
            {
                strInstanceCreatorUID = item.QueueJobID,
                strPatientID = item.PatientID,
                strPatientName = item.PatientName,
                strAccessionNumber = item.AccessionNumber,
                dtQueueScheduleStartDateTime = string.IsNullOrEmpty(item.QueueScheduleStartDate) || string.IsNullOrEmpty(item.QueueScheduleStartTime) ? DateTime.MinValue :
                        DateTime.ParseExact(item.QueueScheduleStartDate + item.QueueScheduleStartTime.Substring(0,6), "yyyyMMddHHmmss", CultureInfo.InvariantCulture),
                dtQueueIssueDateTime = string.IsNullOrEmpty(item.QueueIssueDate) || string.IsNullOrEmpty(item.QueueIssueTime) ? DateTime.MinValue :
                        DateTime.ParseExact(item.QueueIssueDate + item.QueueIssueTime.Substring(0, 6), "yyyyMMddHHmmss", CultureInfo.InvariantCulture),
                dtQueueCompleteDateTime = string.IsNullOrEmpty(item.QueueCompleteDate) || string.IsNullOrEmpty(item.QueueCompleteTime) ? DateTime.MinValue :
                        DateTime.ParseExact(item.QueueCompleteDate + item.QueueCompleteTime.Substring(0, 6), "yyyyMMddHHmmss", CultureInfo.InvariantCulture),
                strQueuePriority = item.QueuePriority,
                strQueueStatus = item.QueueStatus,
                strRemoteAETitle = item.RemoteAETitle,
                strSOPInstanceUID = item.QueueJobID,
                strRetryTimes = item.NumberOfRetries.ToString()
            };
        }

        /// <summary>
        /// Integer flags equal to 1 become true, while PrimaryModality is compared with the string
        /// "1". A null transfer syntax list stays null.
        /// </summary>
        private static MediModality TypeConvert(DicomNode dn)
        {
            return new MediModality
            {
                Name = dn.Name,
                ACRNema = dn.Acrnema,
                HostName = dn.HostName,
                HostPort = dn.HostPort,
                Vendor = dn.Vendor,
                Description = dn.Description,
                StorageCommitmentAETitle = dn.StorageCommitmentAETitle,
                StorageCommitmentServiceHostPort = dn.StorageCommitmentPort,
                bStorageCommitment = dn.StorageCommitment == 1,
                bIsEnabled = dn.Enabled == 1,
                bIsPrimary = dn.PrimaryModality == "1",
                TransferSyntaxes = dn.TransferSyntax == null ? null : dn.TransferSyntax.ToStringList()
            };
        }

        private static QueryItemRef TypeConvert(BELROREL_WORKLIST_QUERY_CRITERIA criteria)
        {
            // A study date range "yyyyMMdd-yyyyMMdd" is sent only when both bounds are set. If
            // either is MinValue, StudyDate is null and no date filter applies.
            return new QueryItemRef
            {
                PatientID = criteria.PatientID,
                PatientName = criteria.PatientName,
                AccessionNumber = criteria.AccessionNum,
                StudyID = criteria.StudyID,
                StudyStatusID = criteria.StudyStatus,
                StudyInstanceUID = criteria.StudyInstanceUID,
                StudyDescription = criteria.StudyDescription,
                StudyDate = criteria.AdmittingTimeStart == DateTime.MinValue || criteria.AdmittingTimeEnd == DateTime.MinValue ? null : string.Format("{0}-{1}", criteria.AdmittingTimeStart.ToString("yyyyMMdd"), criteria.AdmittingTimeEnd.ToString("yyyyMMdd"))
            };
        }

        /// <summary>
        /// Converts one study-level result. Because the object initializer assigns work only after
        /// it completes, any parse error leaves work null, which is logged and filtered out by the
        /// callers. The scheduled, start and end times all receive the same study date and time.
        /// </summary>
        private static BELROREL_WORK TypeConvert_ToWork(QueryItemRef item)
        {
            BELROREL_WORK work = null;
            try
            {
                work = new BELROREL_WORK
                {
                    StudyID = item.StudyID,
                    SpecificCharacterSet = item.SpecificCharacterSet,
                    AccessionNum = item.AccessionNumber,
                    PatientID = item.PatientID,
                    PatientName = item.PatientName,
                    PatientAge = item.PatientAge,
                    PatientDOB = string.IsNullOrEmpty(item.PatientBirthDate) ? DateTime.MinValue : DateTime.ParseExact(item.PatientBirthDate, "yyyyMMdd", CultureInfo.InvariantCulture),
                    PatientSex = item.PatientSex,
                    StudyInstanceUID = item.StudyInstanceUID,
                    RegSource = "R",
                    StudyStatus = item.StudyStatusID,
                    Modality = item.Modality,
                    ScheduledStartDateTime = string.IsNullOrEmpty(item.StudyDate) || string.IsNullOrEmpty(item.StudyTime)
                                                        ? DateTime.MinValue
                                                        : DateTime.ParseExact(
                                                            item.StudyDate + item.StudyTime.Substring(0,6),
                                                            "yyyyMMddHHmmss",
                                                            CultureInfo.InvariantCulture),
                    StudyStartDatetime = string.IsNullOrEmpty(item.StudyDate) || string.IsNullOrEmpty(item.StudyTime)
                                   ? DateTime.MinValue
                                   : DateTime.ParseExact(
                                       item.StudyDate + item.StudyTime.Substring(0,6),
                                       "yyyyMMddHHmmss",
                                       CultureInfo.InvariantCulture),
                    StudyEndDatetime = string.IsNullOrEmpty(item.StudyDate) || string.IsNullOrEmpty(item.StudyTime)
                                   ? DateTime.MinValue
                                   : DateTime.ParseExact(
                                       item.StudyDate + item.StudyTime.Substring(0,6),
                                       "yyyyMMddHHmmss",
                                       CultureInfo.InvariantCulture),
                    StudyDescription = item.StudyDescription,
                    StudyLock = item.LockFlag
                };
            }
            catch(Exception)
            {
                Loggers.LogForWorkFlow.warn("Exception thrown when converting a PACS work object.", "DicomProxy");
            }
            return work;
        }

        private static BELROREL_VIEW TypeConvert_ToView(QueryItemRef item)
        {
            // The series time is cut to HHmmss. The series number goes through Int16, so an
            // out-of-range or non-numeric value throws, which PACS_Retrieve catches as a whole.
            return new BELROREL_VIEW
            {
                StudyID = item.StudyID,
                StudyDescription = item.StudyDescription,
                SeriesInstanceUID = item.SeriesInstanceUID,
                PerformedDatetime = string.IsNullOrEmpty(item.SeriesDate) || string.IsNullOrEmpty(item.SeriesTime) ? DateTime.MinValue :
                        DateTime.ParseExact(item.SeriesDate + item.SeriesTime.Substring(0, 6), "yyyyMMddHHmmss", CultureInfo.InvariantCulture),
                SeriesNumber = (int)Convert.ToInt16(item.SeriesNumber)
            };
        }

        private static BELROREL_LOCAL_IMAGE TypeConvert_ToImage(QueryItemRef item)
        {
            // Besides the field copy, each image triggers a ViewProxy lookup under
            // GlobalData.ImagePath to find its local file name.
            var local=  new BELROREL_LOCAL_IMAGE
            {
                Comments = item.ImageComments,
                CreatedDatetime = string.IsNullOrEmpty(item.ImageDate) || string.IsNullOrEmpty(item.ImageTime) ? DateTime.MinValue :
                        DateTime.ParseExact(item.ImageDate + item.ImageTime.Substring(0, 6), "yyyyMMddHHmmss", CultureInfo.InvariantCulture),
                ImageNumber = Convert.ToInt16(item.ImageNumber),
                PrimarySopUID = item.SOPInstanceUID,
                SeriesInstanceUID = item.SeriesInstanceUID,
                SeriesNumber = Convert.ToInt16(item.SeriesNumber)
            };
            string filename;
            ViewProxy viewproxy = MyFacade.getInstance().RetrieveProxy(ViewProxy.NAME) as ViewProxy;
            viewproxy.GetFileNameBySOPInstanceUID(item.SOPInstanceUID, GlobalData.ImagePath, out filename);
            local.ImageFileName = filename;
            return local;
        }

        /// <summary>
        /// An instance method because it calls PACS_GetFileNameByUID. strReserve5 therefore holds
        /// the local file path, or null if the lookup failed.
        /// </summary>
        private BELROREL_SERIES_IMAGE TypeConvert_ToSeries(QueryItemRef item)
        {
            BELROREL_SERIES_IMAGE n = new BELROREL_SERIES_IMAGE
            {
                strStudyID = item.StudyID,
                strSeriesInstanceUID = item.SeriesInstanceUID,
                strPrimarySopUID = item.SOPInstanceUID,
                strReserve5 = PACS_GetFileNameByUID(item.SOPInstanceUID)
            };
            return n;
        }
        public MWLItem TypeConvert_ToMWLItem(BELROREL_WORKLIST_QUERY_CRITERIA criteria)
        {
            // The scheduled date is a single day, a range, or empty depending on
            // GetTimeSpanString, and the modality always comes from configuration.
            MWLItem n = new MWLItem
            {
                ScheduledProcedureStepStartDate = GetTimeSpanString(criteria.AdmittingTimeStart, criteria.AdmittingTimeEnd),
                Modality = ConfigManager.WorklistConfigure.worklist.Modality
            };

            // When WorklistDestination is positive, results are limited to steps scheduled for the
            // configured CallingAETitle.
            if (Convert.ToInt32(ConfigManager.WorklistConfigure.worklist.WorklistDestination) > 0)
            {
                n.ScheduledStationAETitle = ConfigManager.WorklistConfigure.worklist.server.CallingAETitle;
            }

            #region 修改worklist查询功能，根据选择项来指定检索模式
            // A PatientName of "~OTHERID" switches search modes. PatientID is then matched against
            // other patient IDs and AccessionNum against the admission ID, and name and accession
            // are not sent.
            if (criteria.PatientName == "~OTHERID")
            {
                n.OtherPatientIDs = string.IsNullOrEmpty(criteria.PatientID) ? "" : criteria.IsPreciseQuery ? criteria.PatientID : string.Format("*{0}*", criteria.PatientID);
                n.AdmissionID = string.IsNullOrEmpty(criteria.AccessionNum) ? "" : criteria.IsPreciseQuery ? criteria.AccessionNum : string.Format("*{0}*", criteria.AccessionNum);
            }
            else
            {
                // Without precise matching, values are wrapped in wildcards, so "Li" becomes
                // "*Li*". Empty inputs are sent as empty strings, which DICOM C-FIND treats as
                // universal matching.
                n.PatientName = string.IsNullOrEmpty(criteria.PatientName) ? "" : criteria.IsPreciseQuery ? criteria.PatientName : string.Format("*{0}*", criteria.PatientName);
                n.PatientID = string.IsNullOrEmpty(criteria.PatientID) ? "" : criteria.IsPreciseQuery ? criteria.PatientID : string.Format("*{0}*", criteria.PatientID);
                n.AccessionNumber = string.IsNullOrEmpty(criteria.AccessionNum) ? "" : criteria.IsPreciseQuery ? criteria.AccessionNum : string.Format("*{0}*", criteria.AccessionNum);
                n.ReferringPhysicianName = string.IsNullOrEmpty(criteria.RefPhysician) ? "" : criteria.IsPreciseQuery ? criteria.RefPhysician : string.Format("*{0}*", criteria.RefPhysician);
            }
            #endregion

            return n;
        }

        #region PPACS measurement
        /// <summary>
        /// 测量结果数据导入 由界面变map 直接赋值
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public MeasurementItemRef DCM_GetMeasurementInfoFromDicomFile(string fileName)
        {
            // A direct library call. Exceptions are not caught here.
            return DICOMUtilityRef.GetMeasurementInfoFromDicomFile(fileName);
        }

        /// <summary>
        /// 测量结果数据导出 由界面变map 直接赋值
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="mItemRef"></param>
        /// <returns></returns>
        public bool DCM_SetMeasurementInfoToDicomFile(string fileName, MeasurementItemRef mItemRef)
        {
            // A direct library call. The boolean comes straight from the library.
            return DICOMUtilityRef.SetMeasurementInfoToDicomFile(fileName, mItemRef);
        }
        #endregion

        /// <summary>
        /// Echoes a configured node, using the local AE title as the calling title.
        /// </summary>
        public static bool TestConnection(DicomNode dn)
        {
            var local = ConfigManager.GetLocalDicomNode();
            return Echo.Send(dn.HostName, dn.HostPort, local.Acrnema, dn.Acrnema) == EDCM_STATUS.SUCCESS;
        }
        public static bool TestConnection(string strHostIP, string strHostPort,string ACRNema, string strAETitle)
        {
            return Echo.Send(strHostIP, strHostPort, ACRNema, strAETitle) == EDCM_STATUS.SUCCESS;
        }
        /// <summary>
        /// Only the send-file and print queue clients are disposed, through their PDicomCLRBase
        /// cast. An exception is logged at info level.
        /// </summary>
        public void Dispose()
        {
           try
            {
                ((PDicomCLRBase)_sendFileQueueScu).Dispose();
                ((PDicomCLRBase)_printQueueScu).Dispose();
            }
            catch(Exception e)
            {
                Loggers.LogForException.info(e.ToString(), DicomProxy.NAME);
            }
        }

        #region Helper Method
        /// <summary>
        /// Both bounds must be set. Different DateTime values give "start-end" as yyyyMMdd, and
        /// identical values give a single day. Because whole DateTimes are compared, two times on
        /// the same day still produce "D-D". If either bound is default, the result is an empty
        /// string.
        /// </summary>
        private static string GetTimeSpanString(DateTime start, DateTime end)
        {
            if (start != default(DateTime) && end != default(DateTime))
            {
                if (start != end)
                    return string.Format("{0}-{1}", start.ToString("yyyyMMdd"), end.ToString("yyyyMMdd"));
                return start.ToString("yyyyMMdd");
            }
            return string.Empty;
        }
        #endregion
    }
}
