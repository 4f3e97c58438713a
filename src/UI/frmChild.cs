using System;
using System.Windows.Forms;
using Belrorel.Library.CommonLib.Framework.PlugIn;

namespace Belrorel.Library.MVC.UI
{
    /// <summary>
    /// One screen of the main window: an MDI child whose Text is the screen id and whose only
    /// control is the screen's UserControl, created from the type the layout names.
    /// </summary>
    public class frmChild : Form
    {
        public frmChild(ScreenInfo info)
        {
            Info = info;
            Text = info.ScreenId;
            // MessageFilter blocks input to a child whose name lacks the current state.
            Name = "frmChild_" + info.ScreenId;
            FormBorderStyle = FormBorderStyle.None;
            ControlBox = false;
            ShowInTaskbar = false;
            Type type = typeof(frmChild).Assembly.GetType(info.ControlTypeName) ?? Type.GetType(info.ControlTypeName, true);
            Screen = (Control)Activator.CreateInstance(type);
            Screen.Dock = DockStyle.Fill;
            Controls.Add(Screen);
        }

        public ScreenInfo Info { get; private set; }

        public Control Screen { get; private set; }
    }
}
