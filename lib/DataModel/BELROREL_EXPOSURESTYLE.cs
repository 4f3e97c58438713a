namespace Belrorel.Library.DataModel
{
    /// <summary>
    /// How the generator times an exposure: by mA and ms, by mAs, or by the AEC chambers
    /// (with mA and ms, with mAs, or alone).
    /// </summary>
    public enum BELROREL_EXPOSURESTYLE
    {
        BELROREL_MA_MS = 0,
        BELROREL_MAS = 1,
        BELROREL_AEC_MA_MS = 2,
        BELROREL_AEC_MAS = 3,
        BELROREL_AEC = 4
    }
}
