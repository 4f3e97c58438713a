namespace Belrorel.Library.DataModel
{
    /// <summary>
    /// Workstations of the X-ray system. The device reports the number; the settings name
    /// workstations by these names (profile workstations, view Reserve1).
    /// </summary>
    public enum BELROREL_WORKSTATION
    {
        UNKOWN_STATION = 0,
        Table = 1,
        Stand = 2,
        Mobile = 3,
        /// <summary>Exposure without detector (film or cassette).</summary>
        BELROREL_WS_DIRECT = 4,
        C = 5,
        Others = 6,
        CHEST = 7
    }
}
