// Stand-in for HardwareInterfaceCLR (X-ray generator and flat-panel detector interface): the
// patient record the console hands to the device. It is a stand-in, not the device code.
namespace HardwareInterfaceCLR
{
    public class BELROREL_PATIENT_CLR
    {
        public string strPatientName { get; set; }
        public string strPatientID { get; set; }
        public string strAge { get; set; }
        public string strSex { get; set; }
        public string strAccessionNumber { get; set; }
        /// <summary>LARGE, MEDIUM, SMALL or PAEDIATRIC; the device reports it back as its size code.</summary>
        public string strPatientSize { get; set; }
        public string strStudyID { get; set; }
        /// <summary>yyyyMMdd</summary>
        public string PatientDOB { get; set; }
        public string strStudyDescription { get; set; }
    }

    /// <summary>
    /// One view of the procedure as the device console shows it.
    /// </summary>
    public class BELROREL_PROCEDURE_VIEW_CLR
    {
        public string strSopInstanceUID { get; set; }
        public string strBodyPart { get; set; }
        public string strOrientation { get; set; }
        public string strViewDescription { get; set; }
        public string strViewID { get; set; }
        public string strViewIconName { get; set; }
        public string strViewGridType { get; set; }
        public string strViewSeriesInstanceUID { get; set; }
        public string strViewStatus { get; set; }
        public string strViewAPRStatus { get; set; }
    }
}
