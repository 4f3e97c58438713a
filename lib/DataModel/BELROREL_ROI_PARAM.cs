using System;

namespace Belrorel.Library.DataModel
{
    /// <summary>
    /// Region of interest as the device hands it over (a pointer to its data).
    /// </summary>
    public class BELROREL_ROI_PARAM
    {
        public IntPtr ROIParam { get; set; }
    }
}
