using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Belrorel.Library.CommonLib
{
    /// <summary>
    /// user32/advapi32 calls used by the console: key strokes, window messages, shut-down
    /// (Windows calls). Where there is no user32 (Mono on Linux), key strokes, the visibility
    /// of a window and the release of the mouse capture are served within this program.
    /// </summary>
    public static class Win32Api
    {
        private const uint KEYEVENTF_KEYUP = 0x2;
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_KEYUP = 0x0101;
        private const int WM_CHAR = 0x0102;
        /// <summary>The characters of the punctuation keys (US layout), unshifted and shifted.</summary>
        private const string OemCharacters = "`~-_=+\\|;:'\"[{]},<.>/?";
        private static readonly Keys[] OemKeys =
        {
            Keys.Oemtilde, Keys.OemMinus, Keys.Oemplus, Keys.OemPipe, Keys.OemSemicolon, Keys.OemQuotes,
            Keys.OemOpenBrackets, Keys.OemCloseBrackets, Keys.Oemcomma, Keys.OemPeriod, Keys.OemQuestion
        };
        private static readonly bool m_HasUser32 = Environment.OSVersion.Platform == PlatformID.Win32NT;
        private static readonly HashSet<Keys> m_HeldModifiers = new HashSet<Keys>();

        [DllImport("user32.dll", EntryPoint = "keybd_event")]
        private static extern void User32KeybdEvent(byte bVk, byte bScan, uint dwFlags, UIntPtr dwExtraInfo);

        [DllImport("user32.dll", EntryPoint = "IsWindowVisible")]
        private static extern bool User32IsWindowVisible(int hWnd);

        [DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
        private static extern bool User32ReleaseCapture();

        /// <summary>
        /// Presses (dwFlags 0) or releases (KEYEVENTF_KEYUP) a key as if it was typed: it goes to the
        /// control with the keyboard focus. Without user32 the key goes to the focused control of
        /// this program as its key messages; Shift, Ctrl and Alt pressed before apply to it.
        /// </summary>
        public static void keybd_event(byte bVk, byte bScan, uint dwFlags, UIntPtr dwExtraInfo)
        {
            if (m_HasUser32)
            {
                User32KeybdEvent(bVk, bScan, dwFlags, dwExtraInfo);
                return;
            }

            Keys key = (Keys)bVk;
            bool up = (dwFlags & KEYEVENTF_KEYUP) != 0;
            if (key == Keys.ShiftKey || key == Keys.ControlKey || key == Keys.Menu)
            {
                if (up)
                {
                    m_HeldModifiers.Remove(key);
                }
                else
                {
                    m_HeldModifiers.Add(key);
                }
                return;
            }

            Control target = null;
            foreach (Form form in Application.OpenForms)
            {
                target = FindControl(form, c => c.Focused);
                if (target != null)
                {
                    break;
                }
            }
            if (target == null)
            {
                return;
            }
            SendKeyMessage(target, up ? WM_KEYUP : WM_KEYDOWN, bVk);
            char character = KeyCharacter(key, m_HeldModifiers.Contains(Keys.ShiftKey));
            if (!up && character != '\0' && !m_HeldModifiers.Contains(Keys.ControlKey) && !m_HeldModifiers.Contains(Keys.Menu))
            {
                SendKeyMessage(target, WM_CHAR, character);
            }
        }

        /// <summary>
        /// Whether the window is shown; without user32, whether this program's control of that
        /// handle is visible.
        /// </summary>
        public static bool IsWindowVisible(int hWnd)
        {
            if (m_HasUser32)
            {
                return User32IsWindowVisible(hWnd);
            }
            Control control = Control.FromHandle(new IntPtr(hWnd));
            return control != null && control.Visible;
        }

        /// <summary>
        /// Releases the mouse capture; without user32, that of this program's control that holds it.
        /// </summary>
        public static bool ReleaseCapture()
        {
            if (m_HasUser32)
            {
                return User32ReleaseCapture();
            }
            foreach (Form form in Application.OpenForms)
            {
                Control captured = FindControl(form, c => c.Capture);
                if (captured != null)
                {
                    captured.Capture = false;
                }
            }
            return true;
        }

        private static Control FindControl(Control parent, Predicate<Control> match)
        {
            if (match(parent))
            {
                return parent;
            }
            foreach (Control child in parent.Controls)
            {
                Control found = FindControl(child, match);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        private static void SendKeyMessage(Control target, int msg, int wParam)
        {
            Message message = Message.Create(target.Handle, msg, new IntPtr(wParam), IntPtr.Zero);
            target.WindowTarget.OnMessage(ref message);
        }

        /// <summary>The character the key types, '\0' for a key that types none.</summary>
        private static char KeyCharacter(Keys key, bool shift)
        {
            if (key >= Keys.A && key <= Keys.Z)
            {
                char letter = (char)('a' + (key - Keys.A));
                return shift ? char.ToUpperInvariant(letter) : letter;
            }
            if (key >= Keys.D0 && key <= Keys.D9)
            {
                return shift ? ")!@#$%^&*("[key - Keys.D0] : (char)('0' + (key - Keys.D0));
            }
            int oem = Array.IndexOf(OemKeys, key);
            if (oem >= 0)
            {
                return OemCharacters[oem * 2 + (shift ? 1 : 0)];
            }
            switch (key)
            {
                case Keys.Space:
                    return ' ';
                case Keys.Return:
                    return '\r';
                case Keys.Back:
                    return '\b';
                case Keys.Tab:
                    return '\t';
                default:
                    return '\0';
            }
        }

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

        #region Power off

        private const uint EWX_POWEROFF = 0x00000008;
        private const uint EWX_FORCE = 0x00000004;
        private const uint TOKEN_QUERY = 0x0008;
        private const uint TOKEN_ADJUST_PRIVILEGES = 0x0020;
        private const uint SE_PRIVILEGE_ENABLED = 0x00000002;
        private const string SE_SHUTDOWN_NAME = "SeShutdownPrivilege";

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        private struct TokPriv1Luid
        {
            public int Count;
            public long Luid;
            public uint Attr;
        }

        [DllImport("kernel32.dll")]
        private static extern IntPtr GetCurrentProcess();

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool OpenProcessToken(IntPtr processHandle, uint desiredAccess, out IntPtr tokenHandle);

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern bool LookupPrivilegeValue(string systemName, string name, out long luid);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool AdjustTokenPrivileges(IntPtr tokenHandle, bool disableAll, ref TokPriv1Luid newState,
            int bufferLength, IntPtr previousState, IntPtr returnLength);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr handle);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool ExitWindowsEx(uint flags, uint reason);

        /// <summary>
        /// Turns the computer off: takes the shut-down privilege for this process, then asks
        /// Windows to power off, closing running programs. Returns false when Windows refuses.
        /// </summary>
        public static bool PowerOff()
        {
            IntPtr token;
            if (!OpenProcessToken(GetCurrentProcess(), TOKEN_ADJUST_PRIVILEGES | TOKEN_QUERY, out token))
            {
                return false;
            }
            try
            {
                TokPriv1Luid privilege = new TokPriv1Luid { Count = 1, Attr = SE_PRIVILEGE_ENABLED };
                if (!LookupPrivilegeValue(null, SE_SHUTDOWN_NAME, out privilege.Luid)
                    || !AdjustTokenPrivileges(token, false, ref privilege, 0, IntPtr.Zero, IntPtr.Zero))
                {
                    return false;
                }
            }
            finally
            {
                CloseHandle(token);
            }
            return ExitWindowsEx(EWX_POWEROFF | EWX_FORCE, 0);
        }

        #endregion
    }
}
