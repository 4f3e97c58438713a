using System;
using System.Collections;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Belrorel.Library.MiniControl
{
    /// <summary>
    /// List view of the console. With OwnerDraw it draws the header in HeaderBackColor (and the
    /// header images) with HeadTextColor, the rows alternately in ItemNormalBackColor and
    /// ItemAlternBackColor, the selected rows in SelectedRowBackColor/SelectedRowForeColor and
    /// the cell lines in GridColor; an empty colour falls back to the list's or the system's own.
    /// SetSortManager sorts the rows by a clicked column.
    /// </summary>
    public class MiniListView : ListView
    {
        #region Fields

        private bool m_AutoConfig = true;
        private bool m_Configured;
        private Type[] m_SortComparerTypes;
        private int m_SortColumn = -1;
        private SortOrder m_SortOrder = SortOrder.None;
        private byte m_IncreaseHeaderHeight;
        private HeaderWindow m_HeaderWindow;

        #endregion

        public MiniListView()
        {
            HeaderBackColor = SystemColors.Control;
            HeadTextColor = SystemColors.ControlText;
            GridColor = Color.Empty;
            DoubleBuffered = true;
        }

        #region Properties

        public bool AutoConfig
        {
            get { return m_AutoConfig; }
            set { m_AutoConfig = value; }
        }

        /// <summary>
        /// When true the system draws header and rows; the colour properties are not used.
        /// </summary>
        public bool DefaultCustomDraw { get; set; }

        /// <summary>
        /// When true the row draws its text in the row colours in the views without columns
        /// (List, icons, Tile); when false the system draws those views. Details rows are always
        /// drawn column by column.
        /// </summary>
        public bool DrawFirstColumnText { get; set; }

        /// <summary>
        /// When true every column header is drawn in the header colours; when false only the
        /// MyColumn headers whose OwnerDraw is set, the others by the system.
        /// </summary>
        public bool FullyCustomHeader { get; set; }

        public Color GridColor { get; set; }

        public Color HeadTextColor { get; set; }

        public Color HeaderBackColor { get; set; }

        /// <summary>
        /// One image stretched over the whole header; each column header shows its part of it.
        /// </summary>
        public Image HeaderBackGroundImage { get; set; }

        /// <summary>
        /// Image stretched over each column header.
        /// </summary>
        public Image HeaderBackImage { get; set; }

        /// <summary>
        /// Images of the column headers (ColumnHeader.ImageIndex); SmallImageList when not set.
        /// </summary>
        public ImageList HeaderImageList { get; set; }

        /// <summary>
        /// Pixels added to the header's own height (Windows header control only), taken at its
        /// next layout.
        /// </summary>
        public byte IncreaseHeaderHeight
        {
            get { return m_IncreaseHeaderHeight; }
            set { m_IncreaseHeaderHeight = value; }
        }

        public Color ItemAlternBackColor { get; set; }

        public Color ItemNormalBackColor { get; set; }

        public Color RowForeColor { get; set; }

        public Color SelectedRowBackColor { get; set; }

        public Color SelectedRowForeColor { get; set; }

        #endregion

        #region Sorting

        /// <summary>
        /// Sets one comparer type per column (a type with a constructor (int column, SortOrder
        /// order) implementing IComparer, e.g. ListViewTextSort) and sorts by sortColumn in
        /// sortOrder; -1 or SortOrder.None leaves the rows unsorted. A click on a column header then
        /// sorts by that column, a second click reverses the order.
        /// </summary>
        public void SetSortManager(Type[] comparerTypes, int sortColumn, SortOrder sortOrder)
        {
            m_SortComparerTypes = comparerTypes;
            m_SortColumn = sortColumn;
            m_SortOrder = sortOrder;
            ApplySort();
        }

        protected override void OnColumnClick(ColumnClickEventArgs e)
        {
            if (m_SortComparerTypes != null)
            {
                if (e.Column == m_SortColumn && m_SortOrder == SortOrder.Ascending)
                {
                    m_SortOrder = SortOrder.Descending;
                }
                else
                {
                    m_SortColumn = e.Column;
                    m_SortOrder = SortOrder.Ascending;
                }
                ApplySort();
            }
            base.OnColumnClick(e);
        }

        private void ApplySort()
        {
            if (m_SortComparerTypes == null || m_SortColumn < 0 || m_SortColumn >= m_SortComparerTypes.Length
                || m_SortComparerTypes[m_SortColumn] == null || m_SortOrder == SortOrder.None)
            {
                ListViewItemSorter = null;
            }
            else
            {
                // Setting the sorter sorts the rows at once.
                ListViewItemSorter = (IComparer)Activator.CreateInstance(m_SortComparerTypes[m_SortColumn], m_SortColumn, m_SortOrder);
            }
            Invalidate(true);
        }

        #endregion

        #region Drawing

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (m_AutoConfig && m_Configured == false)
            {
                m_Configured = true;
                MiniStyleLookup.Apply<MiniControlStyle>(this);
            }
        }

        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
        {
            MyColumn column = e.Header as MyColumn;
            bool custom = FullyCustomHeader || (column != null && column.OwnerDraw);
            if (DefaultCustomDraw || custom == false)
            {
                e.DrawDefault = true;
                base.OnDrawColumnHeader(e);
                return;
            }

            Graphics g = e.Graphics;
            Rectangle bounds = e.Bounds;
            using (Brush back = new SolidBrush(HeaderBackColor.IsEmpty ? SystemColors.Control : HeaderBackColor))
            {
                g.FillRectangle(back, bounds);
            }
            if (HeaderBackGroundImage != null && ClientSize.Width > 0)
            {
                Image image = HeaderBackGroundImage;
                float scale = (float)image.Width / ClientSize.Width;
                RectangleF source = new RectangleF(bounds.X * scale, 0, bounds.Width * scale, image.Height);
                g.DrawImage(image, bounds, source, GraphicsUnit.Pixel);
            }
            if (HeaderBackImage != null)
            {
                g.DrawImage(HeaderBackImage, bounds);
            }

            Rectangle textBounds = Rectangle.Inflate(bounds, -4, 0);
            ImageList images = HeaderImageList ?? SmallImageList;
            int imageIndex = e.Header.ImageIndex;
            if (images != null && imageIndex >= 0 && imageIndex < images.Images.Count)
            {
                Size size = images.ImageSize;
                bool right = column != null && column.ImageOnRight;
                int x = right ? textBounds.Right - size.Width : textBounds.Left;
                g.DrawImage(images.Images[imageIndex], x, bounds.Top + (bounds.Height - size.Height) / 2, size.Width, size.Height);
                textBounds.Width -= size.Width + 2;
                if (right == false)
                {
                    textBounds.X += size.Width + 2;
                }
            }
            if (e.ColumnIndex == m_SortColumn && m_SortOrder != SortOrder.None && ListViewItemSorter != null)
            {
                // A small triangle at the right: up when ascending, down when descending.
                int cx = textBounds.Right - 6;
                int cy = bounds.Top + bounds.Height / 2;
                Point[] arrow = m_SortOrder == SortOrder.Ascending
                    ? new[] { new Point(cx - 4, cy + 2), new Point(cx + 4, cy + 2), new Point(cx, cy - 3) }
                    : new[] { new Point(cx - 4, cy - 2), new Point(cx + 4, cy - 2), new Point(cx, cy + 3) };
                using (Brush brush = new SolidBrush(HeadTextColor.IsEmpty ? ForeColor : HeadTextColor))
                {
                    g.FillPolygon(brush, arrow);
                }
                textBounds.Width -= 14;
            }
            TextRenderer.DrawText(g, e.Header.Text, Font, textBounds, HeadTextColor.IsEmpty ? ForeColor : HeadTextColor,
                GetTextFlags(e.Header.TextAlign));
            using (Pen pen = new Pen(GridColor.IsEmpty ? SystemColors.ControlDark : GridColor))
            {
                g.DrawLine(pen, bounds.Right - 1, bounds.Top, bounds.Right - 1, bounds.Bottom - 1);
                g.DrawLine(pen, bounds.Left, bounds.Bottom - 1, bounds.Right - 1, bounds.Bottom - 1);
            }
        }

        protected override void OnDrawItem(DrawListViewItemEventArgs e)
        {
            if (View == View.Details)
            {
                // The cells are drawn in OnDrawSubItem.
                base.OnDrawItem(e);
                return;
            }
            if (DefaultCustomDraw || DrawFirstColumnText == false)
            {
                e.DrawDefault = true;
                base.OnDrawItem(e);
                return;
            }
            using (Brush back = new SolidBrush(GetRowBackColor(e.Item)))
            {
                e.Graphics.FillRectangle(back, e.Bounds);
            }
            TextRenderer.DrawText(e.Graphics, e.Item.Text, e.Item.Font ?? Font, e.Bounds, GetRowForeColor(e.Item),
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            base.OnDrawItem(e);
        }

        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            if (DefaultCustomDraw)
            {
                e.DrawDefault = true;
                base.OnDrawSubItem(e);
                return;
            }
            Rectangle bounds = e.Bounds;
            using (Brush back = new SolidBrush(GetRowBackColor(e.Item)))
            {
                e.Graphics.FillRectangle(back, bounds);
            }
            Rectangle textBounds = Rectangle.Inflate(bounds, -4, 0);
            if (e.ColumnIndex == 0 && SmallImageList != null && e.Item.ImageIndex >= 0 && e.Item.ImageIndex < SmallImageList.Images.Count)
            {
                Size size = SmallImageList.ImageSize;
                e.Graphics.DrawImage(SmallImageList.Images[e.Item.ImageIndex], textBounds.Left, bounds.Top + (bounds.Height - size.Height) / 2, size.Width, size.Height);
                textBounds.X += size.Width + 2;
                textBounds.Width -= size.Width + 2;
            }
            string text = e.SubItem != null ? e.SubItem.Text : string.Empty;
            TextFormatFlags flags = GetTextFlags(e.Header != null ? e.Header.TextAlign : HorizontalAlignment.Left);
            TextRenderer.DrawText(e.Graphics, text, e.Item.Font ?? Font, textBounds, GetRowForeColor(e.Item), flags);
            if (GridColor.IsEmpty == false)
            {
                using (Pen pen = new Pen(GridColor))
                {
                    e.Graphics.DrawLine(pen, bounds.Right - 1, bounds.Top, bounds.Right - 1, bounds.Bottom - 1);
                    e.Graphics.DrawLine(pen, bounds.Left, bounds.Bottom - 1, bounds.Right - 1, bounds.Bottom - 1);
                }
            }
            base.OnDrawSubItem(e);
        }

        private Color GetRowBackColor(ListViewItem item)
        {
            if (item.Selected)
            {
                return SelectedRowBackColor.IsEmpty ? SystemColors.Highlight : SelectedRowBackColor;
            }
            Color color = item.Index % 2 == 0 ? ItemNormalBackColor : ItemAlternBackColor;
            return color.IsEmpty ? item.BackColor : color;
        }

        private Color GetRowForeColor(ListViewItem item)
        {
            if (item.Selected)
            {
                return SelectedRowForeColor.IsEmpty ? SystemColors.HighlightText : SelectedRowForeColor;
            }
            return RowForeColor.IsEmpty ? item.ForeColor : RowForeColor;
        }

        private static TextFormatFlags GetTextFlags(HorizontalAlignment align)
        {
            TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix;
            if (align == HorizontalAlignment.Center)
            {
                return flags | TextFormatFlags.HorizontalCenter;
            }
            return flags | (align == HorizontalAlignment.Right ? TextFormatFlags.Right : TextFormatFlags.Left);
        }

        #endregion

        #region Header height (Windows header control)

        private const int LVM_GETHEADER = 0x101F;
        private const int HDM_LAYOUT = 0x1205;

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // Mono draws its own header, which has no window to ask; there the header keeps the
            // height of its font.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                IntPtr header = SendMessage(Handle, LVM_GETHEADER, IntPtr.Zero, IntPtr.Zero);
                if (header != IntPtr.Zero)
                {
                    m_HeaderWindow = new HeaderWindow(this);
                    m_HeaderWindow.AssignHandle(header);
                }
            }
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            if (m_HeaderWindow != null)
            {
                m_HeaderWindow.ReleaseHandle();
                m_HeaderWindow = null;
            }
            base.OnHandleDestroyed(e);
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct HDLAYOUT
        {
            public IntPtr prc;
            public IntPtr pwpos;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct WINDOWPOS
        {
            public IntPtr hwnd;
            public IntPtr hwndInsertAfter;
            public int x;
            public int y;
            public int cx;
            public int cy;
            public int flags;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }

        /// <summary>
        /// Adds IncreaseHeaderHeight to the height the header control lays itself out with, and
        /// moves the top of the rows below it.
        /// </summary>
        private class HeaderWindow : NativeWindow
        {
            private readonly MiniListView m_Owner;

            public HeaderWindow(MiniListView owner)
            {
                m_Owner = owner;
            }

            protected override void WndProc(ref Message m)
            {
                base.WndProc(ref m);
                if (m.Msg == HDM_LAYOUT && m_Owner.IncreaseHeaderHeight > 0 && m.LParam != IntPtr.Zero)
                {
                    HDLAYOUT layout = (HDLAYOUT)Marshal.PtrToStructure(m.LParam, typeof(HDLAYOUT));
                    WINDOWPOS pos = (WINDOWPOS)Marshal.PtrToStructure(layout.pwpos, typeof(WINDOWPOS));
                    RECT rect = (RECT)Marshal.PtrToStructure(layout.prc, typeof(RECT));
                    pos.cy += m_Owner.IncreaseHeaderHeight;
                    rect.top = pos.y + pos.cy;
                    Marshal.StructureToPtr(pos, layout.pwpos, false);
                    Marshal.StructureToPtr(rect, layout.prc, false);
                }
            }
        }

        #endregion
    }
}
