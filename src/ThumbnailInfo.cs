using System.Collections.Generic;
using Belrorel.Library.DataModel;

namespace Belrorel.Library.MVC
{
    /// <summary>
    /// Pairs one work item with its thumbnail views; ViewStatus is expected to hold one of the
    /// BELROREL_THUMBNAILVIEW_STATUS values.
    /// </summary>
    public class ThumbnailInfo
    {
        public BELROREL_WORK Work;
        public List<ThumbnailView> ThumbnailViews;
    }

    public class ThumbnailView
    {
        public string ThumbnailFileName = "";
        public string ViewDescription = "";
        public string ViewStatus = "";
    }

    public class BELROREL_THUMBNAILVIEW_STATUS
    {
        public const string NORMAL = "NORMAL";
        public const string ACCEPT = "ACCEPT";
        public const string REJECT = "REJECT";
    }
}
