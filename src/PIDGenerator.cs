/*
 * Supplies patient IDs for automatic registration through a generator chosen once in the static
 * constructor. When AutoGenNumber is yes, PIDGenAsc hands out the stored CurrentNumber, and saving
 * a used ID stores that ID plus one; otherwise PIDGenEmpty yields empty IDs and saves nothing.
 */
using System;

namespace Belrorel.Library.MVC
{
    public class PIDGen
    {
        private static readonly PIDGenerator PidGenerator;

        static PIDGen()
        {
            // The config is read only once per process, so changing AutoGenNumber later has no
            // effect until restart.
            if (ConfigManager.AutoRegistConf["AutoGenNumber"].Ex_IsYes())
            {
                PidGenerator = new PIDGenAsc();
            }
            else
            {
                PidGenerator = new PIDGenEmpty();
            }
        }

        public static string GetPID()
        {
            if (PidGenerator == null)
            {
                return string.Empty;
            }
            return PidGenerator.GetPID();
        }

        public static void SavePID(string pid)
        {
            if (PidGenerator != null)
            {
                PidGenerator.SavePID(pid);
            }
        }
    }

    public abstract class PIDGenerator
    {
        public abstract string GetPID();

        public abstract void SavePID(string pid);
    }

    public class PIDGenEmpty : PIDGenerator
    {
        public override string GetPID()
        {
            return string.Empty;
        }

        public override void SavePID(string pid)
        {
        }
    }

    public class PIDGenAsc : PIDGenerator
    {
        public override string GetPID()
        {
            int num = 0;
            // A missing or non-numeric CurrentNumber leaves num at 0, so the first ID is "0".
            Int32.TryParse(ConfigManager.AutoRegistConf["CurrentNumber"], out num);
            return num.ToString();
        }

        public override void SavePID(string pid)
        {
            try
            {
                // The next ID is derived from the saved one rather than from the config: saving
                // "41" stores "42". A non-numeric pid is logged and nothing is written.
                int num = Convert.ToInt32(pid);
                num++;
                ConfigManager.AutoRegistConf["CurrentNumber"] = num.ToString();
                ConfigManager.SaveAutoRegistConf();
            }
            catch
            {
                Loggers.LogForException.error(string.Format("Save PID error: {0}", pid), "PIDGenerator");
            }
        }
    }
}
