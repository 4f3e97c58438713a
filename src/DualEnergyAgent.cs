/*
 * Launches or reuses an external dual-energy viewer process and saves the bone and soft images it
 * produces as new series of the current study. StartupDualEnergy starts the process only when none
 * is running, then sends it three queue messages. SaveDualImage reads the two image paths held in
 * WorkFlow.Instance, builds work, workref, view and local-image records from each file, and
 * re-points them to the study carried in the parameter. It stores them through the worklist and
 * view proxies. It then clears the shared paths and resets the exposure mode, whether or not
 * saving succeeded.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Belrorel.Library.CommonLib;
using Belrorel.Library.CommonLib.UIControl;
using Belrorel.Library.DataModel;
using Belrorel.Library.MVC.Model;

namespace Belrorel.Library.MVC
{
    public class DualEnergyAgent
    {
        private const string strLogSource = "DualEnergy";

        /// <summary>
        /// Fetched once at construction from the facade; used only to create a fresh UID for each
        /// saved image.
        /// </summary>
        private readonly DicomProxy m_DicomProxy;

        public DualEnergyAgent()
        {
            m_DicomProxy = MyFacade.getInstance().RetrieveProxy(DicomProxy.NAME) as DicomProxy;
        }

        /// <summary>
        /// Hands the viewer its parent window and the image parameter; any failure is only logged,
        /// so the caller gets no signal.
        /// </summary>
        public void StartupDualEnergy(Form parent,
            BELROREL_DUALENERGY_PARAMETER dualEnergyParameter)
        {
            try
            {
                // GetProcessesByName matches the process name without ".exe". When any instance is
                // already running, no new one is started, but the messages below are still sent to
                // it.
                if (Process.GetProcessesByName("DROC.DualEnergy").Length > 0)
                {
                    Loggers.LogForWorkFlow.info(" DualEnergy is running...", strLogSource);
                }
                else
                {
                    // The arguments are five comma-separated decimal values: the parent handle,
                    // the parent's X and Y, and the primary screen's width and height. For
                    // example, handle 1234 at (0,0) on a 1920x1080 screen gives
                    // "1234,0,0,1920,1080".
                    var m_Process = new Process
                    {
                        StartInfo =
                        {
                            FileName = System.IO.Path.Combine(WorkFlow.Instance.AppStartPath, "DROC.DualEnergy.exe"),
                            //直接执行可执行程序添加要传递的参数 FileName 执行进程字符串,Arguments进程执行参数
                            Arguments = parent.Handle + "," + parent.Bounds.X + "," + parent.Bounds.Y + "," + Screen.PrimaryScreen.Bounds.Width + "," + Screen.PrimaryScreen.Bounds.Height,
                        }
                    };
                    // Start returns without waiting for the new process, so the queue messages
                    // below follow immediately.
                    m_Process.Start();
                }

                Loggers.LogForWorkFlow.info("Startup DualEnergy...", strLogSource);

                // The three messages go to the same private queue in a fixed order: clear the
                // screen, restore the normal window, then load the image described by
                // dualEnergyParameter.
                MSMQSender.Send(".\\Private$\\DROC.DUALENERGY", "DROC_DUALENERGY_CLEARSCREEN");

                MSMQSender.Send(".\\Private$\\DROC.DUALENERGY", "DROC_DUALENERGY_NORMALWND");

                MSMQSender.Send(".\\Private$\\DROC.DUALENERGY", "DROC_DUALENERGY_LOADIMAGE", dualEnergyParameter);

            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), strLogSource);
            }
        }

        /// <summary>
        /// Called after dual-energy processing; each image file is saved only if it exists, so
        /// either, both or neither may be stored.
        /// </summary>
        public void SaveDualImage(object body)
        {
            try
            {
                Loggers.LogForWorkFlow.info(
                    ".....................Save Dual Energy Image Begin.....................................................",
                    strLogSource);

                // body must be a BELROREL_DUALENERGY_PARAMETER; any other value leaves dePara
                // null, the log line below then throws, and the catch only logs it.
                var dePara = body as BELROREL_DUALENERGY_PARAMETER;

                //预处理成功后的三幅图像.
                var strBoneImage = WorkFlow.Instance.BoneImagePath;
                // Both paths come from shared WorkFlow state that is set elsewhere and reset to
                // empty in the finally block below.
                var strSoftImage = WorkFlow.Instance.SoftImagePath;
                Loggers.LogForWorkFlow.info(
                    string.Format("HighImagePath:{0},BonePath:{1}, SoftPath:{2}", dePara.HighImageFile, strBoneImage,
                                  strSoftImage),
                    strLogSource);

                //Bone Image Save..........

                if (System.IO.File.Exists(strBoneImage))
                {
                    // The bone block fills new entity objects from the DICOM file, then overwrites
                    // study and series fields so the image joins dePara's study.
                    Loggers.LogForWorkFlow.info(string.Format("Add DualEnergys image:{0} to DB", strBoneImage), strLogSource);
                    //创建各实体类.
                    BELROREL_WORK work = new BELROREL_WORK();
                    BELROREL_WORKREF ex_work = new BELROREL_WORKREF();
                    BELROREL_VIEW view = new BELROREL_VIEW();
                    BELROREL_LOCAL_IMAGE image = new BELROREL_LOCAL_IMAGE();

                    //读取图像/创建实体类内容.
                    DicomDataSet.ReadFile(strBoneImage, work, ex_work, view, image);

                    //为新生成DualEnergy图像创建UID.
                    string m_strNewStudyUID = "";
                    // One new UID per image serves as the SeriesInstanceUID of both the view and
                    // the local image, linking the two records.
                    m_DicomProxy.DCM_CreateUId(ref m_strNewStudyUID);

                    //修改Study/Series信息
                    work.StudyID = dePara.Work.StudyID;

                    // Both the work and its reference take the study ID from the parameter, not
                    // from the file.
                    ex_work.StudyID = dePara.Work.StudyID;

                    // The bone image is placed as series 3 at order 3; the soft block uses 4 for
                    // both.
                    view.SeriesNumber = 3;
                    view.SeriesInstanceUID = m_strNewStudyUID;
                    view.StudyID = dePara.Work.StudyID;
                    // The description appends a suffix to the procedure's view ID; for example,
                    // view ID "CHEST" gives "CHEST-Bone".
                    view.StudyDescription = dePara.ProcedureView.strViewID + "-Bone";
                    view.ViewID = "Bone";
                    view.ViewDescription = "Bone";
                    view.BodyPart = dePara.ProcedureView.strBodyPartExamined;
                    view.Reserve5 = "";
                    view.Order = 3;
                    view.ExposeStatus = "EXPOSED";
                    // The dose-area product is zeroed for the derived image.
                    view.DAP = 0;

                    // Reserve1 marks the work record as dual energy, as Reserve4 does for the
                    // image below.
                    work.Reserve1 = "DUAL ENERGY";

                    // A default patient size is applied only when the DICOM file left it empty.
                    if (string.IsNullOrEmpty(work.PatientSize))
                    {
                        work.PatientSize = "MEDIUM";
                    }
                    work.StudyStatus = "COMPLETED";
                    work.StudyLock = "UNLOCKED";

                    //添加Work/Exwork/Views.
                    WorklistProxy m_WorklistProxy = MyFacade.getInstance().RetrieveProxy(WorklistProxy.NAME) as WorklistProxy;
                    // If the worklist proxy cannot be retrieved, the work record is skipped, but
                    // the view and image below are still stored.
                    if (m_WorklistProxy != null)
                    {
                        // The age is recomputed from the date of birth read from the file.
                        work.PatientAge = WorklistProxy.GetActAge(work.PatientDOB);
                        Loggers.LogForWorkFlow.info("AddWork -> DB", strLogSource);
                        m_WorklistProxy.AddWork(work, ex_work, null);
                    }

                    //添加ECOM_LOCAL_IMAGE表中image.
                    view.StudyID = work.StudyID;

                    image.ImageStatus = "ACCEPT";
                    image.Reserve4 = "DUAL ENERGY"; //DE类型图像区别.
                    image.ImageFileName = strBoneImage;
                    image.SeriesInstanceUID = m_strNewStudyUID;

                    ViewProxy m_ViewProxy = MyFacade.getInstance().RetrieveProxy(ViewProxy.NAME) as ViewProxy;
                    if (m_ViewProxy != null)
                    {
                        Loggers.LogForWorkFlow.info("AddView -> DB", strLogSource);
                        // The view is added before the local image that belongs to its series.
                        m_ViewProxy.AddView(view);

                        Loggers.LogForWorkFlow.info("AddLocalImage -> DB", strLogSource);
                        m_ViewProxy.AddLocalImage(image);
                    }
                }

                // The soft block runs independently of the bone block's file check. An exception
                // in the bone block, however, jumps to the catch and skips it.
                if (System.IO.File.Exists(strSoftImage))
                {
                    Loggers.LogForWorkFlow.info(string.Format("Add DualEnergys image:{0} to DB", strSoftImage), strLogSource);

                    //创建各实体类.
                    BELROREL_WORK work = new BELROREL_WORK();
                    BELROREL_WORKREF ex_work = new BELROREL_WORKREF();
                    BELROREL_VIEW view = new BELROREL_VIEW();
                    BELROREL_LOCAL_IMAGE image = new BELROREL_LOCAL_IMAGE();

                    //读取图像/创建实体类内容.
                    DicomDataSet.ReadFile(strSoftImage, work, ex_work, view, image);

                    //为新生成DualEnergy图像创建UID.
                    string m_strNewStudyUID = "";
                    m_DicomProxy.DCM_CreateUId(ref m_strNewStudyUID);

                    //修改Study/Series信息
                    work.StudyID = dePara.Work.StudyID;

                    ex_work.StudyID = dePara.Work.StudyID;

                    view.SeriesNumber = 4;
                    view.StudyID = dePara.Work.StudyID;
                    view.SeriesInstanceUID = m_strNewStudyUID;
                    view.StudyDescription = dePara.ProcedureView.strViewID + "-Soft";
                    view.ViewID = "Soft";
                    view.ViewDescription = "Soft";
                    view.BodyPart = dePara.ProcedureView.strBodyPartExamined;
                    view.Reserve5 = "";
                    view.Order = 4;
                    view.ExposeStatus = "EXPOSED";

                    work.Reserve1 = "DUAL ENERGY";
                    // The DAP is zeroed here too, as in the bone block.
                    view.DAP = 0;

                    if (string.IsNullOrEmpty(work.PatientSize))
                    {
                        work.PatientSize = "MEDIUM";
                    }
                    work.StudyStatus = "COMPLETED";
                    work.StudyLock = "UNLOCKED";

                    //添加Work/Exwork/Views.
                    WorklistProxy m_WorklistProxy = MyFacade.getInstance().RetrieveProxy(WorklistProxy.NAME) as WorklistProxy;
                    if (m_WorklistProxy != null)
                    {
                        work.PatientAge = WorklistProxy.GetActAge(work.PatientDOB);
                        Loggers.LogForWorkFlow.info("AddWork -> DB", strLogSource);
                        m_WorklistProxy.AddWork(work, ex_work, null);
                    }

                    //添加ECOM_LOCAL_IMAGE表中image.
                    view.StudyID = work.StudyID;

                    image.ImageStatus = "ACCEPT";
                    image.Reserve4 = "DUAL ENERGY"; //DE类型图像区别.
                    image.ImageFileName = strSoftImage;
                    image.SeriesInstanceUID = m_strNewStudyUID;

                    ViewProxy m_ViewProxy = MyFacade.getInstance().RetrieveProxy(ViewProxy.NAME) as ViewProxy;
                    if (m_ViewProxy != null)
                    {
                        Loggers.LogForWorkFlow.info("AddView -> DB", strLogSource);
                        m_ViewProxy.AddView(view);

                        Loggers.LogForWorkFlow.info("AddLocalImage -> DB", strLogSource);
                        m_ViewProxy.AddLocalImage(image);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged, not rethrown; the finally block still runs.
                Loggers.LogForException.error(ex.ToString(), strLogSource);
            }
            finally
            {
                //Clear Img.
                WorkFlow.Instance.BoneImagePath = string.Empty;
                // Paths are cleared even when neither file existed or saving failed, so a later
                // call cannot store the same images twice.
                WorkFlow.Instance.SoftImagePath = string.Empty;

                // Exposure mode is put back to 0 once both images have been handled, also when
                // saving failed.
                HardwareAgent.Instance.SetExposureMode(0);
            }
        }
    }
}
