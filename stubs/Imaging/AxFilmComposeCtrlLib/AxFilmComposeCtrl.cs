// Stand-in for the FilmCompose ActiveX control and its .NET wrapper
// (AxFilmComposeCtrlLib.AxFilmComposeCtrl). Not the vendor's code and no ActiveX: a plain WinForms
// control that lays DICOM images out on film sheets (display formats STANDARD\c,r, ROW\n,.. and
// COL\n,..; a port may be split again by a sub-layout), draws the hot sheet, and writes each sheet
// that holds images as a DICOM film image.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using ECOMPDicomCLR;
using Stubs.Imaging;

namespace AxFilmComposeCtrlLib
{
    public class AxFilmComposeCtrl : Control, ISupportInitialize
    {
        #region Model

        private const uint WM_COMMAND = 0x0111;
        /// <summary>Film pixels per inch of the written film images.</summary>
        private const int FilmDpi = 100;

        /// <summary>One cell of the sheet layout; its boxes come from its sub-layout (one by default).</summary>
        private class Port
        {
            public RectangleF Bounds;
            public string SubLayout = "STANDARD\\1,1";
            public List<Box> Boxes = new List<Box>();
        }

        private class Box
        {
            public RectangleF Bounds;
            public GrayImage Image;
        }

        private class Sheet
        {
            public string Layout;
            public List<Port> Ports = new List<Port>();

            public IEnumerable<Box> Boxes
            {
                get { return Ports.SelectMany(p => p.Boxes); }
            }
        }

        private readonly List<Sheet> m_Sheets = new List<Sheet>();
        private int m_nSheet;
        private int m_nPort;
        private int m_nBox;
        private string m_strLayout = "STANDARD\\1,1";
        private string m_strFilmSize = "14INX17IN";
        private bool m_bPortrait = true;
        private bool m_bShowLabel = true;
        private int m_nLeftButton;
        private string m_strPrinterDds = string.Empty;
        private Box m_DragBox;

        #endregion

        public AxFilmComposeCtrl()
        {
            DoubleBuffered = true;
            BackColor = Color.Black;
            m_Sheets.Add(NewSheet(m_strLayout));
        }

        /// <summary>The ActiveX state the designer assigns; kept, never used.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AxHost.State OcxState { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        #region Layout

        /// <summary>
        /// Cells of a display format in the unit square: "STANDARD\c,r" (c columns, r rows),
        /// "ROW\a,b,.." (rows of a, b, .. cells), "COL\a,b,.." (columns of a, b, .. cells).
        /// </summary>
        private static List<RectangleF> Cells(string format)
        {
            var cells = new List<RectangleF>();
            string[] parts = (format ?? string.Empty).Trim().Split('\\');
            int[] n = parts.Length == 2 ? parts[1].Split(',').Select(s => { int v; return int.TryParse(s.Trim(), out v) ? Math.Max(1, v) : 1; }).ToArray() : new[] { 1, 1 };
            string kind = parts[0].Trim().ToUpperInvariant();
            if (kind == "ROW" || kind == "COL")
            {
                for (int i = 0; i < n.Length; i++)
                {
                    for (int j = 0; j < n[i]; j++)
                    {
                        cells.Add(kind == "ROW"
                            ? new RectangleF((float)j / n[i], (float)i / n.Length, 1f / n[i], 1f / n.Length)
                            : new RectangleF((float)i / n.Length, (float)j / n[i], 1f / n.Length, 1f / n[i]));
                    }
                }
            }
            else
            {
                int columns = n[0];
                int rows = n.Length > 1 ? n[1] : 1;
                for (int r = 0; r < rows; r++)
                {
                    for (int c = 0; c < columns; c++)
                    {
                        cells.Add(new RectangleF((float)c / columns, (float)r / rows, 1f / columns, 1f / rows));
                    }
                }
            }
            return cells;
        }

        private static Sheet NewSheet(string layout)
        {
            var sheet = new Sheet { Layout = layout };
            foreach (RectangleF cell in Cells(layout))
            {
                var port = new Port { Bounds = cell };
                SplitPort(port, port.SubLayout);
                sheet.Ports.Add(port);
            }
            return sheet;
        }

