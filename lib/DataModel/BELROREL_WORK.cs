using System;

namespace Belrorel.Library.DataModel
{
    /// <summary>
    /// One study (a registered or scheduled work). The list screens bind columns to these
    /// properties by name and the worklist mapping sets them by reflection, so every member is a
    /// public property.
    /// </summary>
    public class BELROREL_WORK
    {
        #region Study
        public string StudyID { get; set; }
        public string StudyInstanceUID { get; set; }
        public string AccessionNum { get; set; }
        public string AdmissionID { get; set; }
        public string StudyDescription { get; set; }
        /// <summary>SCHEDULED, IN PROGRESS, COMPLETED, ...</summary>
        public string StudyStatus { get; set; }
        /// <summary>LOCKED or UNLOCKED.</summary>
        public string StudyLock { get; set; }
        /// <summary>Where the study came from: W (RIS worklist), R (remote PACS), local otherwise.</summary>
        public string RegSource { get; set; }
        public string Modality { get; set; }
        public string SpecificCharacterSet { get; set; }
        public string RefPhysician { get; set; }
        public string OrderingPhysician { get; set; }
        public string CurrentPatientLocation { get; set; }
        public string Operatename { get; set; }
        public DateTime AdmittingTime { get; set; }
        public DateTime StudyStartDatetime { get; set; }
        public DateTime StudyEndDatetime { get; set; }
        public DateTime ScheduledStartDateTime { get; set; }
        #endregion

        #region Patient
        public string PatientID { get; set; }
        public string PatientName { get; set; }
        public string PatientSex { get; set; }
        public DateTime PatientDOB { get; set; }
        public string PatientAge { get; set; }
        public string PatientSize { get; set; }
        public string OtherPatientID { get; set; }
        public string OtherPatientName { get; set; }
        #endregion

        #region Procedure and MPPS
        public string ScheduledProtocolCodeValue { get; set; }
        public string PerformedProtocolCodeValue { get; set; }
        public string PerformedProtocolCodeMeaning { get; set; }
        public string ScheduledProcedureStepID { get; set; }
        public string RequestedProcedureID { get; set; }
        public string MppsInstanceUID { get; set; }
        public string MppsStatus { get; set; }
        #endregion

        #region Status
        public string SendStatus { get; set; }
        public string PrintStatus { get; set; }
        public string ReportStatus { get; set; }
        /// <summary>Study type: NORMAL, STITCH, DUAL ENERGY or a procedure type.</summary>
        public string Reserve1 { get; set; }
        /// <summary>Accumulated DAP of the study, as text.</summary>
        public string Reserve2 { get; set; }
        #endregion

        /// <summary>
        /// Extra patient and order data kept in the study's reference row.
        /// </summary>
        public BELROREL_WORKREF WorkRef { get; set; }

        /// <summary>
        /// Copy of the work; the reference row is copied too, so the copy can be changed and
        /// stored as another study without touching this one.
        /// </summary>
        public BELROREL_WORK Clone()
        {
            BELROREL_WORK work = (BELROREL_WORK)MemberwiseClone();
            if (WorkRef != null)
            {
                work.WorkRef = WorkRef.Clone();
            }
            return work;
        }
    }
}
