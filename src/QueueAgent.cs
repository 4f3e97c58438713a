/*
 * Turns send-file and print queue records into rows of display strings, and fetches those records
 * through the DICOM proxy for a query. One lazily created instance is shared. Its constructor
 * looks up the DicomProxy from the facade once, so both query methods rely on that proxy being
 * registered before Instance is first read. Priority and status codes are mapped to texts from
 * ConfigManager.ConvertFieldContent. The row builders call the priority mappers, while the status
 * mappers are left for callers.
 */
using System.Collections.Generic;
using Belrorel.Library.DataModel;
using Belrorel.Library.MVC.Model;

namespace Belrorel.Library.MVC
{
    public class QueueAgent
    {
        #region Singleton

        /// <summary>
        /// Both creation and every later read go under LockObj, so concurrent first callers receive
        /// the same instance.
        /// </summary>
        public static QueueAgent Instance
        {
            get
            {
                lock (LockObj)
                    return _instance ?? (_instance = new QueueAgent());
            }
        }

        #endregion

        /// <summary>
        /// Static initialisation runs before the first read of Instance, so the lock exists even
        /// though it is declared below the property.
        /// </summary>
        private static readonly object LockObj = new object();

        private readonly DicomProxy m_DicomProxy;
        private static QueueAgent _instance;

        private QueueAgent()
        {
            // The 'as' cast gives null if the registered proxy is not a DicomProxy; the query
            // methods would then fail when they call it.
            m_DicomProxy = MyFacade.getInstance().RetrieveProxy(DicomProxy.NAME) as DicomProxy;
        }

        #region SendQueueItem

        /// <summary>
        /// Builds a seven-column row in fixed order: name, ID, issue time, SOP instance UID,
        /// priority text, retry count and remote AE title. The time uses a 24-hour clock, so
        /// 2:05:09 PM prints as 14:05:09. Retry count and AE title pass through unchanged, so a
        /// null stays null in the list.
        /// </summary>
        public List<string> GetSendQueueItem(BELROREL_SENDFILE_QUEUE_ITEM sendQueueItem)
        {
            List<string> item = new List<string>
                                    {
                                        sendQueueItem.strPatientName,
                                        sendQueueItem.strPatientID,
                                        sendQueueItem.dtQueueIssueDateTime.ToString("yyyy-MM-dd HH:mm:ss"),
                                        sendQueueItem.strSOPInstanceUID,
                                        GetSendPriority(sendQueueItem.strQueuePriority),
                                        sendQueueItem.strRetryTimes,
                                        sendQueueItem.strRemoteAETitle
                                    };
            return item;
        }

        /// <summary>
        /// Only MED and LOW have texts. Any other code, and null, falls to the default and gives an
        /// empty string.
        /// </summary>
        public string GetSendPriority(string priority)
        {
            switch (priority)
            {
                case "MED":
                    return ConfigManager.ConvertFieldContent["SendQueue_Priority_MED"];

                case "LOW":
                    return ConfigManager.ConvertFieldContent["SendQueue_Priority_LOW"];

                default:
                    return "";
            }
        }

        /// <summary>
        /// Matching is exact and case-sensitive, so "completed" in lower case gives an empty
        /// string.
        /// </summary>
        public string GetSendStatus(string queueStatus)
        {
            switch (queueStatus)
            {
                case "NEW":
                    return ConfigManager.ConvertFieldContent["SendQueue_Status_NEW"];

                case "STARTING":
                    return ConfigManager.ConvertFieldContent["SendQueue_Status_STARTING"];

                case "INPROGRESS":
                    return ConfigManager.ConvertFieldContent["SendQueue_Status_INPROGRESS"];

                case "COMPLETED":
                    return ConfigManager.ConvertFieldContent["SendQueue_Status_COMPLETED"];

                case "FAILED":
                    return ConfigManager.ConvertFieldContent["SendQueue_Status_FAIlED"];

                case "EXPIRED":
                    return ConfigManager.ConvertFieldContent["SendQueue_Status_EXPIRED"];

                default:
                    return "";
            }
        }

        /// <summary>
        /// A null criteria returns null rather than an empty list, so callers must test for null.
        /// Otherwise the query runs against the local DICOM node from ConfigManager.
        /// </summary>
        public List<BELROREL_SENDFILE_QUEUE_ITEM> QuerySendQueueItems(BELROREL_WORKLIST_QUERY_CRITERIA criteria)
        {
            if (criteria == null)
                return null;
            var queueItems = m_DicomProxy.GetSendFileQueue(ConfigManager.GetLocalDicomNode(), criteria);
            return queueItems;
        }

        #endregion

        #region PringQueueItem

        /// <summary>
        /// Same column order as the send row, but a null retry count or AE title becomes an empty
        /// string here.
        /// </summary>
        public List<string> GetPrintQueueItem(BELROREL_PRINT_QUEUE_ITEM printQueueItem)
        {
            List<string> item = new List<string>
                                    {
                                       printQueueItem.strPatientName,
                                       printQueueItem.strPatientID,
                                       printQueueItem.dtQueueIssueDateTime.ToString("yyyy-MM-dd HH:mm:ss"),
                                       printQueueItem.strSOPInstanceUID,
                                       GetPrintPriority(printQueueItem.strQueuePriority),
                                       printQueueItem.strRetryTimes??"",
                                       printQueueItem.strRemoteAETitle??"", 
                                    };
            return item;
        }

        public string GetPrintPriority(string priority)
        {
            switch (priority)
            {
                case "MED":
                    return ConfigManager.ConvertFieldContent["PrintQueue_Priority_MED"];

                case "LOW":
                    return ConfigManager.ConvertFieldContent["PrintQueue_Priority_LOW"];

                default:
                    return "";
            }
        }

        /// <summary>
        /// Print statuses differ from send statuses. "FILE MISSED" is matched with its space, while
        /// the config key drops it.
        /// </summary>
        public string GetPrintStatus(string queueStatus)
        {
            switch (queueStatus)
            {
                case "NEW":
                    return ConfigManager.ConvertFieldContent["PrintQueue_Status_NEW"];

                case "SENDING":
                    return ConfigManager.ConvertFieldContent["PrintQueue_Status_SENDING"];

                case "SUCCESSFUL":
                    return ConfigManager.ConvertFieldContent["PrintQueue_Status_SUCCESSFUL"];

                case "COMPLETED":
                    return ConfigManager.ConvertFieldContent["PrintQueue_Status_COMPLETED"];

                case "FAILED":
                    return ConfigManager.ConvertFieldContent["PrintQueue_Status_FAILED"];

                case "FILE MISSED":
                    return ConfigManager.ConvertFieldContent["PrintQueue_Status_FILEMISSED"];

                default:
                    return "";
            }
        }

        /// <summary>
        /// Returns an IEnumerable where the send query returns a List; null criteria again gives
        /// null.
        /// </summary>
        public IEnumerable<BELROREL_PRINT_QUEUE_ITEM> QueryPrintQueueItems(BELROREL_WORKLIST_QUERY_CRITERIA criteria)
        {
            if (criteria == null)
                return null;
            var queueItems = m_DicomProxy.GetPrintFilmQueue(ConfigManager.GetLocalDicomNode(), criteria);
            return queueItems;
        }

        #endregion
    }
}
