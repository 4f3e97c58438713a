using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Belrorel.Library.DataModel.XmlEntity.Other
{
    // conf/WorklistColumnConf.xml, WorklistColumnExConf.xml, WorklistImportColumnconf.xml
    /// <summary>
    /// The study list columns: &lt;ColumnHeaders&gt;&lt;column Name="PatientID" Used="TRUE" Index="1" /&gt;...
    /// Name is a BELROREL_WORK property.
    /// </summary>
    public class ColumnHeaders
    {
        [XmlElement("column")]
        public List<ColumnHeaderInfo> ColumnHeaderSet;

        public ColumnHeaders()
        {
            ColumnHeaderSet = new List<ColumnHeaderInfo>();
        }
    }

    /// <summary>
    /// One column; columns sort by Index.
    /// </summary>
    public class ColumnHeaderInfo : IComparable<ColumnHeaderInfo>
    {
        [XmlAttribute]
        public string Name;

        /// <summary>"TRUE" when the column is shown.</summary>
        [XmlAttribute]
        public string Used;

        [XmlAttribute]
        public int Index;

        public int CompareTo(ColumnHeaderInfo other)
        {
            return other == null ? 1 : Index.CompareTo(other.Index);
        }
    }
}
