/*
 * Sends to a queue named uniquely for this run, before and after a listener starts, and checks the
 * label, typed body and order the handler receives. It then stops that listener, sends once more
 * and starts a second listener on the same queue spelled in lower case. The handler and WaitFor
 * share the received list under one lock, and the AutoResetEvent wakes WaitFor to recount, so each
 * wait ends once enough messages arrived or after ten seconds.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Belrorel.Library.CommonLib;
using Xunit;

namespace Belrorel.Tests.CommonLib
{
    /// <summary>
    /// The folder-backed private queue: what MSMQSender puts in, MSMQListener hands out.
    /// </summary>
    public class MessageQueueTests
    {
        /// <summary>
        /// Upper bound per wait only; a passing run returns as soon as the expected count is
        /// reached.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

        [Fact]
        public void DeliversLabelAndTypedBodyInSendingOrderIncludingMessagesSentBeforeStart()
        {
            // The GUID keeps this run's queue apart from any queue left by an earlier run, so no
            // stale message can arrive here.
            string name = "BELROREL.TEST." + Guid.NewGuid().ToString("N");
            List<KeyValuePair<string, object>> received = new List<KeyValuePair<string, object>>();
            AutoResetEvent arrived = new AutoResetEvent(false);
            // Adds under the lock WaitFor counts under, then sets the event so a blocked WaitFor
            // wakes and rechecks.
            MSMQListener.MessageReceiveCompletedHandler handler = (label, body) =>
            {
                lock (received)
                {
                    received.Add(new KeyValuePair<string, object>(label, body));
                }
                arrived.Set();
            };

            // Sent before the listener starts: it waits in the queue.
            MSMQSender.Send(@".\Private$\" + name, "DROC_STITCH_LOADIMAGE", new List<string> { @"d:\a.dcm", @"d:\b.dcm" });
            MSMQListener listener = new MSMQListener(@".\Private$\" + name);
            listener.OnMessageReceiveCompleted += handler;
            listener.Start();
            try
            {
                MSMQSender.Send(@".\Private$\" + name, "DROC_STITCH_AUTOSTITCH");
                // Two expected: the message queued before Start and the one sent after it.
                Assert.True(WaitFor(received, 2, arrived));
            }
            finally
            {
                listener.Stop();
            }

            Assert.Equal("DROC_STITCH_LOADIMAGE", received[0].Key);
            List<string> files = Assert.IsType<List<string>>(received[0].Value);
            Assert.Equal(new[] { @"d:\a.dcm", @"d:\b.dcm" }, files);
            Assert.Equal("DROC_STITCH_AUTOSTITCH", received[1].Key);
            Assert.Null(received[1].Value);

            // After Stop a message stays queued for the next listener; queue names ignore case.
            MSMQSender.Send(@".\Private$\" + name, "DROC_MAIN_REFRESHEXAM", "text");
            MSMQListener next = new MSMQListener(@".\private$\" + name.ToLowerInvariant());
            next.OnMessageReceiveCompleted += handler;
            next.Start();
            try
            {
                // The count is cumulative: the list still holds the first two, so the third
                // message makes it 3.
                Assert.True(WaitFor(received, 3, arrived));
            }
            finally
            {
                next.Stop();
            }
            Assert.Equal(3, received.Count);
            Assert.Equal("DROC_MAIN_REFRESHEXAM", received[2].Key);
            Assert.Equal("text", received[2].Value);
        }

        /// <summary>
        /// Rechecks the count each loop, so it doesn't matter that several Sets before a WaitOne
        /// collapse into one signal; with two arrivals already in, it returns true before waiting
        /// at all.
        /// </summary>
        private static bool WaitFor(List<KeyValuePair<string, object>> received, int count, AutoResetEvent arrived)
        {
            DateTime deadline = DateTime.UtcNow + Wait;
            while (true)
            {
                lock (received)
                {
                    if (received.Count >= count)
                    {
                        return true;
                    }
                }
                TimeSpan left = deadline - DateTime.UtcNow;
                if (left <= TimeSpan.Zero)
                {
                    return false;
                }
                // Returns on a signal or when the time left runs out; either way the loop counts
                // again and then decides.
                arrived.WaitOne(left);
            }
        }
    }
}
