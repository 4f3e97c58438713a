namespace Belrorel.Library.DataModel
{
    /// <summary>
    /// Which detector and calibration a calibration message is about.
    /// </summary>
    public class BELROREL_CALIB_INFO
    {
        public int nPanelIndex { get; set; }
        public int nCalibrationIndex { get; set; }
        public string strDetectorType { get; set; }
    }
}
