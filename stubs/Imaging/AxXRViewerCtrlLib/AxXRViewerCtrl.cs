// Stand-in for the XRViewer ActiveX control and its .NET wrapper (AxXRViewerCtrlLib.AxXRViewerCtrl).
// Not the vendor's code and no ActiveX: a plain WinForms control that holds the opened images in a
// rows x columns layout with a hot image and a selection, draws each with its window level, and
// answers the viewer calls of the console.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using ECOMPDicomCLR;
using Stubs.Imaging;

namespace AxXRViewerCtrlLib
{
    /// <summary>Raised when the hot image or the selection changes.</summary>
    public class _DXRViewerCtrlEvents_OnSelChangeExEvent
    {
    }

    /// <summary>
    /// Keeps opened images in one list whose index is also the cell index, filling cells row by
    /// row, and draws only the first rows × columns of them, each with its own window level, zoom
    /// and orientation. A mouse-down makes the clicked image hot and updates the selection; later
    /// moves and the release apply the left-button tool to that same image, and a length tool
    /// release writes the line to the file through DICOMUtilityRef. The three PostMessage calls
    /// dispatch WM_COMMAND codes to the hot image right away. SecondCaptureToDicomFileEx reloads
    /// the source, copies the on-screen settings when the file is open, and draws the stored line
    /// from PostItText. OnSelChangeEx fires on a mouse-down in a cell and when an opened image
    /// becomes the first hot image.
    /// </summary>
    public delegate void _DXRViewerCtrlEvents_OnSelChangeExEventHandler(object sender, _DXRViewerCtrlEvents_OnSelChangeExEvent e);

    public class AxXRViewerCtrl : Control, ISupportInitialize
    {
        #region Fields

        private const uint WM_COMMAND = 0x0111;

        private readonly List<GrayImage> m_Images = new List<GrayImage>();
        private readonly List<GrayImage> m_Selected = new List<GrayImage>();
        private GrayImage m_Hot;
        private int m_nRows = 1;
        private int m_nColumns = 1;
        private int m_nLeftButton;
        private bool m_bShowLabel = true;
        private bool m_bSwapLayout;
        private Point m_DragStart;
        private GrayImage m_DragImage;
        private Point m_LineStart;
        private Point m_LineEnd;

        #endregion

        public AxXRViewerCtrl()
        {
            DoubleBuffered = true;
            BackColor = Color.Black;
            ForeColor = Color.White;
        }

        public event _DXRViewerCtrlEvents_OnSelChangeExEventHandler OnSelChangeEx;

        /// <summary>The ActiveX state the designer assigns; kept, never used.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AxHost.State OcxState { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        #region Images

        /// <summary>
        /// Adds the file (or reloads it when already open); the first image becomes hot. A file
        /// that can't be read is not added.
        /// </summary>
        public void OpenDicomFile(string strFileName)
        {
            GrayImage image;
            try
            {
                image = DicomImageIO.Load(strFileName);
            }
            catch (Exception)
            {
                return;
            }
            int index = m_Images.FindIndex(i => i.FileName == strFileName);
            if (index >= 0)
            {
                m_Selected.Remove(m_Images[index]);
                if (m_Hot == m_Images[index])
                {
                    m_Hot = image;
                }
                m_Images[index].Changed();
                m_Images[index] = image;
            }
            else
            {
                m_Images.Add(image);
            }
            if (m_Hot == null)
            {
                m_Hot = image;
                RaiseSelChange();
            }
            Invalidate();
        }

        public void ClearScreen()
        {
            m_Images.ForEach(i => i.Changed());
            m_Images.Clear();
            m_Selected.Clear();
            m_Hot = null;
            Invalidate();
        }

        public int GetNbOfImage()
        {
            return m_Images.Count;
        }

        public string GetDicomFileNameAt(int nIndex)
        {
            return nIndex >= 0 && nIndex < m_Images.Count ? m_Images[nIndex].FileName : string.Empty;
        }

        public string GetHotImageFileName()
        {
            return m_Hot == null ? string.Empty : m_Hot.FileName;
        }

