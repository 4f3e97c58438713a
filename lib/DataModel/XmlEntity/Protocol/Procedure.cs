using System.Xml.Serialization;

namespace Belrorel.Library.DataModel.XmlEntity.Protocol
{
    /// <summary>
    /// One exam procedure of Procedure.xml. ProcedureType is NORMAL, STITCH, QC or DUAL ENERGY.
    /// A procedure whose Enable is "FALSE" is left out of every lookup.
    /// </summary>
    public class Procedure
    {
        [XmlAttribute]
        public string ProcedureCode;

        [XmlAttribute]
        public string ProcedureName;

        [XmlAttribute]
        public string ProcedureOtherName;

        [XmlAttribute]
        public string ProcedureDescription;

        [XmlAttribute]
        public string ProcedureType;

        [XmlAttribute]
        public string BodyPart;

        [XmlAttribute]
        public string OftenUsed;

        [XmlAttribute]
        public string PrintStyleID;

        [XmlAttribute]
        public string Enable;

        public ViewSets viewSets;

        public StitchConf stitch;

        public Procedure()
        {
            viewSets = new ViewSets();
        }

        internal bool IsEnabled
        {
            get { return Enable == null || !ProcedureTable.Same(Enable, "FALSE"); }
        }

        internal NameDescription ToDescription()
        {
            return new NameDescription
            {
                strDescription = ProcedureDescription,
                strName = ProcedureName,
                strOtherName = ProcedureOtherName,
                strProcedureCode = ProcedureCode,
                strProcedureType = ProcedureType,
                Type = ProcedureType
            };
        }
    }

    /// <summary>
    /// The views a procedure takes: &lt;viewSets&gt;&lt;ChildView&gt;Chest PA&lt;/ChildView&gt;...
    /// </summary>
    public class ViewSets
    {
        [XmlElement("ChildView")]
        public ChildView[] ChildViews;

        public ViewSets()
        {
            ChildViews = new ChildView[0];
        }
    }

    /// <summary>
    /// A view id; its text is the id.
    /// </summary>
    public class ChildView
    {
        [XmlText]
        public string Text;

        public override string ToString()
        {
            return Text;
        }
    }

    /// <summary>
    /// The stitching set-up of a STITCH procedure; every value is a whole number as text.
    /// </summary>
    public class StitchConf
    {
        [XmlAttribute]
        public string InitialPosition;

        [XmlAttribute]
        public string Length;

        [XmlAttribute]
        public string Overlap;

        [XmlAttribute]
        public string SID;

        [XmlAttribute]
        public string PID;

        [XmlAttribute]
        public string Direction;

        [XmlAttribute]
        public string Type;
    }
}
