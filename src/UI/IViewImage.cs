using System.Windows.Forms;

namespace Belrorel.Library.MVC.UI
{
    /// <summary>
    /// Viewer operations a workstation image control must expose. Point is the default mode, and
    /// Reset returns to the default setting. Each rotation is a 90-degree step, so four RotateR90
    /// calls, or a RotateL90 after a RotateR90, give the starting orientation. The window width and
    /// level methods take the step size as v, and the decrease methods take a positive v as well.
    /// For example, IncreaseWW(10) followed by DecreaseWW(10) leaves the width unchanged.
    /// </summary>
    public interface IViewImage
    {
        #region iviewer

        /// <summary>
        /// Point(Default Mode)
        /// </summary>
        void Point();

        /// <summary>
        /// Pan
        /// </summary>
        void Pan();

        /// <summary>
        /// Magnify
        /// </summary>
        void Magnify();

        /// <summary>
        /// Zoom
        /// </summary>
        void Zoom();

        /// <summary>
        /// Zoom In
        /// </summary>
        void ZoomIn();

        /// <summary>
        /// ZoomOut
        /// </summary>
        void ZoomOut();

        /// <summary>
        /// Same Magnification
        /// </summary>
        void SameMagnification();

        /// <summary>
        /// Fit window perference
        /// </summary>
        void FitWindow();

        /// <summary>
        /// Pixel to Pixel
        /// </summary>
        void PixelToPixel();

        /// <summary>
        /// True Size
        /// </summary>
        void TrueSize();

        /// <summary>
        /// Rotate left(antclockwise) by 90 degree
        /// </summary>
        void RotateL90();

        /// <summary>
        /// Rotate right(clockwise) by 90 degree
        /// </summary>
        void RotateR90();

        /// <summary>
        /// Flip horizontal
        /// </summary>
        void FlipHorizontal();

        /// <summary>
        /// Flip vertical
        /// </summary>
        void FlipVertical();

        /// <summary>
        /// Invert(Negative Grayscale)
        /// </summary>
        void Invert();

        /// <summary>
        /// Reset to default setting
        /// </summary>
        void Reset();

        /// <summary>
        /// Decrease Window Width
        /// </summary>
        /// <param name="v">Increment value</param>
        void DecreaseWW(int v);

        /// <summary>
        /// Increase Window Width
        /// </summary>
        /// <param name="v">Increment value</param>
        void IncreaseWW(int v);

        /// <summary>
        /// Decrease Window Level
        /// </summary>
        /// <param name="v">Increment value</param>
        void DecreaseWL(int v);

        /// <summary>
        /// Increase Window Level
        /// </summary>
        /// <param name="v">Increment value</param>
        void IncreaseWL(int v);

        #endregion

    }
}
