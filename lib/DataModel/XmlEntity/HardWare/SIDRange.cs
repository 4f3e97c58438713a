namespace Belrorel.Library.DataModel.XmlEntity.HardWare
{
    // conf/SIDRange.xml
    /// <summary>
    /// The source-image distance range file. ConfigManager.SIDRangeConf loads it; nothing in the
    /// console reads a value from it yet, so it holds none (root element only).
    /// </summary>
    public class SIDRange
    {
    }
}
