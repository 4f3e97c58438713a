using System;
using System.Collections.Generic;
using Belrorel.Library.DataModel.XmlEntity.Protocol;

namespace Belrorel.Library.DataModel
{
    /// <summary>
    /// One view (series) of a study with the exposure values it was taken with. Views sort by
    /// series number.
    /// </summary>
    public class BELROREL_VIEW : IComparable<BELROREL_VIEW>, IComparable
    {
        public BELROREL_VIEW()
        {
            LocalImageList = new List<BELROREL_LOCAL_IMAGE>();
        }

        #region Identity
        public string StudyID { get; set; }
        public string SeriesInstanceUID { get; set; }
        public int SeriesNumber { get; set; }
        public int Order { get; set; }
        public string ViewID { get; set; }
        public string ViewDescription { get; set; }
        public string StudyDescription { get; set; }
        public string BodyPart { get; set; }
        /// <summary>UNEXPOSE or EXPOSED.</summary>
        public string ExposeStatus { get; set; }
        public DateTime PerformedDatetime { get; set; }
        #endregion

        #region Exposure
        public short TechMode { get; set; }
        public short KW { get; set; }
        public float KVP { get; set; }
        public float MA { get; set; }
        public float MS { get; set; }
        public float MAS { get; set; }
        public short SID { get; set; }
        public float DAP { get; set; }
        public string AECFilm { get; set; }
        public string AECField { get; set; }
        public float AECDensity { get; set; }
        public string FocalSpot { get; set; }
        public string GridType { get; set; }
        public string FilterType { get; set; }
        #endregion

        #region Reserve
        /// <summary>Workstation of the view.</summary>
        public string Reserve1 { get; set; }
        /// <summary>Collimator size.</summary>
        public string Reserve4 { get; set; }
        public string Reserve5 { get; set; }
        #endregion

        #region Not stored
        /// <summary>The view's definition from View.xml, set after loading.</summary>
        public Views ViewsObject { get; set; }
        /// <summary>The view's images, set after loading.</summary>
        public List<BELROREL_LOCAL_IMAGE> LocalImageList { get; set; }
        #endregion

        public int CompareTo(BELROREL_VIEW other)
        {
            if (other == null)
            {
                return 1;
            }
            return SeriesNumber.CompareTo(other.SeriesNumber);
        }

        public int CompareTo(object obj)
        {
            return CompareTo(obj as BELROREL_VIEW);
        }

        /// <summary>
        /// The text a view list shows for it (the target views of FrmUpdateView).
        /// </summary>
        public override string ToString()
        {
            return ViewDescription;
        }
    }
}
