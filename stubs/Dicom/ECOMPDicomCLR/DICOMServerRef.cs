// Stand-in for the ECOMP DICOM toolkit (ECOMPDicomCLR): server state, UIDs and the service logs.
// Not the vendor's code.
using System;
using System.IO;
using System.Text;
using BELROREL.PPACS;

namespace ECOMPDicomCLR
{
    /// <summary>
    /// The toolkit's status codes: 1 success, -3 failure.
    /// </summary>
    internal static class DicomStatus
    {
        public const int Success = 1;
        public const int Failed = -3;
    }

    /// <summary>
    /// The log files of the query, queue and MPPS services; each line carries the time.
    /// </summary>
    internal static class DicomLog
    {
        private static readonly object s_Lock = new object();

        public static string QueryLog;
        public static string QueueLog;
        public static string MppsLog;
        public static int Level = 1;

        public static void Write(string fileName, string format, params object[] args)
        {
            if (string.IsNullOrEmpty(fileName) || Level <= 0)
                return;
            try
            {
                lock (s_Lock)
                {
                    string directory = Path.GetDirectoryName(Path.GetFullPath(fileName));
                    Directory.CreateDirectory(directory);
                    File.AppendAllText(fileName, string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} {1}{2}", DateTime.Now,
                        string.Format(format, args), Environment.NewLine), Encoding.UTF8);
                }
            }
            catch (IOException)
            {
                // A log that can't be written never stops a DICOM operation.
            }
        }
    }

    public class DICOMServerRef
    {
        private static readonly object s_Lock = new object();
        private static bool s_Inited;
        private static bool s_Running;

        /// <summary>
        /// Makes a new UID under the UUID arc 2.25 (ISO/IEC 9834-8): "2.25." and the decimal value
        /// of a new random UUID, at most 44 characters.
        /// </summary>
        public static int CreateUID(ref string strUID)
        {
            byte[] bytes = Guid.NewGuid().ToByteArray();
            // The 128-bit value, most significant first, turned into decimal by repeated division.
            var digits = new StringBuilder();
            var number = new byte[16];
            for (int i = 0; i < 16; i++)
                number[i] = bytes[15 - i];
            bool zero = false;
            while (!zero)
            {
                int remainder = 0;
                zero = true;
                for (int i = 0; i < number.Length; i++)
                {
                    int current = remainder * 256 + number[i];
                    number[i] = (byte)(current / 10);
                    remainder = current % 10;
                    if (number[i] != 0)
                        zero = false;
                }
                digits.Insert(0, (char)('0' + remainder));
            }
            strUID = "2.25." + digits;
            return DicomStatus.Success;
        }

        public static int SetLogFileName_Query(string fileName)
        {
            return SetLog(ref DicomLog.QueryLog, fileName);
        }

        public static int SetLogFileName_Queue(string fileName)
        {
            return SetLog(ref DicomLog.QueueLog, fileName);
        }

        public static int SetLogFileName_MPPS(string fileName)
        {
            return SetLog(ref DicomLog.MppsLog, fileName);
        }

        public static void SetLogLevel(int level)
        {
            DicomLog.Level = level;
        }

        /// <summary>
        /// Loads the archive settings and creates its folders.
        /// </summary>
        public static int Prepare()
        {
            lock (s_Lock)
            {
                try
                {
                    GlobalData.LoadConfig();
                    Directory.CreateDirectory(GlobalData.QueuePath);
                    s_Inited = true;
                    return DicomStatus.Success;
                }
                catch (Exception e)
                {
                    DicomLog.Write(DicomLog.QueueLog, "Prepare failed: {0}", e.Message);
                    s_Inited = false;
                    return DicomStatus.Failed;
                }
            }
        }

        public static int IsInited()
        {
            return s_Inited ? DicomStatus.Success : DicomStatus.Failed;
        }

        public static int Quit()
        {
            lock (s_Lock)
            {
                if (s_Running || !s_Inited)
                    return DicomStatus.Failed;
                s_Inited = false;
                return DicomStatus.Success;
            }
        }

        /// <summary>Starts the server; it must be prepared first.</summary>
        public int StartServer(uint services)
        {
            lock (s_Lock)
            {
                if (!s_Inited)
                    return DicomStatus.Failed;
                s_Running = true;
                DicomLog.Write(DicomLog.QueueLog, "Server started (services {0}), archive {1}", services, GlobalData.SystemPath);
                return DicomStatus.Success;
            }
        }

        /// <summary>Stops a running server.</summary>
        public int StopServer(uint services)
        {
            lock (s_Lock)
            {
                if (!s_Running)
                    return DicomStatus.Failed;
                s_Running = false;
                DicomLog.Write(DicomLog.QueueLog, "Server stopped (services {0})", services);
                return DicomStatus.Success;
            }
        }

        private static int SetLog(ref string target, string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                return DicomStatus.Failed;
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(fileName)));
                target = fileName;
                return DicomStatus.Success;
            }
            catch (Exception)
            {
                return DicomStatus.Failed;
            }
        }
    }

    public class CheckTool
    {
        /// <summary>
        /// Whether this machine can run the toolkit: at least one processor is present to the
        /// process.
        /// </summary>
        public bool CheckCPU()
        {
            return Environment.ProcessorCount > 0;
        }
    }
}
