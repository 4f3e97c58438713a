// Stand-in for the ECOMP DICOM toolkit (ECOMPDicomCLR): the base of its queue clients. Not the
// vendor's code.
using System;
using System.Threading;

namespace ECOMPDicomCLR
{
    public class PDicomCLRBase : IDisposable
    {
        private readonly object m_PendingLock = new object();
        private int m_Pending;

        /// <summary>Runs work on a background thread; Dispose waits for it.</summary>
        internal void RunInBackground(Action work)
        {
            lock (m_PendingLock)
            {
                m_Pending++;
            }
            ThreadPool.QueueUserWorkItem(state =>
            {
                try
                {
                    work();
                }
                finally
                {
                    lock (m_PendingLock)
                    {
                        m_Pending--;
                        Monitor.PulseAll(m_PendingLock);
                    }
                }
            });
        }

        /// <summary>Waits (up to 30 s) until the jobs this client started have finished.</summary>
        public virtual void Dispose()
        {
            DateTime until = DateTime.Now.AddSeconds(30);
            lock (m_PendingLock)
            {
                while (m_Pending > 0 && DateTime.Now < until)
                    Monitor.Wait(m_PendingLock, 500);
            }
        }
    }
}
