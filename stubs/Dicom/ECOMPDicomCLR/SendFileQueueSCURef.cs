// Stand-in for the ECOMP DICOM toolkit (ECOMPDicomCLR): the client of the archive server's send
// queue (C-STORE jobs). Not the vendor's code: the queue service must be on this machine; a job
// copies its file into the folder of the target node (see JobQueue).
using System.Collections.Generic;
using BELROREL.PPACS;

namespace ECOMPDicomCLR
{
    public class SendFileQueueSCURef : PDicomCLRBase
    {
        private static readonly JobQueue<SendFileQueueItemRef> s_Queue = new JobQueue<SendFileQueueItemRef>(
            "SendFile.xml", ".\\Private$\\PPACS.SENDFILE", "INPROGRESS", "COMPLETED", "FAILED");

        private bool m_QueueReachable;

        /// <summary>Sets the queue service; it answers only on this machine.</summary>
        public int SetDestination(string strHostIP, string strHostPort, string strCallingAETitle, string strCalledAETitle)
        {
            m_QueueReachable = GlobalData.IsThisMachine(strHostIP);
            return m_QueueReachable ? DicomStatus.Success : DicomStatus.Failed;
        }

        /// <summary>Queues sending one file to the node.</summary>
        public int SubmitSendFileJob(string strHostIP, string strHostPort, string strCallingAETitle, string strCalledAETitle, string strFileName)
        {
            if (!m_QueueReachable)
                return DicomStatus.Failed;
            var job = new SendFileQueueItemRef();
            QueueJobFile.Fill(job, strHostIP, strHostPort, strCallingAETitle, strCalledAETitle, strFileName);
            s_Queue.Submit(this, job);
            return DicomStatus.Success;
        }

        public int DoQuery(SendFileQueueItemRef query, List<SendFileQueueItemRef> items)
        {
            if (!m_QueueReachable)
                return DicomStatus.Failed;
            items.AddRange(s_Queue.Query(query));
            return DicomStatus.Success;
        }

        public int Resubmit(SendFileQueueItemRef item)
        {
            return m_QueueReachable && s_Queue.Resubmit(this, j => j.QueueJobID == item.QueueJobID) ? DicomStatus.Success : DicomStatus.Failed;
        }

        public int Suspend(SendFileQueueItemRef item)
        {
            return m_QueueReachable && s_Queue.Suspend(item.QueueJobID) ? DicomStatus.Success : DicomStatus.Failed;
        }

        public int Delete(SendFileQueueItemRef item)
        {
            return m_QueueReachable && s_Queue.Delete(item.QueueJobID) ? DicomStatus.Success : DicomStatus.Failed;
        }
    }

    internal static class QueueJobFile
    {
        /// <summary>Fills a job's target and, from the file's header, its patient and study.</summary>
        public static DcmDataSet Fill(QueueItemBase job, string host, string port, string callingAETitle, string calledAETitle, string fileName)
        {
            job.RemoteHostName = host;
            job.RemoteHostPort = port;
            job.CallingAETitle = callingAETitle;
            job.RemoteAETitle = calledAETitle;
            job.FileName = fileName;
            DcmDataSet header;
            try
            {
                header = DicomPart10File.Load(fileName, true).DataSet;
            }
            catch (System.Exception)
            {
                header = new DcmDataSet();
            }
            job.StudyInstanceUID = header.GetString(DcmTag.StudyInstanceUID);
            job.PatientID = header.GetString(DcmTag.PatientID);
            job.PatientName = header.GetString(DcmTag.PatientName);
            job.AccessionNumber = header.GetString(DcmTag.AccessionNumber);
            return header;
        }
    }
}