        public int GetNbOfSelectedImages()
        {
            return m_Selected.Count;
        }

        public string GetSelectedFileNameAt(int nIndex)
        {
            return nIndex >= 0 && nIndex < m_Selected.Count ? m_Selected[nIndex].FileName : string.Empty;
        }

        /// <summary>The tags of the hot image's file as DataSet/DICOMIOD XML; "" without one.</summary>
        public string GetDicomFileInfoXML()
        {
            return m_Hot == null ? string.Empty : DicomImageIO.InfoXml(m_Hot.FileName);
        }

        public void SetLayout(int nRows, int nColumns)
        {
            m_nRows = Math.Max(1, nRows);
            m_nColumns = Math.Max(1, nColumns);
            Invalidate();
        }

        #endregion

        #region Tools and commands

        /// <summary>
        /// Left-button tool: 0 pointer (select), 3 magnifier and 4 zoom (drag up/down), 5 pan,
        /// 6 length (drag a line, kept as the file's measurement), 13 drag and drop (swaps two
        /// images when swapping is enabled); other tools select.
        /// </summary>
        public void SetLeftButton(int nTool)
        {
            m_nLeftButton = nTool;
        }

        public void ShowLabel(int nShow)
        {
            m_bShowLabel = nShow != 0;
            Invalidate();
        }

        public void EnableSwapLayout(int nEnable)
        {
            m_bSwapLayout = nEnable != 0;
        }

        public void GetWindowLevel(ref int nWindowWidth, ref int nWindowCenter)
        {
            if (m_Hot != null)
            {
                nWindowWidth = m_Hot.WindowWidth;
                nWindowCenter = m_Hot.WindowCenter;
            }
        }

        public void SetWindowLevel(int nWindowWidth, int nWindowCenter)
        {
            if (m_Hot != null)
            {
                m_Hot.WindowWidth = Math.Max(1, nWindowWidth);
                m_Hot.WindowCenter = nWindowCenter;
                m_Hot.Changed();
                Invalidate();
            }
        }

        public void ZoomFitInWindow()
        {
            if (m_Hot != null)
            {
                m_Hot.FitWindow();
                Invalidate();
            }
        }

        public void ZoomPixelByPixel()
        {
            if (m_Hot != null)
            {
                m_Hot.TrueSize = true;
                Invalidate();
            }
        }

        public void PostMessageToHotImage(uint nMsg, uint wParam, uint lParam)
        {
            Command(nMsg, wParam);
        }

        public void PostMessageToHotView(uint nMsg, uint wParam, uint lParam)
        {
            Command(nMsg, wParam);
        }

        public void PostMessageToMainWindow(uint nMsg, uint wParam, uint lParam)
        {
            Command(nMsg, wParam);
        }

        /// <summary>
        /// WM_COMMAND on the hot image: 4330/4331 zoom out/in, 4400/4401 flip horizontal/vertical,
        /// 4410/4412 rotate left/right, 5105 invert, 5500 reset.
        /// </summary>
        private void Command(uint nMsg, uint nCommand)
        {
            GrayImage i = m_Hot;
            if (nMsg != WM_COMMAND || i == null)
            {
                return;
            }
            switch (nCommand)
            {
                case 4330: i.TrueSize = false; i.Zoom /= 1.25; break;
                case 4331: i.TrueSize = false; i.Zoom *= 1.25; break;
                case 4400: i.FlipH = !i.FlipH; break;
                case 4401: i.FlipV = !i.FlipV; break;
                case 4410: i.RotateQuarter(-1); break;
                case 4412: i.RotateQuarter(1); break;
                case 5105: i.Invert = !i.Invert; break;
                case 5500:
                    GrayImage fresh = DicomImageIO.Load(i.FileName);
                    m_Images[m_Images.IndexOf(i)] = fresh;
                    if (m_Selected.Remove(i))
                    {
                        m_Selected.Add(fresh);
                    }
                    m_Hot = fresh;
                    break;
                default: return;
            }
            i.Changed();
            Invalidate();
        }

