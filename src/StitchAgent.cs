/*
 * Connects this application to a separate stitching program through message queues. StartupStitch
 * launches that program, LoadImage stores the stitch parameter and sends it the image list, and
 * AutoStitch asks it to stitch automatically. The listener created in the constructor receives the
 * program's save and close messages. A save moves the stitched file into the image archive folder
 * and waits for the archive to report the file. It then reads the file's DICOM data into work,
 * view and image records, stores them and passes the work record to the next workflow step. Save
 * and close both read the parameter stored by LoadImage, so LoadImage must run first.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using Belrorel.Library.CommonLib;
using Belrorel.Library.DataModel;
using Belrorel.Library.MVC.UI;

namespace Belrorel.Library.MVC
{
    public class StitchAgent
    {
        private const string strLogSource = "StitchAgent";
        /// <summary>
        /// Listens on the queue that the stitching program replies on. It is started in the
        /// constructor, so messages arrive for the whole life of the agent.
        /// </summary>
        private readonly MSMQListener m_MsmqListener;
        /// <summary>
        /// Only LoadImage sets this field. It holds the source study, the image list and the state
        /// stitching was entered from, which save and close use to route the result.
        /// </summary>
        private BELROREL_STITCH_PARAMETER m_StitchParameter;

        public StitchAgent()
        {
            m_MsmqListener = new MSMQListener(@".\Private$\DROC.STITCHSHELL");
            // The handler is attached before Start so that no message arrives before it is in
            // place.
            m_MsmqListener.OnMessageReceiveCompleted += new MSMQListener.MessageReceiveCompletedHandler(MsmqListener_OnMessageReceiveCompleted);
            m_MsmqListener.Start();
        }

        void MsmqListener_OnMessageReceiveCompleted(string label, object body)
        {
            // Messages without a label are dropped, and labels other than the two below are
            // ignored.
            if (string.IsNullOrEmpty(label)) return;

            switch (label)
            {
                case "DROC_STITCHSHELL_SAVESTITCH":
                    // The save runs through StartLockAsyncThread with the main form and a saving
                    // message, while close runs directly on the thread that delivered the message.
                    CommonMethods.Instance.StartLockAsyncThread(new System.Action(() =>
                    {
                        SaveStitch(body);
                    }), WorkFlow.MainForm, ConfigManager.DROCUMResource["MsgBox_SavingStitch"], null);
                    break;
                case "DROC_STITCHSHELL_CLOSESTITCH":
                    CloseStitch();
                    break;
            }
        }

        private void SaveStitch(object body)
        {
            try
            {
                Loggers.LogForWorkFlow.info("Save stitch...", strLogSource);
                string strDicomUID = body as string;
                // The body must be a non-empty UID string. Otherwise the save ends silently and
                // nothing is routed onward.
                if (strDicomUID.Ex_HasLength() == false) return;
                var dicomProxy = MyFacade.getInstance().RetrieveProxy(Model.DicomProxy.NAME) as Model.DicomProxy;
                // The stitching program leaves its output at this fixed path under the application
                // folder.
                var oldPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Stitch", "temp", "Stitch", "Temp_Stitch001.dcm");
                var ppacsImagePath = dicomProxy.GetPPacsImagePath();
                var newPath = Path.Combine(ppacsImagePath, strDicomUID + ".emi");
                // A UID that resolves outside the archive folder, for example one containing
                // "..\", is logged and the save is abandoned.
                if (!IsPathInsideFolder(ppacsImagePath, newPath))
                {
                    Loggers.LogForException.error(string.Format("Stitch image path {0} is outside of PPACS image folder.", newPath), strLogSource);
                    return;
                }
                // File.Move throws if the source is missing or the target already exists, and that
                // exception reaches the catch below, which exits the application.
                File.Move(oldPath, newPath);

                var strNewFileName = "";
                // Polls once a second until the archive reports the file under its own name; a
                // file that has not appeared after a minute fails the save.
                var waited = Stopwatch.StartNew();
                while (true)
                {
                    Loggers.LogForWorkFlow.info(string.Format("PACS_GetFileNameByUID -> DICOM: {0}", strDicomUID), strLogSource);
                    // The archive may store the file under its own name. The name it returns, with
                    // an ".emi" extension, is the file that every later step uses.
                    strNewFileName = dicomProxy.PACS_GetFileNameByUID(strDicomUID).TrimEnd(".dcm".ToCharArray()) + ".emi";
                    if (File.Exists(strNewFileName))
                    {
                        Loggers.LogForWorkFlow.info(string.Format("Stitch image {0} moved to PPACS successfully.", strNewFileName), strLogSource);
                        break;
                    }
                    else 
                    {
                        Loggers.LogForWorkFlow.info(string.Format("Stitch image {0} Not Found yet in PPACS.", strNewFileName), strLogSource);
                        if (waited.ElapsedMilliseconds > 60000)
                        {
                            throw new TimeoutException(string.Format("Stitch image {0} Not Found in PPACS.", strNewFileName));
                        }
                        Thread.Sleep(1000);
                    }
                }
                    
                var finalStitchImage = strNewFileName;
                CommonMethods.Instance.GetIcon(finalStitchImage, true);

                Loggers.LogForWorkFlow.info(string.Format("Final Stitch image: {0}", finalStitchImage), strLogSource);
                Loggers.LogForWorkFlow.info("Add stitch image to DB", strLogSource);
                var belrorelWork = new BELROREL_WORK();
                var belrorelWorkRef = new BELROREL_WORKREF();
                var belrorelView = new BELROREL_VIEW();
                var belrorelLocalImage = new BELROREL_LOCAL_IMAGE();

                // The read is retried once a second for as long as it throws, with no limit,
                // because the archive may still hold the file open.
                while (true)
                {
                    try
                    {
                        DicomDataSet.ReadFile(finalStitchImage, belrorelWork, belrorelWorkRef, belrorelView, belrorelLocalImage);
                        break;
                    }
                    catch 
                    { 
                        Thread.Sleep(1000);
                        Loggers.LogForException.info(string.Format("File {0} is in use, read it later.", finalStitchImage), strLogSource);
                    }
                }

                // In merge mode the stitched image joins the source study and takes its UID and
                // ID. Otherwise it forms its own study, whose ID is its study instance UID.
                if (ConfigManager.WorkFlowConfig["Stitch_MergeStitchImageToOneStudy"].Ex_IsYes())
                {
                    belrorelWork.StudyInstanceUID = m_StitchParameter.Work.StudyInstanceUID;
                    belrorelWork.StudyID = m_StitchParameter.Work.StudyID;
                    belrorelWorkRef.StudyID = m_StitchParameter.Work.StudyID;

                    if (ConfigManager.WorkFlowConfig["Exam_ImageViewerGroup_Visiable"].Ex_IsYes())
                    {
                        // For example, if the procedure's top series is 3, the stitch becomes
                        // series 4. Without the viewer group, a list of 2 images gives series 3.
                        belrorelView.SeriesNumber = WorkFlow.Instance.OneProcedureTopSeriesNumberForStitch + 1;
                    }
                    else
                    {
                        belrorelView.SeriesNumber = m_StitchParameter.ImageFileList.Count + 1;
                    }
                    // The source study's Reserve1 is copied, with NORMAL used when it is empty.
                    belrorelWork.Reserve1 = m_StitchParameter.Work.Reserve1.Ex_HasLength() ? m_StitchParameter.Work.Reserve1 : "NORMAL";
                }
                else
                {
                    belrorelWork.StudyID = belrorelWork.StudyInstanceUID;
                    belrorelWorkRef.StudyID = belrorelWork.StudyID;
                    belrorelWork.Reserve1 = "STITCH";
                }

                if (belrorelWork.PatientSize.Ex_HasLength() == false) belrorelWork.PatientSize = "MEDIUM";
                belrorelWork.StudyStatus = "COMPLETED";
                belrorelWork.StudyLock = "UNLOCKED";

                var worklistProxy = MyFacade.getInstance().RetrieveProxy(Model.WorklistProxy.NAME) as Model.WorklistProxy;
                // If a proxy is not registered, its records are skipped, but the archive update
                // and send below still run.
                if (worklistProxy != null)
                {
                    belrorelWork.PatientAge = Model.WorklistProxy.GetActAge(belrorelWork.PatientDOB);
                    Loggers.LogForWorkFlow.info("AddWork -> DB", strLogSource);
                    worklistProxy.AddWork(belrorelWork, belrorelWorkRef, null);
                }

                belrorelView.DAP = 0;
                belrorelView.StudyID = belrorelWork.StudyID;

                belrorelLocalImage.ImageStatus = "ACCEPT";
                belrorelLocalImage.Reserve4 = "STITCH";
                var viewProxy = MyFacade.getInstance().RetrieveProxy(Model.ViewProxy.NAME) as Model.ViewProxy;
                if (viewProxy != null)
                {
                    Loggers.LogForWorkFlow.info("AddView -> DB", strLogSource);
                    viewProxy.AddView(belrorelView);
                    Loggers.LogForWorkFlow.info("AddLocalImage -> DB", strLogSource);
                    viewProxy.AddLocalImage(belrorelLocalImage);
                }
                Loggers.LogForWorkFlow.info("Update stitch image info -> PPACS", strLogSource);
                // The archive receives the final study ID and instance UID before the file is
                // sent.
                dicomProxy.PACS_UpdateStitchImageInfo(finalStitchImage, belrorelWork.StudyID, belrorelWork.StudyInstanceUID);
                dicomProxy.PPACS_Send(finalStitchImage);
                Loggers.LogForWorkFlow.info("Save stitch done", strLogSource);

                #region Logs:object=study&&action=marge
                
                // Only the Exam and Review states write a system log. Any other state goes
                // straight on to the next step.
                switch (m_StitchParameter.FromState)
                {
                    case "Exam":
                        BusinessLogic.WriteSysLog(BusinessLogic.GetSysLog("02060058", "On Stitch to Exam", "On Stitch to Exam", null, null, null));
                        break;
                    case "Review":
                        BusinessLogic.WriteSysLog(BusinessLogic.GetSysLog("02060059", "On Stitch to Review", "On Stitch to Review", null, null, null));
                        break;
                }
                #endregion

                // The new work record is handed to the next step, whereas CloseStitch passes null.
                MessageExchange.NextStep("Stitch", m_StitchParameter.FromState, belrorelWork);
            }
            catch (Exception ex)
            {
                // Any failure, including the one-minute timeout, is logged and shown to the user,
                // and then the whole application exits.
                Loggers.LogForException.error(ex.ToString(), strLogSource);
                MsgBox.ShowOk(ConfigManager.DROCUMResource["MsgBox_UnhandledError_SavingStitch"], "");
                Application.Exit();
            }
        }

        private static bool IsPathInsideFolder(string folder, string path)
        {
            // An empty folder means the current directory. The trailing separator stops a sibling
            // such as "C:\img2" from matching "C:\img". GetFullPath resolves "..", so
            // "C:\img\..\x.emi" becomes "C:\x.emi" and fails the check.
            var baseFull = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()))
                baseFull += Path.DirectorySeparatorChar;
            var full = Path.GetFullPath(path);
            return full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
        }

        private void CloseStitch()
        {
            Loggers.LogForWorkFlow.info("Close stitch...", strLogSource);
            #region Logs:object=study&&action=marge
            // This repeats the save's logging, so entering and leaving stitching is logged the
            // same way whether the result is saved or discarded.
            switch (m_StitchParameter.FromState)
            {
                case "Exam":
                    BusinessLogic.WriteSysLog(BusinessLogic.GetSysLog("02060058", "On Stitch to Exam", "On Stitch to Exam", null, null, null));
                    break;
                case "Review":
                    BusinessLogic.WriteSysLog(BusinessLogic.GetSysLog("02060059", "On Stitch to Review", "On Stitch to Review", null, null, null));
                    break;
            }
            #endregion
            MessageExchange.NextStep("Stitch", m_StitchParameter.FromState, null);
        }

        public void StartupStitch(Form parent)
        {
            try
            {
                // Only one instance of the stitching program is allowed. If one is already
                // running, nothing is launched and the existing window is kept.
                var proces = Process.GetProcessesByName("DROC.Stitch");
                if (proces.Length > 0) return;

                // The arguments pass the parent's window handle and then its X, Y, width and
                // height, separated by commas, which the program can use to place itself over the
                // parent.
                var exe = new Process
                {
                    StartInfo =
                    {
                        FileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Stitch", string.Format("{0}.exe", "DROC.Stitch")),
                        Arguments = string.Format("{0},{1},{2},{3},{4}", parent.Handle, parent.Bounds.X, parent.Bounds.Y, parent.Bounds.Width, parent.Bounds.Height)
                    }
                };

                Loggers.LogForWorkFlow.info("Startup stitch...", strLogSource);
                exe.Start();
            }
            catch (Exception ex)
            {
                // A launch failure is only logged, unlike a save failure, which exits the
                // application.
                Loggers.LogForException.error(ex.ToString(), strLogSource);
            }
        }

        public void LoadImage(object body)
        {
            Loggers.LogForWorkFlow.info("Load image...", strLogSource);
            // A body that is not a stitch parameter sets the stored field to null, so a later save
            // or close has no parameter to read.
            m_StitchParameter = body as BELROREL_STITCH_PARAMETER;
            if (m_StitchParameter == null)
            {
                Loggers.LogForWorkFlow.error("Stitch parameter is empty", strLogSource);
                return;
            }
            MSMQSender.Send(@".\Private$\DROC.STITCH", "DROC_STITCH_LOADIMAGE", m_StitchParameter.ImageFileList);
        }

        public void AutoStitch()
        {
            Loggers.LogForWorkFlow.info("Auto stitch...", strLogSource);
            // This message has a label only and carries no body.
            MSMQSender.Send(@".\Private$\DROC.STITCH", "DROC_STITCH_AUTOSTITCH");
        }
    }
}
