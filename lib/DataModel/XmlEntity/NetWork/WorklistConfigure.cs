using System.Xml.Serialization;

namespace Belrorel.Library.DataModel.XmlEntity.NetWork
{
    // conf/WorklistConfigure.xml
    /// <summary>
    /// The RIS worklist: the server, and which worklist item goes into which field of the study
    /// (&lt;data ItemName="PatientID" TargetItemName="BELROREL_WORK.PatientID" Used="1" /&gt;).
    /// </summary>
    public class WorklistConfigure
    {
        public WorklistConf worklist;

        public WorklistConfigure()
        {
            worklist = new WorklistConf();
        }

        /// <summary>
        /// The mapping of this worklist item (exact name), or null.
        /// </summary>
        public WorklistItemMap this[string itemName]
        {
            get
            {
                if (worklist == null || worklist.data == null)
                    return null;

                foreach (WorklistItemMap map in worklist.data)
                {
                    if (map != null && map.ItemName == itemName)
                        return map;
                }
                return null;
            }
        }
    }

    public class WorklistConf
    {
        /// <summary>The modality of the studies the worklist makes, e.g. DX.</summary>
        [XmlAttribute]
        public string Modality;

        /// <summary>"0": a failed echo stops the query.</summary>
        [XmlAttribute]
        public string EchoFailProcess;

        /// <summary>Above 0: the query asks for the calling AE title as scheduled station.</summary>
        [XmlAttribute]
        public string WorklistDestination;

        public Server server;

        [XmlElement("data")]
        public WorklistItemMap[] data;

        public WorklistConf()
        {
            server = new Server();
            data = new WorklistItemMap[0];
        }
    }

    /// <summary>
    /// The worklist (RIS) server.
    /// </summary>
    public class Server
    {
        [XmlAttribute]
        public string HostIP;

        [XmlAttribute]
        public string HostPort;

        [XmlAttribute]
        public string CallingAETitle;

        [XmlAttribute]
        public string CalledAETitle;

        /// <summary>"0": the worklist is not used; "1": it is used and refreshed.</summary>
        [XmlAttribute]
        public string State;
    }

    /// <summary>
    /// One field mapping; Used "0" turns it off.
    /// </summary>
    public class WorklistItemMap
    {
        [XmlAttribute]
        public string ItemName;

        [XmlAttribute]
        public string TargetItemName;

        [XmlAttribute]
        public string Used;
    }
}
