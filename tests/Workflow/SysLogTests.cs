/*
 * Checks the system log entries that BusinessLogic builds and sends. GetSysLog maps a log number
 * to a level, a category and a stored number. WriteSysLog serialises the entry as XML and posts it
 * to the private BELRORELLog message queue. The first test reads the entry back with an
 * MSMQListener, waiting on an event for up to 10 seconds. LogHelper.GetHex is checked on its own
 * against the framework's lower-case hex format.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Xml.Linq;
using Belrorel.Library.CommonLib;
using Belrorel.Library.DataModel;
using Belrorel.Library.MVC;
using Xunit;

namespace Belrorel.Tests.Workflow
{
    /// <summary>
    /// The system log entries the workflow writes to the BELRORELLog queue.
    /// </summary>
    public class SysLogTests
    {
        [Fact]
        public void WriteSysLogPutsTheEntryAsXmlIntoTheSystemLogQueue()
        {
            // The ampersand checks that the text survives XML escaping, and the Guid tail marks
            // this run's message.
            string text = "Delete Study: PatientName(Smith & Jones), " + Guid.NewGuid().ToString("N");
            string received = null;
            ManualResetEvent arrived = new ManualResetEvent(false);
            MSMQListener listener = new MSMQListener(@".\Private$\BELRORELLog");
            listener.OnMessageReceiveCompleted += (label, body) =>
            {
                string xml = body as string;
                // Matching on the last 32 characters, the Guid in N form, ignores messages that
                // other writers put on the same queue.
                if (xml != null && xml.Contains(text.Substring(text.Length - 32)))
                {
                    received = xml;
                    arrived.Set();
                }
            };
            listener.Start();
            try
            {
                BusinessLogic.WriteSysLog(BusinessLogic.GetSysLog("04020005", "Delete Study", text));
                Assert.True(arrived.WaitOne(TimeSpan.FromSeconds(10)));
            }
            finally
            {
                // Stopped in finally so that the listener does not keep reading the queue after a
                // failed wait.
                listener.Stop();
            }

            XElement log = XDocument.Parse(received).Root;
            Assert.Equal("DROCWorkFlow", (string)log.Attribute("Logger"));
            Assert.Equal("ERROR", (string)log.Attribute("Level"));
            Assert.Equal("R", (string)log.Element("Category"));
            Assert.Equal("04020005", (string)log.Element("ErrorNumber"));
            Assert.Equal(text, (string)log.Element("ErrorText"));
            string pid = Process.GetCurrentProcess().Id.ToString("x");
            // APId is the process ID in lower-case hex, space-padded or cut to exactly six
            // characters; for example, ID 4660 gives 1234, written as 1234 followed by two spaces.
            Assert.Equal(pid.Length < 6 ? pid.PadRight(6) : pid.Substring(0, 6), (string)log.Element("APId"));
            Assert.Matches(@"^\([0-9a-f ]{3}\)$", (string)log.Element("ThreadId"));
            // The timestamp is two digits, a dot, two digits, a dot and a four-digit year, then
            // the time with milliseconds, and eight characters plus " s" in brackets.
            Assert.Matches(@"^\d\d\.\d\d\.\d{4} \d\d:\d\d:\d\d\.\d{3} \[.{8} s\]$", (string)log.Element("Timestamp"));
        }

        [Fact]
        public void TheLogNumberTypeSetsLevelAndCategoryAndOnlyErrorTypesKeepTheirNumber()
        {
            // The columns are log number, level, category and stored number. Digits 3–4 pick the
            // type: 01 to 04 are warning, error R, error E and fatal, and these keep their number
            // fixed to eight characters (seven padded with a space, nine cut). 05 and 09 give I,
            // 06 gives A and 07 gives T, all INFO with eight spaces, as does null.
            string[,] cases =
            {
                { "04010001", "WARNING", "W", "04010001" },
                { "0402001", "ERROR", "R", "0402001 " },
                { "040300012", "ERROR", "E", "04030001" },
                { "04040001", "FATAL", "F", "04040001" },
                { "04050003", "INFO", "I", "        " },
                { "02060038", "INFO", "A", "        " },
                { "04070001", "INFO", "T", "        " },
                { "04090001", "INFO", "I", "        " },
                { null, "INFO", "I", "        " }
            };
            for (int i = 0; i < cases.GetLength(0); i++)
            {
                BELROREL_SYS_LOG log = BusinessLogic.GetSysLog(cases[i, 0], "summary", "text");
                Assert.Equal(cases[i, 1], log.Level);
                Assert.Equal(cases[i, 2], log.Category);
                Assert.Equal(cases[i, 3], log.LogNumber);
                Assert.Equal("text", log.LogText);
            }
        }

        [Fact]
        public void GetHexWritesLowerCaseHexWithoutLeadingZerosAndRefusesNegatives()
        {
            // Every value up to 0x1100 plus larger ones up to int.MaxValue must match
            // ToString("x").
            for (int value = 0; value <= 0x1100; value++)
            {
                Assert.Equal(value.ToString("x"), LogHelper.GetHex(value));
            }
            foreach (int value in new[] { 0xFFFF, 0x10000, 0x12345678, int.MaxValue })
            {
                Assert.Equal(value.ToString("x"), LogHelper.GetHex(value));
            }
            // Assert.Throws needs the exact type, so GetHex throws a plain Exception for a
            // negative value.
            Assert.Throws<Exception>(() => LogHelper.GetHex(-1));
        }
    }
}
