using System.Drawing;
using System.Windows.Forms;

namespace Belrorel.Library.MVC
{
    /// <summary>
    /// The start-up window: the animated caption from SystemAgent and the status of the last
    /// start-up step. Status may be set from any thread and also when no window is shown.
    /// </summary>
    public class Splasher : Form
    {
        private static Splasher m_Instance;
        private static string m_Status = string.Empty;
        private readonly Label m_LblCaption = new Label { Dock = DockStyle.Top, Height = 40, TextAlign = ContentAlignment.MiddleCenter };
        private readonly Label m_LblStatus = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };

        private Splasher()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            Size = new Size(480, 160);
            BackColor = Color.Black;
            ForeColor = Color.White;
            Controls.Add(m_LblStatus);
            Controls.Add(m_LblCaption);
        }

        public static string Status
        {
            get { return m_Status; }
            set
            {
                m_Status = value;
                Loggers.LogForWorkFlow.info("Splash: " + value, "Splasher");
                SetText(m_Instance == null ? null : m_Instance.m_LblStatus, value);
            }
        }

        /// <summary>
        /// Shows the window and keeps its caption in step with the agent's animation.
        /// </summary>
        public static void ShowSplash(SystemAgent agent)
        {
            m_Instance = new Splasher();
            m_Instance.m_LblStatus.Text = m_Status;
            agent.SetStatusCaption += caption => SetText(m_Instance == null ? null : m_Instance.m_LblCaption, caption);
            m_Instance.Show();
            Application.DoEvents();
        }

        public static void CloseSplash()
        {
            Splasher splash = m_Instance;
            m_Instance = null;
            if (splash != null)
            {
                splash.Close();
            }
        }

        private static void SetText(Label label, string text)
        {
            if (label == null || label.IsDisposed)
            {
                return;
            }
            if (label.InvokeRequired)
            {
                label.BeginInvoke(new MethodInvoker(() => label.Text = text));
            }
            else
            {
                label.Text = text;
                label.Refresh();
            }
        }
    }
}
