/*
 * Starts the system on-screen keyboard process when none is running. It then waits for the
 * process's main window, moves that window to the requested rectangle and hands focus back to the
 * sender.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;
using System.Runtime.InteropServices;
using System.Linq;

namespace Belrorel.Library.MVC.UI
{
    public class WindowsVirtualKeyboardWrapper : IVirtualKeyboard
    {
        /// <summary>
        /// The private constructor makes this the only instance.
        /// </summary>
        public static readonly WindowsVirtualKeyboardWrapper Instance = new WindowsVirtualKeyboardWrapper();

        private WindowsVirtualKeyboardWrapper()
        {
            
        }

        private IntPtr _handle = IntPtr.Zero;

        private const string _procName = "osk";

        [DllImport("user32.dll", SetLastError = true)]
        static extern bool MoveWindow(IntPtr hWnd, int X, int Y, int nWidth, int nHeight, bool bRepaint);

        public void Display(Form parent, int left, int top, int width, int height, object sender)
        {            
            // A new process is started only when no process named "osk" exists. Disposing the
            // Process object does not stop the keyboard.
            if (!Process.GetProcessesByName(_procName).Any())
            {
                using (var proc = new Process())
                {
                    proc.StartInfo.FileName = "osk.exe";
                    proc.StartInfo.CreateNoWindow = true;
                    proc.Start();
                }
            }
            
            // The 1 s wait happens even when the keyboard was already running. After it, the loop
            // retries up to five times at 200 ms intervals (i = 5, 4, 3, 2, 1). In the worst case
            // that is 1 s plus 5 × 200 ms = 2 s, after which the method returns without moving the
            // window.
            Thread.Sleep(1000);
            for (int i = 5; Process.GetProcessesByName(_procName).Length==0 || Process.GetProcessesByName(_procName)[0].MainWindowHandle == IntPtr.Zero;)
            {
                if (i-- > 0)
                {
                    Thread.Sleep(200);
                }
                else
                {
                    return;
                }
            }
            // Only the first matching process is used.
            _handle = Process.GetProcessesByName(_procName)[0].MainWindowHandle;
            MoveWindow(_handle, left, top, width, height, true);

            var control = sender as Control;
            // Senders that are not a Control are ignored.
            if (control != null) { control.Focus(); }

        }

        public void CloseWindow()
        {
            // CloseMainWindow only asks each "osk" process to close its window; the process is not
            // killed.
            Process.GetProcessesByName(_procName).ToList().ForEach(p => p.CloseMainWindow());
        }
    }
}
