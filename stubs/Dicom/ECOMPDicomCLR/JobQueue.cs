// Stand-in for the ECOMP DICOM toolkit (ECOMPDicomCLR): the job queue of the send and print queue
// clients. Not the vendor's code: a queue is an XML file under GlobalData.SystemPath/Queue, its
// jobs run on background threads and copy their file into the folder of the target node, and every
// status change is posted to the queue's message queue (PPACS.SENDFILE / PPACS.PRINTFILM).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using BELROREL.PPACS;
using Belrorel.Library.CommonLib;

namespace ECOMPDicomCLR
{
    /// <summary>
    /// The jobs of one queue: NEW when submitted, then the busy status while the file is copied,
    /// then the done status, FAILED, or the missing-file status.
    /// </summary>
    internal class JobQueue<T> where T : QueueItemBase, new()
    {
        public const string New = "NEW";
        public const string Failed = "FAILED";
        public const string Suspended = "SUSPENDED";

        private static readonly object s_Lock = new object();
        private static readonly XmlSerializer s_Serializer = new XmlSerializer(typeof(List<T>));

        private readonly string m_FileName;
        private readonly string m_MessageQueue;
        private readonly string m_BusyStatus;
        private readonly string m_DoneStatus;
        private readonly string m_MissingStatus;

        public JobQueue(string fileName, string messageQueue, string busyStatus, string doneStatus, string missingStatus)
        {
            m_FileName = fileName;
            m_MessageQueue = messageQueue;
            m_BusyStatus = busyStatus;
            m_DoneStatus = doneStatus;
            m_MissingStatus = missingStatus;
        }

        private string QueueFile
        {
            get { return Path.Combine(GlobalData.QueuePath, m_FileName); }
        }

        /// <summary>Adds a job for the file and starts it.</summary>
        public void Submit(PDicomCLRBase owner, T job)
        {
            DateTime now = DateTime.Now;
            if (string.IsNullOrEmpty(job.QueueJobID))
                job.QueueJobID = NewJobID();
            job.QueueStatus = New;
            job.QueuePriority = "MED";
            job.QueueIssueDate = job.QueueScheduleStartDate = now.ToString("yyyyMMdd");
            job.QueueIssueTime = job.QueueScheduleStartTime = now.ToString("HHmmss");
            lock (s_Lock)
            {
                List<T> jobs = Load();
                jobs.Add(job);
                Save(jobs);
            }
            Post(job);
            owner.RunInBackground(() => Run(job.QueueJobID));
        }

        /// <summary>The jobs whose text fields match the non-empty keys (dates may be ranges).</summary>
        public List<T> Query(T keys)
        {
            lock (s_Lock)
            {
                return Load().Where(j => IsMatch(keys, j)).ToList();
            }
        }

        /// <summary>Puts the matching jobs that are not running back to NEW and starts them.</summary>
        public bool Resubmit(PDicomCLRBase owner, Func<T, bool> which)
        {
            List<T> restarted;
            lock (s_Lock)
            {
                List<T> jobs = Load();
                restarted = jobs.Where(which).Where(j => j.QueueStatus != m_BusyStatus).ToList();
                foreach (T job in restarted)
                {
                    job.QueueStatus = New;
                    job.NumberOfRetries++;
                    job.QueueCompleteDate = null;
                    job.QueueCompleteTime = null;
                }
                Save(jobs);
            }
            foreach (T job in restarted)
            {
                Post(job);
                string id = job.QueueJobID;
                owner.RunInBackground(() => Run(id));
            }
            return restarted.Count > 0;
        }

        /// <summary>Holds a job that has not started yet.</summary>
        public bool Suspend(string jobId)
        {
            T job;
            lock (s_Lock)
            {
                List<T> jobs = Load();
                job = jobs.FirstOrDefault(j => j.QueueJobID == jobId && j.QueueStatus == New);
                if (job == null)
                    return false;
                job.QueueStatus = Suspended;
                Save(jobs);
            }
            Post(job);
            return true;
        }

