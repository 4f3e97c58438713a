using System.Windows.Forms;

namespace Belrorel.Library.MiniControl
{
    /// <summary>
    /// List box of the console.
    /// </summary>
    public class MiniListBox : ListBox
    {
    }
}
