/*
 * Static entry point for the virtual keyboard. The static constructor chooses once between the
 * system on-screen keyboard wrapper and the application's own keyboard form, then Display and
 * Close forward to that choice.
 */
using Belrorel.Library.MVC;
using System.Windows.Forms;

namespace Belrorel.Library.MVC.UI
{
    /// <summary>
    /// 使用虚拟键盘管理
    /// <para>使用windows默认的虚拟键盘不需要手动关闭</para>
    /// </summary>
    public static class VirtualKeyboardManager
    {
        private static readonly IVirtualKeyboard keyboard = null;
        /// <summary>
        /// Runs once per process. A later change to UseWindowsDefaultVirtualKeyBoard has no effect
        /// until restart.
        /// </summary>
        static VirtualKeyboardManager()
        {
            if (ConfigManager.WorkFlowConfig["UseWindowsDefaultVirtualKeyBoard"].Ex_IsYes())
            {
                keyboard = WindowsVirtualKeyboardWrapper.Instance;
            }
            else
            {
                keyboard = FrmVirtualKeyboard.Instance;
            }

        }

        public static void Display(Form parent, int left, int top, int width, int height, object sender)
        {
            // This setting is read on every call, so the keyboard can be suppressed at runtime.
            // Close is not gated by it.
            if(ConfigManager.WorkFlowConfig["VirtualKeyBoard_Show"].Ex_IsYes())
            {
                keyboard.Display(parent, left, top, width, height, sender);
            }            
        }

        public static void Close()
        {
            keyboard.CloseWindow();
        }
    }
}
