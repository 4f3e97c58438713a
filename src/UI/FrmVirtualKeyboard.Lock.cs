/*
 * Holds a static lock object shared by every virtual keyboard form.
 */
using Belrorel.Library.MiniControl;
namespace Belrorel.Library.MVC.UI
{
    public partial class FrmVirtualKeyboard : MiniForm, IVirtualKeyboard
    {
        private static readonly object _lockObj = new object();
    }
}
