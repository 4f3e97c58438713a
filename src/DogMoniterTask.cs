/*
 * Watches a license dongle in the background and warns before its license runs out. A background
 * thread, started by Start, re-verifies the dongle after each configured interval; on a failure it
 * waits ten seconds, checks once more, and on a second failure stops and shows a dialog chosen by
 * the last verification code. A System.Timers timer, created only when the expired-prompt setting
 * is empty or yes, counts the days left and shows a limited number of reminders per day. The
 * thread and the dialog share the verification result through nDrocValue under lockObj, and each
 * result turns the workflow's actual-exposure mode on or off.
 */
using System;
using System.Threading;
using Belrorel.Library.DataModel.XmlEntity;
using Belrorel.Library.MVC.UI;
using System.Diagnostics;

namespace Belrorel.Library.MVC
{
    public class DogMoniterTask : IDisposable
    {
        private const string strLogSource = "Utils.DogMoniterTask";

        private static DogMoniterTask dogMoniterTask = null;

        //资源文案
        private AppSettingClass DR = null;

        //配置
        private AppSettingClass Conf = null;

        public event Action<Object> BtnClick;

        /// <summary>
        /// Creates the shared instance on first read; the setter lets callers replace or clear it,
        /// and Dispose clears it.
        /// </summary>
        public static DogMoniterTask Instance
        {
            get
            {
                if (dogMoniterTask == null)
                {
                    dogMoniterTask = new DogMoniterTask();
                }

                return dogMoniterTask;
            }
            set
            {
                dogMoniterTask = value;
            }

        }

        /// <summary>
        /// The setting is read in seconds and stored in milliseconds, so "10" gives 10000 ms and an
        /// empty value gives 5000 ms. The thread is only created here; nothing runs until Start is
        /// called.
        /// </summary>
        public DogMoniterTask()
        {
            DR = ConfigManager.DROCUMResource;
            Conf = ConfigManager.SystemConfig;

            string strVal = Conf["CheckLicense_Moniter_Interval"];
            if (!string.IsNullOrEmpty(strVal.Trim()))
            {
                mThreadIntervalSecond = int.Parse(strVal.Trim()) * 1000;
            }
            else
            {
                //默认5秒
                mThreadIntervalSecond = 5 * 1000;
            }

            InitializeThread();

            //启动过期提示
            if (string.IsNullOrEmpty(Conf["CheckLicense_GiveExpiredPrompt"]))
            {
                InitializeTimer();
            }
            else if (Conf["CheckLicense_GiveExpiredPrompt"].Ex_IsYes())
            {
                InitializeTimer();
            }
        }

        private Thread mThread = null;

        private int mThreadIntervalSecond = 5 * 1000;

        private bool isContinue = true;

        private void InitializeThread()
        {
            mThread = new Thread(ThreadAction);
            // A background thread does not keep the process alive at exit.
            mThread.IsBackground = true;
        }

        private void ThreadAction()
        {
            while (isContinue)
            {
                // The && order matters: IsVerifyOK sets nDrocValue and the exposure flag, so it is
                // not called while an exam or protocol transfer is running. IsWorkTime returns
                // false, so it never skips the check.
                if (!this._IsInExam && !this.IsWorkTime() && !this._IsInAddProtocol && !this.IsVerifyOK())
                {
                    // Waits ten seconds and verifies again, so one failed read does not end
                    // monitoring.
                    Thread.Sleep(10 * 1000);

                    Loggers.LogForDogMoniter.info("confirme again Super dog:", strLogSource);

                    if (!this.IsVerifyOK())
                    {
                        isContinue = false;
                        // Stop clears isContinue, but the loop still logs and sleeps once more
                        // before it exits.
                        Stop();

                        // Shows the dialog for whichever code the second IsVerifyOK call stored in
                        // nDrocValue.
                        ShowMsg();
                    }
                    else
                        Loggers.LogForDogMoniter.info("Super dog is available.", strLogSource);
                }


                Loggers.LogForDogMoniter.info(GenerateLog(), strLogSource);

                Thread.Sleep(mThreadIntervalSecond);
            }
        }

