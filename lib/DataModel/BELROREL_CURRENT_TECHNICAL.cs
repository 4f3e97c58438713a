/*
 * Groups the technique values as plain settable properties. Clone makes a memberwise copy, so
 * changing a number on the copy leaves the original unchanged. The copy and the original share the
 * same string instances, which cannot be changed.
 */
namespace Belrorel.Library.DataModel
{
    /// <summary>
    /// The exposure technique in force: workstation, generator values and the AEC set-up.
    /// -1001 in a value means "not known".
    /// </summary>
    public class BELROREL_CURRENT_TECHNICAL
    {
        #region Workstation and patient
        public int nWorkStation { get; set; }
        public string strWorkStation { get; set; }
        public string strBodySize { get; set; }
        public string strCollimatorSize { get; set; }
        public string strGrid { get; set; }
        public int nGridSpeed { get; set; }
        public int nSID { get; set; }
        public int nFocalSpot { get; set; }
        #endregion

        #region Generator
        /// <summary>A BELROREL_EXPOSURESTYLE value.</summary>
        public int nExposureStyle { get; set; }
        /// <summary>
        /// A float despite its n prefix, so fractional kV values are kept.
        /// </summary>
        public float nKVP { get; set; }
        public float fmA { get; set; }
        public float fmS { get; set; }
        public float fFMA { get; set; }
        public int nKW { get; set; }
        public float fDAP { get; set; }
        #endregion

        #region AEC
        public string strAECField { get; set; }
        public int nAECFilm { get; set; }
        /// <summary>
        /// Also a float despite its n prefix, so fractional density steps are kept.
        /// </summary>
        public float nAECDensity { get; set; }
        #endregion

        public BELROREL_CURRENT_TECHNICAL Clone()
        {
            return (BELROREL_CURRENT_TECHNICAL)MemberwiseClone();
        }
    }
}
