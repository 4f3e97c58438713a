using System.Windows.Forms;

namespace Belrorel.Library.MiniControl
{
    /// <summary>
    /// Column of a MiniListView. OwnerDraw lets the list draw its header in the header colours;
    /// ImageOnRight puts the header image (ImageIndex) right of the text instead of left.
    /// </summary>
    public class MyColumn : ColumnHeader
    {
        public MyColumn()
        {
            OwnerDraw = true;
        }

        public bool OwnerDraw { get; set; }

        public bool ImageOnRight { get; set; }
    }
}
