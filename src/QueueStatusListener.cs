/*
 * Watches three local private message queues and turns each received message into workflow
 * updates. A single instance, created lazily by Instance, builds one MSMQListener per queue and
 * attaches a handler to each in its constructor; StartQueueListener starts them and
 * StopQueueListener detaches the handlers and stops them. The send-file and print-film handlers
 * read a status from the message body, write it to WorklistProxy (and for prints also to
 * ViewProxy), copy it onto ExamAgent's current work, then raise a notification and an audit entry
 * for success or failure. The main-queue handler dispatches on the message label to notifications
 * or to SendFile, which records dual-energy image paths on WorkFlow. Each handler catches and logs
 * its own exceptions.
 */
using Belrorel.Library.DataModel;
using Belrorel.Library.MVC.Model;
using ECOMPDicomCLR;
using Belrorel.Library.CommonLib;

namespace Belrorel.Library.MVC
{
    internal class QueueStatusListener
    {
        /// <summary>
        /// 事件的来源
        /// </summary>
        private const string strLogSource = "DROC.QueueStatusListener";

        /// <summary>
        /// SendFile队列的Listener
        /// </summary>
        private readonly MSMQListener sendFileQueueListener;

        /// <summary>
        /// PrintFilm队列的Listener
        /// </summary>
        private readonly MSMQListener printFilmQueueListener;

        /// <summary>
        /// Listener for the DROC.MAIN queue, whose messages are routed by label in
        /// MainListener_OnMessageReceiveCompleted rather than by body type.
        /// </summary>
        private readonly MSMQListener m_MainListener;


        /// <summary>
        /// 单体实例
        /// </summary>
        private static QueueStatusListener _instance;

        /// <summary>
        /// 单体的锁
        /// </summary>
        private static readonly object LockObj = new object();

        /// <summary>
        /// 用于记录QueueStatus相关的日志
        /// </summary>
        private readonly ILogger LogForQueueStatus = CLoggerFactory.getLogger("QueueStatus.log");

        /// <summary>
        /// 私有的构造函数（单体模式）
        /// </summary>
        private QueueStatusListener()
        {
            //create listener instance
            sendFileQueueListener = new MSMQListener(".\\Private$\\PPACS.SENDFILE");
            //add handler
            sendFileQueueListener.OnMessageReceiveCompleted 
                += sendFileQueueListener_OnMessageReceiveCompleted;

            //printfilm
            printFilmQueueListener = new MSMQListener(".\\Private$\\PPACS.PRINTFILM");
            printFilmQueueListener.OnMessageReceiveCompleted 
                += printFilmQueueListener_OnMessageReceiveCompleted;



            //MainQueueListener
            m_MainListener = new MSMQListener(".\\Private$\\DROC.MAIN");
            m_MainListener.OnMessageReceiveCompleted 
                += MainListener_OnMessageReceiveCompleted;
        }

        /// <summary>
        /// 单体实例
        /// </summary>
        public static QueueStatusListener Instance
        {
            // The lock wraps every get, so two threads making the first call together still build
            // only one instance and so subscribe the handlers only once; the cost is taking the
            // lock on each access.
            get
            {
                //lock
                lock (LockObj)
                {
                    //init
                    if (_instance == null)
                    {
                        // Construction creates the three listeners and attaches the handlers but
                        // does not call Start on them; that is left to StartQueueListener.
                        _instance = new QueueStatusListener();
                    }
                }
                //Return the Instance
                return _instance;
            }
        }

        /// <summary>
        /// 用于记录Exception相关的日志
        /// </summary>
        private ILogger LogForException
        {
            get
            {
                // Resolved from the shared Loggers class on each access rather than held in a
                // field.
                return Loggers.LogForException;
            }
        }

        /// <summary>
        /// 启动队列监听器
        /// </summary>
        public void StartQueueListener()
        {
            // One try covers all three starts, so if an earlier Start throws, the later listeners
            // are not started; the exception is only logged.
            try
            {
                if (sendFileQueueListener != null)
                {
                    sendFileQueueListener.Start();
                }

                if (printFilmQueueListener != null)
                {
                    printFilmQueueListener.Start();
                }

                if (m_MainListener != null)
                {
                    m_MainListener.Start();
                }
            }
            catch (System.Exception ex)
            {
                LogForException.error(ex.ToString(), strLogSource);
            }
        }

