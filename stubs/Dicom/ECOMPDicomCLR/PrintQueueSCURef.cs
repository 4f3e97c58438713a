// Stand-in for the ECOMP DICOM toolkit (ECOMPDicomCLR): the client of the archive server's print
// queue (film jobs). Not the vendor's code: the queue service must be on this machine; a job copies
// its film into the folder of the printer node (see JobQueue).
using System.Collections.Generic;
using BELROREL.PPACS;

namespace ECOMPDicomCLR
{
    public class PrintQueueSCURef : PDicomCLRBase
    {
        private static readonly JobQueue<PrintSubmitQueueItemRef> s_Queue = new JobQueue<PrintSubmitQueueItemRef>(
            "PrintFilm.xml", ".\\Private$\\PPACS.PRINTFILM", "SENDING", "COMPLETED", "FILE MISSED");

        private bool m_QueueReachable;

        public int SetDestination(string strHostIP, string strHostPort, string strCallingAETitle, string strCalledAETitle)
        {
            m_QueueReachable = GlobalData.IsThisMachine(strHostIP);
            return m_QueueReachable ? DicomStatus.Success : DicomStatus.Failed;
        }

        /// <summary>
        /// Queues printing one film (a DICOM image of the composed sheet) on the printer node; the
        /// film composer hands its sheets in here with the print job id of its DDS (the UserID by
        /// which the console finds the job's images), or none for a job of its own.
        /// </summary>
        public int SubmitPrintJob(string strHostIP, string strHostPort, string strCallingAETitle, string strCalledAETitle, string strFilmFileName, string strUserID = null)
        {
            if (!m_QueueReachable)
                return DicomStatus.Failed;
            var job = new PrintSubmitQueueItemRef();
            DcmDataSet header = QueueJobFile.Fill(job, strHostIP, strHostPort, strCallingAETitle, strCalledAETitle, strFilmFileName);
            job.ReferencedSOPInstanceUID = header.GetString(DcmTag.SOPInstanceUID);
            job.BodyPartExamined = header.GetString(DcmTag.BodyPartExamined);
            job.arReferencedImageSOPInstanceUID = new List<string> { job.ReferencedSOPInstanceUID };
            job.arReferencedStudyInstanceUID = new List<string> { job.StudyInstanceUID };
            job.QueueJobID = JobQueue<PrintSubmitQueueItemRef>.NewJobID();
            job.UserID = string.IsNullOrEmpty(strUserID) ? job.QueueJobID : strUserID;
            s_Queue.Submit(this, job);
            return DicomStatus.Success;
        }

        public int GetStatus(List<PrintSubmitQueueItemRef> items)
        {
            if (!m_QueueReachable)
                return DicomStatus.Failed;
            items.AddRange(s_Queue.Query(null));
            return DicomStatus.Success;
        }

        public int Resubmit(PrintSubmitQueueItemRef item)
        {
            return m_QueueReachable && s_Queue.Resubmit(this, j => j.ReferencedSOPInstanceUID == item.ReferencedSOPInstanceUID) ? DicomStatus.Success : DicomStatus.Failed;
        }

        public int Suspend(PrintSubmitQueueItemRef item)
        {
            return m_QueueReachable && s_Queue.Suspend(item.QueueJobID) ? DicomStatus.Success : DicomStatus.Failed;
        }

        public int Delete(PrintSubmitQueueItemRef item)
        {
            return m_QueueReachable && s_Queue.Delete(item.QueueJobID) ? DicomStatus.Success : DicomStatus.Failed;
        }
    }
}
