namespace Belrorel.Library.DataModel.XmlEntity.HardWare
{
    // conf/FilterRange.xml
    /// <summary>
    /// The filter range file. ConfigManager.FilterRangeConf loads it; nothing in the console reads
    /// a value from it yet, so it holds none (root element only).
    /// </summary>
    public class FilterRange
    {
    }
}