        /// <summary>
        /// 停止队列监听器
        /// </summary>
        public void StopQueueListener()
        {
            // Each handler is detached before its listener stops. Nothing in this class attaches
            // them again, so a later StartQueueListener on the same instance runs the listeners
            // without these handlers; as with starting, a throw skips the remaining listeners.
            try
            {
                if (sendFileQueueListener != null)
                {
                    sendFileQueueListener.OnMessageReceiveCompleted 
                        -= sendFileQueueListener_OnMessageReceiveCompleted;

                    sendFileQueueListener.Stop();
                }
                if (printFilmQueueListener != null)
                {
                    printFilmQueueListener.OnMessageReceiveCompleted 
                        -= printFilmQueueListener_OnMessageReceiveCompleted;

                    printFilmQueueListener.Stop();
                }
                if (m_MainListener != null)
                {
                    m_MainListener.OnMessageReceiveCompleted 
                        -= MainListener_OnMessageReceiveCompleted;

                    m_MainListener.Stop();
                }
            }
            catch (System.Exception ex)
            {
                LogForException.error(ex.ToString(), strLogSource);
            }
        }

        /// <summary>
        /// SendFile接收队列状态改变时处理
        /// </summary>
        /// <param name="label">The label for received message.</param>
        /// <param name="body">The body for receved message.</param>
        private void sendFileQueueListener_OnMessageReceiveCompleted(
            string label, object body)
        {
            try
            {
                SendFileQueueItemRef queueItemRef = body as SendFileQueueItemRef;

                // Without a registered WorklistProxy the message is dropped with no log entry.
                WorklistProxy worklistProxy = (MyFacade.getInstance()
                    .RetrieveProxy(WorklistProxy.NAME)) as WorklistProxy;
                if (worklistProxy == null)
                {
                    return;
                }

                //StudyInstanceUID
                string strStudyInstanceUID = queueItemRef.StudyInstanceUID;
                // A message without a StudyInstanceUID is ignored before any logging or update.
                if (string.IsNullOrEmpty(strStudyInstanceUID))
                {
                    return;
                }
                
                //状态
                string strQueueStatus = queueItemRef.QueueStatus;
                string strQueueJobID = queueItemRef.QueueJobID;

                // The record goes to QueueStatus.log through LogForQueueStatus before any state
                // changes, so it is written even if an update below throws.
                LogForQueueStatus.debug(string.Format(
                    "Update send status: QueueJobID({0}), StudyInstanceUID({1}), QueueStatus({2})",
                    strQueueJobID, strStudyInstanceUID, strQueueStatus), strLogSource);

                //Update 发送状态
                worklistProxy.UpdateWorkSendStatus(strStudyInstanceUID, strQueueStatus);

                //Update ExamAgent:CurrentWork
                if (ExamAgent.Instance.CurrentWork != null)
                {
                    ExamAgent.Instance.CurrentWork.SendStatus = strQueueStatus;
                }

                //show the information to user
                switch (strQueueStatus)
                {
                    // Matching is exact and case-sensitive: only "COMPLETED" and "FAILED" act
                    // here; any other value is still stored above but raises no notification or
                    // audit entry.
                    case "COMPLETED": 
                        MyFacade.getInstance().SendNotification("NT_SendFile_Successful");
                        //Add Export study successful
                        AuditAgent.Instance.ExportStudySuccessful(strStudyInstanceUID, "Receive Send Status");
                        break;
                    // On failure a warning carrying the patient name and job ID goes to the
                    // OutputWarning log before the notification and the audit entry.
                    case "FAILED":
                        //Notify user
                        Loggers.LogForOutputWarning.warn(string.Format("Send File {0}!" +
                            "(PatientName: {1}, StudyInstanceUID: {2}, QueueJobID:{3})",
                            strQueueStatus, queueItemRef.PatientName, strStudyInstanceUID, strQueueJobID),
                            "OutputWarning");
                        MyFacade.getInstance().SendNotification("NT_SendFile_Failed");
                        //Add Export study failed
                        AuditAgent.Instance.ExportStudyFailed(strStudyInstanceUID, "Receive Send Status");
                        break;
                    default:
                        break;
                }
            }
            catch (System.Exception exp)
            {
                // Exceptions from the proxies, ExamAgent or AuditAgent are logged here and do not
                // leave this method.
                Loggers.LogForException.error(exp.ToString(), strLogSource);
            }
        }

