// Stand-in for the ECOMP DICOM toolkit (ECOMPDicomCLR): the modality performed procedure step
// item and its series and image references. Not the vendor's code.
using System;
using System.Collections.Generic;

namespace ECOMPDicomCLR
{
    [Serializable]
    public class UIDSequenceMacroRef
    {
        public string ReferencedSOPClassUID { get; set; }
        public string ReferencedSOPInstanceUID { get; set; }
    }

    [Serializable]
    public class PerformedSeriesSequenceRef
    {
        public string OperatorName { get; set; }
        public string RetrieveAETitle { get; set; }
        public string SeriesInstanceUID { get; set; }
        public List<UIDSequenceMacroRef> ReferencedImageSequence { get; set; }
    }

    [Serializable]
    public class MPPSItemRef
    {
        public string SOPInstanceUID { get; set; }
        public string PatientName { get; set; }
        public string PatientID { get; set; }
        public string StudyInstanceUID { get; set; }
        public string StudyID { get; set; }
        public string AccessionNumber { get; set; }
        public string RequestedProcedureID { get; set; }
        public string ScheduledProcedureStepID { get; set; }
        public string Modality { get; set; }
        public string PerformedStationAETitle { get; set; }
        public string PerformedProcedureStepID { get; set; }
        public string PerformedProcedureStepStatus { get; set; }
        public string PerformedProcedureStepStartDate { get; set; }
        public string PerformedProcedureStepStartTime { get; set; }
        public string PerformedProcedureStepEndDate { get; set; }
        public string PerformedProcedureStepEndTime { get; set; }
        public string ImageAreaDoseProduct { get; set; }
        public List<PerformedSeriesSequenceRef> PerformedSeriesSequence { get; set; }
    }
}
