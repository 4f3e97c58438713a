// Stand-in for ExportRecord.exe, the export program that CommonMethods.ExportFiles starts from
// Tools/ beside the console. It is a stand-in, not that program: it takes the export folder and
// the "|"-joined image files as the console passes them and copies the files into the folder.
using System;
using System.IO;

namespace ExportRecord
{
    public static class Program
    {
        /// <summary>
        /// args[0]: the export folder; args[1]: the files, joined with "|". Returns the number of
        /// files that could not be copied.
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("Usage: ExportRecord <folder> <file|file|...>");
                return -1;
            }
            Directory.CreateDirectory(args[0]);
            int failed = 0;
            foreach (string file in args[1].Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
            {
                try
                {
                    File.Copy(file, Path.Combine(args[0], Path.GetFileName(file)), true);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine("{0}: {1}", file, ex.Message);
                    failed++;
                }
            }
            return failed;
        }
    }
}
