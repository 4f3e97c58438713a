using System.Xml.Serialization;

namespace Belrorel.Library.DataModel.XmlEntity.NetWork
{
    // conf/MPPS.xml
    /// <summary>
    /// The MPPS server; used only when Default is "YES".
    /// </summary>
    public class MPPS
    {
        [XmlAttribute]
        public string Default;

        [XmlAttribute]
        public string HostIP;

        [XmlAttribute]
        public string HostPort;

        [XmlAttribute]
        public string CallingAETitle;

        [XmlAttribute]
        public string CalledAETitle;
    }
}
