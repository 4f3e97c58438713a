using System.Xml.Serialization;
using Belrorel.Library.DataModel.XmlEntity.Protocol;

namespace Belrorel.Library.DataModel.XmlEntity.Setting
{
    // conf/<user folder>/<ImgProcParaFile of a workstation in Profile.xml>, e.g. ImgProcParameter_WALLSTAND.xml
    /// <summary>
    /// The image-processing parameters of one workstation: per view, per patient size.
    /// </summary>
    public class ImgProcParameter
    {
        [XmlElement("parameterSets")]
        public ImgProcParameterSets[] parameterSets;

        public ImgProcParameter()
        {
            parameterSets = new ImgProcParameterSets[0];
        }
    }

    /// <summary>
    /// The parameters of one view: &lt;parameterSets ViewID="..."&gt;&lt;tech PatientSize="LARGE" .../&gt;...
    /// </summary>
    public class ImgProcParameterSets
    {
        [XmlAttribute]
        public string ViewID;

        [XmlElement("tech")]
        public ImgProcTech[] techs;

        public ImgProcParameterSets()
        {
            techs = new ImgProcTech[0];
        }

        /// <summary>
        /// The parameters for this patient size (LARGE, MEDIUM, SMALL, PAEDIATRIC), or null.
        /// </summary>
        public ImgProcTech this[string patientSize]
        {
            get
            {
                if (techs == null)
                    return null;

                foreach (ImgProcTech tech in techs)
                {
                    if (tech != null && ProcedureTable.Same(tech.PatientSize, patientSize))
                        return tech;
                }
                return null;
            }
        }
    }

    /// <summary>
    /// One parameter set; ImgProcessMode is ESA or SYM, numbers are kept as text.
    /// </summary>
    public class ImgProcTech
    {
        [XmlAttribute]
        public string PatientSize;

        [XmlAttribute]
        public string ImgProcessMode;

        [XmlAttribute]
        public string CurveType;

        [XmlAttribute]
        public string Contrast;

        [XmlAttribute]
        public string Latitude;

        [XmlAttribute]
        public string Detail;

        [XmlAttribute]
        public string NoiseMode;

        [XmlAttribute]
        public string NoiseLevel;

        [XmlAttribute]
        public string BoneLevel;

        [XmlAttribute]
        public string Esa_LShift;

        [XmlAttribute]
        public string Esa_RShift;

        [XmlAttribute]
        public string Sym_LShift;

        [XmlAttribute]
        public string Sym_RShift;
    }
}
