// Stand-in for the ECOMP DICOM toolkit (ECOMPDicomCLR): a modality worklist item. Not the vendor's
// code. The text properties are the worklist keys, named as the WorklistConfigure field map names
// them (ItemName), and carry DICOM text (dates yyyyMMdd, times HHmmss).
using System;
using System.Collections.Generic;

namespace ECOMPDicomCLR
{
    [Serializable]
    public class CodeSequenceMacroRef
    {
        public string CodeValue { get; set; }
        public string CodingSchemeDesignator { get; set; }
        public string CodeMeaning { get; set; }
    }

    [Serializable]
    public class ModalityWorklistItemRef
    {
        public string SpecificCharacterSet { get; set; }

        #region Patient
        public string PatientName { get; set; }
        public string PatientID { get; set; }
        public string PatientBirthDate { get; set; }
        public string PatientSex { get; set; }
        public string PatientAge { get; set; }
        public string PatientSize { get; set; }
        public string PatientWeight { get; set; }
        public string OtherPatientIDs { get; set; }
        public string OtherPatientNames { get; set; }
        public string PatientComments { get; set; }
        public string PregnancyStatus { get; set; }
        public string MedicalAlerts { get; set; }
        public string Allergies { get; set; }
        #endregion

        #region Visit
        public string AdmissionID { get; set; }
        public string AdmittingDate { get; set; }
        public string AdmittingTime { get; set; }
        public string CurrentPatientLocation { get; set; }
        #endregion

        #region Imaging service request and requested procedure
        public string AccessionNumber { get; set; }
        public string ReferringPhysicianName { get; set; }
        public string RequestingPhysician { get; set; }
        public string StudyInstanceUID { get; set; }
        public string StudyComments { get; set; }
        public string RequestedProcedureID { get; set; }
        public string RequestedProcedureDescription { get; set; }
        public string RequestedProcedurePriority { get; set; }
        public List<CodeSequenceMacroRef> RequestedProcedureCodeSequence { get; set; }
        #endregion

        #region Scheduled procedure step
        public string Modality { get; set; }
        public string ScheduledStationAETitle { get; set; }
        public string ScheduledStationName { get; set; }
        public string ScheduledProcedureStepStartDate { get; set; }
        public string ScheduledProcedureStepStartTime { get; set; }
        public string ScheduledPerformingPhysicianName { get; set; }
        public string ScheduledProcedureStepDescription { get; set; }
        public string ScheduledProcedureStepID { get; set; }
        public string ScheduledProcedureStepLocation { get; set; }
        public List<CodeSequenceMacroRef> ScheduledProtocolCodeSequence { get; set; }
        #endregion
    }
}
