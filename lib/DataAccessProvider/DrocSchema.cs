/*
 * Holds the database schema as one SQL script, plus the names of the six tables that script
 * creates. Every statement uses IF NOT EXISTS, so running the script again on an existing file
 * leaves its tables, indexes and rows as they are. The tables are joined only through shared text
 * keys such as StudyID and SeriesInstanceUID. There are no foreign-key constraints, so the
 * database does not check that those keys match.
 */
namespace Belrorel.Library.DataAccessProvider
{
    /// <summary>
    /// The console database's schema, run on the first use of a database file. Columns are named
    /// after the entity properties they store; dates are text (yyyy-MM-dd HH:mm:ss.fff). A work's
    /// Reserve2 (the visit's DAP) is stored as empty text where it has no value.
    /// </summary>
    internal static class DrocSchema
    {
        /// <summary>
        /// Lists exactly the tables that Script creates, in the same order. A table added to Script
        /// but not to this array will be missing from the list.
        /// </summary>
        public static readonly string[] Tables =
        {
            "BELROREL_WORK", "BELROREL_WORKREF", "BELROREL_VIEW", "BELROREL_LOCAL_IMAGE", "BELROREL_USER", "BELROREL_AUDIT"
        };

        /// <summary>
        /// Reserve2 uses SQLite's NOT NULL ON CONFLICT REPLACE, so an insert that gives NULL gets
        /// the default, empty text, instead of failing. BELROREL_AUDIT has no primary key, so
        /// duplicate audit rows are all kept. Dates are stored as yyyy-MM-dd HH:mm:ss.fff text, so
        /// text order matches time order. For example, "2023-01-05 08:00:00.000" sorts before
        /// "2023-01-12 07:00:00.000". Because of this, the AdmittingTime index serves time-range
        /// queries. "Order" is quoted because ORDER is an SQL keyword.
        /// </summary>
        public const string Script = @"
CREATE TABLE IF NOT EXISTS ""BELROREL_WORK"" (
    ""StudyID"" TEXT PRIMARY KEY, ""StudyInstanceUID"" TEXT, ""AccessionNum"" TEXT, ""AdmissionID"" TEXT,
    ""StudyDescription"" TEXT, ""StudyStatus"" TEXT, ""StudyLock"" TEXT, ""RegSource"" TEXT, ""Modality"" TEXT,
    ""SpecificCharacterSet"" TEXT, ""RefPhysician"" TEXT, ""OrderingPhysician"" TEXT, ""CurrentPatientLocation"" TEXT,
    ""Operatename"" TEXT, ""AdmittingTime"" TEXT, ""StudyStartDatetime"" TEXT, ""StudyEndDatetime"" TEXT,
    ""ScheduledStartDateTime"" TEXT, ""PatientID"" TEXT, ""PatientName"" TEXT, ""PatientSex"" TEXT, ""PatientDOB"" TEXT,
    ""PatientAge"" TEXT, ""PatientSize"" TEXT, ""OtherPatientID"" TEXT, ""OtherPatientName"" TEXT,
    ""ScheduledProtocolCodeValue"" TEXT, ""PerformedProtocolCodeValue"" TEXT, ""PerformedProtocolCodeMeaning"" TEXT,
    ""ScheduledProcedureStepID"" TEXT, ""RequestedProcedureID"" TEXT, ""MppsInstanceUID"" TEXT, ""MppsStatus"" TEXT,
    ""SendStatus"" TEXT, ""PrintStatus"" TEXT, ""ReportStatus"" TEXT, ""Reserve1"" TEXT,
    ""Reserve2"" TEXT NOT NULL ON CONFLICT REPLACE DEFAULT '');
CREATE INDEX IF NOT EXISTS ""IX_WORK_StudyInstanceUID"" ON ""BELROREL_WORK"" (""StudyInstanceUID"");
CREATE INDEX IF NOT EXISTS ""IX_WORK_AdmittingTime"" ON ""BELROREL_WORK"" (""AdmittingTime"");

CREATE TABLE IF NOT EXISTS ""BELROREL_WORKREF"" (
    ""StudyID"" TEXT PRIMARY KEY, ""PatientComments"" TEXT, ""StudyComments"" TEXT, ""PregnancyStatus"" TEXT,
    ""RequestingPhysician"" TEXT);

CREATE TABLE IF NOT EXISTS ""BELROREL_VIEW"" (
    ""SeriesInstanceUID"" TEXT PRIMARY KEY, ""StudyID"" TEXT, ""SeriesNumber"" INTEGER, ""Order"" INTEGER, ""ViewID"" TEXT,
    ""ViewDescription"" TEXT, ""StudyDescription"" TEXT, ""BodyPart"" TEXT, ""ExposeStatus"" TEXT,
    ""PerformedDatetime"" TEXT, ""TechMode"" INTEGER, ""KW"" INTEGER, ""KVP"" REAL, ""MA"" REAL, ""MS"" REAL, ""MAS"" REAL,
    ""SID"" INTEGER, ""DAP"" REAL, ""AECFilm"" TEXT, ""AECField"" TEXT, ""AECDensity"" REAL, ""FocalSpot"" TEXT,
    ""GridType"" TEXT, ""FilterType"" TEXT, ""Reserve1"" TEXT, ""Reserve4"" TEXT, ""Reserve5"" TEXT);
CREATE INDEX IF NOT EXISTS ""IX_VIEW_StudyID"" ON ""BELROREL_VIEW"" (""StudyID"");

CREATE TABLE IF NOT EXISTS ""BELROREL_LOCAL_IMAGE"" (
    ""PrimarySopUID"" TEXT PRIMARY KEY, ""SeriesInstanceUID"" TEXT, ""SeriesNumber"" INTEGER, ""SecondarySopUID"" TEXT,
    ""ImageNumber"" INTEGER, ""ImageFileName"" TEXT, ""CreatedDatetime"" TEXT, ""ImageStatus"" TEXT, ""ImageType"" TEXT,
    ""Comments"" TEXT, ""SendStatus"" TEXT, ""PrintJobID"" TEXT, ""PrintStatus"" TEXT, ""Reserve4"" TEXT);
CREATE INDEX IF NOT EXISTS ""IX_LOCAL_IMAGE_SeriesInstanceUID"" ON ""BELROREL_LOCAL_IMAGE"" (""SeriesInstanceUID"");

CREATE TABLE IF NOT EXISTS ""BELROREL_USER"" (
    ""Userid"" TEXT PRIMARY KEY, ""Username"" TEXT, ""Password"" TEXT, ""Userlevel"" TEXT);

CREATE TABLE IF NOT EXISTS ""BELROREL_AUDIT"" (
    ""AuditTime"" TEXT, ""UserName"" TEXT, ""Action"" TEXT, ""ObjectType"" TEXT, ""ObjectId"" TEXT, ""Result"" TEXT,
    ""Comment"" TEXT);
";
    }
}
