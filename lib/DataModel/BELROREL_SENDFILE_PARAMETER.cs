using System.Collections.Generic;

namespace Belrorel.Library.DataModel
{
    /// <summary>
    /// Images to send and the archives to send them to. Without archives the images are the
    /// bone and soft images of a dual-energy pair.
    /// </summary>
    public class BELROREL_SENDFILE_PARAMETER
    {
        public List<BELROREL_PACS_ENTITY> PacsEntityList { get; set; }
        public List<BELROREL_SERIES_IMAGE> SeriesImageList { get; set; }
    }
}
