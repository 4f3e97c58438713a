using System;
using System.Runtime.InteropServices;

namespace Belrorel.Library.CommonLib
{
    /// <summary>
    /// Window messages sent to controls (Windows calls).
    /// </summary>
    public static class Win32
    {
        public const int WM_VSCROLL = 0x0115;
        public const int SB_BOTTOM = 7;

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
    }
}
