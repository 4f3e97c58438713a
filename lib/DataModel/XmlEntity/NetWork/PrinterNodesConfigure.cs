using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Belrorel.Library.DataModel.XmlEntity.NetWork
{
    // conf/PrinterNodesConf.xml
    /// <summary>
    /// The DICOM film printers: &lt;PrinterNodesConfigure&gt;&lt;node Type="PRINTER" HostName="..." ...&gt;
    /// &lt;printsizes&gt;&lt;printsize&gt;14INX17IN&lt;/printsize&gt;...
    /// </summary>
    public class PrinterNodesConfigure
    {
        [XmlElement("node")]
        public PrinterNode[] node;

        public PrinterNodesConfigure()
        {
            node = new PrinterNode[0];
        }

        /// <summary>
        /// The nodes of this type (trimmed, case ignored), in file order.
        /// </summary>
        public List<PrinterNode> GetNodesByType(string type)
        {
            List<PrinterNode> result = new List<PrinterNode>();
            if (node == null || type == null)
                return result;

            foreach (PrinterNode n in node)
            {
                if (n != null && n.Type != null && string.Equals(n.Type.Trim(), type.Trim(), StringComparison.OrdinalIgnoreCase))
                    result.Add(n);
            }
            return result;
        }
    }

    /// <summary>
    /// One printer. HostName is the name shown for it.
    /// </summary>
    public class PrinterNode
    {
        [XmlAttribute]
        public string Type;

        [XmlAttribute]
        public string HostName;

        [XmlAttribute]
        public string HostIP;

        [XmlAttribute]
        public string HostPort;

        [XmlAttribute]
        public string CallingAETitle;

        [XmlAttribute]
        public string CalledAETitle;

        /// <summary>"TRUE" for the printer selected by default.</summary>
        [XmlAttribute]
        public string Default;

        [XmlAttribute]
        public string DefaultSize;

        public PrintSizes printsizes;

        public override string ToString()
        {
            return HostName;
        }
    }

    public class PrintSizes
    {
        [XmlElement("printsize")]
        public PrintSize[] printsize;
    }

    /// <summary>
    /// A film size such as 14INX17IN.
    /// </summary>
    public class PrintSize
    {
        [XmlText]
        public string Text;
    }
}