        private long releaseInterval = 0;
        /// <summary>
        /// 适当清理内存
        /// </summary>
        void ClearMemory()
        {
            // Accumulates milliseconds per call, so at 5000 ms the 30-minute threshold is passed
            // on the 361st call (360 × 5000 is exactly 1,800,000, which is not greater).
            releaseInterval += mThreadIntervalSecond;
            if (releaseInterval > 30 * 60 * 1000 && !_IsInExam)
            {
                // Clears when private memory has grown by more than 30 MB since the last clear, or
                // is above 120 MB. Each clear restarts the 30-minute count and records the new
                // baseline.
                if (GetMemSize(memType.Private) - lastPrivateMem > 30 || GetMemSize(memType.Private) > 120)
                {
                    float releaseMem = GetMemSize(memType.Private);
                    SysAPI.ClearMemory();
                    Loggers.LogForDogMoniter.info(string.Format("ClearMemory. ReleaseMem:{0}", releaseMem - GetMemSize(memType.Private)), strLogSource);
                    releaseInterval = 0;
                    lastPrivateMem = GetMemSize(memType.Private);
                }
            }
        }

        private enum memType
        {
            WorkingSet
            ,Private
            ,PrivateWorking
        }

        float lastPrivateMem = 0;
        /// <summary>
        /// Returns megabytes. The WorkingSet and PrivateWorking cases use integer division on a
        /// long, so 157,286,400 bytes becomes exactly 150; the Private case divides the counter's
        /// float value and keeps the fraction.
        /// </summary>
        private float GetMemSize(memType memType = memType.Private)
        {
            Process currentProcess = Process.GetCurrentProcess();

            PerformanceCounter ramCounter = new PerformanceCounter("Process", "Working Set - Private", currentProcess.ProcessName);
            

            float procMemSize = 0;
            switch (memType)
            {
                case memType.WorkingSet:
                    procMemSize = currentProcess.WorkingSet64 / 1024 / 1024;
                    break;
                // Private and any unlisted value read the "Working Set - Private" performance
                // counter for this process name.
                case memType.Private:
                default:
                    procMemSize = ramCounter.NextValue() / 1024 / 1024;
                    break;
                case memType.PrivateWorking:
                    procMemSize = currentProcess.PrivateMemorySize64 / 1024 / 1024;
                    break;
            }

            return procMemSize;
        }

        string GenerateLog()
        {
            // The second value comes from the private working set counter. With "#.00" a value
            // below one prints without a leading zero, such as ".50".
            string log = string.Format("WorkingMemory:  {0} MB,  PrivateWorkingMemory:  {1} MB"
                , GetMemSize(memType.WorkingSet).ToString("#.00")
                , GetMemSize(memType.Private).ToString("#.00")
                );
            return log;
        }

        //锁
        private object lockObj = new object();

        /// <summary>
        /// Counts reminders shown today; Remind allows another while it is no greater than
        /// RemainingCount.
        /// </summary>
        int RemindCount_ImmediatelyDue = 1;

        /// <summary>
        /// Holds only the day of the month, so TimerElapsed resets the count whenever that number
        /// changes.
        /// </summary>
        int RemindLastDay = DateTime.Now.Day;

        /// <summary>
        /// Last code from VerifyFeatureList: 1 means valid, -1 no key, 0 expired or hardware error.
        /// It starts at -1.
        /// </summary>
        int nDrocValue = -1;
        private void ShowMsg()
        {
            // Takes the same lock as IsVerifyOK, so the code cannot change while the dialog is
            // chosen. A code other than -1 or 0 shows nothing.
            lock (lockObj)
            {
                switch (nDrocValue)
                {
                    case -1:
                        //弹出保密锁盒子未检测到
                        FrmTimerDialog.Instance.ShowWindow(frmMain.CurrentChildForm, DR["MessageBox_DROC_Alert"], DR["CheckLicense_DogCheck_NOKEY"],
                            obj =>
                            {
                                // The dialog's button result is passed on to subscribers of
                                // BtnClick.
                                BtnClick(obj);
                            }
                            );
                        break;
                    case 0:
                        //弹出保密锁盒子过期或者硬件错误
                        FrmTimerDialog.Instance.ShowWindow(frmMain.CurrentChildForm, DR["MessageBox_DROC_Alert"], DR["CheckLicense_DogCheck_ExpiredOrError"],
                            obj =>
                            {
                                BtnClick(obj);
                            }
                            );
                        break;
                }
            }

        }