        /// <summary>
        /// Writes the image as shown (window level, orientation, the measurement line burnt in
        /// when nMeasurement is not 0) as an 8-bit secondary capture with a new SOP instance UID,
        /// keeping the patient, study and series of the source.
        /// </summary>
        public void SecondCaptureToDicomFileEx(string strSourceFile, int nFrame, int nAnnotation, int nMeasurement, int nLabel, int nOverlay, string strTargetFile)
        {
            GrayImage image = DicomImageIO.Load(strSourceFile);
            GrayImage shown = m_Images.Find(i => i.FileName == strSourceFile);
            if (shown != null)
            {
                image.WindowWidth = shown.WindowWidth;
                image.WindowCenter = shown.WindowCenter;
                image.Rotation = shown.Rotation;
                image.FlipH = shown.FlipH;
                image.FlipV = shown.FlipV;
                image.Invert = shown.Invert;
            }
            DcmDataSet header = DicomImageIO.ReadHeader(strSourceFile) ?? new DcmDataSet();
            using (Bitmap bmp = image.Render())
            {
                if (nMeasurement != 0)
                {
                    DrawMeasurement(image, header, bmp);
                }
                ushort[] px = GrayImage.GreyOf(bmp);
                header.Remove(DcmTag.MeasurementCreator);
                header.Remove(DcmTag.PostItText);
                header.Remove(DcmTag.PixelSpacing);
                DicomImageIO.Put(header, DcmTag.SOPClassUID, "UI", DicomImageIO.SecondaryCaptureImageStorage);
                DicomImageIO.Put(header, DcmTag.SOPInstanceUID, "UI", DicomImageIO.NewUid());
                DicomImageIO.Write(strTargetFile, header, px, bmp.Width, bmp.Height, 8, 256, 128);
            }
        }

        /// <summary>Draws the file's measurement line (Begin/End in image pixels) onto the rendering.</summary>
        private static void DrawMeasurement(GrayImage image, DcmDataSet header, Bitmap bmp)
        {
            Point a, b;
            if (!ReadLine(header.GetString(DcmTag.PostItText), out a, out b))
            {
                return;
            }
            var bounds = new Rectangle(0, 0, bmp.Width, bmp.Height);
            using (Graphics g = Graphics.FromImage(bmp))
            using (var pen = new Pen(Color.White, Math.Max(1, bmp.Width / 500)))
            {
                g.DrawLine(pen, image.ToScreen(bounds, a), image.ToScreen(bounds, b));
            }
        }

