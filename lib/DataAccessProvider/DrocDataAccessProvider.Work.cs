using System;
using System.Collections.Generic;

using Belrorel.Library.DataModel;
using Mono.Data.Sqlite;

namespace Belrorel.Library.DataAccessProvider
{
    /// <summary>
    /// Works (studies) and their reference records, both keyed by StudyID.
    /// </summary>
    public partial class DrocDataAccessProvider
    {
        private const string WorkTable = "BELROREL_WORK";
        private const string WorkRefTable = "BELROREL_WORKREF";

        #region Query

        /// <summary>
        /// The works matching the criteria (all works for null criteria), in the order stored.
        /// The text keys given (non-empty) match exactly when IsPreciseQuery is set and as a
        /// substring otherwise; RegSource and StudyStatus are codes and always match exactly.
        /// AdmittingTimeStart..AdmittingTimeEnd is inclusive; DateTime.MinValue leaves that end
        /// open.
        /// </summary>
        public List<BELROREL_WORK> GetWorks(BELROREL_WORKLIST_QUERY_CRITERIA criteria)
        {
            List<string> conditions = new List<string>();
            List<object> values = new List<object>();
            if (criteria != null)
            {
                bool precise = criteria.IsPreciseQuery;
                AddTextCondition(conditions, values, "PatientID", criteria.PatientID, precise);
                AddTextCondition(conditions, values, "PatientName", criteria.PatientName, precise);
                AddTextCondition(conditions, values, "AccessionNum", criteria.AccessionNum, precise);
                AddTextCondition(conditions, values, "StudyID", criteria.StudyID, precise);
                AddTextCondition(conditions, values, "StudyInstanceUID", criteria.StudyInstanceUID, precise);
                AddTextCondition(conditions, values, "StudyDescription", criteria.StudyDescription, precise);
                AddTextCondition(conditions, values, "RefPhysician", criteria.RefPhysician, precise);
                AddTextCondition(conditions, values, "RegSource", criteria.RegSource, true);
                AddTextCondition(conditions, values, "StudyStatus", criteria.StudyStatus, true);
                if (criteria.AdmittingTimeStart != DateTime.MinValue)
                {
                    conditions.Add(string.Format("\"AdmittingTime\" >= @p{0}", values.Count));
                    values.Add(criteria.AdmittingTimeStart);
                }
                if (criteria.AdmittingTimeEnd != DateTime.MinValue)
                {
                    conditions.Add(string.Format("\"AdmittingTime\" <= @p{0}", values.Count));
                    values.Add(criteria.AdmittingTimeEnd);
                }
            }

            string tail = (conditions.Count > 0 ? "WHERE " + string.Join(" AND ", conditions.ToArray()) : "") + " ORDER BY rowid";
            return Execute((connection, transaction) => Select<BELROREL_WORK>(connection, transaction, WorkTable, tail, values.ToArray()));
        }

        private static void AddTextCondition(List<string> conditions, List<object> values, string column, string value, bool precise)
        {
            if (string.IsNullOrEmpty(value))
            {
                return;
            }
            if (precise)
            {
                conditions.Add(string.Format("\"{0}\" = @p{1}", column, values.Count));
                values.Add(value);
            }
            else
            {
                conditions.Add(string.Format("\"{0}\" LIKE @p{1} ESCAPE '\\'", column, values.Count));
                values.Add("%" + value.Replace("\\", "\\\\").Replace("%", "\\%").Replace("_", "\\_") + "%");
            }
        }

        public BELROREL_WORK GetWork(string studyId)
        {
            return Execute((connection, transaction) => SelectOne<BELROREL_WORK>(connection, transaction, WorkTable, "WHERE \"StudyID\" = @p0", studyId));
        }

        public BELROREL_WORKREF GetWorkRef(string studyId)
        {
            return Execute((connection, transaction) => SelectOne<BELROREL_WORKREF>(connection, transaction, WorkRefTable, "WHERE \"StudyID\" = @p0", studyId));
        }

        public bool IsWorkExist(string studyId)
        {
            if (string.IsNullOrEmpty(studyId))
            {
                return false;
            }
            return Execute((connection, transaction) => Convert.ToInt64(Scalar(connection, transaction, "SELECT COUNT(*) FROM \"BELROREL_WORK\" WHERE \"StudyID\" = @p0", studyId)) > 0);
        }

        /// <summary>
        /// The work with the smallest AdmittingTime, or null when there is none.
        /// </summary>
        public BELROREL_WORK GetEarliestWork()
        {
            return Execute((connection, transaction) => SelectOne<BELROREL_WORK>(connection, transaction, WorkTable, "ORDER BY \"AdmittingTime\" ASC, rowid ASC LIMIT 1"));
        }

        #endregion

        #region Change

