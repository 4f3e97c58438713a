/*
 * Runs an external corrector executable on an image before printing and caches its output in a
 * subfolder of the workflow temp path. Correction returns the corrected file's path; on error or
 * when the corrector does not finish within five seconds, it returns the original path instead.
 * The static constructor creates the cache folder once, and ClearCache deletes the files in it.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Threading;

namespace Belrorel.Library.MVC
{
    /// <summary>
    /// 打印前执行特征化曲线校正，并做缓存
    /// </summary>
    public class PrintCorrection
    {
        #region cfg
        private const string strLogSource = "PrintCalibration";
        private static string destDir;
        #endregion

        /// <summary>
        /// 对图像进行打印特征化校正,返回校正后的图像文件全路径名
        /// </summary>
        /// <param name="inputFilename">需要校正的原始图像文件名(含路径)</param>
        public static string Correction(string inputFilename)
        {
            try
            {
                inputFilename.Replace(@"\\", @"\");
                var fileInfo = new FileInfo(inputFilename);
                // The output is named only after the input's file name, so inputs with the same
                // name from different folders map to the same cache file.
                string destFileName = string.Format("{0}{1}", destDir, fileInfo.Name);
                var pro = new Process();
                string runExePath = ConfigManager.AppStartPath + "PrinterCorrection.exe";//被执行对象
                // Quotes are stripped from both paths and then re-added around each one, so paths
                // containing spaces reach the corrector as single arguments.
                string arg =
                    string.Format
                    (
                        " -t {0} -i \"{1}\" -o \"{2}\""//参数格式特征化
                        , "GAMMA"               //类型
                        , inputFilename.Replace("\"", "")         //原文件
                        , destFileName.Replace("\"", "")          //新文件
                    );
                pro.StartInfo = new ProcessStartInfo(runExePath, arg);
                // Old output is deleted before the start, so the later File.Exists check succeeds
                // only for a file written by this run.
                if (File.Exists(destFileName))
                {
                    File.Delete(destFileName);
                }
                pro.Start();
                var dt = DateTime.Now;
                while (true)
                {
                    // Waits for the corrector to exit and the file to exist, so it is fully
                    // written when returned.
                    if (pro.HasExited && File.Exists(destFileName))
                    {
                        break;
                    }
                    else
                    {
                        // The deadline is 5 seconds after the start. Checks run every 50 ms, about
                        // 100 in all, and on timeout the original path is returned.
                        if (DateTime.Now >= dt.AddSeconds(5))
                        {
                            Loggers.LogForWorkFlow.debug(string.Format("PrinterCorrection failed;filename:{0}", inputFilename), strLogSource);
                            return inputFilename;
                        }
                        Thread.Sleep(50);
                    }
                }

                return destFileName;
            }
            catch (Exception e)
            {
                Loggers.LogForException.error(e.Message, strLogSource);
                return inputFilename;
            }
        }

        static PrintCorrection()
        {
            // The path ends with a separator, so Correction can append the file name to destDir
            // directly.
            destDir = Path.Combine(WorkFlow.Instance.AppSysTempPath, "PrintCorrectionCache") + Path.DirectorySeparatorChar;
            if (!Directory.Exists(destDir))
            {
                Directory.CreateDirectory(destDir);
            }  
        }

        /// <summary>
        /// 清除缓存
        /// </summary>
        /// <remarks>
        /// 调用时，不应该存在当前正在读取的文件,否则会抛出异常
        /// 外部调用时，应自己保证其他线程不会读取此方法要清除的文件
        /// </remarks>
        public static bool ClearCache()
        {
            // Only files directly in the cache folder are deleted. A file that cannot be deleted
            // is logged and skipped, and the result is false if any deletion failed.
            string[] dirs = Directory.GetFiles(destDir);
            bool isSuccess = true;
            foreach (string dir in dirs)
            {
                try
                {
                    File.Delete(dir);
                }
                catch (Exception e)
                {
                    isSuccess = false;
                    Loggers.LogForException.error(e.Message,strLogSource);
                }
            }
            return isSuccess;
        }
    }
}
