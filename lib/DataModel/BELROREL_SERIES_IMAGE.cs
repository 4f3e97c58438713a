/*
 * Flattens an image's study, series and SOP identity, its send and print status, comments,
 * acquisition times and generator values into settable properties. Unlike BELROREL_LOCAL_IMAGE,
 * the series number is held both as an int and, in strReserve2, as text. Callers that set one
 * should keep the other matching.
 */
using System;

namespace Belrorel.Library.DataModel
{
    /// <summary>
    /// An image as the DICOM archive knows it: its UIDs, file and acquisition values.
    /// </summary>
    public class BELROREL_SERIES_IMAGE
    {
        public string strStudyID { get; set; }
        public string strSeriesInstanceUID { get; set; }
        public string strViewID { get; set; }
        public string strPrimarySopUID { get; set; }
        public string strSecondarySopUID { get; set; }
        public string strImageSendStatus { get; set; }
        public string strImagePrintStatus { get; set; }
        public string strImageComments { get; set; }
        /// <summary>
        /// Each of these three DateTimes reads as DateTime.MinValue until it is set.
        /// </summary>
        public DateTime dtSeriesStartDateTime { get; set; }
        public DateTime dtSeriesCompletionDateTime { get; set; }
        public DateTime dtImageAcqDateTime { get; set; }
        public int nSeriesNumber { get; set; }
        /// <summary>
        /// Floats despite the n prefix, like the mA, ms and fFMA values below, so fractional values
        /// are kept.
        /// </summary>
        public float nKVP { get; set; }
        public float nFKVP { get; set; }
        public float fmA { get; set; }
        public float fmS { get; set; }
        public float fFMA { get; set; }
        public int nFocalSpot { get; set; }
        public int nExposureStyle { get; set; }
        /// <summary>Series number as text.</summary>
        public string strReserve2 { get; set; }
        /// <summary>The image file.</summary>
        public string strReserve5 { get; set; }
    }
}
