using System;

namespace Belrorel.Library.DataModel
{
    /// <summary>
    /// One image of a view, stored in the local archive.
    /// </summary>
    public class BELROREL_LOCAL_IMAGE
    {
        public string SeriesInstanceUID { get; set; }
        public int SeriesNumber { get; set; }
        public string PrimarySopUID { get; set; }
        public string SecondarySopUID { get; set; }
        public short ImageNumber { get; set; }
        public string ImageFileName { get; set; }
        public DateTime CreatedDatetime { get; set; }
        /// <summary>ACCEPT or REJECT.</summary>
        public string ImageStatus { get; set; }
        public string ImageType { get; set; }
        /// <summary>Reject reason or other remark.</summary>
        public string Comments { get; set; }
        public string SendStatus { get; set; }
        public string PrintJobID { get; set; }
        public string PrintStatus { get; set; }
        /// <summary>Image kind: NORMAL, STITCH, DUAL ENERGY.</summary>
        public string Reserve4 { get; set; }
    }
}
