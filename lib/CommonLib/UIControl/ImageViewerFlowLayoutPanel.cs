using System;
using System.Drawing;
using System.Windows.Forms;

namespace Belrorel.Library.CommonLib.UIControl
{
    /// <summary>
    /// A scrolling panel of ImageViewer tiles in reading order. A click on a tile makes it the
    /// active one; OnControlsCountChanged follows every add and remove.
    /// </summary>
    public class ImageViewerFlowLayoutPanel : FlowLayoutPanel
    {
        public delegate void ControlsCountChangedHandler();

        public event ControlsCountChangedHandler OnControlsCountChanged;

        private ImageViewer m_ActiveImageViewer;

        /// <summary>
        /// The selected tile, or null. Setting it marks the tile and scrolls it into view.
        /// </summary>
        public ImageViewer ActiveImageViewer
        {
            get { return m_ActiveImageViewer; }
            set
            {
                if (m_ActiveImageViewer != null)
                {
                    m_ActiveImageViewer.IsActive = false;
                }
                m_ActiveImageViewer = value;
                if (value != null)
                {
                    value.IsActive = true;
                    if (Controls.Contains(value))
                    {
                        ScrollControlIntoView(value);
                    }
                }
            }
        }

        public void AddImage(ImageViewer viewer)
        {
            Controls.Add(viewer);
        }

        public void AddImageRange(ImageViewer[] viewers)
        {
            SuspendLayout();
            foreach (ImageViewer viewer in viewers)
            {
                Controls.Add(viewer);
            }
            ResumeLayout();
        }

        /// <summary>
        /// Removes and disposes the tile; removing the active tile leaves no active tile.
        /// </summary>
        public void RemoveImageViewer(ImageViewer viewer)
        {
            Controls.Remove(viewer);
            viewer.Dispose();
        }

        /// <summary>
        /// Removes and disposes all tiles.
        /// </summary>
        public void ClearAll()
        {
            Control[] viewers = new Control[Controls.Count];
            Controls.CopyTo(viewers, 0);
            SuspendLayout();
            Controls.Clear();
            ResumeLayout();
            foreach (Control viewer in viewers)
            {
                viewer.Dispose();
            }
        }

        /// <summary>
        /// Scrolls up by the visible height.
        /// </summary>
        public void PageUp()
        {
            ScrollBy(-ClientSize.Height);
        }

        /// <summary>
        /// Scrolls down by the visible height.
        /// </summary>
        public void PageDown()
        {
            ScrollBy(ClientSize.Height);
        }

        private void ScrollBy(int delta)
        {
            int max = Math.Max(0, VerticalScroll.Maximum - VerticalScroll.LargeChange + 1);
            int y = Math.Min(max, Math.Max(0, VerticalScroll.Value + delta));
            // AutoScrollPosition reads negative but is set with positive offsets.
            AutoScrollPosition = new Point(-AutoScrollPosition.X, y);
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            e.Control.MouseDown += Viewer_MouseDown;
            RaiseControlsCountChanged();
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
            e.Control.MouseDown -= Viewer_MouseDown;
            if (ReferenceEquals(e.Control, m_ActiveImageViewer))
            {
                ActiveImageViewer = null;
            }
            RaiseControlsCountChanged();
        }

        private void Viewer_MouseDown(object sender, MouseEventArgs e)
        {
            ActiveImageViewer = sender as ImageViewer;
        }

        private void RaiseControlsCountChanged()
        {
            ControlsCountChangedHandler handler = OnControlsCountChanged;
            if (handler != null)
            {
                handler();
            }
        }
    }
}
