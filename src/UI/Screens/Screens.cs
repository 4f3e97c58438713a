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
    }

    public class NewPatientScreen : ScreenBase { public NewPatientScreen() : base("NewPatient") { } }
    public class LocalScreen : ScreenBase { public LocalScreen() : base("Local") { } }
    public class WorklistScreen : ScreenBase { public WorklistScreen() : base("Worklist") { } }
    public class RemoteScreen : ScreenBase { public RemoteScreen() : base("Remote") { } }
    public class ExamScreen : ScreenBase { public ExamScreen() : base("Exam") { } }
    public class ProcessScreen : ScreenBase { public ProcessScreen() : base("Process") { } }
    public class ReviewScreen : ScreenBase { public ReviewScreen() : base("Review") { } }
    public class PrintScreen : ScreenBase { public PrintScreen() : base("Print") { } }
    public class StitchScreen : ScreenBase { public StitchScreen() : base("Stitch") { } }
    public class SystemScreen : ScreenBase { public SystemScreen() : base("System") { } }
}
