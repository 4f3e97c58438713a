using System;
using System.Drawing;
using System.Windows.Forms;

namespace Belrorel.Library.MVC.UI.Screens
{
    /// <summary>
    /// A screen of the console with its title; the workflow plug-in hands it the body of the
    /// switch that brought it forward.
    /// </summary>
    public class ScreenBase : UserControl, IScreen
    {
        protected readonly Label m_LblTitle = new Label { Dock = DockStyle.Top, Height = 36, TextAlign = ContentAlignment.MiddleLeft };

        protected ScreenBase(string title)
        {
            Name = title;
            BackColor = Color.FromArgb(48, 48, 48);
            ForeColor = Color.White;
            m_LblTitle.Text = "  " + title;
            m_LblTitle.Font = new Font(Font.FontFamily, 14F, FontStyle.Bold);
            Controls.Add(m_LblTitle);
        }

        /// <summary>
        /// The last body handed in, kept for the screen's controls.
        /// </summary>
        public object Body { get; private set; }

        public virtual void OnEnter(string fromScreen, object body)
        {
            Body = body;
        }

        /// <summary>
        /// Shows a text of DROCUMResource, formatted with the arguments, in the console's message
        /// box; false when it was not answered with OK.
        /// </summary>
        protected bool ShowMessage(string resourceKey, params object[] args)
        {
            string text = ConfigManager.DROCUMResource[resourceKey] ?? resourceKey;
            return MsgBox.ShowOk(this, args.Length == 0 ? text : string.Format(text, args), Name);
        }

        /// <summary>
        /// Runs one job of the screen. A workflow rule that the agents raise (BusinessException)
        /// stops it and shows its text: DROCUMResource "MsgBox_{exception type}", else the
        /// exception's own message. False when the job was stopped.
        /// </summary>
        protected bool RunJob(Action job)
        {
            try
            {
                job();
                return true;
            }
            catch (BusinessException ex)
            {
                Loggers.LogForWorkFlow.info(string.Format("{0}: {1}", Name, ex.GetType().Name), "Screen");
                string key = "MsgBox_" + ex.GetType().Name;
                MsgBox.ShowOk(this, ConfigManager.DROCUMResource[key] ?? ex.Message, Name);
                return false;
            }
        }
    }
}