        private bool _IsInExam = false;//高端检查电脑
        public bool IsInExam
        {
            get { return _IsInExam; }
            set { _IsInExam = value; }
        }

        /// <summary>
        /// 一键传输中
        /// </summary>
        private bool _IsInAddProtocol = false;

        public bool IsInAddProtocol
        {
            get { return _IsInAddProtocol; }
            set { _IsInAddProtocol = value; }
        }

        /// <summary>
        /// 检查
        /// </summary>
        /// <returns></returns>
        private bool IsVerifyOK()
        {
            bool bFlag = false;

            // An unlimited HASP license passes at once, leaving nDrocValue and the exposure flag
            // as they were.
            if (HaspDog.Instance.IsUnlimitedUsage) { return true; }

            lock (lockObj)
            {
                nDrocValue = SuperDog.Instance.VerifyFeatureList();

                switch (nDrocValue)
                {
                    case -1:
                        // During an exam a failed check does not turn off actual exposure mode; a
                        // valid check always turns it on.
                        if (!_IsInExam)
                        {
                            WorkFlow.Instance.bAllowToActualExposeMode = false;
                        }
                        bFlag = false;
                        break;
                    case 0:
                        if (!_IsInExam)
                        {
                            WorkFlow.Instance.bAllowToActualExposeMode = false;
                        }
                        bFlag = false;
                        break;
                    case 1:
                        WorkFlow.Instance.bAllowToActualExposeMode = true;
                        bFlag = true;
                        break;
                }
            }

            return bFlag;
        }

        private bool IsWorkTime()
        {
            return false;
        }
        #region 即将过期提示

        System.Timers.Timer mTimer = null;

        /// <summary>
        /// 过期提前提醒定时器
        /// </summary>
        private void InitializeTimer()
        {
            mTimer = new System.Timers.Timer(GetRemindInterval());
            mTimer.Elapsed += new System.Timers.ElapsedEventHandler(TimerElapsed);
        }

        private int GetRemindInterval()
        {
            // Spreads the day's reminders over eight hours: a count of 3 gives 160 minutes, which
            // is 9,600,000 ms.
            int min = 8 * 60 / RemainingCount;

            return min * 1000 * 60;
        }


        private int RemainingDays
        {
            get
            {
                try
                {
                    // Convert.ToInt32 parses the setting string; a value that throws falls back to
                    // 3.
                    return Convert.ToInt32(Conf["CheckLicense_GiveExpiredPrompt_RemainingDays"]);
                }
                catch
                {
                    return 3;
                }
            }
        }


        private int RemainingCount
        {
            get
            {
                try
                {
                    return Convert.ToInt32(Conf["CheckLicense_GiveExpiredPrompt_RemainingCount"]);
                }
                catch
                {
                    return 3;
                }
            }
        }


        private void TimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            DateTime dtNow = DateTime.Now;
            // On the first tick of a new day the counter restarts and the interval is recomputed,
            // so a changed reminder count takes effect then.
            if (dtNow.Day != RemindLastDay)
            {
                RemindLastDay = DateTime.Now.Day;
                RemindCount_ImmediatelyDue = 1;

                mTimer.Interval = GetRemindInterval();
            }

            Remind();
        }

