using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using Belrorel.Library.MVC;
using Belrorel.Library.MVC.UI;
using Xunit;

namespace Belrorel.Tests.Start
{
    /// <summary>
    /// The whole program (Program.Start) on a fresh database, for a test class (as a class fixture)
    /// or a test (Start/Stop). With no dongle the licence monitor raises its alert some seconds
    /// after the first start, which holds every screen until it is acknowledged, as a user does
    /// once its countdown has run.
    /// </summary>
    public class StartedProgram : IDisposable
    {
        public StartedProgram()
        {
            Main = Start();
        }

        public frmMain Main { get; private set; }

        public void Dispose()
        {
            Stop(Main);
        }

        public static frmMain Start()
        {
            TestEnvironment.Reset();
            // A stopped queue status listener keeps no handler: each start in this process takes
            // a new one, as a new process does.
            typeof(WorkFlow).Assembly.GetType("Belrorel.Library.MVC.QueueStatusListener").GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            frmMain main = Program.Start();
            Dialogs.AcknowledgeLicenceAlert();
            return main;
        }

        /// <summary>
        /// Stops the servers and closes the main window; the next start finds the workflow as a
        /// new process has it: on the first screen, no study in the exam, the standard variant,
        /// no settings watcher (each start adds its handler to the one it finds).
        /// </summary>
        public static void Stop(frmMain main)
        {
            WorkFlow.Instance.StopServer();
            main.Close();
            WorkFlow.CurrentState = "NewPatient";
            ExamAgent.Instance.CurrentWork = null;
            WorkFlow.Instance.CurrentVersionT = VersionType.Standard;
            ConfigManager.StopFileWatcher();
            FieldInfo instance = typeof(ConfigManager).GetField("Instance", BindingFlags.NonPublic | BindingFlags.Static);
            typeof(ConfigManager).GetField("m_FileWatcher", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(instance.GetValue(null), null);
        }

        /// <summary>
        /// Lets the window messages run until the condition holds (at most a minute).
        /// </summary>
        public static void WaitFor(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition() && watch.Elapsed < TimeSpan.FromMinutes(1))
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
            Assert.True(condition());
        }
    }

    [CollectionDefinition("Program")]
    public class ProgramCollection : ICollectionFixture<StartedProgram>
    {
    }
}
