using System;
using System.Xml.Serialization;

namespace Belrorel.Library.DataModel.XmlEntity.NetWork
{
    // conf/PACSConfigure.xml
    /// <summary>
    /// Per-node settings of the PACS nodes: &lt;PACSConfigure&gt;&lt;node Name="..." Default="TRUE" /&gt;...
    /// </summary>
    public class PACSConfigure
    {
        [XmlElement("node")]
        public DicomNode[] node;

        public PACSConfigure()
        {
            node = new DicomNode[0];
        }

        /// <summary>
        /// The entry with this node name (trimmed, case ignored), or null.
        /// </summary>
        public DicomNode this[string name]
        {
            get
            {
                if (node == null || name == null)
                    return null;

                foreach (DicomNode n in node)
                {
                    if (n != null && n.Name != null && string.Equals(n.Name.Trim(), name.Trim(), StringComparison.OrdinalIgnoreCase))
                        return n;
                }
                return null;
            }
        }
    }
}
