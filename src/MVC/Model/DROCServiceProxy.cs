/*
 * Starts, stops and keeps in touch with the DROCServer helper process from the UI, through one
 * lazily created shared instance. The first read of Instance creates both that instance and the
 * static subscription record, which SubscribeDROCServer and UnsubscribeDROCServer pass on. While
 * no shared instance exists, both methods do nothing. KeepConnected arms a timer that periodically
 * sends a parameter list to whichever rooms are flagged as connected.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Belrorel.Library.DataModel;
using DROCService.Contract;
using System.Timers;

namespace Belrorel.Library.MVC.MVC.Model
{
    public class DROCServiceProxy:BasicObject
    {
        private const string strLogSource = "DROCServer";

        /// <summary>
        /// Subscription record for this UI module. It gets a new Guid when the shared instance is
        /// first created, so its ID differs from one program run to the next.
        /// </summary>
        static SubscribeModule sm;
        private static DROCServiceProxy _instance;
        private System.Timers.Timer _keepConnectedTimer;

        public static DROCServiceProxy Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new DROCServiceProxy();
                    sm = new SubscribeModule()
                    {
                        ModuleID = Guid.NewGuid().ToString(),
                        ModuleType = ModuleType.UI,
                        SubscribeDateTime = DateTime.Now
                    };
                }
                return _instance;
            }
        }

        /// <summary>
        /// 启动守护进程
        /// </summary>
        public void StartDROCServer()
        {
            try
            {
                Process[] procs = Process.GetProcessesByName(strLogSource);
                // The expected path is DROCServer.exe in the same folder as this program's
                // executable.
                string procFileName = Application.StartupPath + "\\" + strLogSource + ".exe";

                if (procs.Length > 0)
                {
                    // A running process counts only if its main module path matches, ignoring
                    // case. A same-named process from another folder, or one whose path cannot be
                    // read, does not prevent a new start.
                    if (procs.Any(p => string.Equals(GetProcessFileName(p), procFileName, StringComparison.OrdinalIgnoreCase)))
                        return;
                }

                Process proc = new Process();
                proc.StartInfo.FileName = procFileName;
                proc.Start();
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), strLogSource);
            }
        }

        private static string GetProcessFileName(Process proc)
        {
            try
            {
                // Reading MainModule can throw, for example when access to the other process is
                // refused. Returning null then makes the path comparison above fail.
                return proc.MainModule.FileName;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 订阅DROCServer
        /// </summary>
        public void SubscribeDROCServer()
        {
            try
            {
                // sm is assigned only alongside _instance inside Instance, so this check also
                // ensures the record passed on is not null.
                if (_instance != null)
                {
                    _instance.Subscribe(sm);
                }
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), strLogSource);
            }
        }

        /// <summary>
        /// 取消订阅DROCServer
        /// </summary>
        public void UnsubscribeDROCServer()
        {
            try
            {
                if (_instance != null)
                {
                    _instance.Unsubscribe(sm);
                }
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), strLogSource);
            }
        }

        /// <summary>
        /// 停止DROCServer
        /// </summary>
        public void StopDROCServer()
        {
            try
            {
                Process[] procs = Process.GetProcessesByName(strLogSource);
                if (procs.Length > 0)
                {
                    foreach (Process proc in procs)
                    {
                        // Kills every process with the server name, without the path check that
                        // StartDROCServer makes.
                        proc.Kill();
                    }
                }
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), strLogSource);
            }
        }

        /// <summary>
        /// 发心跳包
        /// </summary>
        public void KeepConnected()
        {
            // The timer is built once; later calls leave the running timer as it is.
            if (_keepConnectedTimer == null)
            {
                _keepConnectedTimer = new System.Timers.Timer();
                // 300000 ms gives five minutes between heartbeats.
                _keepConnectedTimer.Interval = 300000;
                _keepConnectedTimer.Elapsed += KeepConnectedTimer_Elapsed;
                _keepConnectedTimer.Start();
            }
        }

        /// <summary>
        /// System.Timers.Timer raises this on a thread-pool thread, not the UI thread.
        /// </summary>
        private void KeepConnectedTimer_Elapsed(object sender, EventArgs e)
        {
            if (Constants.IsWaitingRoomConnected)
            {
                // A ParameterList with a null body serves as the heartbeat. Each room flag is
                // checked on its own, so one tick may send zero, one or two messages.
                Instance.SendParameter(ModuleType.VetInformationCollectionModule, MessageType.ParameterList, null);
            }

            if (Constants.IsExamRoomConnected)
            {
                Instance.SendParameter(ModuleType.ExamModule, MessageType.ParameterList, null);
            }
        }

    }
}
