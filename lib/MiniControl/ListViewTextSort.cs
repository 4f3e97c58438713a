using System;
using System.Collections;
using System.Windows.Forms;

namespace Belrorel.Library.MiniControl
{
    /// <summary>
    /// Orders list view rows by the text of one column, case-insensitively, in the given order.
    /// MiniListView.SetSortManager makes one for the sorted column.
    /// </summary>
    public class ListViewTextSort : IComparer
    {
        private readonly int m_Column;
        private readonly SortOrder m_Order;

        public ListViewTextSort(int column, SortOrder order)
        {
            m_Column = column;
            m_Order = order;
        }

        public int Compare(object x, object y)
        {
            int result = string.Compare(GetText(x as ListViewItem), GetText(y as ListViewItem), StringComparison.CurrentCultureIgnoreCase);
            return m_Order == SortOrder.Descending ? -result : result;
        }

        private string GetText(ListViewItem item)
        {
            if (item == null || m_Column < 0 || m_Column >= item.SubItems.Count)
            {
                return string.Empty;
            }
            return item.SubItems[m_Column].Text;
        }
    }
}
