using System;
using System.ComponentModel;
using System.Threading;

namespace Belrorel.Library.CommonLib
{
    /// <summary>
    /// A BackgroundWorker that runs DoWork on a pool thread. With EnableTimer set it raises
    /// OnProgressReport every TimerInterval ms while the work runs; OnProgressCompleted follows
    /// when the work has ended. Both are raised on the thread context that called StartWork (the
    /// UI thread when started from there).
    /// </summary>
    public class CustomBackgroundWorker : BackgroundWorker
    {
        public event EventHandler OnProgressReport;
        public event RunWorkerCompletedEventHandler OnProgressCompleted;

        private const int TimerInterval = 100;
        private readonly object m_Lock = new object();
        private Timer m_Timer;

        public CustomBackgroundWorker()
        {
            RunWorkerCompleted += Worker_RunWorkerCompleted;
        }

        /// <summary>
        /// Raise OnProgressReport periodically while the work runs.
        /// </summary>
        public bool EnableTimer { get; set; }

        /// <summary>
        /// Starts DoWork; throws InvalidOperationException while IsBusy.
        /// </summary>
        public void StartWork()
        {
            if (IsBusy)
            {
                throw new InvalidOperationException("The worker is busy");
            }
            SynchronizationContext context = SynchronizationContext.Current ?? new SynchronizationContext();
            // The timer exists before the work starts, so a quick end always finds it to stop.
            if (EnableTimer)
            {
                lock (m_Lock)
                {
                    m_Timer = new Timer(Timer_Tick, context, TimerInterval, TimerInterval);
                }
            }
            RunWorkerAsync();
        }

        private void Timer_Tick(object state)
        {
            ((SynchronizationContext)state).Post(s =>
            {
                // A tick posted just before the end is dropped once the timer is gone.
                lock (m_Lock)
                {
                    if (m_Timer == null)
                    {
                        return;
                    }
                }
                EventHandler handler = OnProgressReport;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }, null);
        }

        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            lock (m_Lock)
            {
                if (m_Timer != null)
                {
                    m_Timer.Dispose();
                    m_Timer = null;
                }
            }
            RunWorkerCompletedEventHandler handler = OnProgressCompleted;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
