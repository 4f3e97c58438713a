using System;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace Belrorel.Library.MVC
{
    public class SysAPI
    {
        /// <summary>
        /// function with p/invoke declaration defined in the class
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern int SetProcessWorkingSetSize(IntPtr process, int minSize, int maxSize);

        [DllImport("kernel32.dll", EntryPoint = "SetProcessWorkingSetSize")]
        private static extern int SetProcessWorkingSetSizePtr(IntPtr process, IntPtr minSize, IntPtr maxSize);

        /// <summary>
        /// call this method on your app idle event (Application.Idle += ...)
        /// Example：WINFORM中.执行此函数，可使进程内存回收,这样才不会使进程所活占内存不断增大.
        /// 为了提升性能还可以把进程里所使用的内存定期回收,从而会使内存泄漏问题表面化.相当于系统的垃圾回收站的作用.
        /// </summary>
        public static void ClearMemory()
        {
            // Finalizers run only after a collection finds the objects. Waiting for them lets the
            // trim below release the memory they freed.
            GC.Collect();
            GC.WaitForPendingFinalizers();

            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                // Passing -1 for both sizes asks Windows to trim the working set. Pages move out
                // of RAM without being freed, so later access can page them back in.
                SetProcessWorkingSetSizePtr(Process.GetCurrentProcess().Handle, new IntPtr(-1), new IntPtr(-1));
            }
        }
    }
}//end of namespace Belrorel.Library.MVC
