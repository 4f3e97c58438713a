using System.Collections.Generic;
using System.Xml.Serialization;

namespace Belrorel.Library.DataModel.XmlEntity.HardWare
{
    // conf/PanelOprConf.xml
    /// <summary>
    /// The detectors: how many are fitted, and per detector its type and calibration exposures.
    /// &lt;PanelOprConf PanelNum="1"&gt;&lt;panel Index="0" PanelType="..."&gt;&lt;panelsCalibration&gt;
    /// &lt;refrenceCal KV="70" MA="100" MS="100" /&gt;...
    /// </summary>
    public class PanelOprConf
    {
        [XmlAttribute]
        public string PanelNum;

        [XmlElement("panel")]
        public List<PanelConf> panels;

        public PanelOprConf()
        {
            panels = new List<PanelConf>();
        }

        /// <summary>
        /// The detector with this 0-based index ("0" is the first), or null.
        /// </summary>
        public PanelConf this[string index]
        {
            get
            {
                if (panels == null || index == null)
                    return null;

                foreach (PanelConf p in panels)
                {
                    if (p != null && p.Index != null && p.Index.Trim() == index.Trim())
                        return p;
                }
                return null;
            }
        }
    }

    public class PanelConf
    {
        [XmlAttribute]
        public string Index;

        [XmlAttribute]
        public string PanelType;

        public PanelCalibration panelsCalibration;

        public PanelConf()
        {
            panelsCalibration = new PanelCalibration();
        }
    }

    /// <summary>
    /// The reference exposures of the calibration steps, in step order.
    /// </summary>
    public class PanelCalibration
    {
        [XmlElement("refrenceCal")]
        public List<RefrenceCal> refrenceCals;

        public PanelCalibration()
        {
            refrenceCals = new List<RefrenceCal>();
        }
    }

    public class RefrenceCal
    {
        [XmlAttribute]
        public string KV;

        [XmlAttribute]
        public string MA;

        [XmlAttribute]
        public string MS;
    }
}
