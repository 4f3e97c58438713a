/*
 * Runs a workflow command on the main window's thread: it splits the command into its from and to
 * screen names, finds the open frmChild with the matching Text, and makes that screen current
 * before passing it the body.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Belrorel.Library.CommonLib.Framework.PlugIn;
using Belrorel.Library.MVC.UI.Screens;

namespace Belrorel.Library.MVC.UI
{
    /// <summary>
    /// The workflow plug-in: runs "On{From}To{To}" by bringing the To screen forward, making it the
    /// current state and handing it the body.
    /// </summary>
    public class WorkflowPlugin : IPlugExecutor
    {
        private const string strLogSource = "WorkflowPlugin";

        public void Execute(string command, object body)
        {
            Form main = WorkFlow.MainForm;
            if (main != null && main.InvokeRequired)
            {
                // Invoke waits until the call has run again on the UI thread, so the caller sees
                // the switch as finished.
                main.Invoke(new Action(() => Execute(command, body)));
                return;
            }
            // The last "To" splits the name; "OnExamToProcess" gives to = 6, fromKey = "Exam",
            // toKey = "Process". A command without "To" gives -1 and Substring throws.
            int to = command.LastIndexOf("To", StringComparison.Ordinal);
            string fromKey = command.Substring(2, to - 2);
            string toKey = command.Substring(to + 2);
            frmChild child = Application.OpenForms.OfType<frmChild>()
                .FirstOrDefault(f => string.Equals(f.Text.Trim(), toKey.Trim(), StringComparison.OrdinalIgnoreCase));
            if (child == null)
            {
                Loggers.LogForWorkFlow.warn(string.Format("No screen for {0}", command), strLogSource);
                return;
            }
            // Set before Activate because frmMain shows CurrentState in its status bar when an MDI
            // child is activated, and before OnEnter so the screen sees the new state.
            WorkFlow.CurrentState = child.Info.ScreenId;
            child.Opacity = 1d;
            child.BringToFront();
            child.Activate();
            IScreen screen = child.Screen as IScreen;
            if (screen != null)
            {
                screen.OnEnter(fromKey, body);
            }
            Loggers.LogForWorkFlow.info(string.Format("{0} done, state {1}", command, WorkFlow.CurrentState), strLogSource);
        }
    }
}
