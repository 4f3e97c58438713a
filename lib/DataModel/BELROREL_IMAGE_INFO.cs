using System;

namespace Belrorel.Library.DataModel
{
    /// <summary>
    /// An image buffer from the detector. pwData only points at the pixels; the device owns them.
    /// </summary>
    public class BELROREL_IMAGE_INFO
    {
        /// <summary>0 patient image; other values calibration images.</summary>
        public int nimageType { get; set; }
        public int nWidth { get; set; }
        public int nHeight { get; set; }
        public int nBits { get; set; }
        public IntPtr pwData { get; set; }
    }
}
