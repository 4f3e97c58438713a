// Stand-in for HardwareInterfaceCLR (X-ray generator and flat-panel detector interface): the
// device's message side. Messages are queued and raised one after another on the device's own
// background thread, as the native layer does; each LParam payload lives in native memory for
// the time of the event, image pixels stay pinned until later images push them out. It is a
// stand-in, not the device code.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace HardwareInterfaceCLR
{
    public partial class HWInterface
    {
        /// <summary>How many acquired images keep their pixel buffer pinned for the receivers.</summary>
        private const int KeptImageCount = 8;

        private BlockingCollection<Action> m_Queue;
        private readonly Queue<GCHandle> m_KeptImages = new Queue<GCHandle>();

        public event delegate_CommonParamHandler Event_CommonParam;
        public event delegate_ExpSeqEventHandler Event_ExpSeqEvent;
        public event delegate_ExpPostParamHandler Event_ExpPostParam;

        private bool IsConnected
        {
            get { return m_Queue != null; }
        }

        private void StartMessageThread()
        {
            m_Queue = new BlockingCollection<Action>();
            BlockingCollection<Action> queue = m_Queue;
            Thread thread = new Thread(() => RunMessages(queue));
            thread.IsBackground = true;
            thread.Name = "HWInterface messages";
            thread.Start();
        }

        /// <summary>
        /// Lets the queued messages go out, then the thread ends and unpins the images kept so far.
        /// </summary>
        private void StopMessageThread()
        {
            GCHandle[] kept;
            lock (m_KeptImages)
            {
                kept = m_KeptImages.ToArray();
                m_KeptImages.Clear();
            }
            Enqueue(() =>
            {
                foreach (GCHandle handle in kept)
                {
                    handle.Free();
                }
            });
            m_Queue.CompleteAdding();
            m_Queue = null;
        }

        private static void RunMessages(BlockingCollection<Action> queue)
        {
            foreach (Action action in queue.GetConsumingEnumerable())
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    // A receiver's fault must not stop the device thread.
                    Trace.WriteLine("HWInterface: " + ex);
                }
            }
        }

        private void Enqueue(Action action)
        {
            if (m_Queue != null && !m_Queue.IsAddingCompleted)
            {
                m_Queue.Add(action);
            }
        }

        /// <summary>
        /// Queues one message. payload is null (LParam 0), an int (LParam itself), an IntPtr, a
        /// float, a string or one of the native records.
        /// </summary>
        private void Post(int msg, int wParam, object payload)
        {
            Enqueue(() => Raise(msg, wParam, payload));
        }

        private void Pause(int milliseconds)
        {
            Enqueue(() => Thread.Sleep(milliseconds));
        }

        private void Raise(int msg, int wParam, object payload)
        {
            IntPtr owned = IntPtr.Zero;
            Type record = null;
            IntPtr lParam = IntPtr.Zero;
            if (payload is int)
            {
                lParam = new IntPtr((int)payload);
            }
            else if (payload is IntPtr)
            {
                lParam = (IntPtr)payload;
            }
            else if (payload is float)
            {
                owned = Marshal.AllocHGlobal(sizeof(float));
                Marshal.Copy(new float[] { (float)payload }, 0, owned, 1);
            }
            else if (payload is string)
            {
                // The receiver reads it with PtrToStringAuto, which this allocation matches on
                // every platform (UTF-16 on Windows, the ANSI/UTF-8 form under Mono on Unix).
                owned = Marshal.StringToHGlobalAuto((string)payload);
            }
            else if (payload != null)
            {
                record = payload.GetType();
                owned = Marshal.AllocHGlobal(Marshal.SizeOf(record));
                Marshal.StructureToPtr(payload, owned, false);
            }
            if (owned != IntPtr.Zero)
            {
                lParam = owned;
            }
            try
            {
                ValueType message = Message.Create(IntPtr.Zero, msg, new IntPtr(wParam), lParam);
                if (msg == HWMessageId.HW_SEQUENCE)
                {
                    delegate_ExpSeqEventHandler handler = Event_ExpSeqEvent;
                    if (handler != null)
                    {
                        handler(message);
                    }
                }
                else if (msg == HWMessageId.POST_DOSE_PARAM)
                {
                    delegate_ExpPostParamHandler handler = Event_ExpPostParam;
                    if (handler != null)
                    {
                        handler(message);
                    }
                }
                else
                {
                    delegate_CommonParamHandler handler = Event_CommonParam;
                    if (handler != null)
                    {
                        handler(message);
                    }
                }
            }
            finally
            {
                if (record != null)
                {
                    Marshal.DestroyStructure(owned, record);
                }
                if (owned != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(owned);
                }
            }
        }

        /// <summary>
        /// Pins the pixels and keeps them pinned until KeptImageCount later images have come.
        /// </summary>
        private IntPtr KeepImage(ushort[] pixels)
        {
            GCHandle handle = GCHandle.Alloc(pixels, GCHandleType.Pinned);
            lock (m_KeptImages)
            {
                m_KeptImages.Enqueue(handle);
                while (m_KeptImages.Count > KeptImageCount)
                {
                    m_KeptImages.Dequeue().Free();
                }
            }
            return handle.AddrOfPinnedObject();
        }
    }
}
