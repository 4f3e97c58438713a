using System.Windows.Forms;

namespace Belrorel.Library.MiniControl
{
    /// <summary>
    /// Tool tip of the console.
    /// </summary>
    public class MiniToolTip : ToolTip
    {
    }
}
