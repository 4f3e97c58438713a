using System;
using System.IO;
using Belrorel.Library.DataAccessProvider;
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
    }
}
