/*
 * Carries what the exam-room display shows, mostly as ready-made text. Age and both view counts
 * are strings, so the caller formats them before setting them. Only BirthDate stays a DateTime.
 */
using System;

namespace Belrorel.Library.DataModel
{
    /// <summary>
    /// The patient and view shown on the exam-room display.
    /// </summary>
    public class BELROREL_EXAMROOM_PARAMETER
    {
        public string PID { get; set; }
        public string PatientName { get; set; }
        public string Sex { get; set; }
        public DateTime BirthDate { get; set; }
        public string Age { get; set; }
        public string StudyDescription { get; set; }
        public string ViewDescription { get; set; }
        public string ViewIconFileName { get; set; }
        public string NoExposeViewCount { get; set; }
        public string TotalViewCount { get; set; }
    }
}
