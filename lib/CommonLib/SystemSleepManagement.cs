using System.Runtime.InteropServices;

namespace Belrorel.Library.CommonLib
{
    /// <summary>
    /// Keeps Windows from sleeping during an exam (SetThreadExecutionState, a Windows call). The
    /// state belongs to the calling thread, so PreventSleep and ResotreSleep are called from the
    /// same thread.
    /// </summary>
    public static class SystemSleepManagement
    {
        private const uint ES_SYSTEM_REQUIRED = 0x00000001;
        private const uint ES_DISPLAY_REQUIRED = 0x00000002;
        private const uint ES_CONTINUOUS = 0x80000000;

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern uint SetThreadExecutionState(uint esFlags);

        /// <summary>
        /// Blocks system sleep until ResotreSleep; with includeDisplay the display stays on too.
        /// </summary>
        public static void PreventSleep(bool includeDisplay)
        {
            uint flags = ES_CONTINUOUS | ES_SYSTEM_REQUIRED;
            if (includeDisplay)
            {
                flags |= ES_DISPLAY_REQUIRED;
            }
            SetThreadExecutionState(flags);
        }

        /// <summary>
        /// Lets the system sleep again.
        /// </summary>
        public static void ResotreSleep()
        {
            SetThreadExecutionState(ES_CONTINUOUS);
        }
    }
}
