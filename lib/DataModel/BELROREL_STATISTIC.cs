using System;

namespace Belrorel.Library.DataModel
{
    /// <summary>
    /// Time span of the work, reject-reason and body-part statistics, by admitting time.
    /// DateTime.MinValue leaves that end open.
    /// </summary>
    public class BELROREL_STATISTIC_WORKINFO_QUERY
    {
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
    }

    /// <summary>
    /// Studies, exposed views and accepted and rejected images of one admitting day.
    /// </summary>
    public class BELROREL_STATISTIC_WORKINFO
    {
        public DateTime Date { get; set; }
        public int WorkCount { get; set; }
        public int ExposedViewCount { get; set; }
        public int AcceptedImageCount { get; set; }
        public int RejectedImageCount { get; set; }
    }

    /// <summary>
    /// How many images were rejected for one reason.
    /// </summary>
    public class BELROREL_STATISTIC_REJECTREASON
    {
        public string RejectReason { get; set; }
        public int RejectCount { get; set; }
    }

    /// <summary>
    /// Exposed views and rejected images of one body part.
    /// </summary>
    public class BELROREL_STATISTIC_BODYPART
    {
        public string BodyPart { get; set; }
        public int ExposedViewCount { get; set; }
        public int RejectedImageCount { get; set; }
    }

    /// <summary>
    /// Keys of the X-ray book (the register of studies). Empty keys don't filter;
    /// DateTime.MinValue leaves that end of the admitting time open.
    /// </summary>
    public class BELROREL_STATISTIC_XRAYBOOKINFO_QUERY
    {
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public string PatientID { get; set; }
        public string Operatename { get; set; }
    }

    /// <summary>
    /// One line of the X-ray book: a study with its view and image counts.
    /// </summary>
    public class BELROREL_STATISTIC_XRAYBOOKINFO
    {
        public DateTime AdmittingTime { get; set; }
        public string StudyID { get; set; }
        public string AccessionNum { get; set; }
        public string PatientID { get; set; }
        public string PatientName { get; set; }
        public string PatientSex { get; set; }
        public string PatientAge { get; set; }
        public string StudyDescription { get; set; }
        public string Operatename { get; set; }
        public int ExposedViewCount { get; set; }
        public int AcceptedImageCount { get; set; }
        public int RejectedImageCount { get; set; }
    }
}
