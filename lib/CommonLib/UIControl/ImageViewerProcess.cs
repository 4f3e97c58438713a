namespace Belrorel.Library.CommonLib.UIControl
{
    /// <summary>
    /// A preview tile of a stored image in the study lists.
    /// </summary>
    public class ImageViewerProcess : ImageViewer
    {
    }
}
