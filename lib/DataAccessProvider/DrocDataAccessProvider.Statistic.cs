/*
 * Builds per-day, per-reject-reason, per-body-part and per-work statistics for works whose
 * AdmittingTime falls in a span. Each public method builds its SQL text and a values list side by
 * side. TimeSpanCondition and the optional filters append each value and name it @p plus the
 * list's current count, so the names and the binding order always agree. Query then runs the
 * statement in one locked transaction through Execute and turns each row into a result with the
 * delegate it is given. A database error reaches the caller.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using Belrorel.Library.DataModel;
using Mono.Data.Sqlite;

namespace Belrorel.Library.DataAccessProvider
{
    /// <summary>
    /// Statistics counted over the stored works of a span of admitting time: views count when
    /// EXPOSED, images by ImageStatus ACCEPT / REJECT, the reject reason is the image's Comments.
    /// </summary>
    public partial class DrocDataAccessProvider
    {
        /// <summary>
        /// Each work "w" with its counts of exposed views and accepted and rejected images;
        /// {0} is the condition on w.
        /// </summary>
        private const string WorkCountsSql = @"SELECT w.*,
    (SELECT COUNT(*) FROM ""BELROREL_VIEW"" v WHERE v.""StudyID"" = w.""StudyID"" AND v.""ExposeStatus"" = 'EXPOSED') AS ""ExposedViewCount"",
    (SELECT COUNT(*) FROM ""BELROREL_LOCAL_IMAGE"" i JOIN ""BELROREL_VIEW"" v ON i.""SeriesInstanceUID"" = v.""SeriesInstanceUID""
        WHERE v.""StudyID"" = w.""StudyID"" AND i.""ImageStatus"" = 'ACCEPT') AS ""AcceptedImageCount"",
    (SELECT COUNT(*) FROM ""BELROREL_LOCAL_IMAGE"" i JOIN ""BELROREL_VIEW"" v ON i.""SeriesInstanceUID"" = v.""SeriesInstanceUID""
        WHERE v.""StudyID"" = w.""StudyID"" AND i.""ImageStatus"" = 'REJECT') AS ""RejectedImageCount""
FROM ""BELROREL_WORK"" w WHERE {0}";

        /// <summary>
        /// One line per admitting day that has works, in date order.
        /// </summary>
        public List<BELROREL_STATISTIC_WORKINFO> GetStatisticWorkInfo(BELROREL_STATISTIC_WORKINFO_QUERY queryConditions)
        {
            List<object> values = new List<object>();
            // WorkCountsSql is the inner query, so each work is counted once with its three counts
            // before grouping. Dates are stored as yyyy-MM-dd HH:mm:ss.fff text, so substr(..., 1,
            // 10) keeps the yyyy-MM-dd day. Grouping on that day yields only days that have works,
            // and they come out in date order because the text sorts like the date.
            string sql = "SELECT substr(c.\"AdmittingTime\", 1, 10) AS \"Day\", COUNT(*), SUM(c.\"ExposedViewCount\"), SUM(c.\"AcceptedImageCount\"), SUM(c.\"RejectedImageCount\") FROM ("
                + string.Format(WorkCountsSql, TimeSpanCondition(queryConditions.StartTime, queryConditions.EndTime, values))
                + ") c GROUP BY \"Day\" ORDER BY \"Day\"";
            // SQLite returns counts and sums as 64-bit integers, hence Convert.ToInt32. The day
            // text is parsed back with the same yyyy-MM-dd pattern that substr produced.
            return Query(sql, values, reader => new BELROREL_STATISTIC_WORKINFO
            {
                Date = DateTime.ParseExact(reader.GetString(0), "yyyy-MM-dd", CultureInfo.InvariantCulture),
                WorkCount = Convert.ToInt32(reader.GetValue(1)),
                ExposedViewCount = Convert.ToInt32(reader.GetValue(2)),
                AcceptedImageCount = Convert.ToInt32(reader.GetValue(3)),
                RejectedImageCount = Convert.ToInt32(reader.GetValue(4))
            });
        }

        /// <summary>
        /// Rejected images per reason, most frequent first.
        /// </summary>
        public List<BELROREL_STATISTIC_REJECTREASON> GetStatisticRejectReason(BELROREL_STATISTIC_WORKINFO_QUERY queryConditions)
        {
            List<object> values = new List<object>();
            // Each rejected image is joined to its view and work so that the span condition can
            // filter on w.AdmittingTime. COALESCE puts images with null Comments into one group
            // with an empty reason, and ties in Number are ordered by the reason text.
            string sql = "SELECT COALESCE(i.\"Comments\", '') AS \"Reason\", COUNT(*) AS \"Number\" FROM \"BELROREL_LOCAL_IMAGE\" i"
                + " JOIN \"BELROREL_VIEW\" v ON i.\"SeriesInstanceUID\" = v.\"SeriesInstanceUID\""
                + " JOIN \"BELROREL_WORK\" w ON v.\"StudyID\" = w.\"StudyID\""
                + " WHERE i.\"ImageStatus\" = 'REJECT' AND " + TimeSpanCondition(queryConditions.StartTime, queryConditions.EndTime, values)
                + " GROUP BY \"Reason\" ORDER BY \"Number\" DESC, \"Reason\"";
            return Query(sql, values, reader => new BELROREL_STATISTIC_REJECTREASON
            {
                RejectReason = reader.GetString(0),
                RejectCount = Convert.ToInt32(reader.GetValue(1))
            });
        }

        /// <summary>
        /// Exposed views and their rejected images per body part, in body-part order.
        /// </summary>
        public List<BELROREL_STATISTIC_BODYPART> GetStatisticBodyPart(BELROREL_STATISTIC_WORKINFO_QUERY queryConditions)
        {
            List<object> values = new List<object>();
            // COUNT(*) counts the exposed views per part. The correlated subquery counts each
            // view's rejected images and SUM adds them up, so rejected images of views that are
            // not EXPOSED are left out. A null BodyPart is grouped as an empty string.
            string sql = "SELECT COALESCE(v.\"BodyPart\", '') AS \"Part\", COUNT(*),"
                + " SUM((SELECT COUNT(*) FROM \"BELROREL_LOCAL_IMAGE\" i WHERE i.\"SeriesInstanceUID\" = v.\"SeriesInstanceUID\" AND i.\"ImageStatus\" = 'REJECT'))"
                + " FROM \"BELROREL_VIEW\" v JOIN \"BELROREL_WORK\" w ON v.\"StudyID\" = w.\"StudyID\""
                + " WHERE v.\"ExposeStatus\" = 'EXPOSED' AND " + TimeSpanCondition(queryConditions.StartTime, queryConditions.EndTime, values)
                + " GROUP BY \"Part\" ORDER BY \"Part\"";
            return Query(sql, values, reader => new BELROREL_STATISTIC_BODYPART
            {
                BodyPart = reader.GetString(0),
                ExposedViewCount = Convert.ToInt32(reader.GetValue(1)),
                RejectedImageCount = Convert.ToInt32(reader.GetValue(2))
            });
        }

        /// <summary>
        /// One line per work in the span, by admitting time; PatientID and Operatename, when
        /// given, match exactly.
        /// </summary>
        public List<BELROREL_STATISTIC_XRAYBOOKINFO> GetStatisticXRayBookInfo(BELROREL_STATISTIC_XRAYBOOKINFO_QUERY queryConditions)
        {
            List<object> values = new List<object>();
            string condition = TimeSpanCondition(queryConditions.StartTime, queryConditions.EndTime, values);
            // A null or empty filter adds no condition, so it matches every work.
            if (!string.IsNullOrEmpty(queryConditions.PatientID))
            {
                // Parameter names continue from the span's. With both bounds set, those are @p0
                // and @p1, so PatientID becomes @p2 and Operatename @p3, or @p2 when PatientID is
                // empty.
                condition += string.Format(" AND w.\"PatientID\" = @p{0}", values.Count);
                values.Add(queryConditions.PatientID);
            }
            if (!string.IsNullOrEmpty(queryConditions.Operatename))
            {
                condition += string.Format(" AND w.\"Operatename\" = @p{0}", values.Count);
                values.Add(queryConditions.Operatename);
            }
            // rowid breaks ties between works with the same AdmittingTime, so the order stays the
            // same from call to call.
            string sql = string.Format(WorkCountsSql, condition) + " ORDER BY w.\"AdmittingTime\", w.rowid";
            // Columns come from w.* plus the three counts and are read by name. AdmittingTime goes
            // through FromDbValue, which parses the stored text back into a DateTime.
            return Query(sql, values, reader => new BELROREL_STATISTIC_XRAYBOOKINFO
            {
                AdmittingTime = (DateTime)FromDbValue(reader["AdmittingTime"], typeof(DateTime)),
                StudyID = ReadText(reader, "StudyID"),
                AccessionNum = ReadText(reader, "AccessionNum"),
                PatientID = ReadText(reader, "PatientID"),
                PatientName = ReadText(reader, "PatientName"),
                PatientSex = ReadText(reader, "PatientSex"),
                PatientAge = ReadText(reader, "PatientAge"),
                StudyDescription = ReadText(reader, "StudyDescription"),
                Operatename = ReadText(reader, "Operatename"),
                ExposedViewCount = Convert.ToInt32(reader["ExposedViewCount"]),
                AcceptedImageCount = Convert.ToInt32(reader["AcceptedImageCount"]),
                RejectedImageCount = Convert.ToInt32(reader["RejectedImageCount"])
            });
        }

        /// <summary>
        /// Gives the text of a column read by name, with SQL NULL returned as null rather than an
        /// empty string.
        /// </summary>
        private static string ReadText(SqliteDataReader reader, string column)
        {
            object value = reader[column];
            return value == DBNull.Value ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The condition "w.AdmittingTime within start..end" (inclusive, DateTime.MinValue = open
        /// end), its values appended to values.
        /// </summary>
        private static string TimeSpanCondition(DateTime start, DateTime end, List<object> values)
        {
            // This condition is always true, so callers can append " AND ..." to it and place it
            // after AND even when neither bound is set.
            string condition = "1 = 1";
            // Bound DateTimes pass through ToDbValue as the same sortable text used for stored
            // dates, so >= and <= compare correctly as text.
            if (start != DateTime.MinValue)
            {
                condition += string.Format(" AND w.\"AdmittingTime\" >= @p{0}", values.Count);
                values.Add(start);
            }
            // The end bound is compared to the millisecond, so an end at midnight includes only
            // works at that exact instant of its day.
            if (end != DateTime.MinValue)
            {
                condition += string.Format(" AND w.\"AdmittingTime\" <= @p{0}", values.Count);
                values.Add(end);
            }
            return condition;
        }

        private static List<T> Query<T>(string sql, List<object> values, Func<SqliteDataReader, T> read)
        {
            return Execute((connection, transaction) =>
            {
                List<T> list = new List<T>();
                using (SqliteCommand command = CreateCommand(connection, transaction, sql, values.ToArray()))
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    // Each row read is mapped once by the caller's delegate, and the results keep
                    // the statement's ORDER BY.
                    while (reader.Read())
                    {
                        list.Add(read(reader));
                    }
                }
                return list;
            });
        }
    }
}
