using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Belrorel.Library.MVC;
using Belrorel.Library.MVC.UI;
using Xunit;

namespace Belrorel.Tests.Start
{
    /// <summary>
    /// The whole program (Program.Start), started once for the tests of the "Program" collection:
    /// a process can start it only once (its licence monitor and queue listeners start once).
    /// With no dongle the licence monitor raises its alert some seconds after the start, which
    /// holds every screen until it is acknowledged, as a user does once its countdown has run.
    /// </summary>
    public class StartedProgram : IDisposable
    {
        public StartedProgram()
        {
            TestEnvironment.Reset();
            Main = Program.Start();
            bool acknowledged = false;
            DogMoniterTask.Instance.BtnClick += obj => acknowledged = true;
            WaitFor(() =>
            {
                foreach (FrmTimerDialog alert in Application.OpenForms.OfType<FrmTimerDialog>().ToList())
                {
                    Button ok = (Button)alert.Controls.Find("m_BtnOK", true).Single();
                    if (ok.Enabled)
                    {
                        alert.Invoke(new Action(ok.PerformClick));
                    }
                }
                return acknowledged;
            });
        }

        public frmMain Main { get; private set; }

        public void Dispose()
        {
            WorkFlow.Instance.StopServer();
            Main.Close();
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
