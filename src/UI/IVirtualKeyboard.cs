using System.Windows.Forms;

namespace Belrorel.Library.MVC.UI
{
    /// <summary>
    /// Virtual Keyboard interface
    /// </summary>
    public interface IVirtualKeyboard
    {
        /// <summary>
        /// Displays the virtualkeyboard.
        /// </summary>
        /// <param name="parent">The parent form of the virtual keyboard (This should be the form that the virtual keyboard should pass the key to.</param>
        /// <param name="left">Left position of the virtual keyboard form</param>
        /// <param name="top">Top position of the virtual keyboard form</param>
        /// <param name="width">Width of the virtual form</param>
        /// <param name="height">Height of the virtual form</param>
        /// <param name="sender">The object which opens the keyboard</param>
        void Display(Form parent, int left, int top, int width, int height, object sender);

        /// <summary>
        /// Closes the window.
        /// </summary>
        void CloseWindow();
    }
}
