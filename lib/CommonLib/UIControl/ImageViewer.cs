using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Belrorel.Library.CommonLib.UIControl
{
    /// <summary>
    /// A thumbnail tile: a title line on top and the image below, scaled to fit. A frozen
    /// (accepted) image gets a green frame, a rejected one a red cross, and the active tile of an
    /// ImageViewerFlowLayoutPanel an orange frame.
    /// </summary>
    public class ImageViewer : UserControl
    {
        private const int TitleHeight = 18;
        private const int FrameWidth = 3;

        private Image m_Image;
        private string m_TitleTop = string.Empty;
        private bool m_IsFreeze;
        private bool m_IsReject;
        private bool m_IsActive;

        public ImageViewer()
        {
            DoubleBuffered = true;
            SetStyle(ControlStyles.ResizeRedraw, true);
            BackColor = Color.Black;
            ForeColor = Color.White;
            Size = new Size(120, 130);
        }

        #region Properties

        /// <summary>
        /// The text drawn above the image.
        /// </summary>
        public string TitleTop
        {
            get { return m_TitleTop; }
            set
            {
                m_TitleTop = value ?? string.Empty;
                Invalidate();
            }
        }

        /// <summary>
        /// The image is accepted (frozen).
        /// </summary>
        public bool IsFreeze
        {
            get { return m_IsFreeze; }
            set
            {
                m_IsFreeze = value;
                Invalidate();
            }
        }

        /// <summary>
        /// The image is rejected.
        /// </summary>
        public bool IsReject
        {
            get { return m_IsReject; }
            set
            {
                m_IsReject = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Set by the panel for its active tile.
        /// </summary>
        internal bool IsActive
        {
            get { return m_IsActive; }
            set
            {
                m_IsActive = value;
                Invalidate();
            }
        }

        #endregion

        /// <summary>
        /// Shows the image file (BMP, PNG, JPEG, GIF ...). A path where no file is leaves the tile
        /// without image; the file is read into memory and not kept open.
        /// </summary>
        public void LoadImage(string path)
        {
            Image image = null;
            if (!string.IsNullOrEmpty(path) && File.Exists(path))
            {
                using (FileStream fs = File.OpenRead(path))
                using (Image fileImage = Image.FromStream(fs))
                {
                    image = new Bitmap(fileImage);
                }
            }
            if (m_Image != null)
            {
                m_Image.Dispose();
            }
            m_Image = image;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            Rectangle client = ClientRectangle;

            Rectangle titleRect = new Rectangle(client.X, client.Y, client.Width, TitleHeight);
            TextRenderer.DrawText(g, m_TitleTop, Font, titleRect, ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);

            Rectangle imageArea = new Rectangle(client.X + FrameWidth, client.Y + TitleHeight,
                client.Width - 2 * FrameWidth, client.Height - TitleHeight - FrameWidth);
            if (m_Image != null && imageArea.Width > 0 && imageArea.Height > 0)
            {
                float scale = System.Math.Min((float)imageArea.Width / m_Image.Width, (float)imageArea.Height / m_Image.Height);
                int w = (int)(m_Image.Width * scale);
                int h = (int)(m_Image.Height * scale);
                g.DrawImage(m_Image, imageArea.X + (imageArea.Width - w) / 2, imageArea.Y + (imageArea.Height - h) / 2, w, h);
            }

            if (m_IsReject)
            {
                using (Pen pen = new Pen(Color.Red, 2))
                {
                    g.DrawLine(pen, imageArea.Left, imageArea.Top, imageArea.Right, imageArea.Bottom);
                    g.DrawLine(pen, imageArea.Right, imageArea.Top, imageArea.Left, imageArea.Bottom);
                }
            }

            Color frame = m_IsActive ? Color.Orange : (m_IsFreeze ? Color.LimeGreen : Color.Empty);
            if (frame != Color.Empty)
            {
                using (Pen pen = new Pen(frame, FrameWidth))
                {
                    g.DrawRectangle(pen, client.X + 1, client.Y + 1, client.Width - FrameWidth, client.Height - FrameWidth);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && m_Image != null)
            {
                m_Image.Dispose();
                m_Image = null;
            }
            base.Dispose(disposing);
        }
    }
}
