using System;
using System.IO;
using System.Reflection;
using Belrorel.Library.MVC;
using Belrorel.Library.DataAccessProvider;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Belrorel.Tests
{
    /// <summary>
    /// Points the database at a fresh file in a temp folder and puts the workflow back where a
    /// new process starts it; each test class that stores data calls Reset in its constructor.
    /// </summary>
    public static class TestEnvironment
    {
        public static string Folder { get; private set; }

        public static void Reset()
        {
            Folder = Path.Combine(Path.GetTempPath(), "belrorel-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            DrocDataAccessProvider.DatabasePath = Path.Combine(Folder, "test.db");
            // The workflow as a new process has it: in the first screen's state, no switch made.
            WorkFlow.CurrentState = "NewPatient";
            typeof(MessageExchange).GetField("_skipTag", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, string.Empty);
        }
    }
}