        private static bool ReadLine(string xml, out Point a, out Point b)
        {
            a = b = Point.Empty;
            try
            {
                var doc = System.Xml.Linq.XDocument.Parse(xml);
                var begin = doc.Root.Element("Begin");
                var end = doc.Root.Element("End");
                a = new Point((int)begin.Attribute("X"), (int)begin.Attribute("Y"));
                b = new Point((int)end.Attribute("X"), (int)end.Attribute("Y"));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion

        #region Mouse and painting

        private Rectangle CellBounds(int nCell)
        {
            int w = ClientSize.Width / m_nColumns;
            int h = ClientSize.Height / m_nRows;
            return new Rectangle((nCell % m_nColumns) * w, (nCell / m_nColumns) * h, w, h);
        }

        private int CellAt(Point p)
        {
            for (int c = 0; c < Math.Min(m_Images.Count, m_nRows * m_nColumns); c++)
            {
                if (CellBounds(c).Contains(p))
                {
                    return c;
                }
            }
            return -1;
        }

        /// <summary>A click makes the image hot; with Ctrl it toggles its selection, else selects it alone.</summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            int cell = CellAt(e.Location);
            if (cell < 0)
            {
                return;
            }
            GrayImage image = m_Images[cell];
            if ((ModifierKeys & Keys.Control) != 0)
            {
                if (!m_Selected.Remove(image))
                {
                    m_Selected.Add(image);
                }
            }
            else
            {
                m_Selected.Clear();
                m_Selected.Add(image);
            }
            m_Hot = image;
            m_DragStart = e.Location;
            m_DragImage = image;
            Point pixel;
            if (m_nLeftButton == 6 && image.ToImage(CellBounds(cell), e.Location, out pixel))
            {
                m_LineStart = m_LineEnd = pixel;
            }
            RaiseSelChange();
            Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            GrayImage i = m_DragImage;
            if (e.Button != MouseButtons.Left || i == null)
            {
                return;
            }
            int dy = e.Y - m_DragStart.Y;
            Point pixel;
            if (m_nLeftButton == 5)
            {
                i.Offset = new Point(i.Offset.X + e.X - m_DragStart.X, i.Offset.Y + dy);
            }
            else if (m_nLeftButton == 3 || m_nLeftButton == 4)
            {
                i.TrueSize = false;
                i.Zoom = Math.Max(0.1, i.Zoom * (1 - dy / 200.0));
            }
            else if (m_nLeftButton == 6 && i.ToImage(CellBounds(m_Images.IndexOf(i)), e.Location, out pixel))
            {
                m_LineEnd = pixel;
            }
            m_DragStart = e.Location;
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            GrayImage i = m_DragImage;
            m_DragImage = null;
            if (i == null)
            {
                return;
            }
            if (m_nLeftButton == 13 && m_bSwapLayout)
            {
                int target = CellAt(e.Location);
                int source = m_Images.IndexOf(i);
                if (target >= 0 && target != source)
                {
                    m_Images[source] = m_Images[target];
                    m_Images[target] = i;
                }
            }
            else if (m_nLeftButton == 6 && m_LineStart != m_LineEnd && File.Exists(i.FileName))
            {
                SaveLength(i.FileName);
            }
            Invalidate();
        }

        /// <summary>Keeps the drawn line as the file's measurement (Begin/End in image pixels).</summary>
        private void SaveLength(string fileName)
        {
            string xml = string.Format(CultureInfo.InvariantCulture, "<Measurement><Line><Begin X=\"{0}\" Y=\"{1}\" /><End X=\"{2}\" Y=\"{3}\" /></Line></Measurement>",
                m_LineStart.X, m_LineStart.Y, m_LineEnd.X, m_LineEnd.Y);
            MeasurementItemRef item = DICOMUtilityRef.GetMeasurementInfoFromDicomFile(fileName) ?? new MeasurementItemRef();
            item.PostItText = xml;
            DICOMUtilityRef.SetMeasurementInfoToDicomFile(fileName, item);
        }

        private void RaiseSelChange()
        {
            if (OnSelChangeEx != null)
            {
                OnSelChangeEx(this, new _DXRViewerCtrlEvents_OnSelChangeExEvent());
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            for (int c = 0; c < Math.Min(m_Images.Count, m_nRows * m_nColumns); c++)
            {
                GrayImage i = m_Images[c];
                Rectangle cell = CellBounds(c);
                e.Graphics.SetClip(cell);
                e.Graphics.DrawImage(i.Shown(), i.Placement(cell));
                if (m_bShowLabel)
                {
                    e.Graphics.DrawString(string.Format("{0}\nW {1} C {2}", i.Label, i.WindowWidth, i.WindowCenter), Font, Brushes.White, cell.X + 4, cell.Y + 4);
                }
                if (m_nLeftButton == 6 && i == m_Hot && m_LineStart != m_LineEnd)
                {
                    e.Graphics.DrawLine(Pens.Yellow, i.ToScreen(cell, m_LineStart), i.ToScreen(cell, m_LineEnd));
                }
                e.Graphics.ResetClip();
                Color frame = i == m_Hot ? Color.Yellow : m_Selected.Contains(i) ? Color.DeepSkyBlue : Color.DimGray;
                using (var pen = new Pen(frame))
                {
                    e.Graphics.DrawRectangle(pen, cell.X, cell.Y, cell.Width - 1, cell.Height - 1);
                }
            }
        }

        #endregion
    }
}