        /// <summary>
        /// PrintFilm接收队列状态改变时处理
        /// </summary>
        /// <param name="label">The label for received message.</param>
        /// <param name="body">The body for receved message.</param>
        private void printFilmQueueListener_OnMessageReceiveCompleted(
            string label, object body)
        {
            try
            {
                PrintSubmitQueueItemRef queueItemRef = body as PrintSubmitQueueItemRef;

                WorklistProxy worklistProxy = (MyFacade.getInstance()
                    .RetrieveProxy(WorklistProxy.NAME)) as WorklistProxy;
                if (worklistProxy == null)
                {
                    return;
                }

                ViewProxy viewProxy = (MyFacade.getInstance()
                    .RetrieveProxy(ViewProxy.NAME)) as ViewProxy;
                // Both proxies must be registered: without ViewProxy the message is dropped, even
                // though the worklist update needs only WorklistProxy.
                if (viewProxy == null)
                {
                    return;
                }

                //StudyInstanceUID
                string strStudyInstanceUID = queueItemRef.StudyInstanceUID;
                if (string.IsNullOrEmpty(strStudyInstanceUID))
                {
                    return;
                }
                
                //状态
                string strQueueStatus = queueItemRef.QueueStatus;

                LogForQueueStatus.debug(string.Format(
                    "Update print status: StudyInstanceUID({0}), QueueStatus({1})",
                    strStudyInstanceUID, strQueueStatus), strLogSource);

                //Update 打印状态
                worklistProxy.UpdateWorkPrintStatus(strStudyInstanceUID, strQueueStatus);

                //Update ExamAgent:CurrentWork
                if (ExamAgent.Instance.CurrentWork != null)
                {
                    ExamAgent.Instance.CurrentWork.PrintStatus = strQueueStatus;
                }

                string strUserID = queueItemRef.UserID;
                // The worklist and the current work are already updated at this point; a missing
                // UserID only skips the ViewProxy update, the second log entry, and the
                // notification and audit below.
                if (string.IsNullOrEmpty(strUserID))
                {
                    return;
                }

                LogForQueueStatus.debug(string.Format(
                    "Upate print status: UserID({0}), QueueStatus({1})",
                    strUserID, strQueueStatus), strLogSource);

                //Update 打印状态
                viewProxy.UpdateLocalImagePrintStatus(strUserID, strQueueStatus);

                //show the information to user
                switch (strQueueStatus)
                {
                    // Print success accepts either "COMPLETED" or "SUCCESSFUL" and failure either
                    // "FAILED" or "FILE MISSED", whereas the send handler accepts one value for
                    // each.
                    case "COMPLETED":
                    case "SUCCESSFUL":
                        MyFacade.getInstance().SendNotification("NT_PrintFilm_Successful");
                        //Add Print study successful
                        AuditAgent.Instance.PrintStudySuccessful(strStudyInstanceUID, "Receive Print Status");
                        break;
                    case "FAILED":
                    case "FILE MISSED":
                        //Notify user
                        Loggers.LogForOutputWarning.warn(string.Format("Print Film {0}!" +
                            "(PatientName: {1}, StudyInstanceUID: {2})",
                            strQueueStatus, queueItemRef.PatientName, strStudyInstanceUID),
                            "OutputWarning");
                        MyFacade.getInstance().SendNotification("NT_PrintFilm_Failed");
                        //Add Print study failed
                        AuditAgent.Instance.PrintStudyFailed(strStudyInstanceUID, "Receive Print Status");
                        break;
                    default:
                        break;
                }
            }
            catch (System.Exception exp)
            {
                Loggers.LogForException.error(exp.ToString(), strLogSource);
            }
        }

