using System;
using System.Collections.Generic;

using Belrorel.Library.DataModel;

namespace Belrorel.Library.DataAccessProvider
{
    /// <summary>
    /// Views (series, keyed by SeriesInstanceUID, belonging to a StudyID) and their local images
    /// (keyed by PrimarySopUID, belonging to a SeriesInstanceUID).
    /// </summary>
    public partial class DrocDataAccessProvider
    {
        private const string ViewTable = "BELROREL_VIEW";
        private const string LocalImageTable = "BELROREL_LOCAL_IMAGE";

        /// <summary>
        /// The value UpdateLocalImageSendStatus writes: the image has been handed to the send queue.
        /// </summary>
        private const string SentStatus = "SENT";

        #region Views

        /// <summary>
        /// The study's views ordered by SeriesNumber (then as stored); empty when there are none.
        /// </summary>
        public List<BELROREL_VIEW> GetViews(string studyId)
        {
            return Execute((connection, transaction) => Select<BELROREL_VIEW>(connection, transaction, ViewTable, "WHERE \"StudyID\" = @p0 ORDER BY \"SeriesNumber\", rowid", studyId));
        }

        public int GetViewCount(string studyId)
        {
            return Execute((connection, transaction) => Convert.ToInt32(Scalar(connection, transaction, "SELECT COUNT(*) FROM \"BELROREL_VIEW\" WHERE \"StudyID\" = @p0", studyId)));
        }

        public BELROREL_VIEW GetView(string seriesInstanceUid)
        {
            return Execute((connection, transaction) => SelectOne<BELROREL_VIEW>(connection, transaction, ViewTable, "WHERE \"SeriesInstanceUID\" = @p0", seriesInstanceUid));
        }

        public bool AddView(BELROREL_VIEW view)
        {
            return ExecuteChange((connection, transaction) =>
            {
                Insert(connection, transaction, ViewTable, view);
                return true;
            });
        }

        public bool UpdateView(BELROREL_VIEW view)
        {
            return ExecuteChange((connection, transaction) => Update(connection, transaction, ViewTable, view, "SeriesInstanceUID") > 0);
        }

        /// <summary>
        /// Removes the view and its local images; false when no such view is stored.
        /// </summary>
        public bool DeleteView(string seriesInstanceUid)
        {
            return DeleteView(seriesInstanceUid, true);
        }

        /// <summary>
        /// Removes the view; its local images too when isDelete is set, else they stay.
        /// False when no such view is stored.
        /// </summary>
        public bool DeleteView(string seriesInstanceUid, bool isDelete)
        {
            return ExecuteChange((connection, transaction) =>
            {
                if (isDelete)
                {
                    NonQuery(connection, transaction, "DELETE FROM \"BELROREL_LOCAL_IMAGE\" WHERE \"SeriesInstanceUID\" = @p0", seriesInstanceUid);
                }
                return NonQuery(connection, transaction, "DELETE FROM \"BELROREL_VIEW\" WHERE \"SeriesInstanceUID\" = @p0", seriesInstanceUid) > 0;
            });
        }

        #endregion

        #region Local images

        /// <summary>
        /// The series' local images in the order stored; empty when there are none.
        /// </summary>
        public List<BELROREL_LOCAL_IMAGE> GetLocalImages(string seriesInstanceUid)
        {
            return Execute((connection, transaction) => Select<BELROREL_LOCAL_IMAGE>(connection, transaction, LocalImageTable, "WHERE \"SeriesInstanceUID\" = @p0 ORDER BY rowid", seriesInstanceUid));
        }

        public BELROREL_LOCAL_IMAGE GetLocalImage(string primarySopUid)
        {
            return Execute((connection, transaction) => SelectOne<BELROREL_LOCAL_IMAGE>(connection, transaction, LocalImageTable, "WHERE \"PrimarySopUID\" = @p0", primarySopUid));
        }

        public int GetLocalImageCount(string seriesInstanceUid)
        {
            return Execute((connection, transaction) => Convert.ToInt32(Scalar(connection, transaction, "SELECT COUNT(*) FROM \"BELROREL_LOCAL_IMAGE\" WHERE \"SeriesInstanceUID\" = @p0", seriesInstanceUid)));
        }

        public bool AddLocalImage(BELROREL_LOCAL_IMAGE image)
        {
            return ExecuteChange((connection, transaction) =>
            {
                Insert(connection, transaction, LocalImageTable, image);
                return true;
            });
        }

        public bool UpdateLocalImage(BELROREL_LOCAL_IMAGE image)
        {
            return ExecuteChange((connection, transaction) => Update(connection, transaction, LocalImageTable, image, "PrimarySopUID") > 0);
        }

        /// <summary>
        /// Marks the images as printed by the print job; false when none of them is stored.
        /// </summary>
        public bool UpdateLocalImagePrintId(string jobId, string[] primarySopUids)
        {
            return ExecuteChange((connection, transaction) =>
            {
                int count = 0;
                foreach (string primarySopUid in primarySopUids)
                {
                    count += NonQuery(connection, transaction, "UPDATE \"BELROREL_LOCAL_IMAGE\" SET \"PrintJobID\" = @p0 WHERE \"PrimarySopUID\" = @p1", jobId, primarySopUid);
                }
                return count > 0;
            });
        }

        /// <summary>
        /// Sets PrintStatus of the images of the print job; false when the job has none.
        /// </summary>
        public bool UpdateLocalImagePrintStatus(string jobId, string printStatus)
        {
            return ExecuteChange((connection, transaction) => NonQuery(connection, transaction, "UPDATE \"BELROREL_LOCAL_IMAGE\" SET \"PrintStatus\" = @p0 WHERE \"PrintJobID\" = @p1", printStatus, jobId) > 0);
        }

        /// <summary>
        /// Marks the image as sent (SendStatus SENT).
        /// </summary>
        public bool UpdateLocalImageSendStatus(string primarySopUid)
        {
            return ExecuteChange((connection, transaction) => NonQuery(connection, transaction, "UPDATE \"BELROREL_LOCAL_IMAGE\" SET \"SendStatus\" = @p0 WHERE \"PrimarySopUID\" = @p1", SentStatus, primarySopUid) > 0);
        }

        /// <summary>
        /// Sets ImageStatus REJECT on the image of that series.
        /// </summary>
        public bool UpdataLocalImageRejectStatus(string primarySopUid, string seriesInstanceUid)
        {
            return ExecuteChange((connection, transaction) => NonQuery(connection, transaction, "UPDATE \"BELROREL_LOCAL_IMAGE\" SET \"ImageStatus\" = 'REJECT' WHERE \"PrimarySopUID\" = @p0 AND \"SeriesInstanceUID\" = @p1", primarySopUid, seriesInstanceUid) > 0);
        }

        public bool DeleteLocalImage(string primarySopUid, string seriesInstanceUid)
        {
            return ExecuteChange((connection, transaction) => NonQuery(connection, transaction, "DELETE FROM \"BELROREL_LOCAL_IMAGE\" WHERE \"PrimarySopUID\" = @p0 AND \"SeriesInstanceUID\" = @p1", primarySopUid, seriesInstanceUid) > 0);
        }

        /// <summary>
        /// Removes the series' local images (true also when it had none).
        /// </summary>
        public bool DeleteLocalImages(string seriesInstanceUid)
        {
            return ExecuteChange((connection, transaction) =>
            {
                NonQuery(connection, transaction, "DELETE FROM \"BELROREL_LOCAL_IMAGE\" WHERE \"SeriesInstanceUID\" = @p0", seriesInstanceUid);
                return true;
            });
        }

        #endregion
    }
}
