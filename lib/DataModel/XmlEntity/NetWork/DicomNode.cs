using System.Collections.Generic;
using System.Xml.Serialization;

namespace Belrorel.Library.DataModel.XmlEntity.NetWork
{
    /// <summary>
    /// A DICOM node (archive, query/retrieve). ConfigManager builds the PACS nodes from the local
    /// archive server's settings; PACSConfigure.xml only adds their Default flag. Shown by Name.
    /// </summary>
    public class DicomNode
    {
        [XmlAttribute]
        public string Name;

        [XmlAttribute]
        public string Acrnema;

        [XmlAttribute]
        public string HostName;

        [XmlAttribute]
        public string HostPort;

        [XmlAttribute]
        public string Vendor;

        [XmlAttribute]
        public string Description;

        [XmlAttribute]
        public string StorageCommitmentAETitle;

        [XmlAttribute]
        public string StorageCommitmentPort;

        /// <summary>1 when storage commitment is used.</summary>
        [XmlAttribute]
        public int StorageCommitment;

        /// <summary>1 when the node is enabled.</summary>
        [XmlAttribute]
        public int Enabled;

        /// <summary>"1" for the primary node.</summary>
        [XmlAttribute]
        public string PrimaryModality;

        /// <summary>"TRUE" for a node selected by default.</summary>
        [XmlAttribute]
        public string Default;

        public TransferSyntaxElement TransferSyntax;

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// The transfer syntax UIDs a node accepts.
    /// </summary>
    public class TransferSyntaxElement
    {
        [XmlAttribute]
        public string Transfer_Little_Endian;

        [XmlAttribute]
        public string Transfer_Little_Endian_Explicit;

        /// <summary>
        /// The UIDs that are set, implicit little endian first.
        /// </summary>
        public List<string> ToStringList()
        {
            List<string> result = new List<string>();
            if (!string.IsNullOrEmpty(Transfer_Little_Endian))
                result.Add(Transfer_Little_Endian);
            if (!string.IsNullOrEmpty(Transfer_Little_Endian_Explicit))
                result.Add(Transfer_Little_Endian_Explicit);
            return result;
        }
    }
}