        /// <summary>Gives the port the boxes of a sub-layout, keeping its images in order.</summary>
        private static void SplitPort(Port port, string subLayout)
        {
            var images = port.Boxes.Where(b => b.Image != null).Select(b => b.Image).ToList();
            port.SubLayout = subLayout;
            port.Boxes = Cells(subLayout).Select(c => new Box
            {
                Bounds = new RectangleF(port.Bounds.X + c.X * port.Bounds.Width, port.Bounds.Y + c.Y * port.Bounds.Height, c.Width * port.Bounds.Width, c.Height * port.Bounds.Height)
            }).ToList();
            for (int i = 0; i < Math.Min(images.Count, port.Boxes.Count); i++)
            {
                port.Boxes[i].Image = images[i];
            }
        }

        private Sheet Hot
        {
            get { return m_Sheets[m_nSheet]; }
        }

        private Box HotBox
        {
            get
            {
                if (m_nPort >= Hot.Ports.Count)
                {
                    return null;
                }
                List<Box> boxes = Hot.Ports[m_nPort].Boxes;
                return m_nBox < boxes.Count ? boxes[m_nBox] : boxes.FirstOrDefault();
            }
        }

        /// <summary>New layout of the hot sheet; its images are laid out again in order.</summary>
        public void SetLayout(string strFormat)
        {
            m_strLayout = strFormat;
            var images = Hot.Boxes.Where(b => b.Image != null).Select(b => b.Image).ToList();
            m_Sheets[m_nSheet] = NewSheet(strFormat);
            m_nPort = 0;
            m_nBox = 0;
            Place(images, m_nSheet);
            Invalidate();
        }

        /// <summary>New sub-layout of the hot port.</summary>
        public void SetSubLayout(string strFormat)
        {
            if (m_nPort < Hot.Ports.Count)
            {
                SplitPort(Hot.Ports[m_nPort], strFormat);
                m_nBox = 0;
                Invalidate();
            }
        }

        public void HilitePortAt(int nIndex)
        {
            if (nIndex >= 0 && nIndex < Hot.Ports.Count)
            {
                m_nPort = nIndex;
                m_nBox = 0;
                Invalidate();
            }
        }

        public int IndexOfHilitePort()
        {
            return m_nPort;
        }

        /// <summary>The port under a point of the control, or -1.</summary>
        public int IndexOfPortAtPoint(int x, int y)
        {
            RectangleF film = FilmBounds(ClientRectangle);
            for (int i = 0; i < Hot.Ports.Count; i++)
            {
                if (Scale(Hot.Ports[i].Bounds, film).Contains(x, y))
                {
                    return i;
                }
            }
            return -1;
        }

        public void SetFilmSize(string strFilmSize)
        {
            m_strFilmSize = strFilmSize ?? m_strFilmSize;
            Invalidate();
        }

        /// <summary>1 portrait, 0 landscape.</summary>
        public void SetPortrait(uint nPortrait)
        {
            m_bPortrait = nPortrait != 0;
            Invalidate();
        }

