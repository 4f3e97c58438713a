using System.Windows.Forms;

namespace Belrorel.Library.MiniControl
{
    /// <summary>
    /// Form of the console's dialogs.
    /// </summary>
    public class MiniForm : Form
    {
    }
}