        /// <summary>
        /// Stores the works and the reference records (may be null) together; false, with nothing
        /// stored, when any of them cannot be (e.g. a StudyID already stored).
        /// </summary>
        public bool AddWorks(List<BELROREL_WORK> works, List<BELROREL_WORKREF> workRefs)
        {
            return ExecuteChange((connection, transaction) =>
            {
                foreach (BELROREL_WORK work in works)
                {
                    Insert(connection, transaction, WorkTable, work);
                }
                if (workRefs != null)
                {
                    foreach (BELROREL_WORKREF workRef in workRefs)
                    {
                        Insert(connection, transaction, WorkRefTable, workRef);
                    }
                }
                return true;
            });
        }

        /// <summary>
        /// Writes all columns of the stored work with the same StudyID; false when there is none.
        /// </summary>
        public bool UpdateWork(BELROREL_WORK work)
        {
            return ExecuteChange((connection, transaction) => Update(connection, transaction, WorkTable, work, "StudyID") > 0);
        }

        public bool UpdateWorkRef(BELROREL_WORKREF workRef)
        {
            return ExecuteChange((connection, transaction) => Update(connection, transaction, WorkRefTable, workRef, "StudyID") > 0);
        }

        /// <summary>
        /// Removes the work with its reference record, its views and their local images; false
        /// when no such work is stored.
        /// </summary>
        public bool DeleteWork(string studyId)
        {
            return ExecuteChange((connection, transaction) => DeleteStudyRows(connection, transaction, studyId) > 0);
        }

        /// <summary>
        /// Removes the works as DeleteWork(studyId) does, all or none.
        /// </summary>
        public bool DeleteWork(string[] studyIds)
        {
            return ExecuteChange((connection, transaction) =>
            {
                foreach (string studyId in studyIds)
                {
                    DeleteStudyRows(connection, transaction, studyId);
                }
                return true;
            });
        }

        private static int DeleteStudyRows(SqliteConnection connection, SqliteTransaction transaction, string studyId)
        {
            NonQuery(connection, transaction, "DELETE FROM \"BELROREL_LOCAL_IMAGE\" WHERE \"SeriesInstanceUID\" IN (SELECT \"SeriesInstanceUID\" FROM \"BELROREL_VIEW\" WHERE \"StudyID\" = @p0)", studyId);
            NonQuery(connection, transaction, "DELETE FROM \"BELROREL_VIEW\" WHERE \"StudyID\" = @p0", studyId);
            NonQuery(connection, transaction, "DELETE FROM \"BELROREL_WORKREF\" WHERE \"StudyID\" = @p0", studyId);
            return NonQuery(connection, transaction, "DELETE FROM \"BELROREL_WORK\" WHERE \"StudyID\" = @p0", studyId);
        }

        /// <summary>
        /// Sets the stored work's StudyLock to LOCKED; false when the work is not stored.
        /// </summary>
        public bool LockWork(BELROREL_WORK work)
        {
            return SetWorkColumn("StudyLock", "LOCKED", "StudyID", work.StudyID);
        }

        public bool UnlockWork(BELROREL_WORK work)
        {
            return SetWorkColumn("StudyLock", "UNLOCKED", "StudyID", work.StudyID);
        }

        /// <summary>
        /// Sets SendStatus of the works with this StudyInstanceUID; false when there is none.
        /// </summary>
        public bool UpdateWorkSendStatus(string studyInstanceUid, string queueStatus)
        {
            return SetWorkColumn("SendStatus", queueStatus, "StudyInstanceUID", studyInstanceUid);
        }

        public bool UpdateWorkPrintStatus(string studyInstanceUid, string queueStatus)
        {
            return SetWorkColumn("PrintStatus", queueStatus, "StudyInstanceUID", studyInstanceUid);
        }

        public bool UpdateWorkReportStatus(string studyInstanceUid, string reportStatus)
        {
            return SetWorkColumn("ReportStatus", reportStatus, "StudyInstanceUID", studyInstanceUid);
        }

        private static bool SetWorkColumn(string column, string value, string keyColumn, string key)
        {
            string sql = string.Format("UPDATE \"BELROREL_WORK\" SET \"{0}\" = @p0 WHERE \"{1}\" = @p1", column, keyColumn);
            return ExecuteChange((connection, transaction) => NonQuery(connection, transaction, sql, value, key) > 0);
        }

        /// <summary>
        /// Removes all studies: works, reference records, views and local images. Users and the
        /// audit trail stay.
        /// </summary>
        public void ClearDatabase()
        {
            Execute((connection, transaction) =>
            {
                NonQuery(connection, transaction, "DELETE FROM \"BELROREL_LOCAL_IMAGE\"");
                NonQuery(connection, transaction, "DELETE FROM \"BELROREL_VIEW\"");
                NonQuery(connection, transaction, "DELETE FROM \"BELROREL_WORKREF\"");
                NonQuery(connection, transaction, "DELETE FROM \"BELROREL_WORK\"");
                return true;
            });
        }

        #endregion
    }
}
