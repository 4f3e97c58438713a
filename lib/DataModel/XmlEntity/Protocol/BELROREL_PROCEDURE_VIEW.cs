/*
 * Holds one view's identity, body part, image orientation, label and position settings as plain
 * public string fields with no logic, so they travel together as one object.
 */
namespace Belrorel.Library.DataModel.XmlEntity.Protocol
{
    /// <summary>
    /// A view of the current study as it is handed to the device (see HardwareProxy.HW_SetViewInfo).
    /// </summary>
    public class BELROREL_PROCEDURE_VIEW
    {
        public string strViewID;
        public string strViewDescription;
        public string strInstitutionName;
        public string strStationName;
        public string strAnatomicRegion;
        public string strBodyPartExamined;
        public string strBodyPart;
        public string strBodyPartDescription;
        /// <summary>
        /// Flags and angles such as flip and rotate are strings too, so whoever fills them picks
        /// the text form, and this class neither checks nor converts them.
        /// </summary>
        public string strImageHorizontalFlip;
        public string strImageID;
        public string strImageLaterality;
        public string strImageRotate;
        public string strCollimatorSize;
        public string strLabelPosition;
        public string strLabelStyle;
        public string strPatientOrientationColumn;
        public string strPatientOrientationRow;
        public string strProcedureCode;
        public string strSOPInstanceUID;
        public string strViewPosition;
        public string strStandPos;
        public string strOrientation;
        public string strViewIconName;
        public string strViewGridType;
        public string strViewSeriesInstanceUID;
        /// <summary>
        /// No status value is enforced here; any text is accepted.
        /// </summary>
        public string strViewStatus;
        public string strViewAPRStatus;
    }
}
