// Stand-in for the ECOMP DICOM toolkit (ECOMPDicomCLR): the query/retrieve item and the DICOM
// node description. Not the vendor's code.
using System;
using System.Collections.Generic;

namespace ECOMPDicomCLR
{
    [Serializable]
    public class ModalityRef
    {
        public string Name { get; set; }
        public string ACRNema { get; set; }
        public string HostName { get; set; }
        public string HostPort { get; set; }
        public string Vendor { get; set; }
        public string Description { get; set; }
        public string StorageCommitmentAETitle { get; set; }
        public string StorageCommitmentServiceHostPort { get; set; }
        public bool bStorageCommitment { get; set; }
        public bool bIsEnabled { get; set; }
        public bool bIsPrimary { get; set; }
        public List<string> TransferSyntaxes { get; set; }
    }

    /// <summary>
    /// Keys of a C-FIND and the values of its answers (DICOM text: dates yyyyMMdd, times HHmmss).
    /// </summary>
    [Serializable]
    public class QueryItemRef
    {
        public string SpecificCharacterSet { get; set; }

        public string PatientID { get; set; }
        public string PatientName { get; set; }
        public string PatientBirthDate { get; set; }
        public string PatientSex { get; set; }
        public string PatientAge { get; set; }

        public string StudyInstanceUID { get; set; }
        public string StudyID { get; set; }
        public string StudyDate { get; set; }
        public string StudyTime { get; set; }
        public string StudyDescription { get; set; }
        public string StudyStatusID { get; set; }
        public string AccessionNumber { get; set; }
        public string Modality { get; set; }
        /// <summary>"LOCKED" or "UNLOCKED" for studies of the local archive.</summary>
        public string LockFlag { get; set; }

        public string SeriesInstanceUID { get; set; }
        public string SeriesNumber { get; set; }
        public string SeriesDate { get; set; }
        public string SeriesTime { get; set; }

        public string SOPInstanceUID { get; set; }
        public string ImageNumber { get; set; }
        public string ImageDate { get; set; }
        public string ImageTime { get; set; }
        public string ImageComments { get; set; }
    }
}
