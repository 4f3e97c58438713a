/*
 * Drives the console's background work: the status bar's warning window, the reloading of the
 * system settings when their file changes, and the purge of expired log files. Tests that need the
 * main form call Start themselves, so Dispose stops a form only if one was started, and the log
 * test runs with no form at all. WaitFor pumps the message loop between polls, because
 * notifications and file-change handling reach the console through it. It fails the test once its
 * time runs out.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Belrorel.Library.MVC;
using Belrorel.Library.MVC.UI;
using Belrorel.Tests.Start;
using Xunit;

namespace Belrorel.Tests.Workflow
{
    /// <summary>
    /// What the console does besides the screens: the warning window of the status bar, the
    /// settings read again when their file changes, the expired logs removed.
    /// </summary>
    public class HousekeepingTests : IDisposable
    {
        /// <summary>
        /// Stays null in any test that never calls Start, which Dispose checks before stopping.
        /// </summary>
        private frmMain m_Main;

        private void Start()
        {
            m_Main = StartedProgram.Start();
        }

        public void Dispose()
        {
            if (m_Main != null)
            {
                StartedProgram.Stop(m_Main);
            }
        }

        /// <summary>
        /// The condition is checked before the clock, so one that already holds returns at once;
        /// otherwise it polls every 20 ms with DoEvents in between.
        /// </summary>
        private static void WaitFor(Func<bool> condition, int seconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.Elapsed.TotalSeconds < seconds, "timed out");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        private static TextBox WarningText()
        {
            // Single fails the test if no warning window or more than one is open, which lets the
            // second-click check below prove that the window is reused.
            FrmWarningError window = Application.OpenForms.OfType<FrmWarningError>().Single();
            return (TextBox)window.Controls.Find("m_TxtWarningErrorContent", true).Single();
        }

        [Fact]
        public void TheWarningButtonShowsTodaysErrorsAndTheTextsNtWarningErrorSends()
        {
            Start();
            // The Guid suffix makes the text unique, so it cannot match an error logged earlier
            // the same day by another run.
            string error = "Generator fault " + Guid.NewGuid().ToString("N");
            Loggers.LogForError.error(error, "HW");
            Button warnings = (Button)m_Main.Controls.Find("m_BtnWarningError", true).Single();

            // The first click opens the window, filled from the day's error log.
            warnings.PerformClick();
            Application.DoEvents();
            Assert.Contains(error, WarningText().Text);

            // A second click keeps the one window and its mediator.
            warnings.PerformClick();
            Application.DoEvents();
            MyFacade.getInstance().SendNotification("NT_WarningError", "Tube temperature high");
            // Equal rather than Contains shows that the notification's text replaces the window's
            // content instead of being added to it.
            Assert.Equal("Tube temperature high", WarningText().Text);

            Application.OpenForms.OfType<FrmWarningError>().Single().Close();
            // Closing the window also removes its mediator, which is registered under the form's
            // full type name.
            Assert.Null(MyFacade.getInstance().RetrieveMediator(typeof(FrmWarningError).Namespace + ".FrmWarningError"));
        }

        [Fact]
        public void ASettingsFileChangedWhileTheConsoleRunsIsReadAgain()
        {
            // The console watches the folder it runs from: here the tests' folder, not the test
            // host's (and only in this test, so that no other test's settings writes are seen).
            string startPath = ConfigManager.AppStartPath;
            // This is set before Start so that the console's file watcher looks at the tests' conf
            // folder.
            ConfigManager.AppStartPath = AppDomain.CurrentDomain.BaseDirectory;
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "conf", "SystemConfig.xml");
            // The original text is kept so that the finally block restores the file even after a
            // timeout, leaving 30 for any later reader.
            string original = File.ReadAllText(file);
            try
            {
                Start();
                Assert.Equal("30", ConfigManager.SystemConfig["LogKeptDays"]);
                // Only the exact attribute pair is replaced; if the file did not hold value 30,
                // nothing would change and the wait below would time out.
                File.WriteAllText(file, original.Replace("key=\"LogKeptDays\" value=\"30\"", "key=\"LogKeptDays\" value=\"45\""));
                WaitFor(() => ConfigManager.SystemConfig["LogKeptDays"] == "45", 10);
                // Writing the original back checks that a second change is also noticed, not just
                // the first.
                File.WriteAllText(file, original);
                WaitFor(() => ConfigManager.SystemConfig["LogKeptDays"] == "30", 10);
            }
            finally
            {
                File.WriteAllText(file, original);
                ConfigManager.AppStartPath = startPath;
            }
        }

        [Fact]
        public void ALogOlderThanTheKeptDaysIsRemovedAndANewerOneKept()
        {
            // Points the configuration at the tests' conf folder, so LogKeptDays below comes from
            // the tests' SystemConfig.
            ConfigManager.SetAPPPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "conf") + Path.DirectorySeparatorChar);
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log");
            Directory.CreateDirectory(folder);
            string old = Path.Combine(folder, "Old" + Guid.NewGuid().ToString("N") + ".log");
            string recent = Path.Combine(folder, "Recent" + Guid.NewGuid().ToString("N") + ".log");
            File.WriteAllText(old, "old");
            File.WriteAllText(recent, "recent");
            int keptDays = Convert.ToInt32(ConfigManager.SystemConfig["LogKeptDays"]);
            // With 30 kept days, for example, the old file is dated 31 days back and the recent
            // one 29, one day on either side of the limit.
            File.SetLastWriteTime(old, DateTime.Now.AddDays(-keptDays - 1));
            File.SetLastWriteTime(recent, DateTime.Now.AddDays(-keptDays + 1));
            try
            {
                // The purge runs on its own thread, first 30 seconds after the start.
                new Thread(new CommonMessageAgent(null, null, null, null).TsDeleteExpireLogFiles) { IsBackground = true }.Start();
                // The 45-second wait covers the 30-second delay before the first purge.
                WaitFor(() => !File.Exists(old), 45);
                Assert.True(File.Exists(recent));
            }
            finally
            {
                // File.Delete does nothing for a missing file, so this cleanup also works after
                // the purge has removed the old file.
                File.Delete(old);
                File.Delete(recent);
            }
        }
    }
}
