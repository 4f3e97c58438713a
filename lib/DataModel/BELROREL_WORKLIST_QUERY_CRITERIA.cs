using System;

namespace Belrorel.Library.DataModel
{
    /// <summary>
    /// Keys of a study query. Empty keys don't filter; IsPreciseQuery asks for exact matches
    /// instead of "contains". DateTime.MinValue leaves that end of the admitting time open.
    /// </summary>
    public class BELROREL_WORKLIST_QUERY_CRITERIA
    {
        public string PatientID { get; set; }
        public string PatientName { get; set; }
        public string AccessionNum { get; set; }
        public string StudyID { get; set; }
        public string StudyInstanceUID { get; set; }
        public string StudyStatus { get; set; }
        public string StudyDescription { get; set; }
        public string RefPhysician { get; set; }
        public string RegSource { get; set; }
        public DateTime AdmittingTimeStart { get; set; }
        public DateTime AdmittingTimeEnd { get; set; }
        public bool IsPreciseQuery { get; set; }
    }
}