        private void MainListener_OnMessageReceiveCompleted(string label, object body)
        {
            try
            {
                // Routing depends only on the label; a null or empty label is ignored, and an
                // unknown label falls through the switch with no action.
                if (string.IsNullOrEmpty(label))
                {
                    return;
                }

                switch (label)
                {
                    // The notifications in this switch go through PureMVC's Facade.Instance, while
                    // the other handlers send theirs through MyFacade.getInstance().
                    case "DROC_MAIN_REFRESHEXAM":
                        //通知OtherTab刷新影像
                        PureMVC.Patterns.Facade.Instance.SendNotification("NT_RefreshExamFromDualEnergy");
                        break;
                
                    case "DROC_MAIN_SENDFILE":
                        // Only this label passes the body on; the other labels ignore it.
                        SendFile(body);
                        break;

                    case "DROC_DUALENERGY_RESTART":
                        PureMVC.Patterns.Facade.Instance.SendNotification("Receive_RestartDualEnergy");
                        break;
                }
            }
            catch (System.Exception e)
            {
                LogForException.error(e.ToString(), strLogSource);
            }
        }

        private void SendFile(object body)
        {
            try
            {
                Loggers.LogForWorkFlow.info("----------Dual Energy SendImage ------------", strLogSource);

                // A body of another type leaves parm null, so the method writes only the opening
                // log line.
                BELROREL_SENDFILE_PARAMETER parm = body as BELROREL_SENDFILE_PARAMETER;
                if (parm != null)
                {
                    // The queue's XML hands a list that was sent as none back as an empty one.
                    if (parm.PacsEntityList != null && parm.PacsEntityList.Count == 0)
                    {
                        // Setting the list to null sends such a message into the branch below that
                        // records image paths, instead of the branch that only logs per PACS
                        // entry.
                        parm.PacsEntityList = null;
                    }
                    // With PACS entries and series both present this branch only writes log lines,
                    // one per entry plus one per series for each entry: 2 entries and 3 series
                    // give 2 + 6 = 8 lines. A null SeriesImageList skips both branches.
                    if (parm.PacsEntityList != null && parm.SeriesImageList != null)
                    {
                        foreach (BELROREL_PACS_ENTITY pacs in parm.PacsEntityList)
                        {
                            Loggers.LogForWorkFlow.info(
                                "HostIP(" + pacs.strHostIP + "), HostPort(" + pacs.strHostPort + "), CallingAETitle(" + pacs.strDescription + "), CalledAETitle(" + pacs.strCallingAETitle + ")", strLogSource);

                            foreach (BELROREL_SERIES_IMAGE series in parm.SeriesImageList)
                            {
                                Loggers.LogForWorkFlow.info("PACS_SendFile of DicomProxy: " + series.strReserve5, strLogSource);
                            }
                        }

                    }
                    else if (parm.PacsEntityList == null && parm.SeriesImageList != null)
                    {
                        foreach (BELROREL_SERIES_IMAGE series in parm.SeriesImageList)
                        {
                            Loggers.LogForWorkFlow.info("PACS_SendFile of DicomProxy: " + series.strReserve5, strLogSource);
                        }

                        // Paths are stored only when at least two series are present: index 0
                        // becomes BoneImagePath and index 1 SoftImagePath; further series are
                        // logged but not stored, and a single series sets neither.
                        if (parm.SeriesImageList.Count > 1)
                        {
                            WorkFlow.Instance.BoneImagePath = parm.SeriesImageList[0].strReserve5;
                            WorkFlow.Instance.SoftImagePath = parm.SeriesImageList[1].strReserve5;
                        }
                    }
                }

            }
            catch (System.Exception e)
            {
                LogForException.error(e.ToString(), strLogSource);
            }
        }
        
    }
}
