// Stand-in for the enums of the ImageProc image-processing control (ImageProcControl). Not the
// vendor's code.
namespace ImageProc
{
    public enum HistViewShow
    {
        NotShow = 0,
        IsShow = 1
    }

    public enum ImageProcMode
    {
        ESA_MODE = 0,
        SYMPHONY_MODE = 1
    }

    /// <summary>What a left-button drag on the image does.</summary>
    public enum MouseMode
    {
        MousePoint = 0,
        MousePan,
        MouseZoom,
        MouseMagn,
        MouseMask
    }

    public enum ImageFlipRotate
    {
        FlipH = 0,
        FlipV = 1
    }
}
