using System.Xml.Serialization;

namespace Belrorel.Library.DataModel.XmlEntity.Protocol
{
    // conf/<user folder>/<TechnicalParaFile of a workstation in Profile.xml>, e.g. TechnicalParameter_WALLSTAND.xml
    /// <summary>
    /// The exposure techniques of one workstation: per view, per patient size.
    /// </summary>
    public class TechnicalParameter
    {
        [XmlElement("parameterSets")]
        public TechnicalParameterSets[] parameterSets;

        public TechnicalParameter()
        {
            parameterSets = new TechnicalParameterSets[0];
        }

        /// <summary>
        /// The set of the view with this id (trimmed, case ignored), or null.
        /// </summary>
        public TechnicalParameterSets this[string viewId]
        {
            get
            {
                if (parameterSets == null)
                    return null;

                foreach (TechnicalParameterSets set in parameterSets)
                {
                    if (set != null && ProcedureTable.Same(set.ViewID, viewId))
                        return set;
                }
                return null;
            }
        }
    }

    /// <summary>
    /// The techniques of one view: &lt;parameterSets ViewID="..."&gt;&lt;tech PatientSize="LARGE" .../&gt;...
    /// </summary>
    public class TechnicalParameterSets
    {
        [XmlAttribute]
        public string ViewID;

        [XmlElement("tech")]
        public TechnicalTech[] techs;

        public TechnicalParameterSets()
        {
            techs = new TechnicalTech[0];
        }

        /// <summary>
        /// The technique for this patient size (LARGE, MEDIUM, SMALL, PAEDIATRIC), or null.
        /// </summary>
        public TechnicalTech this[string patientSize]
        {
            get
            {
                if (techs == null)
                    return null;

                foreach (TechnicalTech tech in techs)
                {
                    if (tech != null && ProcedureTable.Same(tech.PatientSize, patientSize))
                        return tech;
                }
                return null;
            }
        }
    }

    /// <summary>
    /// One exposure technique; numbers are kept as text.
    /// </summary>
    public class TechnicalTech
    {
        [XmlAttribute]
        public string PatientSize;

        [XmlAttribute]
        public string KVP;

        [XmlAttribute]
        public string mA;

        [XmlAttribute]
        public string mS;

        [XmlAttribute]
        public string mAs;

        [XmlAttribute]
        public string ExposureMode;

        [XmlAttribute]
        public string Focus;

        [XmlAttribute]
        public string AECFiled;

        [XmlAttribute]
        public string AECFilm;

        [XmlAttribute]
        public string AECDensity;

        [XmlAttribute]
        public string GridSpeed;

        [XmlAttribute]
        public string SID;

        [XmlAttribute]
        public string PositionNumber;
    }
}
