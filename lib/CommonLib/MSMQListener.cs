// System.Messaging (MSMQ) needs the Windows Message Queuing service, which isn't here. Each private
// queue path is kept as a folder under the temp folder, one file a message with its label and
// body, so that a sender and a listener on this machine meet (see MessageQueueFolder).
using System;
using System.Threading;

namespace Belrorel.Library.CommonLib
{
    /// <summary>
    /// Receives the messages of one private queue on a background thread, in sending order, and
    /// raises OnMessageReceiveCompleted for each. A message is taken out of the queue when it is
    /// received, so of two listeners on one queue only one gets it.
    /// </summary>
    public class MSMQListener
    {
        public delegate void MessageReceiveCompletedHandler(string label, object body);

        /// <summary>
        /// Raised on the listener's thread, not on the UI thread.
        /// </summary>
        public event MessageReceiveCompletedHandler OnMessageReceiveCompleted;

        private const int PollInterval = 100;
        private static readonly ILogger m_Logger = CLoggerFactory.getLogger("MSMQ.log");

        private readonly MessageQueueFolder m_Queue;
        private readonly string m_Path;
        private readonly object m_Lock = new object();
        private Thread m_Thread;
        private ManualResetEvent m_StopEvent;

        public MSMQListener(string path)
        {
            m_Path = path;
            m_Queue = new MessageQueueFolder(path);
        }

        /// <summary>
        /// Starts receiving; messages sent before Start wait in the queue and arrive first. A
        /// second Start while running does nothing.
        /// </summary>
        public void Start()
        {
            lock (m_Lock)
            {
                if (m_Thread != null)
                {
                    return;
                }
                m_StopEvent = new ManualResetEvent(false);
                m_Thread = new Thread(Receive)
                {
                    IsBackground = true,
                    Name = "MSMQListener " + m_Path
                };
                m_Thread.Start(m_StopEvent);
            }
        }

        /// <summary>
        /// Stops receiving after the message in hand; later messages stay in the queue.
        /// </summary>
        public void Stop()
        {
            Thread thread;
            lock (m_Lock)
            {
                if (m_Thread == null)
                {
                    return;
                }
                thread = m_Thread;
                m_StopEvent.Set();
                m_Thread = null;
            }
            if (thread != Thread.CurrentThread)
            {
                thread.Join();
            }
        }

        private void Receive(object state)
        {
            ManualResetEvent stopEvent = (ManualResetEvent)state;
            while (!stopEvent.WaitOne(PollInterval))
            {
                foreach (string file in m_Queue.GetMessageFiles())
                {
                    if (stopEvent.WaitOne(0))
                    {
                        return;
                    }
                    string label;
                    object body;
                    try
                    {
                        if (!m_Queue.TryReceive(file, out label, out body))
                        {
                            continue;
                        }
                    }
                    catch (Exception ex)
                    {
                        m_Logger.error(string.Format("Unreadable message {0}: {1}", file, ex), m_Path);
                        continue;
                    }

                    MessageReceiveCompletedHandler handler = OnMessageReceiveCompleted;
                    if (handler == null)
                    {
                        continue;
                    }
                    try
                    {
                        handler(label, body);
                    }
                    catch (Exception ex)
                    {
                        // A failing handler must not end the listener.
                        m_Logger.error(ex.ToString(), m_Path);
                    }
                }
            }
        }
    }
}
