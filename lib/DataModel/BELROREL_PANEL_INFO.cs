/*
 * Holds detector facts as settable properties: size, bit depth, temperature and element measures
 * as numbers, and identity, vendor and binning as text.
 */
using System;

namespace Belrorel.Library.DataModel
{
    /// <summary>
    /// The detector in use, as the device reports it.
    /// </summary>
    public class BELROREL_PANEL_INFO
    {
        public int nColumn { get; set; }
        public int nRow { get; set; }
        public int nBits { get; set; }
        public float fDetectorTemperature { get; set; }
        public float fDetectorElementPhysicalSize { get; set; }
        public float fDetectorElementSpacing { get; set; }
        public string strDetectorType { get; set; }
        public string strDetectorID { get; set; }
        public string strDetectorBinning { get; set; }
        public string strSeriesNum { get; set; }
        public string strVendor { get; set; }
        public string strCurrentExposureWnd { get; set; }
        /// <summary>
        /// A DateTime, so it reads as DateTime.MinValue until the device report sets it.
        /// </summary>
        public DateTime dtLastCalibrationDateTime { get; set; }
    }
}
