using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Belrorel.Library.MVC;
using Belrorel.Library.MVC.UI;

namespace Belrorel.Tests
{
    /// <summary>
    /// Answers the modal dialogs that a job opens, as a user would, and keeps what they showed.
    /// </summary>
    public static class Dialogs
    {
        /// <summary>
        /// Runs the action; each modal dialog that opens meanwhile is answered by clicking its
        /// button of that name (else closed with Cancel). Returns the texts of the dialogs' labels.
        /// </summary>
        public static List<string> Answer(Action action, string buttonName = "m_BtnOk")
        {
            var texts = new List<string>();
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // The wait dialog (FrmWait) is left alone: it closes itself when its job ends.
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && !(f is FrmWait)).ToList())
                {
                    texts.AddRange(Labels(form).Select(l => l.Text).Where(t => !string.IsNullOrEmpty(t)));
                    Button button = form.Controls.Find(buttonName, true).OfType<Button>().FirstOrDefault();
                    Form answered = form;
                    Action answer = () =>
                    {
                        if (button != null)
                        {
                            button.PerformClick();
                        }
                        else
                        {
                            answered.DialogResult = DialogResult.Cancel;
                        }
                    };
                    // A dialog that a worker thread opened is answered on its own thread.
                    if (form.InvokeRequired)
                    {
                        form.BeginInvoke(answer);
                    }
                    else
                    {
                        answer();
                    }
                }
            };
            timer.Start();
            try
            {
                action();
                Application.DoEvents();
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
            }
            return texts;
        }

        /// <summary>
        /// The licence alert comes once a process, some seconds after the first start, and holds
        /// every other window until it is acknowledged: waits for it (unless it has been) and
        /// clicks its OK once the countdown enables it, as the user does.
        /// </summary>
        public static void AcknowledgeLicenceAlert()
        {
            FieldInfo monitoring = typeof(DogMoniterTask).GetField("isContinue", BindingFlags.NonPublic | BindingFlags.Instance);
            bool coming = (bool)monitoring.GetValue(DogMoniterTask.Instance);
            DateTime until = DateTime.Now.AddSeconds(60);
            while (DateTime.Now < until)
            {
                Form alert = Application.OpenForms.OfType<FrmTimerDialog>().FirstOrDefault(f => f.Visible && !f.IsDisposed);
                if (alert == null && !coming)
                {
                    return;
                }
                Button ok = alert == null ? null : alert.Controls.Find("m_BtnOK", true).OfType<Button>().FirstOrDefault();
                if (ok != null && ok.Enabled)
                {
                    alert.Invoke(new Action(ok.PerformClick));
                    coming = false;
                }
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
        }

        private static IEnumerable<Label> Labels(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                if (child is Label)
                {
                    yield return (Label)child;
                }
                foreach (Label label in Labels(child))
                {
                    yield return label;
                }
            }
        }
    }
}
