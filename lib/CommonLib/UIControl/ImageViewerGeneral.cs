namespace Belrorel.Library.CommonLib.UIControl
{
    /// <summary>
    /// A protocol tile of the registration screens; its Tag holds the protocol it stands for.
    /// </summary>
    public class ImageViewerGeneral : ImageViewer
    {
    }
}
