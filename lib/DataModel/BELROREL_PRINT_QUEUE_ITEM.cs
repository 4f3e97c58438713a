/*
 * Describes one print job: its SOP UIDs, patient keys and body part, four queue times, and
 * priority, status, remote AE title and retry count, all as text. Each of the four DateTime times
 * reads as DateTime.MinValue until it is set.
 */
using System;

namespace Belrorel.Library.DataModel
{
    /// <summary>
    /// One job of the film print queue.
    /// </summary>
    public class BELROREL_PRINT_QUEUE_ITEM
    {
        public string strQueueJobID { get; set; }
        public string strReferencedSOPInstanceUID { get; set; }
        public string strSOPInstanceUID { get; set; }
        public string strPatientID { get; set; }
        public string strPatientName { get; set; }
        public string strAccessionNumber { get; set; }
        public string strBodyPartExamined { get; set; }
        public DateTime dtQueueScheduleStartDateTime { get; set; }
        public DateTime dtQueueScheduleEndDateTime { get; set; }
        public DateTime dtQueueIssueDateTime { get; set; }
        public DateTime dtQueueCompleteDateTime { get; set; }
        /// <summary>HIGH, MED or LOW.</summary>
        public string strQueuePriority { get; set; }
        public string strQueueStatus { get; set; }
        public string strRemoteAETitle { get; set; }
        /// <summary>
        /// Retry count stored as text, so it must be parsed before it can be counted or compared.
        /// </summary>
        public string strRetryTimes { get; set; }
    }
}
