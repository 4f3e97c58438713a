/*
 * Runs four low-priority background loops that feed a status display through callbacks given to
 * the constructor: the clock text, combined archive and print node reachability, free space on the
 * image drive, and removal of old log files. Nothing runs until Initialize starts the threads. The
 * disk loop keeps a low-space flag between checks. While space is at or under the prompt threshold
 * it raises DiskSpaceRunOut on every check and either shows a message or deletes the oldest
 * studies one admitting day at a time. It raises DiskSpaceResumedNormal once when space recovers.
 * Public methods also give on-demand node connection messages and copies of today's log files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Belrorel.Library.CommonLib;
using Belrorel.Library.DataModel;
using Belrorel.Library.DataModel.XmlEntity;
using Belrorel.Library.DataModel.XmlEntity.NetWork;
using Belrorel.Library.MVC;
using Belrorel.Library.MVC.Model;
using Belrorel.Library.MVC.UI;

namespace Belrorel.Library.MVC
{
    public class CommonMessageAgent
    {
        #region Init

        /// <summary>
        /// Source tag passed with every log entry this class writes.
        /// </summary>
        private const string strLogSource = "CommonMessageAgent";
        private readonly Control _myPage;
        /// <summary>
        /// Each callback may be null and is checked before every use. Each is called on the worker
        /// thread that produced the value, not on the UI thread.
        /// </summary>
        private readonly Action<string> _updateSystemTime;
        private readonly Action<bool> _updateNetworkStatus;
        private readonly Action<BELROREL_DISKSPACE_INFO> _updateDiskSpace;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="MyPage"></param>
        /// <param name="UpdateSystemTime"></param>
        /// <param name="UpdateNetworkStatus"></param>
        public CommonMessageAgent(Control MyPage, Action<string> UpdateSystemTime, Action<bool> UpdateNetworkStatus, Action<BELROREL_DISKSPACE_INFO> UpdateDiskSpace)
        {
            _myPage = MyPage;
            _updateSystemTime = UpdateSystemTime;
            _updateNetworkStatus = UpdateNetworkStatus;
            _updateDiskSpace = UpdateDiskSpace;
        }

        /// <summary>
        /// Each call starts four new endless threads, so calling it twice runs every loop twice.
        /// </summary>
        public void Initialize()
        {
            CreateBackgroundThread(TsSystemTime);
            CreateBackgroundThread(TsNetworkStatus);
            CreateBackgroundThread(TsDiskSpace);
            CreateBackgroundThread(TsDeleteExpireLogFiles);
        }
        #endregion


        #region Create backgroud thread

        /// <summary>
        /// 创建一个后台控制进程,该类型进程权限较低，生命周期与前台线程一致
        /// </summary>
        /// <param name="ts"></param>
        private void CreateBackgroundThread(ThreadStart ts)
        {
            // Background threads do not keep the process alive when the foreground threads end.
            // The lowest priority keeps these polls behind UI work.
            var workThread = new Thread(ts) { IsBackground = true, Priority = ThreadPriority.Lowest };
            workThread.Start();
        }

        /// <summary>
        /// 后台线程休眠
        /// </summary>
        /// <param name="ts"></param>
        private void SleepBackgroundThread(TimeSpan ts)
        {
            try
            {
                // Thread.Sleep rejects a TimeSpan longer than int.MaxValue milliseconds (about
                // 24.8 days), so longer waits are cut to that. For example, 30 days is
                // 2,592,000,000 ms, which is over 2,147,483,647, so the loop wakes after about
                // 24.8 days instead.
                if (ts.TotalMilliseconds >= int.MaxValue)
                {
                    Thread.Sleep(int.MaxValue);
                }
                else
                {
                    Thread.Sleep(ts);
                }
            }
            catch (Exception ex)
            {
                // A negative interval makes Sleep throw. The exception is logged here and the
                // method returns at once, so the caller's loop carries on without waiting.
                Loggers.LogForException.error(ex.ToString(), strLogSource);
            }
        }

        #endregion Create backgroud thread


        #region System Time

        /// <summary>
        /// 刷新系统时间
        /// </summary>
        private void TsSystemTime()
        {
            // The first update is sent at once, then once a minute, counted from when the thread
            // started rather than from the minute boundary. The time is formatted in the current
            // culture's short time format.
            while (true)
            {
                if (_updateSystemTime != null)
                {
                    _updateSystemTime(DateTime.Now.ToShortTimeString());
                }

                SleepBackgroundThread(new TimeSpan(0, 1, 0));
            }
        }
        #endregion


        /// <summary>
        /// 获取所有节点的通信状态并生成消息列表
        /// </summary>
        public List<string> ConnectedNodeList()
        {
            // Runs a connection test for each configured node on the caller's thread, so the call
            // takes as long as all the tests together. Archive lines come first, then print lines.
            // The list is empty when no nodes are configured.
            var msg = new List<string>();
            connectedAchiveNode(msg);
            connectedPrintNode(msg);

            return msg;
        }

        private void connectedAchiveNode(List<string> list)
        {
            // A null node list means no archive nodes, so nothing is added.
            List<DicomNode> lstDicomNodes = ConfigManager.GetDicomNodes();
            if (lstDicomNodes == null)
            {
                return;
            }
            // The local node's AE title is the calling title for every archive node. Print nodes
            // carry their own calling title instead.
            string callingAETitle = ConfigManager.GetLocalDicomNode().Acrnema;
            foreach (DicomNode item in lstDicomNodes)
            {
                if (DicomProxy.TestConnection(item.HostName, item.HostPort, callingAETitle, item.Acrnema))
                {
                    list.Add(string.Format("Archive node:  {0}, connected", item.Name));
                }
                else
                {
                    list.Add(string.Format("Archive node:  {0}, disconnected", item.Name));
                }
            }
        }

        private void connectedPrintNode(List<string> list)
        {
            // Any missing level of the printer configuration means no print nodes to report.
            if (ConfigManager.PrinterNodesConfigure == null || ConfigManager.PrinterNodesConfigure.node == null || ConfigManager.PrinterNodesConfigure.node.Length == 0)
            {
                return;
            }
            // Only nodes of type "PRINTER" are tested.
            List<PrinterNode> lstNodes = ConfigManager.PrinterNodesConfigure.GetNodesByType("PRINTER");
            if (lstNodes == null)
            {
                return;
            }
            foreach (PrinterNode item in lstNodes)
            {
                if (DicomProxy.TestConnection(item.HostIP, item.HostPort, item.CallingAETitle, item.CalledAETitle))
                {
                    list.Add(string.Format("Print node:  {0},  connected", item.HostName));
                }
                else
                {
                    list.Add(string.Format("Print node:  {0},  disconnected", item.HostName));
                }
            }
        }


        #region NetworkStatus

        /// <summary>
        /// 验证网络状态
        /// </summary>
        private void TsNetworkStatus()
        {
            try
            {
                // Waits 30 seconds before the first check. Any exception in the loop, such as a
                // non-numeric interval setting, is caught outside the while and ends this thread
                // for good.
                Thread.Sleep(30000);

                while (true)
                {
                    if (_updateNetworkStatus != null)
                    {
                        // The && short-circuits: when an archive node fails, the print nodes are
                        // not checked in that round.
                        _updateNetworkStatus(VerifyArchiveNodes() && VerifyPrintNodes());
                    }

                    // The interval is read again on every pass and counts minutes, so a changed
                    // setting takes effect after the current sleep.
                    int verifyTimeInteval = Convert.ToInt32(ConfigManager.SystemConfig["Network_VerifyTime_Interval"]);
                    SleepBackgroundThread(new TimeSpan(0, verifyTimeInteval, 0));
                }
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), strLogSource);
            }
        }


        /// <summary>
        /// 验证归档服务器网络状态
        /// </summary>
        /// <returns></returns>
        public bool VerifyArchiveNodes()
        {
            // With no archive nodes configured, the network counts as up. Every node is tested
            // even after a failure, so each disconnected node gets its own warning.
            List<DicomNode> lstDicomNodes = ConfigManager.GetDicomNodes();
            if (lstDicomNodes == null)
            {
                return true;
            }
            bool success = true;
            var lstDisconnectNode = new List<DicomNode>();
            Loggers.LogForCommonMessage.info("Verify archive nodes connection...", strLogSource);
            string callingAETitle = ConfigManager.GetLocalDicomNode().Acrnema;
            foreach (DicomNode item in lstDicomNodes)
            {
                Loggers.LogForCommonMessage.info(string.Format("Echo: HostIP({0}), HostPort({1}), CallingAETitle({2}), CalledAETitle({3})", item.HostName, item.HostPort, callingAETitle, item.Acrnema), strLogSource);
                if (!DicomProxy.TestConnection(item.HostName, item.HostPort, callingAETitle, item.Acrnema))
                {
                    Loggers.LogForCommonMessage.error("Archive node disconnected", strLogSource);
                    lstDisconnectNode.Add(item);
                    success = false;
                    Loggers.LogForOutputWarning.warn(string.Format("Echo failed: IP({0}), Port({1}), CallingAETitle({2}), CalledAETitle({3})", item.HostName, item.HostPort, callingAETitle, item.Acrnema), strLogSource);
                }
                else
                {
                    Loggers.LogForCommonMessage.info("Archive node connected", strLogSource);
                }
            }
            return success;
        }

        /// <summary>
        /// 验证打印服务器网络状态
        /// </summary>
        /// <returns></returns>
        public bool VerifyPrintNodes()
        {
            // With no print nodes configured, or none of type "PRINTER", the result is true.
            if (ConfigManager.PrinterNodesConfigure == null || ConfigManager.PrinterNodesConfigure.node == null || ConfigManager.PrinterNodesConfigure.node.Length == 0)
            {
                return true;
            }
            List<PrinterNode> lstNodes = ConfigManager.PrinterNodesConfigure.GetNodesByType("PRINTER");
            if (lstNodes == null)
            {
                return true;
            }
            bool success = true;
            Loggers.LogForCommonMessage.info("Verify print nodes connection...", strLogSource);
            foreach (PrinterNode item in lstNodes)
            {
                Loggers.LogForCommonMessage.info(string.Format("Echo: HostIP({0}), HostPort({1}), CallingAETitle({2}), CalledAETitle({3})", item.HostIP, item.HostPort, item.CallingAETitle, item.CalledAETitle), strLogSource);
                if (!DicomProxy.TestConnection(item.HostIP, item.HostPort, item.CallingAETitle, item.CalledAETitle))
                {
                    Loggers.LogForCommonMessage.error("Print node disconnected", strLogSource);
                    success = false;
                    Loggers.LogForOutputWarning.warn(string.Format("Echo failed: IP({0}), Port({1}), CallingAETitle({2}), CalledAETitle({3})", item.HostIP, item.HostPort, item.CallingAETitle, item.CalledAETitle), strLogSource);
                }
                else
                {
                    Loggers.LogForCommonMessage.info("Print node connected", strLogSource);
                }
            }
            return success;
        }

        #endregion NetworkStatus


        #region DiskManagement

        /// <summary>
        /// True between a check that found low space and the next check that finds space above the
        /// threshold. Only the disk thread reads or writes it.
        /// </summary>
        private bool bOutOfDiskSpace;
        //event
        public event Action<double> DiskSpaceRunOut;
        /// <summary>
        /// Both events are raised on the disk thread.
        /// </summary>
        private void OnDiskSpaceRunOut(double space)
        {
            if (DiskSpaceRunOut != null) DiskSpaceRunOut(space);
        }
        public event Action DiskSpaceResumedNormal;
        private void OnDiskSpaceResumedNormal()
        {
            if (DiskSpaceResumedNormal != null) DiskSpaceResumedNormal();
        }

        /// <summary>
        /// Set by the disk thread after its start delay. The cleanup steps below use it, so they
        /// can only run from that thread's loop.
        /// </summary>
        private WorklistProxy m_WorklistProxy;

        /// <summary>
        /// 刷新空闲磁盘空间
        /// </summary>
        private void TsDiskSpace()
        {
            try
            {
                Thread.Sleep(30000);
                // The proxy is looked up once and then reused for the life of the thread.
                m_WorklistProxy = MyFacade.getInstance().RetrieveProxy(WorklistProxy.NAME) as WorklistProxy;

                while (true)
                {
                    DiskManagement();

                    // The watch interval is in minutes and is read again each pass. A non-numeric
                    // value ends the thread through the outer catch.
                    int watchTimeInteval = Convert.ToInt32(ConfigManager.SystemConfig["DiskManagement_WatchTime_Interval"]);
                    SleepBackgroundThread(new TimeSpan(0, watchTimeInteval, 0));
                }
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), strLogSource);
            }
        }

        /// <summary>
        /// 磁盘管理
        /// </summary>
        private void DiskManagement()
        {
            // Each step fails softly: any exception, including a drive that vanishes during
            // cleanup, is logged and the check ends until the next interval.
            try
            {
                //获取空闲磁盘空间
                DriveInfo targetDisk = GetTargetDiskInfo();
                //刷新空闲磁盘空间显示
                if (targetDisk == null) return;
                // The display is refreshed before the threshold test, so it updates even when no
                // action follows. Free space is converted from bytes to GB, so 53,687,091,200
                // bytes gives 50.
                UpdateDiskSpaceDisplay(targetDisk);
                //当前磁盘可用空间
                double currentDiskFreeSpace = targetDisk.TotalFreeSpace / Math.Pow(1024, 3);
                //提示保存磁盘空间阈值
                double intentionDiskSpace = Convert.ToDouble(ConfigManager.SystemConfig["DiskManagement_GivePrompt_FreeSpace"]);
                Loggers.LogForCommonMessage.info(string.Format("Prompt disk free space: {0}G", intentionDiskSpace), strLogSource);
                //当前磁盘可用空间大于提示保存磁盘空间阈值
                if (currentDiskFreeSpace > intentionDiskSpace)
                {
                    if (bOutOfDiskSpace)
                    {
                        bOutOfDiskSpace = false;
                        OnDiskSpaceResumedNormal();
                    }
                    return;
                }
                // This is raised on every check while space stays low, not only on the first one.
                bOutOfDiskSpace = true;
                OnDiskSpaceRunOut(currentDiskFreeSpace);
                
                //是否自动清理
                bool autoClear = ConfigManager.SystemConfig["DiskManagement_Auto"].Ex_IsYes();
                if (!autoClear)
                {
                    //提示保存磁盘空间不足
                    Loggers.LogForCommonMessage.info("Prompt disk space run out", strLogSource);
                    AppSettingClass cr = ConfigManager.DROCUMResource;
                    // With auto cleanup off, this message box appears again on each check until
                    // space recovers.
                    MsgBox.ShowOk(WorkFlow.MainForm, cr["CommonMessage_MsgBox_DiskManagement"], "", cr["MsgBox_Ok"]);
                }
                else
                {
                    //清理检查图像
                    Loggers.LogForCommonMessage.info("Auto disk management...", strLogSource);
                    Loggers.LogForCommonMessage.info(string.Format("Disk free space before disk management: {0}G", currentDiskFreeSpace), strLogSource);
                    // The query covers everything from DateTime.MinValue up to 23:59:59 on the
                    // earliest study's admitting day.
                    BELROREL_WORKLIST_QUERY_CRITERIA culture = GetInitialDateTimeSpan();
                    Loggers.LogForCommonMessage.debug(string.Format("Initial admitting time: {0}", culture.AdmittingTimeEnd.ToString("yyyy-MM-dd HH:mm:ss")), strLogSource);
                    //今天的检查，不能进行自动清理
                    if (culture.AdmittingTimeEnd.Date >= DateTime.Now.Date)
                    {
                        return;
                    }

                    double preserveDiskSpace = Convert.ToDouble(ConfigManager.SystemConfig["DiskManagement_AfterManaged_FreeSpace"]);
                    // Each pass deletes studies up to the cut-off, reads free space again, and
                    // moves the cut-off one day later. Example: today is the 10th and the earliest
                    // study is from the 1st. Passes delete up to the 1st, 2nd, and so on through
                    // the 6th. When the cut-off reaches the 7th, the check against today minus
                    // three days stops the loop, so the 7th to the 10th are kept.
                    while (currentDiskFreeSpace < preserveDiskSpace)
                    {
                        if (culture.AdmittingTimeEnd.Date >= DateTime.Now.AddDays(-3).Date)
                        {
                            //保留最近三天图像
                            Loggers.LogForCommonMessage.info("Reserve the last three day image data", strLogSource);
                            break;
                        }

                        DeleteExpiredStudiesWithImage(culture);
                        // The drive is read again so the loop test sees the space freed by the
                        // deletion.
                        targetDisk = GetTargetDiskInfo();
                        currentDiskFreeSpace = targetDisk.TotalFreeSpace / Math.Pow(1024, 3);
                        if (currentDiskFreeSpace >= preserveDiskSpace) break;
                        culture.AdmittingTimeEnd = culture.AdmittingTimeEnd.AddDays(1);
                        Loggers.LogForCommonMessage.debug(string.Format("Cut-off admitting time: {0}", culture.AdmittingTimeEnd.ToString("yyyy-MM-dd HH:mm:ss")), strLogSource);
                    }

                    Loggers.LogForCommonMessage.info(string.Format("Disk free space after disk management: {0}G", currentDiskFreeSpace), strLogSource);
                    Loggers.LogForCommonMessage.info("Auto disk management done", strLogSource);
                    // Shows the final reading. When the loop stopped before deleting, this is the
                    // reading from the start.
                    UpdateDiskSpaceDisplay(targetDisk);
                }

            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), strLogSource);
            }
        }

        /// <summary>
        /// Free space is shown in KB, MB or GB using whole-number division for the choice of unit.
        /// Example: 1,572,864 bytes is 1536 KB, which is not under 1024, but 1 MB is, so it shows
        /// 1.5 plus the MB suffix. Only the GB value is rounded to two decimals, so KB and MB
        /// values can show long fractions.
        /// </summary>
        private void UpdateDiskSpaceDisplay(DriveInfo targetDisk = null)
        {
            try
            {
                if (_updateDiskSpace == null) return;
                if (targetDisk == null)
                {
                    targetDisk = GetTargetDiskInfo();
                }
                BELROREL_DISKSPACE_INFO info = new BELROREL_DISKSPACE_INFO();
                //当前磁盘可用空间
                if (targetDisk.TotalFreeSpace / 1024 < 1024)
                {
                    info.TotalFreeSpace = string.Format("{0}{1}", targetDisk.TotalFreeSpace / 1024d, ConfigManager.DROCUMResource["CommonMessage_DiskSpace_Postfix_KB"]);
                }
                else if (targetDisk.TotalFreeSpace / 1024 / 1024 < 1024)
                {
                    info.TotalFreeSpace = string.Format("{0}{1}", targetDisk.TotalFreeSpace / 1024d / 1024d, ConfigManager.DROCUMResource["CommonMessage_DiskSpace_Postfix_MB"]);
                }
                else
                {
                    info.TotalFreeSpace = string.Format("{0}{1}", Math.Round(targetDisk.TotalFreeSpace / 1024d / 1024 / 1024, 2), ConfigManager.DROCUMResource["CommonMessage_DiskSpace_Postfix_GB"]);
                }

                //已使用百分比
                double usedPercent = ((double)(targetDisk.TotalFreeSpace) / targetDisk.TotalSize);
                usedPercent = 1 - usedPercent;
                if (usedPercent > 0 && usedPercent <= 0.2)
                {
                    info.DiskSpaceStatus = BELROREL_DISKSPACE_STATUS.BETWEEN_00_TO_20_PERCENT;
                }
                else if (usedPercent > 0.2 && usedPercent <= 0.4)
                {
                    info.DiskSpaceStatus = BELROREL_DISKSPACE_STATUS.BETWEEN_20_TO_40_PERCENT;
                }
                else if (usedPercent > 0.4 && usedPercent <= 0.6)
                {
                    info.DiskSpaceStatus = BELROREL_DISKSPACE_STATUS.BETWEEN_40_TO_60_PERCENT;
                }
                else if (usedPercent > 0.6 && usedPercent <= 0.8)
                {
                    info.DiskSpaceStatus = BELROREL_DISKSPACE_STATUS.BETWEEN_60_TO_80_PERCENT;
                }
                else if (usedPercent > 0.8 && usedPercent <= 1)
                {
                    info.DiskSpaceStatus = BELROREL_DISKSPACE_STATUS.BETWEEN_80_TO_100_PERCENT;
                }

                _updateDiskSpace(info);
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), strLogSource);
            }
        }

        /// <summary>
        /// Without any study, the end becomes this moment yesterday. That passes the today check
        /// but stops the cleanup loop at once, so nothing is deleted.
        /// </summary>
        private BELROREL_WORKLIST_QUERY_CRITERIA GetInitialDateTimeSpan()
        {
            var pThis = new BELROREL_WORKLIST_QUERY_CRITERIA { AdmittingTimeStart = DateTime.MinValue };
            var work = m_WorklistProxy.GetEarliestWork();
            // Formats the earliest admitting date and parses it back with a time of 23:59:59, so
            // the whole day is inside the range. Convert.ToDateTime parses using the current
            // culture.
            pThis.AdmittingTimeEnd = work != null ? Convert.ToDateTime(work.AdmittingTime.ToString("yyyy-MM-dd") + " 23:59:59") : DateTime.Now.AddDays(-1);
            return pThis;
        }

        /// <summary>
        /// Picks the first fixed, ready drive whose letter matches the first character of the image
        /// path's root, compared case-insensitively. It returns null when the path is null or no
        /// drive matches.
        /// </summary>
        private DriveInfo GetTargetDiskInfo()
        {
            Loggers.LogForCommonMessage.info("Get disk space information...", strLogSource);
            DriveInfo targetDisk = null;
            DriveInfo[] allDrives = DriveInfo.GetDrives();
            if (allDrives.Length > 0)
            {
                var imagePath = Path.GetPathRoot(WorkFlow.Instance.PPacsImagePath);
                Loggers.LogForCommonMessage.info(string.Format("Image storage disk: {0}", imagePath), strLogSource);
                foreach (DriveInfo d in allDrives)
                {
                    if (imagePath == null || d.DriveType != DriveType.Fixed || !d.IsReady || d.Name.Substring(0, 1).ToUpper() != imagePath.Substring(0, 1).ToUpper())
                    {
                        continue;
                    }
                    targetDisk = d;
                    break;
                }
                if (targetDisk != null)
                {
                    Loggers.LogForCommonMessage.info(string.Format("Total disk space: ({0}M, {1}G), Free disk space: ({2}M, {3}G)", Math.Round(targetDisk.TotalSize / Math.Pow(1024, 2), 0), Math.Round(targetDisk.TotalSize / Math.Pow(1024, 3), 2), Math.Round(targetDisk.TotalFreeSpace / Math.Pow(1024, 2), 0), Math.Round(targetDisk.TotalFreeSpace / Math.Pow(1024, 3), 2)), strLogSource);
                }
            }
            Loggers.LogForCommonMessage.info("Get disk space information done", strLogSource);
            return targetDisk;
        }

        /// <summary>
        /// Images are deleted study by study. Only the studies whose image deletion reported
        /// success are then removed from the worklist, in one batch.
        /// </summary>
        private void DeleteExpiredStudiesWithImage(BELROREL_WORKLIST_QUERY_CRITERIA criteria)
        {
            Loggers.LogForCommonMessage.debug("Get local studies...", strLogSource);
            List<BELROREL_WORK> workList = m_WorklistProxy.GetLocalWorks(criteria);
            Loggers.LogForCommonMessage.debug(string.Format("Study count: {0}", workList.Count), strLogSource);
            var lstWork = new List<BELROREL_WORK>();
            foreach (BELROREL_WORK work in workList)
            {
                Loggers.LogForCommonMessage.debug(string.Format("Admitting time of current study: {0}", work.AdmittingTime.ToString("yyyy-MM-dd HH:mm:ss")), strLogSource);
                if (m_WorklistProxy.DeleteStudyWithImage(work))
                {
                    lstWork.Add(work);
                }
            }
            if (lstWork.Count <= 0) return;
            Loggers.LogForCommonMessage.debug("Delete local studies", strLogSource);
            m_WorklistProxy.DeleteWork(lstWork);
        }
        #endregion


        #region DeleteExpiredLogFiles

        /// <summary>
        /// Also started as a thread by Initialize. It covers only files directly in the "log"
        /// folder under the application base directory. Example: with LogKeptDays 7 and today the
        /// 10th, the cut-off is the 3rd. A file last written on the 2nd is deleted and one from the
        /// 3rd is kept.
        /// </summary>
        public void TsDeleteExpireLogFiles()
        {
            try
            {
                Thread.Sleep(30000);

                while (true)
                {
                    //规定日志保存天数
                    int logKeptDays = Convert.ToInt32(ConfigManager.SystemConfig["LogKeptDays"]);
                    string[] files = Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log"));
                    DateTime dateMark = DateTime.Now.AddDays(-logKeptDays);
                    Loggers.LogForCommonMessage.debug(string.Format("Log expire date: {0}", dateMark.ToString("yyyy-MM-dd")), strLogSource);
                    foreach (string file in files)
                    {
                        // A file that cannot be read or deleted is logged and skipped, and the
                        // rest are still processed.
                        try
                        {
                            var fileInfo = new FileInfo(file);
                            if (fileInfo.LastWriteTime.Date < dateMark.Date)
                            {
                                Loggers.LogForCommonMessage.info(string.Format("Delete expire log file: {0}", file), strLogSource);
                                File.Delete(file);
                            }
                        }
                        catch (Exception ex)
                        {
                            Loggers.LogForException.error(ex.ToString(), strLogSource);
                        }
                    }
                    // The next sweep is LogKeptDays days later, cut to about 24.8 days by
                    // SleepBackgroundThread. A missing log folder throws before this point and
                    // ends the thread through the outer catch.
                    SleepBackgroundThread(new TimeSpan(logKeptDays, 0, 0, 0));
                }
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), strLogSource);
            }
        }

        #endregion


        #region Error log and warning log

        /// <summary>
        /// 获取当前的错误日志内容
        /// </summary>
        /// <returns></returns>
        public string GetErrorLogContent()
        {
            // Reads today's file, named "Error" followed by the date as yyyy-MM-dd and then
            // ".log". The other two getters differ only in the prefix.
            string logFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log", "Error" + DateTime.Now.ToString("yyyy-MM-dd") + ".log");
            return GetLogContent(logFile);
        }

        /// <summary>
        /// 获取当前的警告日志内容
        /// </summary>
        /// <returns></returns>
        public string GetWarningLogContent()
        {
            string logFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log", "Warning" + DateTime.Now.ToString("yyyy-MM-dd") + ".log");
            return GetLogContent(logFile);
        }

        /// <summary>
        /// 获取当前的输出警告日志内容
        /// </summary>
        /// <returns></returns>
        public string GetOutputWarningLogContent()
        {
            string logFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log", "OutputWarning" + DateTime.Now.ToString("yyyy-MM-dd") + ".log");
            return GetLogContent(logFile);
        }

        /// <summary>
        /// Reads a copy in a temporary folder rather than the log itself, then deletes the whole
        /// folder. A missing log gives an empty string. Other I/O errors are not caught here and
        /// reach the caller.
        /// </summary>
        private string GetLogContent(string logFile)
        {
            //如果当前系统没有错误日志，直接返回
            if (!File.Exists(logFile))
            {
                return "";
            }

            //复制日志文件到临时目录
            string tempLogPath = Path.Combine(WorkFlow.Instance.AppSysTempPath, "TempLog") + Path.DirectorySeparatorChar;
            if (!Directory.Exists(tempLogPath))
            {
                Directory.CreateDirectory(tempLogPath);
            }
            string tempLogFile = tempLogPath + Path.GetFileName(logFile);
            // File.Copy does not overwrite, so this relies on the folder having been deleted after
            // the previous read.
            File.Copy(logFile, tempLogFile);
            if (!File.Exists(tempLogFile))
            {
                return "";
            }

            //读取日志文件内容
            var doRead = new StreamReader(tempLogFile);
            string text = doRead.ReadToEnd();
            doRead.Close();

            //删除临时目录
            if (Directory.Exists(tempLogPath))
            {
                Directory.Delete(tempLogPath, true);
            }

            return text;
        }
        #endregion //Error log and warning log
    }
}