        /// <summary>Film width and height in inches (size "14INX17IN" or "35CMX43CM"), turned by the orientation.</summary>
        private SizeF FilmInches()
        {
            string f = m_strFilmSize.ToUpperInvariant();
            string[] parts = f.Replace("IN", string.Empty).Replace("CM", string.Empty).Split('X');
            float w, h;
            if (parts.Length != 2 || !float.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out w)
                || !float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out h))
            {
                w = 14;
                h = 17;
            }
            else if (f.Contains("CM"))
            {
                w /= 2.54f;
                h /= 2.54f;
            }
            float small = Math.Min(w, h), large = Math.Max(w, h);
            return m_bPortrait ? new SizeF(small, large) : new SizeF(large, small);
        }

        #endregion

        #region Sheets and images

        /// <summary>Puts the image in the first empty box from the hot sheet on, adding a sheet when all are full.</summary>
        public void AddDicomFile(string strFileName)
        {
            Place(new List<GrayImage> { DicomImageIO.Load(strFileName) }, m_nSheet);
            Invalidate();
        }

        private void Place(List<GrayImage> images, int firstSheet)
        {
            foreach (GrayImage image in images)
            {
                Box box = null;
                for (int s = firstSheet; s < m_Sheets.Count && box == null; s++)
                {
                    box = m_Sheets[s].Boxes.FirstOrDefault(b => b.Image == null);
                }
                if (box == null)
                {
                    m_Sheets.Add(NewSheet(m_Sheets[m_Sheets.Count - 1].Layout));
                    box = m_Sheets[m_Sheets.Count - 1].Boxes.First();
                }
                box.Image = image;
            }
        }

        public int GetNbOfSheet()
        {
            return m_Sheets.Count;
        }

        public int GetNbOfImageBoxAtSheet(int nSheet)
        {
            return nSheet >= 0 && nSheet < m_Sheets.Count ? m_Sheets[nSheet].Boxes.Count() : 0;
        }

        /// <summary>The tags of the box's file as DataSet/DICOMIOD XML; "" for an empty box.</summary>
        public string GetDicomFileInfoXML(int nSheet, int nBox)
        {
            if (nSheet < 0 || nSheet >= m_Sheets.Count)
            {
                return string.Empty;
            }
            Box box = m_Sheets[nSheet].Boxes.ElementAtOrDefault(nBox);
            return box == null || box.Image == null ? string.Empty : DicomImageIO.InfoXml(box.Image.FileName);
        }

        /// <summary>1 when every box of every sheet holds an image, else 0.</summary>
        public int IsFull()
        {
            return m_Sheets.All(s => s.Boxes.All(b => b.Image != null)) ? 1 : 0;
        }

        /// <summary>1 when the hot sheet holds no image, else 0.</summary>
        public int IsEmpty()
        {
            return Hot.Boxes.Any(b => b.Image != null) ? 0 : 1;
        }

        /// <summary>One empty sheet with the last layout.</summary>
        public void ClearScreen()
        {
            m_Sheets.Clear();
            m_Sheets.Add(NewSheet(m_strLayout));
            m_nSheet = m_nPort = m_nBox = 0;
            Invalidate();
        }

        /// <summary>A new empty sheet after the hot one, which it becomes.</summary>
        public void InsertSheet()
        {
            m_Sheets.Insert(m_nSheet + 1, NewSheet(Hot.Layout));
            HiliteSheetAt(m_nSheet + 1);
        }

        /// <summary>Removes the hot sheet (one sheet always stays).</summary>
        public void RemoveSheet()
        {
            if (m_Sheets.Count > 1)
            {
                m_Sheets.RemoveAt(m_nSheet);
                HiliteSheetAt(Math.Max(0, m_nSheet - 1));
            }
            else
            {
                ClearScreen();
            }
        }

        public void HiliteSheetAt(int nSheet)
        {
            if (nSheet >= 0 && nSheet < m_Sheets.Count)
            {
                m_nSheet = nSheet;
                m_nPort = m_nBox = 0;
                Invalidate();
            }
        }

        /// <summary>Moves all images forward into the empty boxes and drops the sheets left empty.</summary>
        public void RepackSheet()
        {
            var images = m_Sheets.SelectMany(s => s.Boxes).Where(b => b.Image != null).Select(b => b.Image).ToList();
            foreach (Box box in m_Sheets.SelectMany(s => s.Boxes))
            {
                box.Image = null;
            }
            Place(images, 0);
            while (m_Sheets.Count > 1 && m_Sheets[m_Sheets.Count - 1].Boxes.All(b => b.Image == null))
            {
                m_Sheets.RemoveAt(m_Sheets.Count - 1);
            }
            HiliteSheetAt(Math.Min(m_nSheet, m_Sheets.Count - 1));
        }

        #endregion

        #region Commands

        /// <summary>
        /// Left-button tool: 13 drags an image to another box (the two change places); other
        /// tools pick the hot box.
        /// </summary>
        public void SetLeftButton(int nTool)
        {
            m_nLeftButton = nTool;
        }

        /// <summary>Quarter turns to the left of the hot image (1 = 90 degrees left, 3 = 90 degrees right).</summary>
        public void Rotate(int nQuarters)
        {
            Box box = HotBox;
            if (box != null && box.Image != null)
            {
                box.Image.RotateQuarter(-nQuarters);
                box.Image.Changed();
                Invalidate();
            }
        }

        public void FlipHorizontal()
        {
            Box box = HotBox;
            if (box != null && box.Image != null)
            {
                box.Image.FlipH = !box.Image.FlipH;
                box.Image.Changed();
                Invalidate();
            }
        }

        public void FlipVertical()
        {
            Box box = HotBox;
            if (box != null && box.Image != null)
            {
                box.Image.FlipV = !box.Image.FlipV;
                box.Image.Changed();
                Invalidate();
            }
        }

        public void PostMessageToHotView(uint nMsg, uint wParam, uint lParam)
        {
            Command(nMsg, wParam, new[] { HotBox });
        }

        public void SendMessageToHotView(uint nMsg, uint wParam, uint lParam)
        {
            Command(nMsg, wParam, new[] { HotBox });
        }

        public void PostMessageToAllView(uint nMsg, uint wParam, uint lParam)
        {
            Command(nMsg, wParam, m_Sheets.SelectMany(s => s.Boxes).ToArray());
        }

        /// <summary>
        /// WM_COMMAND: 1031 removes the hot port's sub-layout, 2502 fit, 2503 same magnification
        /// as the hot image for all of its sheet, 2510 true size, 2560 turns the film between
        /// portrait and landscape, 4051 shows or hides the labels, 5105 inverts, 0xE120 deletes the image.
        /// </summary>
        private void Command(uint nMsg, uint nCommand, Box[] boxes)
        {
            if (nMsg != WM_COMMAND)
            {
                return;
            }
            switch (nCommand)
            {
                case 1031:
                    SetSubLayout("STANDARD\\1,1");
                    break;
                case 2560:
                    m_bPortrait = !m_bPortrait;
                    break;
                case 4051:
                    m_bShowLabel = !m_bShowLabel;
                    break;
                case 2503:
                    Box hot = HotBox;
                    if (hot != null && hot.Image != null)
                    {
                        foreach (Box b in Hot.Boxes.Where(b => b.Image != null))
                        {
                            b.Image.Zoom = hot.Image.Zoom;
                            b.Image.TrueSize = hot.Image.TrueSize;
                        }
                    }
                    break;
                default:
                    foreach (Box b in boxes.Where(b => b != null && b.Image != null))
                    {
                        if (nCommand == 2502)
                        {
                            b.Image.TrueSize = false;
                            b.Image.Zoom = 1;
                        }
                        else if (nCommand == 2510)
                        {
                            b.Image.TrueSize = true;
                        }
                        else if (nCommand == 5105)
                        {
                            b.Image.Invert = !b.Image.Invert;
                            b.Image.Changed();
                        }
                        else if (nCommand == 0xE120)
                        {
                            b.Image.Changed();
                            b.Image = null;
                        }
                    }
                    break;
            }
            Invalidate();
        }

        #endregion

        #region Output

        public void SetPrinterParameterDDSXML(string strXml)
        {
            m_strPrinterDds = strXml ?? string.Empty;
        }

        /// <summary>
        /// Writes each sheet that holds images as "&lt;name&gt;.&lt;n&gt;.dcm" (n = 1, 2, .. over
        /// those sheets) beside the given file name; the films printed, one empty sheet is left,
        /// as the callers take it when they reset the film heads after a print.
        /// </summary>
        public void PrintToDicomFile(string strFileName)
        {
            string folder = Path.GetDirectoryName(strFileName);
            string name = Path.GetFileNameWithoutExtension(strFileName);
            int n = 0;
            foreach (Sheet sheet in m_Sheets.Where(s => s.Boxes.Any(b => b.Image != null)))
            {
                n++;
                WriteSheet(sheet, Path.Combine(folder, string.Format("{0}.{1}.dcm", name, n)));
            }
            ClearScreen();
        }

        /// <summary>
        /// Sends the film to the printer the DDS XML names (HostName, HostPort, RemoteAETitle):
        /// each sheet that holds images is written as a film image into a folder named by the job
        /// id (the DDS "UserID") under the temp folder and handed to the print queue.
        /// </summary>
        public void PrintOut()
        {
            string job = DdsValue("UserID");
            string folder = Path.Combine(Path.GetTempPath(), "FilmCompose", string.IsNullOrEmpty(job) ? Guid.NewGuid().ToString() : job);
            Directory.CreateDirectory(folder);
            PrintToDicomFile(Path.Combine(folder, "Film.dcm"));
            string host = DdsValue("HostName");
            string port = DdsValue("HostPort");
            string called = DdsValue("RemoteAETitle");
            var queue = new PrintQueueSCURef();
            queue.SetDestination(host, port, string.Empty, called);
            foreach (string film in Directory.GetFiles(folder, "Film.*.dcm"))
            {
                queue.SubmitPrintJob(host, port, string.Empty, called, film, job);
            }
        }

        private string DdsValue(string description)
        {
            try
            {
                XElement item = XDocument.Parse(m_strPrinterDds).Descendants("DICOMIOD")
                    .FirstOrDefault(e => (string)e.Element("Description") == description);
                return item == null ? string.Empty : (string)item.Element("Value");
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>The sheet drawn on a film of the film size (8-bit grey, 100 dpi) as a DICOM image.</summary>
        private void WriteSheet(Sheet sheet, string fileName)
        {
            SizeF inches = FilmInches();
            var film = new Rectangle(0, 0, (int)(inches.Width * FilmDpi), (int)(inches.Height * FilmDpi));
            DcmDataSet header = null;
            using (var bmp = new Bitmap(film.Width, film.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.Black);
                    foreach (Box box in sheet.Boxes.Where(b => b.Image != null))
                    {
                        Rectangle cell = Rectangle.Round(Scale(box.Bounds, film));
                        g.DrawImage(box.Image.Shown(), box.Image.Placement(cell));
                        if (header == null)
                        {
                            header = DicomImageIO.ReadHeader(box.Image.FileName);
                        }
                    }
                }
                var ds = new DcmDataSet();
                foreach (uint tag in new[] { DcmTag.PatientName, DcmTag.PatientID, DcmTag.PatientBirthDate, DcmTag.PatientSex, DcmTag.StudyInstanceUID, DcmTag.StudyID, DcmTag.AccessionNumber })
                {
                    if (header != null && header.Contains(tag))
                    {
                        ds.Elements[tag] = header.Elements[tag];
                    }
                }
                DicomImageIO.Put(ds, DcmTag.SOPClassUID, "UI", DicomImageIO.SecondaryCaptureImageStorage);
                DicomImageIO.Put(ds, DcmTag.SOPInstanceUID, "UI", DicomImageIO.NewUid());
                DicomImageIO.Put(ds, DcmTag.SeriesInstanceUID, "UI", DicomImageIO.NewUid());
                DicomImageIO.Put(ds, DcmTag.Modality, "CS", "OT");
                DicomImageIO.Put(ds, DcmTag.ContentDate, "DA", DateTime.Now);
                DicomImageIO.Put(ds, DcmTag.ContentTime, "TM", DateTime.Now);
                DicomImageIO.Write(fileName, ds, GrayImage.GreyOf(bmp), bmp.Width, bmp.Height, 8, 256, 128);
            }
            // The writer moves a finished temporary file in place; touching it gives a folder
            // watcher the change event that writing the file in place gives.
            File.SetLastWriteTimeUtc(fileName, DateTime.UtcNow);
        }

        #endregion

        #region Mouse and painting

        /// <summary>The film (hot sheet) centred in bounds with the film's aspect.</summary>
        private RectangleF FilmBounds(Rectangle bounds)
        {
            SizeF inches = FilmInches();
            float scale = Math.Min(bounds.Width / inches.Width, bounds.Height / inches.Height);
            float w = inches.Width * scale, h = inches.Height * scale;
            return new RectangleF(bounds.X + (bounds.Width - w) / 2, bounds.Y + (bounds.Height - h) / 2, w, h);
        }

        private static RectangleF Scale(RectangleF unit, RectangleF film)
        {
            return new RectangleF(film.X + unit.X * film.Width, film.Y + unit.Y * film.Height, unit.Width * film.Width, unit.Height * film.Height);
        }

        private Box BoxAt(Point p, out int port, out int index)
        {
            RectangleF film = FilmBounds(ClientRectangle);
            for (port = 0; port < Hot.Ports.Count; port++)
            {
                for (index = 0; index < Hot.Ports[port].Boxes.Count; index++)
                {
                    if (Scale(Hot.Ports[port].Boxes[index].Bounds, film).Contains(p))
                    {
                        return Hot.Ports[port].Boxes[index];
                    }
                }
            }
            index = -1;
            return null;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            int port, index;
            Box box = BoxAt(e.Location, out port, out index);
            if (box != null)
            {
                m_nPort = port;
                m_nBox = index;
                m_DragBox = box;
                Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            int port, index;
            Box target = BoxAt(e.Location, out port, out index);
            if (m_nLeftButton == 13 && m_DragBox != null && target != null && target != m_DragBox)
            {
                GrayImage image = target.Image;
                target.Image = m_DragBox.Image;
                m_DragBox.Image = image;
                m_nPort = port;
                m_nBox = index;
                Invalidate();
            }
            m_DragBox = null;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            RectangleF film = FilmBounds(ClientRectangle);
            e.Graphics.FillRectangle(Brushes.DimGray, film);
            Box hot = HotBox;
            foreach (Box box in Hot.Boxes)
            {
                Rectangle cell = Rectangle.Round(Scale(box.Bounds, film));
                if (box.Image != null)
                {
                    e.Graphics.SetClip(cell);
                    e.Graphics.DrawImage(box.Image.Shown(), box.Image.Placement(cell));
                    if (m_bShowLabel)
                    {
                        e.Graphics.DrawString(box.Image.Label, Font, Brushes.White, cell.X + 2, cell.Y + 2);
                    }
                    e.Graphics.ResetClip();
                }
                e.Graphics.DrawRectangle(box == hot ? Pens.Yellow : Pens.Black, cell.X, cell.Y, cell.Width - 1, cell.Height - 1);
            }
        }

        #endregion
    }
}
