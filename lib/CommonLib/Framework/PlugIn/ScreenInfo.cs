using System.Xml.Serialization;

namespace Belrorel.Library.CommonLib.Framework.PlugIn
{
    /// <summary>
    /// One screen of the screen layout: its id (e.g. "exam") and the type name of the UserControl
    /// that fills it (e.g. "Belrorel.Library.MVC.UI.ExamScreen").
    /// </summary>
    [XmlType("Screen")]
    public class ScreenInfo
    {
        [XmlAttribute("Id")]
        public string ScreenId { get; set; }

        [XmlAttribute("Control")]
        public string ControlTypeName { get; set; }
    }
}
