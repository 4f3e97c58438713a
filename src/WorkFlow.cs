/*
 * Coordinates the application's start-up and shut-down and holds session state that other code
 * reads and writes through one shared instance. InitServer starts the back-end pieces in a fixed
 * order: DROCServer, system logging, DICOM, Windows services, RIS worklist, PPACS, folders,
 * hardware, profile, workflow and queue listener. StopServer tears them down in roughly the
 * reverse order. Both catch and log failures instead of rethrowing them. InitServer passes
 * whatever HandleWnd holds at that moment to PACS_Init, so a caller with a window handle sets it
 * before calling InitServer. The rest persists exposure parameters per workstation, remembers the
 * logged-on user, sizes dialogs to the main form and writes OS, memory and file-version details to
 * the logs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.ServiceProcess;
using System.Diagnostics;

using System.Xml;
using System.IO;
using System.Threading;

using Belrorel.Library.MVC.Model;
using Belrorel.Library.MVC.UI;
using Belrorel.Library.MiniControl;
using Belrorel.Library.CommonLib;
using Belrorel.Library.MVC.MVC.Model;
using Belrorel.Library.DataModel;
using Belrorel.Library.DataModel.XmlEntity.Protocol;
using BELROREL.PPACS;
using Belrorel.Audit;



namespace Belrorel.Library.MVC
{
    /// <summary>
    /// Only one instance exists per process, created on the first read of Instance. Its private
    /// constructor pulls proxies from MyFacade and values from ConfigManager, so both must be ready
    /// before anything touches Instance.
    /// </summary>
    public class WorkFlow : IDisposable
    {
        #region 定义个数变量

        /// <summary>
        /// Source tag passed to every log call in this class, so its entries can be filtered
        /// together.
        /// </summary>
        private const string strLogSource = "DROC.WorkFlow";
        public static ImageProc.ImageProcControl ImgProcCtrl = null;
        public bool bActualExposeMode;
        /// <summary>
        /// Starts true. StartDicomServer clears it when the EPPACS status is false, and
        /// CreateDirectory clears it when the PPACS image folder is missing. Nothing in this class
        /// sets it back to true.
        /// </summary>
        public bool bAllowToActualExposeMode = true;
        // 是否禁用检查确认界面后续操作
        public bool bFreezeExamOperation = false;
        //定义处理后同页面判断结果标识
        public bool bExamNoContainView = false;
        /// <summary>
        /// Filled by CreateDirectory during InitServer from DicomProxy. Empty until then.
        /// </summary>
        public string PPacsImagePath = string.Empty;   // PPACS图像根目录
        public string PPacsRootPath = string.Empty;   // PPACS根文件夹目录，可以根据需求自行新增
        /// <summary>
        /// SetDialogBounds subtracts this height, plus 2 more pixels, from the main form height.
        /// For example, a 768-pixel form gives a 768 - 45 - 2 = 721 pixel dialog.
        /// </summary>
        public int CommonMessageFormHeight = 45;            // 不同频道，实际MessageForm的高度信息
        /// <summary>
        /// Looked up from MyFacade in the constructor and used by the DICOM, RIS, PPACS and folder
        /// steps. CloseEBusService disposes it.
        /// </summary>
        public DicomProxy m_DicomProxy;
        public HardwareProxy m_HardwareProxy;
        //临时存放界面点击的ProtocolGroup
        public List<BELROREL_PROTOCOL_GROUP> listProtocolGroup_temp;
        //判断Add Study界面的状态,false:新增，true:替换
        public bool AddStudyStatus = false;
        #region 自测CR
        //存放当前Work List数据
        public List<Belrorel.Library.DataModel.BELROREL_WORK> Temp_worklist;
        #endregion
        // 同一个检查内，可以拼接的第一个序列的序列号（默认值为－1，表示不想限制序列）
        public int OneProcedureTopSeriesNumberForStitch = -1;
        public VersionType CurrentVersionT;


        /// <summary>
        /// 获取或设置窗体句柄
        /// </summary>
        public IntPtr HandleWnd { get; set; }
        # region 创建一个静态的单体对象
        /// <summary>
        /// Lock object that guards creation of the single instance.
        /// </summary>
        private static readonly object lockObj = new object();
        /// <summary>
        /// Marked volatile so that a reader sees the fully assigned reference written under the
        /// lock.
        /// </summary>
        private static volatile WorkFlow instance;
        /// <summary>
        /// The getter takes the lock on every read, not only the first, so two threads reading at
        /// the same time still create exactly one WorkFlow.
        /// </summary>
        public static WorkFlow Instance
        {
            get
            {
                lock (lockObj)
                {
                    if (instance == null)
                    {
                        // The constructor runs inside the lock. If it throws, instance stays null,
                        // the exception reaches the caller, and the next read tries again.
                        instance = new WorkFlow();
                    }
                }
                // Returned outside the lock. This is safe to read because instance is only ever
                // assigned once, from null to an object.
                return instance;
            }
        }
        #endregion
        /// <summary>
        /// Set outside this class. SetDialogBounds does nothing beyond fixing StartPosition while
        /// this is null.
        /// </summary>
        public static frmMain MainForm;
        /// <summary>
        /// TrimEnd removes any trailing separators before exactly one is appended, so both
        /// "C:\App\" and "C:\App" become "C:\App\".
        /// </summary>
        public readonly string AppStartPath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
        /// <summary>
        /// The conf subfolder of the base directory, always ending in a separator so file names can
        /// be appended directly.
        /// </summary>
        public readonly string AppConfigPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "conf") + Path.DirectorySeparatorChar;
        /// <summary>
        /// Readonly fields can be assigned only here or in the constructor. AppStylePath stays ""
        /// when ConfigManager.DROCTheme is null.
        /// </summary>
        public readonly string AppStylePath = "";
        public readonly string AppSysTempPath = "";
        public readonly string AppUsrTempPath = "";
        //当前前处理或者后处理实测值,DV
        public float CurrentMAPost = -1;
        public float CurrentMSPost = -1;
        public float CurrentMASPost = -1;
        //WorkList刷新定时器
        public System.Windows.Forms.Timer WorkListRefreshTimer = new System.Windows.Forms.Timer();
        public bool EditViewFlag = false;
        public bool WorkListRefreshTimerEnabled = false;
        public object DERecordData;

        public int GetDataCount;
        public String BoneImagePath = String.Empty;
        public String SoftImagePath = string.Empty;

        //定义所有view是否得到了正确的处理，是否曝光完毕(能量补偿用)
        public bool AllViewsExposed = true;
        public bool PanelErrorRecovered = true;
        public bool _RepeatFlag = false;
        /// <summary>
        /// 重新刷新珞之
        /// </summary>
        public bool RefreshWorklist_flag = false;

        //系统版本号，主要用于上传服务器号码
        public string VersionNum = "6";

        /// <summary>
        /// 因多次调用GetDecimalSeparator方法占用系统资源，故设此变量
        /// 调用保存模板、操作界面等控制曝光参数的方法时会需要用到小数点符号
        /// 其中PART4RATIO（部位译码X射线发生比）为.，其他均为,
        /// </summary>
        public string CurrentDecimalSeparator = System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator;

        //能量补偿需要知道哪些view是需要补偿（相对BPAEC选中view）
        public List<BELROREL_GEN_DualEnergy_Parameter> DualEnergy_ParameterList;

        /// <summary>
        /// 当曝光结束时，拼图已处于完成状态的标识变量
        /// </summary>
        public bool StitchStudyAndIsExposed = false;

        /// <summary>
        /// 图像目标归档节点
        /// </summary>
        public List<Belrorel.Library.DataModel.XmlEntity.NetWork.DicomNode> DestinationArchiveNodes;
        // collimator zero，储存AD值
        public HARDWAREMESSAGE.BELROREL_COLLIMATOR_ZERO Collimator_Zero;



        #endregion
        /// <summary>
        /// Field initialisers run before this body, so AppStartPath is already set when
        /// AppStylePath is built from it.
        /// </summary>
        private WorkFlow()
        {
            Loggers.LogForWorkFlow.info(@"======================== WorkFlow Start ========================", strLogSource);
            // 在已获取窗体句柄前不可正常启动PPACS
            HandleWnd = IntPtr.Zero;

            // The "as" casts yield null if the facade has no proxy of that type. Later calls on a
            // null proxy throw, and most Start methods catch and log that.
            m_DicomProxy = MyFacade.getInstance().RetrieveProxy(DicomProxy.NAME) as DicomProxy;
            //按照From3的格式编写
            m_HardwareProxy = MyFacade.getInstance().RetrieveProxy(HardwareProxy.NAME) as HardwareProxy;

            if (ConfigManager.DROCTheme != null)
            {
                // The theme's DefaultStyle value names a folder under Theme. A missing folder is
                // logged but not created, and AppStylePath keeps the path anyway.
                AppStylePath = Path.Combine(AppStartPath, "Theme", ConfigManager.DROCTheme["DefaultStyle"]);
                Loggers.LogForWorkFlow.debug(string.Format(@"StylePath: {0}", AppStylePath), strLogSource);
                if (!Directory.Exists(AppStylePath))
                {
                    Loggers.LogForWorkFlow.error(string.Format(@"StylePath: {0} not exist.", AppStylePath), strLogSource);
                }
            }
            // Application.StartupPath has no trailing separator, so one is appended to match the
            // AppStartPath style.
            AppSysTempPath = Path.Combine(Application.StartupPath, "temp", "system") + Path.DirectorySeparatorChar;
            AppUsrTempPath = Path.Combine(Application.StartupPath, "temp", "user") + Path.DirectorySeparatorChar;

            #region 如果配置了工作列表刷新模式和时间，则启用工作列表自动刷新功能
            String WorkListRefreshWorkstatusEnable = ConfigManager.WorklistConfigure.worklist.server.State;
            String WorkListRefreshModeEnable = ConfigManager.DataFlowConfigure["WorklistRefreshMode"];
            // Auto refresh needs both the worklist server State and WorklistRefreshMode to match
            // "1" under TrimEqualNoCase. Any other combination leaves it off.
            if (WorkListRefreshWorkstatusEnable.TrimEqualNoCase("1") && WorkListRefreshModeEnable.TrimEqualNoCase("1"))
            {
                WorkListRefreshTimerEnabled = true;
                // Windows Forms Timer intervals are in milliseconds and must be positive. A
                // non-numeric or non-positive setting throws here, outside any try, so the
                // exception escapes the constructor and the Instance getter.
                WorkListRefreshTimer.Interval = Convert.ToInt32(ConfigManager.DataFlowConfigure["WorklistRefreshInterval"]);
                Loggers.LogForWorkFlow.info("Enable auto refresh work list.", strLogSource);
            }
            else
            {
                WorkListRefreshTimerEnabled = false;
                Loggers.LogForWorkFlow.info("Disable auto refresh work list.", strLogSource);
            }

            #endregion
        }
        /// <summary>
        /// The finalizer calls Dispose(false), and that path does no work.
        /// </summary>
        ~WorkFlow()
        {
            Dispose(false);
        }
        /// <summary>
        /// The only effect is that Dispose(true) suppresses finalization. No resources are released
        /// here; the DICOM proxy is released separately by CloseEBusService.
        /// </summary>
        protected virtual void Dispose(bool bDisposing)
        {
            if (bDisposing)
            {
                GC.SuppressFinalize(this);
            }
        }
        public void Dispose()
        {
            Dispose(true);
        }

        public void InitServer()
        {
            // Each step below either catches its own errors or lets them reach the catch at the
            // end. An error that reaches that catch skips every later step.
            try
            {
                // DROCServer 启动、注册（此操作独立于DROC流程，如果无法订阅DROCServer，开发状态先允许继续执行）
                if (Constants.IsExamRoomConnected || Constants.IsWaitingRoomConnected)
                {
                    Loggers.LogForWorkFlow.info(@"Start DROCServer", strLogSource);
                    // Start, then subscribe, then keep the connection. This runs only when an exam
                    // room or waiting room connection is flagged.
                    DROCServiceProxy.Instance.StartDROCServer();

                    Loggers.LogForWorkFlow.info(@"Subscribe DROCServer", strLogSource);
                    DROCServiceProxy.Instance.SubscribeDROCServer();

                    DROCServiceProxy.Instance.KeepConnected();
                }
                // 获取操作系统信息
                Loggers.LogForWorkFlow.info(@"Get operating system information", strLogSource);
                GetOsInfo();

                // 获取DROC相关文件版本信息
                Loggers.LogForWorkFlow.info(@"Get file version information", strLogSource);
                // GetFileVersionInfo has no try of its own. An error while scanning the folders,
                // such as an unreadable subfolder, jumps to the catch below and skips DICOM,
                // services, RIS, PPACS, hardware and workflow start-up.
                GetFileVersionInfo();

                // 初始化Dicom Server
                Loggers.LogForWorkFlow.info(@"Initial dicom server", strLogSource);
                // Clears bAllowToActualExposeMode when the EPPACS status is false after the server
                // is prepared.
                StartDicomServer();

                // 启动系统服务

                Loggers.LogForWorkFlow.info(@"Start Service", strLogSource);
                // Restarts stopped Windows services named in the ServiceCheck setting.
                StartService();

                // 初始化worklist信息
                Loggers.LogForWorkFlow.info(@"Initial worklist", strLogSource);
                // Only reports success or failure on the splash screen. A failed init does not
                // stop the steps that follow.
                StartRisServer();

                // 初始化PPacs信息
                Loggers.LogForWorkFlow.info(@"Initial PPACS", strLogSource);
                // StartPacsServer has no try of its own, so an exception here also skips the
                // remaining steps.
                StartPacsServer();


                // 创建目录
                CreateDirectory();

                // 初始化硬件
                Loggers.LogForWorkFlow.info(@"Initial hardware...", strLogSource);
                // On an exception, StartHardware shows a modal message box, so start-up waits for
                // the user before continuing.
                StartHardware();
                Loggers.LogForWorkFlow.info(@"Initial hardware done", strLogSource);

                //初始化参数文件
                ConfigManager.InitProfile();

                //启动工作流
                Loggers.LogForWorkFlow.info(@"Start workflow", strLogSource);
                // The configuration file watcher starts right after the workflow.
                // StartDetectorConfigApp and StopServer stop it again.
                MessageExchange.StartWorkflow();
                ConfigManager.StartFileWatcher();

                //启动Queue循环侦听曝光触发
                Loggers.LogForWorkFlow.info(@"Start queue status listener", strLogSource);
                // Starts the queue listener that waits for exposure triggers. StopServer stops it.
                QueueStatusListener.Instance.StartQueueListener();
                // Requires CurrentUser to be set, for example by LoadDefaultUser, before this line
                // runs. Otherwise the property access throws, and the catch below logs it.
                AuditAgent.Instance.Initialize(CurrentUser.Username);
            }
            catch (Exception ex)
            {
                // Failures are logged as fatal and not rethrown, so the caller cannot tell whether
                // start-up completed.
                Loggers.LogForException.fatal(ex.ToString(), strLogSource);
            }
        }

        /// <summary>
        /// Helper processes are ended first, then the queue listener and file watcher, hardware,
        /// RIS and DICOM. The DROCServer link is closed last, which roughly reverses InitServer.
        /// </summary>
        public void StopServer()
        {
            try
            {
                //退出拼接
                Loggers.LogForWorkFlow.info(@"Exit Stitch", strLogSource);
                // StopProcess is given a process name, not a file path.
                CommonMethods.StopProcess("DROC.Stitch");
                //退出报表模块
                Loggers.LogForWorkFlow.info(@"Exit Report", strLogSource);
                CommonMethods.StopProcess("DROC.Report");
                // The card reader process is stopped only when NewPatient_Enabled_CardReader
                // passes Ex_IsYes.
                if (ExtensionMethods.Ex_IsYes(ConfigManager.SystemConfig["NewPatient_Enabled_CardReader"]))
                {
                    Loggers.LogForWorkFlow.info(@"Exit CardReader", strLogSource);
                    CommonMethods.StopProcess("CardReader");

                }
                //退出能量补偿
                Loggers.LogForWorkFlow.info(@"Exit  DROC.DualEnergy", strLogSource);
                CommonMethods.StopProcess("DROC.DualEnergy");

                //退出测量模块
                Loggers.LogForWorkFlow.info(@"Exit  DROC.Measurement", strLogSource);
                CommonMethods.StopProcess("DROC.Measurement");

                //退出打点模块
                Loggers.LogForWorkFlow.info(@"Exit  DROC.ViewMark", strLogSource);
                CommonMethods.StopProcess("DROC.ViewMark");

                //停止Queue循环侦听曝光触发
                Loggers.LogForWorkFlow.info(@"Stop queue status listener", strLogSource);
                QueueStatusListener.Instance.StopQueueListener();
                ConfigManager.StopFileWatcher();

                //退出硬件
                Loggers.LogForWorkFlow.info("Exit hardware...", strLogSource);
                // Catches its own errors, so a hardware shutdown failure does not prevent the RIS
                // and DICOM shutdown that follow.
                StopHardware();
                Loggers.LogForWorkFlow.info("Exit hardware done", strLogSource);

                //退出ris
                Loggers.LogForWorkFlow.info(@"Exit worklist", strLogSource);
                StopRisServer();

                //退出dicom server
                Loggers.LogForWorkFlow.info(@"Exit dicom server", strLogSource);
                StopDicomServer();

                // Same condition as in InitServer. Unsubscribe runs before the server is stopped.
                if (Constants.IsExamRoomConnected || Constants.IsWaitingRoomConnected)
                {
                    Loggers.LogForWorkFlow.info(@"Unsubscribe DROCServer", strLogSource);
                    DROCServiceProxy.Instance.UnsubscribeDROCServer();

                    Loggers.LogForWorkFlow.info(@"Stop DROCServer", strLogSource);
                    DROCServiceProxy.Instance.StopDROCServer();
                }
            }
            catch (Exception ex)
            {
                // Errors from the steps that do not catch their own, such as StopProcess or the
                // queue listener, land here and skip every later shutdown step.
                Loggers.LogForException.fatal(ex.ToString(), strLogSource);
            }

        }
        private void StartDicomServer()
        {
            try
            {
                // Prepares the DICOM server, then reads EPPACS_Status, which the prepare call is
                // expected to have updated.
                m_DicomProxy.DCM_PrepareServer(true);
                Splasher.Status = ConfigManager.DataFlowNotify["InitDicomServerOK"];
                if (!m_DicomProxy.EPPACS_Status)
                {
                    Loggers.LogForWorkFlow.error(ConfigManager.DROCUMResource["DetectorCalibration_MsgBox_EppacsService"], strLogSource);
                    MsgBox.ShowOk(ConfigManager.DROCUMResource["DetectorCalibration_MsgBox_EppacsService"], "", ConfigManager.DROCUMResource["MsgBox_Ok"]);
                    // The status is false on this path, so this turns actual exposure mode off for
                    // the session.
                    bAllowToActualExposeMode = m_DicomProxy.EPPACS_Status;
                }
            }
            catch (Exception ex)
            {
                Loggers.LogForException.fatal(ex.ToString(), strLogSource);
                // Only the splash status changes on failure. bAllowToActualExposeMode is left as
                // it was.
                Splasher.Status = ConfigManager.DataFlowNotify["InitDicomServerError"];
            }
        }

        private void StopDicomServer()
        {
            try
            {
                m_DicomProxy.DCM_ExitServer();
            }
            catch (Exception ex)
            {
                Loggers.LogForException.fatal(ex.ToString(), strLogSource);
            }
        }


        /// <summary>
        /// Reads a comma-separated list of service names from ServiceCheck. An empty or missing
        /// setting returns at once.
        /// </summary>
        private void StartService()
        {
            try
            {
                String Servicesnames = ConfigManager.SystemConfig["ServiceCheck"];
                if (string.IsNullOrEmpty(Servicesnames))
                {
                    return;
                }
                // Empty entries, as in "SvcA,,SvcB", are skipped below. Names are not trimmed, so
                // " SvcB" would not match a service called "SvcB".
                string[] arrServices = Servicesnames.Split(',');
                // The service list is taken once, before the loop, and each name is looked up in
                // that snapshot.
                ServiceController[] services = ServiceController.GetServices();
                foreach (string name in arrServices)
                {
                    if (!String.IsNullOrEmpty(name))
                    {
                        // Matches the exact ServiceName, and only when that service is Stopped.
                        // Running, paused or pending services are left alone.
                        ServiceController sc = services
                               .FirstOrDefault(c => c.ServiceName == name && c.Status == ServiceControllerStatus.Stopped);

                        if (sc != null)
                        {
                            // Start requests the start and does not wait for Running. If it
                            // throws, for example for lack of permission, the remaining names are
                            // not processed.
                            sc.Start();
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                Loggers.LogForException.fatal(ex.ToString(), strLogSource);
            }
        }

        private void StartRisServer()
        {
            try
            {
                // Only the splash text reflects the result of RIS_Init.
                Splasher.Status = m_DicomProxy.RIS_Init() ? ConfigManager.DataFlowNotify["InitRISOK"] : ConfigManager.DataFlowNotify["InitRISError"];
            }
            catch (Exception ex)
            {
                Loggers.LogForException.fatal(ex.ToString(), strLogSource);
            }
        }
        private void StopRisServer()
        {
            try
            {
                // Errors are logged, so shutdown continues with the DICOM server.
                m_DicomProxy.RIS_Exit();
            }
            catch (Exception ex)
            {
                Loggers.LogForException.fatal(ex.ToString(), strLogSource);
            }
        }

        private void StartPacsServer()
        {          
            //使用动态参数启动PPACS
            GlobalData.LoadConfig();
            Splasher.Status = m_DicomProxy.PACS_Init(HandleWnd) ? ConfigManager.DataFlowNotify["StartPPACSServerOK"] : ConfigManager.DataFlowNotify["StartPPACSServerError"];
        }
        private void StartHardware()
        {
            try
            {
                // A false return and an exception both show InitHardwareError, but only the
                // exception also shows a message box.
                Splasher.Status = HardwareAgent.InitHardware() ? ConfigManager.HWNotify["InitHardwareOK"] : ConfigManager.HWNotify["InitHardwareError"];
            }
            catch (Exception ex)
            {
                Splasher.Status = ConfigManager.HWNotify["InitHardwareError"];
                Loggers.LogForException.fatal(ex.ToString(), strLogSource);
                MsgBox.ShowOk(ConfigManager.DROCUMResource["MsgBox_StartHardwareException"], "", ConfigManager.DROCUMResource["MsgBox_Ok"]);
            }
        }

        private void StopHardware()
        {
            try
            {
                HardwareAgent.ExitHardware();
            }
            catch (Exception ex)
            {
                Loggers.LogForException.fatal(ex.ToString(), strLogSource);
            }
        }
        private void CreateDirectory()
        {
            try
            {
                // The PPACS paths are stored in the public fields for other code and logged.
                PPacsRootPath = m_DicomProxy.GetPPacsRootPath();
                Loggers.LogForWorkFlow.info(@"PPACS root path: " + PPacsRootPath, strLogSource);

                PPacsImagePath = m_DicomProxy.GetPPacsImagePath();
                Loggers.LogForWorkFlow.info(@"PPACS image path: " + PPacsImagePath, strLogSource);

                // A missing image folder disables actual exposure mode for this run, warns the
                // user, then creates the folder. The next start finds the folder and keeps the
                // flag on.
                if (!Directory.Exists(PPacsImagePath))
                {
                    Loggers.LogForWorkFlow.error(ConfigManager.DROCUMResource["DetectorCalibration_MsgBox_PPACSImagePath"], strLogSource);
                    MsgBox.ShowOk(ConfigManager.DROCUMResource["DetectorCalibration_MsgBox_PPACSImagePath"], "", ConfigManager.DROCUMResource["MsgBox_Ok"]);
                    bAllowToActualExposeMode = false;
                    Directory.CreateDirectory(PPacsImagePath);
                }
                // The temp folders are created when absent. CreateDirectory also builds any
                // missing parent folders.
                if (!Directory.Exists(AppSysTempPath))
                {
                    Directory.CreateDirectory(AppSysTempPath);
                }
                if (!Directory.Exists(AppUsrTempPath))
                {
                    Directory.CreateDirectory(AppUsrTempPath);
                }
            }
            catch (Exception ex)
            {
                // If the PPACS path lookups throw, the temp folders are not created in this call.
                Loggers.LogForException.fatal(ex.ToString(), strLogSource);
            }
        }


        #region 同步界面位置信息，动态刷新界面
        /// <summary>
        /// 使界面弹出位置及大小同Form一致
        /// </summary>
        /// <param name="frm"></param>
        public void SetDialogBounds(Form frm)
        {
            // Set before the null check, so the dialog uses manual placement even when MainForm is
            // unknown.
            frm.StartPosition = FormStartPosition.Manual;
            if (MainForm == null)
            {
                return;
            }
            frm.Location = MainForm.Location;
            // Instance is this same object, so this reads this instance's CommonMessageFormHeight.
            frm.Size = new System.Drawing.Size(MainForm.Size.Width, MainForm.Size.Height - Instance.CommonMessageFormHeight - 2);
        }
        #endregion
        #region 启动探测器配置程序
        /// <summary>
        /// 启动探测器配置程序
        /// </summary>
        public void StartDetectorConfigApp()
        {
            try
            {
                // The file watcher is stopped before the detector tool runs and is not restarted
                // in this method.
                ConfigManager.StopFileWatcher();
                // Looks the tool up by process name without ".exe". If any match is found, no
                // second copy is launched.
                Process[] proc = Process.GetProcessesByName("FPD_APSetting64");
                if (proc.Length > 0)
                {
                    Loggers.LogForWorkFlow.info(@" FPD_APSetting64 is running...", strLogSource);
                }
                else
                {
                    Process compositeDicard = new Process();
                    // The executable is expected in the application start-up folder.
                    compositeDicard.StartInfo.FileName = String.Format(@"{0}\{1}.exe", Application.StartupPath, "FPD_APSetting64");
                    compositeDicard.Start();
                }
                // Logged on both branches, including when the tool was already running.
                Loggers.LogForWorkFlow.info(@"Startup FPD_APSetting64...", strLogSource);
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), strLogSource);
            }

        }
        #endregion

        /// <summary>
        /// 获取CPU信息
        /// </summary>
        /// <returns></returns>
        public void GetOsInfo()
        {
            try
            {
                Loggers.LogForOS.info(@"------------------------- OS Information -------------------------", strLogSource);
                // The WMI wrapper is indexed as [row, property]. Row 0 is the first object
                // returned.
                WMI osWMI = new WMI(WMIPath.OperatingSystem);
                Loggers.LogForOS.info(String.Format("{0} {1}", osWMI[0, "Caption"], osWMI[0, "CSDVersion"]), strLogSource);
                Loggers.LogForOS.info(String.Format("Version: {0}", osWMI[0, "Version"]), strLogSource);

                WMI processorWMI = new WMI(WMIPath.Processor);
                object nProcessors = processorWMI[0, "NumberOfLogicalProcessors"];
                object speed = processorWMI[0, "CurrentClockSpeed"];


                Loggers.LogForOS.info(string.Format(@"{0} CPUs Detected, Speed: {1}", nProcessors, speed), strLogSource);

                #region 使用Registry获取CPU信息
                Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine;
                // Reads the first CPU's registry key. If the key is absent, that log line is
                // skipped.
                rk = rk.OpenSubKey(@"HARDWARE\DESCRIPTION\System\CentralProcessor\0");
                if (rk != null)
                {
                    Loggers.LogForOS.info(string.Format(@"{0} {1} {2}", rk.GetValue("Identifier"), rk.GetValue("VendorIdentifier"), rk.GetValue("ProcessorNameString")), strLogSource);

                }
                #endregion

                #region 使用ManagementClass获取内存信息
                object memory = osWMI[0, "TotalVisibleMemorySize"];
                // TotalVisibleMemorySize and FreePhysicalMemory are in kilobytes, so integer
                // division by 1024 gives whole megabytes. For example, 16,777,216 KB is logged as
                // 16384M. Convert.ToInt32 turns a null value into 0.
                Loggers.LogForOS.info(string.Format(@"Total size of physical memory:  {0}M", Convert.ToInt32(memory) / 1024), strLogSource);

                object freemory = osWMI[0, "FreePhysicalMemory"];
                Loggers.LogForOS.info(string.Format(@"Available size of physical memory:  {0}M", Convert.ToInt32(freemory) / 1024), strLogSource);
                #endregion

                #region 使用 WMI 获取系统信息
                WMI netWMIEnable = new WMI(WMIPath.NetEnable);
                // Each hashtable describes one adapter configuration. Only entries whose IPEnabled
                // text equals "true", in any case, are logged.
                foreach (System.Collections.Hashtable h in netWMIEnable.MocList)
                {
                    object ip_enable = h["IPEnabled"];//是否启用 IPv4
                    if (ip_enable == null || h["IPEnabled"].ToString().ToLowerInvariant() != "true")
                    {
                        continue;
                    }
                    object sDesc = h["Description"];
                    if (sDesc != null)
                    {
                        Loggers.LogForOS.info(string.Format(@"NetworkAdapter:  {0}", sDesc), strLogSource);
                    }

                    object sIP = h["IPAddress"];
                    if (sIP != null && sIP is string[])
                    {
                        // Only the first entry of the address array is logged.
                        Loggers.LogForOS.info(string.Format(@"IPAddress:  {0}", (sIP as string[])[0]), strLogSource);
                    }
                }
                #endregion

                Loggers.LogForOS.info(@"------------------------- OS Information -------------------------" + Environment.NewLine, strLogSource);
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), strLogSource);
            }
        }

        /// <summary>
        /// Logs the current process's private, working-set and virtual memory under the caller's
        /// log source.
        /// </summary>
        public void GetMemoryInfo(string logSource)
        {
            try
            {
                Process myProcess = Process.GetCurrentProcess();

                long PrivateMemorySize64 = myProcess.PrivateMemorySize64;       // 获取提交给当前进程管理的内存容量
                long WorkingSet64 = myProcess.WorkingSet64;                     // 获取用于映射当前进程的 System.Diagnostics.Process 的物理内存量
                long VirtualMemorySize64 = myProcess.VirtualMemorySize64;       // 获取为当前进程分配的虚拟内存容量

                StringBuilder strInfo = new StringBuilder();
                // Integer division truncates. For example, 1,572,864 bytes prints as 1M(1536K).
                strInfo.AppendFormat(@"PrivateMemorySize: {0}M({1}K), ", PrivateMemorySize64 / 1024 / 1024, PrivateMemorySize64 / 1024);
                strInfo.AppendFormat(@"PhysicalMemorySize: {0}M({1}K), ", WorkingSet64 / 1024 / 1024, WorkingSet64 / 1024);
                strInfo.AppendFormat(@"VirtualMemorySize: {0}M({1}K){2}", VirtualMemorySize64 / 1024 / 1024, VirtualMemorySize64 / 1024, Environment.NewLine);
                Loggers.LogForOS.info(strInfo.ToString(), logSource);
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), logSource);
            }
        }

        public void GetFileVersionInfo()
        {
            // Searches the start-up folder and all subfolders. The extension test lowercases the
            // path first, so ".DLL" and ".dll" both match.
            IEnumerable<string> files = Directory.GetFiles(Application.StartupPath, "*.*", SearchOption.AllDirectories).Where(t => (t.ToLowerInvariant().EndsWith(".exe") || t.ToLowerInvariant().EndsWith(".dll") || t.ToLowerInvariant().EndsWith(".ocx")));

            Loggers.LogForOS.info(@"------------------------- File Version -------------------------", strLogSource);

            Loggers.LogForOS.info(String.Format(@"DROC Version: {0}", ConfigManager.Manufacture["SoftwareVersion"]), strLogSource);

            FileVersionInfo info;
            foreach (string name in files)
            {
                // FileVersion is null for files without a version resource, and then prints as
                // empty.
                info = FileVersionInfo.GetVersionInfo(name);
                Loggers.LogForOS.info(String.Format(@"{0}: {1}, ", name, info.FileVersion), strLogSource);
            }

            Loggers.LogForOS.info(@"------------------------- File Version -------------------------" + Environment.NewLine, strLogSource);
        }

        /// <summary>
        /// 保存技术参数
        /// </summary>
        /// <param name="viewId"></param>
        /// <returns></returns>
        public bool SaveTechnicalParameter(string viewId)
        {
            // Writes the current technical values for one view and body size into the
            // workstation's parameter XML file, then saves the user profile. Returns false on a
            // missing file or any exception.
            try
            {
                Loggers.LogForWorkFlow.info(String.Format(@"Save technical parameter..."), strLogSource);
                Loggers.LogForWorkFlow.info(String.Format(@"ViewId({0}), Body Size({1})", viewId, CurrentTechnical.strBodySize), strLogSource);

                String filePath = ConfigManager.GetTechnicalParameterFileByWorkstation(CurrentTechnical.strWorkStation);
                // Returns before anything is changed, so neither the XML file nor the profile is
                // written.
                if (String.IsNullOrEmpty(filePath) || !File.Exists(filePath))
                {
                    Loggers.LogForWorkFlow.fatal(String.Format(@"File not exists: {0}", filePath), strLogSource);
                    return false;
                }
                UserProfile currentUserProfile = ConfigManager.CurrentUserProfile;
                // The profile view is updated only in memory here and is saved at the end with
                // SaveUserProfile.
                var profileView = currentUserProfile.views[viewId];
                profileView.Workstation = CurrentTechnical.strWorkStation;
                TechnicalParameter techParam = ConfigManager.GetTechnicalParameterByWorkstation(CurrentTechnical.strWorkStation);

                // Selects the entry for this view and body size. The changes below alter it in
                // place and are persisted by saving the whole techParam.
                TechnicalTech tech = techParam[viewId][CurrentTechnical.strBodySize];

                // kVp is copied only when it is positive, so 0 keeps the stored value.
                if (CurrentTechnical.nKVP > 0)
                {
                    tech.KVP = CurrentTechnical.nKVP.ToString().Ex_ToSingleString();
                }
                // The exposure style decides which values are copied. Styles 0 and 2 copy mA, mS
                // and mAs, and styles 1 and 3 copy mAs only. Styles 2, 3 and 4 also copy the AEC
                // field, density and film. Any other style copies none of these.
                switch (CurrentTechnical.nExposureStyle)
                {
                    case 0:
                        {
                            if (CurrentTechnical.fmA.ToString() != "")
                                tech.mA = CurrentTechnical.fmA.ToString().Ex_ToSingleString();
                            if (CurrentTechnical.fmS.ToString() != "")
                                tech.mS = CurrentTechnical.fmS.ToString().Ex_ToSingleString();
                            if (CurrentTechnical.fFMA.ToString() != "")
                                tech.mAs = CurrentTechnical.fFMA.ToString().Ex_ToSingleString();
                        } break;
                    case 1:
                        {
                            if (CurrentTechnical.fFMA.ToString() != "")
                                tech.mAs = CurrentTechnical.fFMA.ToString().Ex_ToSingleString();
                        } break;
                    case 2:
                        {
                            if (CurrentTechnical.fmA.ToString() != "")
                                tech.mA = CurrentTechnical.fmA.ToString().Ex_ToSingleString();
                            if (CurrentTechnical.fmS.ToString() != "")
                                tech.mS = CurrentTechnical.fmS.ToString().Ex_ToSingleString();
                            if (CurrentTechnical.fFMA.ToString() != "")
                                tech.mAs = CurrentTechnical.fFMA.ToString().Ex_ToSingleString();
                            if (CurrentTechnical.strAECField != "")
                                tech.AECFiled = CurrentTechnical.strAECField;
                            if (CurrentTechnical.nAECDensity.ToString() != "")
                                tech.AECDensity = CurrentTechnical.nAECDensity.ToString().Ex_ToSingleString();
                            if (CurrentTechnical.nAECFilm.ToString() != "")
                                tech.AECFilm = CurrentTechnical.nAECFilm.ToString();
                        } break;
                    case 3:
                        {
                            if (CurrentTechnical.fFMA.ToString() != "")
                                tech.mAs = CurrentTechnical.fFMA.ToString().Ex_ToSingleString();
                            if (CurrentTechnical.strAECField != "")
                                tech.AECFiled = CurrentTechnical.strAECField;
                            if (CurrentTechnical.nAECDensity.ToString() != "")
                                tech.AECDensity = CurrentTechnical.nAECDensity.ToString().Ex_ToSingleString();
                            if (CurrentTechnical.nAECFilm.ToString() != "")
                                tech.AECFilm = CurrentTechnical.nAECFilm.ToString();
                        } break;
                    case 4:
                        {
                            if (CurrentTechnical.strAECField != "")
                                tech.AECFiled = CurrentTechnical.strAECField;
                            if (CurrentTechnical.nAECDensity.ToString() != "")
                                tech.AECDensity = CurrentTechnical.nAECDensity.ToString().Ex_ToSingleString();
                            if (CurrentTechnical.nAECFilm.ToString() != "")
                                tech.AECFilm = CurrentTechnical.nAECFilm.ToString();
                        } break;
                    default:
                        break;
                }

                // The exposure mode, focal spot and grid speed are written for every style,
                // including styles the switch does not list.
                if (CurrentTechnical.nExposureStyle.ToString() != "")
                    tech.ExposureMode = CurrentTechnical.nExposureStyle.ToString();
                if (CurrentTechnical.nFocalSpot.ToString() != "")
                    tech.Focus = CurrentTechnical.nFocalSpot.ToString();
                if (CurrentTechnical.nGridSpeed.ToString() != "")
                    tech.GridSpeed = CurrentTechnical.nGridSpeed.ToString();

                //保存
                ObjectXMLSerializer<TechnicalParameter>.Save(techParam, filePath);

                // The XML file has already been written, so a failure here leaves a saved file
                // with an unsaved profile and returns false.
                ConfigManager.SaveUserProfile(currentUserProfile);

                Loggers.LogForWorkFlow.error("Save technical parameter successful", strLogSource);
                return true;
            }
            catch (Exception ex)
            {
                Loggers.LogForWorkFlow.error("Save technical parameter failed", strLogSource);
                Loggers.LogForException.error(ex.ToString(), strLogSource);
                return false;
            }
            finally
            {
                // Runs on every path, including the early return when the file is missing.
                Loggers.LogForWorkFlow.info(String.Format("Save technical parameter done"), strLogSource);
            }
        }


        public BELROREL_USER CurrentUser { get; set; }
        /// <summary>
        /// Backing field for CurrentTechnical. It is created on demand, so the getter never returns
        /// null.
        /// </summary>
        private BELROREL_CURRENT_TECHNICAL _currentTechnical;
        public BELROREL_CURRENT_TECHNICAL CurrentTechnical
        {
            get
            {
                if (_currentTechnical == null)
                {
                    _currentTechnical = new BELROREL_CURRENT_TECHNICAL();
                }
                return _currentTechnical;
            }
            set
            {
                // Assigning null makes the next read create a fresh default object.
                _currentTechnical = value;
            }
        }
        /// <summary>
        /// Static and shared across the process, starting at "NewPatient".
        /// </summary>
        public static string CurrentState = "NewPatient";

        public void SaveLastLogonUserInfo()
        {
            try
            {
                // Does nothing when there is no user or no logon configuration. Otherwise it
                // stores the user id and saves the configuration right away.
                if (CurrentUser != null && ConfigManager.LogonConf != null)
                {
                    ConfigManager.LogonConf["UserID"] = CurrentUser.Userid;
                    ConfigManager.SaveLogonConf();

                }
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), strLogSource);
            }
        }

        public void LoadDefaultUser()
        {
            // No try here, so a null LogonConf throws to the caller, unlike SaveLastLogonUserInfo.
            string userID = ConfigManager.LogonConf["UserID"];
            UserProxy m_UserProxy = MyFacade.getInstance().RetrieveProxy(UserProxy.NAME) as UserProxy;
            if (m_UserProxy != null)
            {
                // Runs only when a UserProxy is registered. Otherwise CurrentUser keeps its value
                // and no notification is sent.
                Instance.CurrentUser = m_UserProxy.GetUser(userID);
                // Sent after CurrentUser is assigned, so listeners see the newly loaded user.
                MyFacade.getInstance().SendNotification("NT_AdjustLogonUser");
            }
        }

        public void CloseEBusService()
        {
            if (m_DicomProxy != null)
            {
                // The proxy is disposed but the field still refers to it, so later calls through
                // m_DicomProxy reach a disposed object.
                m_DicomProxy.Dispose();
            }
        }
    }
}
