/*
 * Bundles patient and study identity as settable properties. Only dtDob is a DateTime. Age and
 * size stay text, so callers format them before handing them over.
 */
using System;

namespace Belrorel.Library.DataModel
{
    /// <summary>
    /// The patient data that the device is told about.
    /// </summary>
    public class BELROREL_PATIENT
    {
        public string strPatientID { get; set; }
        public string strPatientName { get; set; }
        public string strSex { get; set; }
        public string strAge { get; set; }
        public DateTime dtDob { get; set; }
        public string strPatientSize { get; set; }
        public string strAccessionNumber { get; set; }
        public string strStudyID { get; set; }
        public string strStudyDescription { get; set; }
    }
}
