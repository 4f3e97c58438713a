// Stand-in for the ECOMP DICOM toolkit (ECOMPDicomCLR): the send and print queue items. Not the
// vendor's code. They are kept in the queue files and posted as message bodies to the
// PPACS.SENDFILE / PPACS.PRINTFILM queues, so they stay plain XmlSerializer types.
using System;
using System.Collections.Generic;

namespace ECOMPDicomCLR
{
    /// <summary>
    /// What both queues keep of a job: its id, status, times (yyyyMMdd, HHmmss) and target node.
    /// </summary>
    [Serializable]
    public abstract class QueueItemBase
    {
        public string QueueJobID { get; set; }
        public string QueueStatus { get; set; }
        public string QueuePriority { get; set; }
        public string QueueScheduleStartDate { get; set; }
        public string QueueScheduleStartTime { get; set; }
        public string QueueIssueDate { get; set; }
        public string QueueIssueTime { get; set; }
        public string QueueCompleteDate { get; set; }
        public string QueueCompleteTime { get; set; }
        public int NumberOfRetries { get; set; }

        public string StudyInstanceUID { get; set; }
        public string PatientID { get; set; }
        public string PatientName { get; set; }
        public string AccessionNumber { get; set; }

        public string RemoteHostName { get; set; }
        public string RemoteHostPort { get; set; }
        public string CallingAETitle { get; set; }
        public string RemoteAETitle { get; set; }
        /// <summary>The file the job sends.</summary>
        public string FileName { get; set; }
    }

    [Serializable]
    public class SendFileQueueItemRef : QueueItemBase
    {
    }

    [Serializable]
    public class PrintSubmitQueueItemRef : QueueItemBase
    {
        public string ReferencedSOPInstanceUID { get; set; }
        public string BodyPartExamined { get; set; }
        public string QueueScheduleEndDate { get; set; }
        public string QueueScheduleEndTime { get; set; }
        public string UserID { get; set; }
        public List<string> arReferencedStudyInstanceUID { get; set; }
        public List<string> arReferencedImageSOPInstanceUID { get; set; }
    }
}
