/*
 * Holds one exposure's generator values as plain settable numbers, so a dual-energy pair uses two
 * instances.
 */
namespace Belrorel.Library.DataModel
{
    /// <summary>
    /// Generator values of one exposure of a dual-energy pair.
    /// </summary>
    public class BELROREL_GEN_DualEnergy_Parameter
    {
        public int nWS { get; set; }
        public int nET { get; set; }
        public int nFO { get; set; }
        public int nAECFieldSel { get; set; }
        public float fAECDensity { get; set; }
        /// <summary>
        /// Floats, so fractional kV, mA, ms, mAs and DAP values are passed on unchanged.
        /// </summary>
        public float fKV { get; set; }
        public float fMA { get; set; }
        public float fMS { get; set; }
        public float fMAS { get; set; }
        public float fPostMS { get; set; }
        public float fPostMAS { get; set; }
        public float fDAP { get; set; }
    }
}