        private void Remind()
        {
            //确保为超级狗
            if (HaspDog.Instance.IsUnlimitedUsage) { return; }

            // Reminds only for a limited SuperDog license, outside protocol transfer and exams,
            // while today's limit is not reached and key data has been read.
            if (
                //超级狗
                !SuperDog.Instance.IsUnlimitedUsage && 

                //不是标化检查
                !_IsInAddProtocol && !this._IsInExam &&

                //未达到检查次数
                RemindCount_ImmediatelyDue <= RemainingCount &&

                SuperDog.Instance.KeyData != null)
            {
                //剩余天数
                if (SuperDog.Instance.VerifyFeatureList() == 1)
                {
                    int remain;
                    // Uses the nearer of the two end dates: an OEM end 10 days away and a user end
                    // 2 days away give 2.
                    remain = Math.Min((SuperDog.Instance.KeyData.OEMEndDate.Date - SuperDog.Instance.CurDate.Date).Days,
                            (SuperDog.Instance.KeyData.UserEndDate.Date - SuperDog.Instance.CurDate.Date).Days);
                    Loggers.LogForDogMoniter.info(string.Format("Super dog: remaining {0} days (CurDate: {1}, OemEndDate: {2}, UserEndDate: {3})"
                        , remain, SuperDog.Instance.CurDate, SuperDog.Instance.KeyData.OEMEndDate, SuperDog.Instance.KeyData.UserEndDate), strLogSource);

                    if (remain <= RemainingDays)
                    {
                        Loggers.LogForDogMoniter.warn(string.Format("Super dog remaining {0} days",
                            remain), strLogSource);

                        // The timer also runs when the setting is empty, but the dialog appears
                        // only when it is yes.
                        if (Conf["CheckLicense_GiveExpiredPrompt"].Ex_IsYes())
                        {
                               Loggers.LogForDogMoniter.warn(string.Format("Super dog remind {0}st in day {1}", 
                             RemindCount_ImmediatelyDue, DateTime.Now.ToString("yyyy-MM-dd")), strLogSource);

                            // Counts the reminder before showing it, so the dialog's outcome does
                            // not affect the daily limit.
                            RemindCount_ImmediatelyDue++;

                            FrmTimerDialog.Instance.ShowWindow(WorkFlow.MainForm.ActiveMdiChild, DR["MessageBox_DROC_Alert"], DR["CheckLicense_DogCheck_ImmediatelyDue"], null, new string[] { remain.ToString() });
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Starts the timer only in the cases where the constructor created it, then starts the
        /// monitoring thread.
        /// </summary>
        public void Start()
        {
            if (string.IsNullOrEmpty(Conf["CheckLicense_GiveExpiredPrompt"]))
            {
                mTimer.Start();
            }
            else if (Conf["CheckLicense_GiveExpiredPrompt"].Ex_IsYes())
            {
                mTimer.Start();
            }

            isContinue = true;
            mThread.Start();
        }

        public void Stop()
        {
            if (string.IsNullOrEmpty(Conf["CheckLicense_GiveExpiredPrompt"]))
            {
                mTimer.Stop();
                mTimer.Close();
            }
            else if (Conf["CheckLicense_GiveExpiredPrompt"].Ex_IsYes())
            {
                mTimer.Stop();
                mTimer.Close();
            }

            // Only sets the flag; the thread ends after its current sleep instead of being
            // aborted.
            isContinue = false;
        }

        #region IDisposable Members

        protected bool disposed = false;

        /// <summary>
        /// 确定释放对象
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 重写dispose方法，基于dispose状态是否为true
        /// </summary>
        /// <param name="disposing"></param>
        protected void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!disposed)
            {
                // If disposing equals true, dispose all managed
                // and unmanaged resources.
                if (disposing)
                {
                    // Dispose all backgroundWorkers 
                    if (mTimer != null)
                    {
                        // The timer is released and set to null.
                        mTimer.Dispose();
                        mTimer = null;
                    }

                    if (dogMoniterTask != null)
                    {
                        // The static field is cleared before calling Dispose on that instance, so
                        // the nested call finds it null and does not recurse again.
                        DogMoniterTask task = dogMoniterTask;
                        dogMoniterTask = null;
                        task.Dispose();
                    }
                }
            }

            // Set outside the disposing branch, so a finalizer run also marks the object disposed.
            disposed = true;
        }

        /// <summary>
        /// 重写基类Finalize方法。当类实例调用GC.collected方法时，如果实例有非受控资源，调用这个方法
        /// 在C++里系统自动调用类的析构函数，在C里系统自动调用那些非受控资源
        /// </summary>
        ~DogMoniterTask()
        {
            //Do not re-create Dispose clean-up code here.
            //Calling Dispose(false) is optimal in terms of
            //readability and maintainability.
            Dispose(false);
        }


        #endregion
    }
}
