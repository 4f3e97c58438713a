using System;
using System.IO;
using Belrorel.Library.DataAccessProvider;
using Belrorel.Library.MVC;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Belrorel.Tests
{
    /// <summary>
    /// Points the database at a fresh file in a temp folder; each test class that stores data
    /// calls Reset in its constructor.
    /// </summary>
    public static class TestEnvironment
    {
        public static string Folder { get; private set; }

        public static void Reset()
        {
            Folder = Path.Combine(Path.GetTempPath(), "belrorel-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            DrocDataAccessProvider.DatabasePath = Path.Combine(Folder, "test.db");
        }

        /// <summary>
        /// Before a test starts the program: a fresh licence monitor, as a new process has (its
        /// thread starts once), held back as during an exam, so that its alert (which another
        /// thread raises some seconds later) does not cover the dialogs of the tests that follow.
        /// The licence checks themselves still refuse.
        /// </summary>
        public static void NewLicenceMonitor()
        {
            ConfigManager.SetAPPPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "conf") + Path.DirectorySeparatorChar);
            DogMoniterTask.Instance = null;
            DogMoniterTask.Instance.IsInExam = true;
        }
    }
}
