using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Belrorel.Library.CommonLib
{
    /// <summary>
    /// A named log; each call writes one line with the time, level, source and message.
    /// </summary>
    public interface ILogger
    {
        void debug(string msg, string source);
        void info(string msg, string source);
        void warn(string msg, string source);
        void error(string msg, string source);
        void fatal(string msg, string source);
    }

    /// <summary>
    /// Hands out one logger per file name. "Error.log" writes to log/Error2026-01-31.log beside the
    /// executable, a new file each day, which is the name the status bar reads back.
    /// </summary>
    public static class CLoggerFactory
    {
        private static readonly Dictionary<string, ILogger> m_Loggers = new Dictionary<string, ILogger>();

        public static ILogger getLogger(string file)
        {
            lock (m_Loggers)
            {
                ILogger logger;
                if (!m_Loggers.TryGetValue(file, out logger))
                {
                    logger = new FileLogger(file);
                    m_Loggers.Add(file, logger);
                }
                return logger;
            }
        }

        private class FileLogger : ILogger
        {
            private readonly string m_Prefix;
            private readonly string m_Extension;

            public FileLogger(string file)
            {
                m_Prefix = Path.GetFileNameWithoutExtension(file);
                m_Extension = Path.GetExtension(file);
            }

            public void debug(string msg, string source) { Write("DEBUG", msg, source); }
            public void info(string msg, string source) { Write("INFO", msg, source); }
            public void warn(string msg, string source) { Write("WARN", msg, source); }
            public void error(string msg, string source) { Write("ERROR", msg, source); }
            public void fatal(string msg, string source) { Write("FATAL", msg, source); }

            private void Write(string level, string msg, string source)
            {
                try
                {
                    DateTime now = DateTime.Now;
                    string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log");
                    string path = Path.Combine(folder, m_Prefix + now.ToString("yyyy-MM-dd") + m_Extension);
                    string line = string.Format("{0} [{1}] {2}: {3}{4}", now.ToString("yyyy-MM-dd HH:mm:ss.fff"), level, source, msg, Environment.NewLine);
                    lock (this)
                    {
                        Directory.CreateDirectory(folder);
                        File.AppendAllText(path, line, Encoding.UTF8);
                    }
                }
                catch (IOException)
                {
                    // A log line that cannot be written is dropped; logging never stops the caller.
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
        }
    }
}
