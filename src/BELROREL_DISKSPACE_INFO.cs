namespace Belrorel.Library.MVC
{
    /// <summary>
    /// Display data for the disk indicator: formatted free space with unit, and one of the
    /// BELROREL_DISKSPACE_STATUS bands.
    /// </summary>
    public class BELROREL_DISKSPACE_INFO
    {
        public string TotalFreeSpace;
        public string DiskSpaceStatus;
    }

    /// <summary>
    /// 磁盘控件状态
    /// </summary>
    public class BELROREL_DISKSPACE_STATUS
    {
        /// <summary>
        /// Bands are by used fraction, upper bound inclusive: 0.2 exactly falls in 00-20.
        /// </summary>
        public const string BETWEEN_00_TO_20_PERCENT = "BETWEEN_00_TO_20_PERCENT";
        public const string BETWEEN_20_TO_40_PERCENT = "BETWEEN_20_TO_40_PERCENT";
        public const string BETWEEN_40_TO_60_PERCENT = "BETWEEN_40_TO_60_PERCENT";
        public const string BETWEEN_60_TO_80_PERCENT = "BETWEEN_60_TO_80_PERCENT";
        public const string BETWEEN_80_TO_100_PERCENT = "BETWEEN_80_TO_100_PERCENT";
    }
}