        /// <summary>Removes a job that is not running.</summary>
        public bool Delete(string jobId)
        {
            lock (s_Lock)
            {
                List<T> jobs = Load();
                int removed = jobs.RemoveAll(j => j.QueueJobID == jobId && j.QueueStatus != m_BusyStatus);
                Save(jobs);
                return removed > 0;
            }
        }

        private void Run(string jobId)
        {
            T job;
            lock (s_Lock)
            {
                List<T> jobs = Load();
                job = jobs.FirstOrDefault(j => j.QueueJobID == jobId);
                if (job == null || job.QueueStatus != New)
                    return;
                job.QueueStatus = m_BusyStatus;
                Save(jobs);
            }
            Post(job);

            string status = Deliver(job);

            lock (s_Lock)
            {
                List<T> jobs = Load();
                job = jobs.FirstOrDefault(j => j.QueueJobID == jobId);
                if (job == null)
                    return;
                DateTime now = DateTime.Now;
                job.QueueStatus = status;
                job.QueueCompleteDate = now.ToString("yyyyMMdd");
                job.QueueCompleteTime = now.ToString("HHmmss");
                Save(jobs);
            }
            Post(job);
        }

        private string Deliver(T job)
        {
            string folder = GlobalData.GetNodeFolder(job.RemoteHostName, job.RemoteAETitle);
            string result;
            if (string.IsNullOrEmpty(job.FileName) || !File.Exists(job.FileName))
            {
                result = m_MissingStatus;
            }
            else if (folder == null || !Directory.Exists(folder))
            {
                result = Failed;
            }
            else
            {
                try
                {
                    NodeFolder.CopyInto(job.FileName, folder);
                    result = m_DoneStatus;
                }
                catch (Exception e)
                {
                    DicomLog.Write(DicomLog.QueueLog, "Job {0}: {1}", job.QueueJobID, e.Message);
                    result = Failed;
                }
            }
            DicomLog.Write(DicomLog.QueueLog, "Job {0}: {1} -> {2}@{3}:{4}: {5}", job.QueueJobID, job.FileName,
                job.RemoteAETitle, job.RemoteHostName, job.RemoteHostPort, result);
            return result;
        }

        private void Post(T job)
        {
            try
            {
                MSMQSender.Send(m_MessageQueue, job.QueueStatus, job);
            }
            catch (Exception e)
            {
                DicomLog.Write(DicomLog.QueueLog, "Job {0}: status not posted to {1}: {2}", job.QueueJobID, m_MessageQueue, e.Message);
            }
        }

        private static bool IsMatch(T keys, T job)
        {
            if (keys == null)
                return true;
            foreach (PropertyInfo p in typeof(T).GetProperties().Where(p => p.PropertyType == typeof(string)))
            {
                if (!NodeFolder.Matches((string)p.GetValue(keys, null), (string)p.GetValue(job, null),
                    p.Name.EndsWith("Date", StringComparison.Ordinal), false))
                    return false;
            }
            return true;
        }

        public static string NewJobID()
        {
            string uid = null;
            DICOMServerRef.CreateUID(ref uid);
            return uid;
        }

        private List<T> Load()
        {
            if (!File.Exists(QueueFile))
                return new List<T>();
            using (var stream = File.OpenRead(QueueFile))
            {
                return (List<T>)s_Serializer.Deserialize(stream);
            }
        }

        private void Save(List<T> jobs)
        {
            Directory.CreateDirectory(GlobalData.QueuePath);
            string temp = QueueFile + ".tmp";
            using (var stream = File.Create(temp))
            {
                s_Serializer.Serialize(stream, jobs);
            }
            if (File.Exists(QueueFile))
                File.Delete(QueueFile);
            File.Move(temp, QueueFile);
        }
    }
}
