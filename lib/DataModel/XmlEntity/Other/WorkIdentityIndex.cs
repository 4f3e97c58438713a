using System.Xml.Serialization;

namespace Belrorel.Library.DataModel.XmlEntity.Other
{
    // conf/WorkIdentityIndex.xml
    /// <summary>
    /// The study fields that together identify a worklist order, in key order:
    /// &lt;WorkIdentityIndex&gt;&lt;data item="patientid" use="Y" /&gt;...
    /// </summary>
    public class WorkIdentityIndex
    {
        [XmlElement("data")]
        public WorkIdentityItem[] data;

        public WorkIdentityIndex()
        {
            data = new WorkIdentityItem[0];
        }
    }

    public class WorkIdentityItem
    {
        /// <summary>patientid, accessionnum, otherpatientid, admissionid, scheduledprocedurestepid,
        /// requestedprocedureuid, procedurecodevalue or studyinstanceuid.</summary>
        [XmlAttribute]
        public string item;

        /// <summary>"Y" when the field is part of the key.</summary>
        [XmlAttribute]
        public string use;
    }
}
