namespace Belrorel.Library.DataModel.XmlEntity.HardWare
{
    // conf/HWLayoutConf.xml, NewPatientLayoutConf.xml, EditPatientLayoutConf.xml,
    // HWCalibrationLayoutConf.xml
    /// <summary>
    /// The layout files of the QC module. ConfigManager loads them; nothing in the console reads a
    /// value from them yet, so the class holds none (root element only).
    /// </summary>
    public class HWLayoutConf
    {
    }
}
