using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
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
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                {
                    texts.AddRange(Labels(form).Select(l => l.Text).Where(t => !string.IsNullOrEmpty(t)));
                    Button button = form.Controls.Find(buttonName, true).OfType<Button>().FirstOrDefault();
                    if (button != null)
                    {
                        button.PerformClick();
                    }
                    else
                    {
                        form.DialogResult = DialogResult.Cancel;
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

        private static bool s_LicenceAlertAcknowledged;

        /// <summary>
        /// The licence monitor raises its alert once a process, about ten seconds after the first
        /// start, modal on its own thread; under Mono that disables every window until the alert
        /// is acknowledged. Waits for it once and clicks its OK when the count-down enables it.
        /// </summary>
        public static void AcknowledgeLicenceAlert()
        {
            DateTime end = DateTime.Now.AddSeconds(60);
            while (!s_LicenceAlertAcknowledged && DateTime.Now < end)
            {
                Form alert = Application.OpenForms.OfType<FrmTimerDialog>().FirstOrDefault(f => f.Visible);
                if (alert != null)
                {
                    Button ok = alert.Controls.Find("m_BtnOK", true).OfType<Button>().Single();
                    s_LicenceAlertAcknowledged = (bool)alert.Invoke(new Func<bool>(() =>
                    {
                        if (!ok.Enabled)
                        {
                            return false;
                        }
                        ok.PerformClick();
                        return true;
                    }));
                }
                Application.DoEvents();
                System.Threading.Thread.Sleep(100);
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
