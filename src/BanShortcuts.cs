/*
 * Installs a global low-level keyboard hook that drops a set of shortcut keys (Alt+Tab, Alt+F4,
 * Alt+Esc, Ctrl+Esc, the Windows keys and others) while it is active. HookStart registers
 * KeyBoardHookProc through SetWindowsHookEx and keeps the handle in the static hHook. HookClear
 * removes the hook. Because both methods share that handle, a second HookStart does nothing until
 * HookClear has run. For each keystroke the hook either returns 1 to drop it or passes it on with
 * CallNextHookEx.
 */
using System;
using System.Runtime.InteropServices; //使用C#中的 DllImport 引入外部 Dll 文件
using System.Diagnostics;
using System.Windows.Forms;

namespace Belrorel.Library.MVC
{
    /// <summary>
    /// 该类用于阻止标准 Windows 快捷键：ALT+Tab
    /// </summary>
    public class  BanShortcuts
    {
        //声明键盘钩子处理的初始值
        static int hHook = 0;

        //键盘结构
        [StructLayout(LayoutKind.Sequential)]
        public class KeyBoardHookStruct
        {
            /// <summary>
            /// The fields follow the native low-level keyboard record in order, so
            /// Marshal.PtrToStructure can fill them straight from lParam; only vkCode is read.
            /// </summary>
            public int vkCode;		//定一个虚拟键码。该代码必须有一个价值的范围1至254
            public int scanCode;	// 指定的硬件扫描码的关键
            public int flags;		// 键标志
            public int time;		// 指定的时间戳记的这个讯息
            public int dwExtraInfo;	// 指定额外信息相关的信息
        }
        //声明一个Constant常量为WH_KEYBOARD_LL=13
        public const int WH_KEYBOARD_flag = 13;
        /// <summary>
        /// The delegate handed to native code lives in a static field so the garbage collector
        /// keeps it alive for as long as the hook is installed.
        /// </summary>
        private static HookProc KeyBoardHookProcedure;

        public delegate int HookProc(int nCode, int wParam, IntPtr lParam);

        //设置钩子函数

        [DllImport("user32.dll")]
        public static extern int SetWindowsHookEx(int idHook, HookProc lpfn, IntPtr hInstance, int threadId);

        [DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern bool UnhookWindowsHookEx(int idHook);

        [DllImport("user32.dll")]
        public static extern int CallNextHookEx(int idHook, int nCode, Int32 wParam, IntPtr lParam);

        [DllImport("kernel32.dll")]
        public static extern IntPtr GetModuleHandle(string name);

        //启动HOOK
        public static void HookStart()
        {
            // A non-zero handle means a hook is already installed, so repeat calls do nothing.
            if (hHook == 0)
            {
                KeyBoardHookProcedure = new HookProc(BanShortcuts.KeyBoardHookProc);
                // Thread id 0 asks for a hook on every thread rather than one; the returned handle
                // is 0 on failure.
                hHook = BanShortcuts.SetWindowsHookEx(WH_KEYBOARD_flag, KeyBoardHookProcedure,
                (IntPtr)GetModuleHandle(System.Diagnostics.Process.GetCurrentProcess().MainModule.ModuleName),
                0);

                //如果SetWindowsHookEx失败
                if (hHook == 0)
                {
                    // hHook is still 0 here, so HookClear skips UnhookWindowsHookEx and does not
                    // throw.
                    HookClear();
                }
            }

        }

        //卸载HOOK
        public static void HookClear()
        {
            bool ret = true;
            if (hHook != 0)
            {
                // hHook is reset even when unhooking fails, so the next HookStart installs a fresh
                // hook while the exception below still reports the failure.
                ret = BanShortcuts.UnhookWindowsHookEx(hHook);
                hHook = 0;
            }
            if (ret == false)
            {
                throw new Exception("Hook去除失败");
            }
        }

        private const byte LLKHF_ALTDOWN = 0x20; //低阶键盘挂钩旗标：32 (ALT键被按下)

        private static int KeyBoardHookProc(int nCode, Int32 wParam, IntPtr lParam)
        {
            // A negative nCode must be passed on untouched; only non-negative codes carry a
            // keystroke in lParam.
            if (nCode >= 0)
            {
               // wParam is never inspected, so both key-down and key-up messages for a blocked key
               // are dropped. Modifier state comes from Control.ModifierKeys, not from the
               // record's flags.
               KeyBoardHookStruct MyKeyBoardHookStruct = (KeyBoardHookStruct)Marshal.PtrToStructure(lParam, typeof(KeyBoardHookStruct));

                //判断按键是否为【ESC】且【Control】同时按下
                if (MyKeyBoardHookStruct.vkCode == (int)Keys.Escape && Control.ModifierKeys == Keys.Control)
                {
                    // Returning a non-zero value keeps the keystroke from reaching later hooks and
                    // the target window.
                    return 1;
                }
                if (MyKeyBoardHookStruct.vkCode == (int)Keys.Escape && Control.ModifierKeys == Keys.Control)
                {
                    return 1;
                }

                if (MyKeyBoardHookStruct.vkCode == (int)Keys.Escape && Control.ModifierKeys == Keys.Alt)
                {
                    return 1;
                }
                if (MyKeyBoardHookStruct.vkCode == (int)Keys.F4 && Control.ModifierKeys == Keys.Alt)
                {
                    return 1;
                }
                if (MyKeyBoardHookStruct.vkCode == (int)Keys.Tab && Control.ModifierKeys == Keys.Alt)
                {
                    return 1;
                }

                if (MyKeyBoardHookStruct.vkCode == (int)Keys.Escape && Control.ModifierKeys == (Keys.Shift | Keys.Control))
                {
                    return 1;
                }

                if (MyKeyBoardHookStruct.vkCode == (int)Keys.Space && Control.ModifierKeys == Keys.Alt)
                {
                    return 1;
                }
                if (MyKeyBoardHookStruct.vkCode == 241)
                {
                    return 1;
                }

                if (MyKeyBoardHookStruct.vkCode == (int)Keys.LWin)
                {
                    return 1;
                }
                if (MyKeyBoardHookStruct.vkCode == (int)Keys.RWin)
                {
                    return 1;
                }

                if (Control.ModifierKeys == (Keys.RButton | Keys.MButton | Keys.Back | Keys.Space | Keys.Control | Keys.Alt))
                {
                    return 1;
                }

                // While Ctrl and Shift are held with no other modifier, every key is dropped, not
                // only Escape.
                if (Control.ModifierKeys == (Keys.Shift | Keys.Control))
                {
                    return 1;
                }
            }
            // Keys not matched above are forwarded with the stored handle, so later hooks still
            // see them.
            return BanShortcuts.CallNextHookEx(hHook, nCode, wParam, lParam);
        }
    }
}
