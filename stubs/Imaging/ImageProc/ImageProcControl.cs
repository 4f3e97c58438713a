// Stand-in for the ImageProc image-processing control (ImageProcControl) of the X-ray console.
// Not the vendor's code: a plain WinForms control that takes the acquired frame or a DICOM file,
// applies a simple processing (window from the pixel statistics and the Symphony/ESA parameters,
// orientation, shutter, mask, burnt-in marks), draws it, and writes the processed DICOM image.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Belrorel.Library.DataModel;
using Belrorel.Library.DataModel.XmlEntity.Protocol;
using ECOMPDicomCLR;
using Stubs.Imaging;
using SymImgProc;

namespace ImageProc
{
    /// <summary>
    /// Keeps two frames. m_Source holds the frame as acquired or opened, along with its orientation
    /// and inversion. Process copies it into m_Image with a window taken from the 1st to 99th
    /// percentile and m_ProcParam.synP, while SetPreViewImage and OpenDicomFile show a plain copy.
    /// Rotation, flips and inversion are set on both frames, but window changes reach only m_Image.
    /// The shutter, mask points and marks are kept in pixel coordinates of the stored,
    /// untransformed frame; ToImage and ToScreen map them to and from the screen, and OutputPixels
    /// burns them in before the orientation is applied. Until a frame is loaded, the write methods
    /// return an empty string. The reserved shutter is static, so every instance shares it and it
    /// survives ClearProcessParm.
    /// </summary>
    public class ImageProcControl : UserControl
    {
        #region Fields

        /// <summary>Shutter kept by ReserveShutter for the following images.</summary>
        private static Rectangle s_ReservedShutter = Rectangle.Empty;

        public bool m_bCatchFocus;
        public SymProcParam m_ProcParam = new SymProcParam();

        private string m_strImagePath = string.Empty;
        private string m_strParamFile = string.Empty;
        private BELROREL_WORK m_Work;
        private BELROREL_WORKREF m_WorkRef;
        private BELROREL_PROCEDURE_VIEW m_ProcView;
        private BELROREL_SERIES_IMAGE m_Series;
        private BELROREL_CURRENT_TECHNICAL m_Tech;
        private BELROREL_PANEL_INFO m_Panel;
        private BELROREL_COLLIMATOR m_Collimator;
        private bool m_bUpdateInfo;

        /// <summary>The frame as acquired or as read from the opened file.</summary>
        private GrayImage m_Source;
        /// <summary>The processed frame that is shown and written.</summary>
        private GrayImage m_Image;
        private string m_strOpenedFile;
        private DcmDataSet m_OpenedHeader;
        private string m_strViewID = string.Empty;
        private string m_strViewDescription = string.Empty;

        private ImageProcMode m_Mode = ImageProcMode.ESA_MODE;
        private string m_strCurveMode = string.Empty;
        private Rectangle m_Shutter = Rectangle.Empty;
        private Rectangle m_RemovedShutter = Rectangle.Empty;
        private readonly List<Mark> m_Marks = new List<Mark>();
        private readonly List<Point> m_Mask = new List<Point>();
        private MouseMode m_MouseMode = MouseMode.MousePoint;
        private Point m_DragStart;
        private HistogramView m_Histogram;
        private bool m_bShowHistogram;

        private class Mark
        {
            public string Text;
            public string Font;
            public int Size;
            public Point Position;
        }

        #endregion

        public ImageProcControl()
        {
            DoubleBuffered = true;
            BackColor = Color.Black;
        }

        #region Settings

        public void SetXmlFilePath(string strProcConfig, string strDicomConfig, string strShowTag)
        {
        }

        public void SetLocalPath(string strLocalPath)
        {
        }

        /// <summary>The first path is the folder the processed images are written to.</summary>
        public void SetFilePath(string strImagePath, string strRawPath, string strTempPath, string strBackupPath)
        {
            m_strImagePath = strImagePath ?? string.Empty;
        }

        public void SetImageProParamXMLFilename(string strFileName)
        {
            m_strParamFile = strFileName ?? string.Empty;
        }

        public void SetWorkInfo(BELROREL_WORK work, BELROREL_WORKREF workRef)
        {
            m_Work = work;
            m_WorkRef = workRef;
        }

        /// <summary>
        /// In update-info mode the view's orientation is applied to the image on screen at once;
        /// otherwise it is applied when the next full image arrives.
        /// </summary>
        public void SetProceView(BELROREL_PROCEDURE_VIEW procView)
        {
            m_ProcView = procView;
            if (procView != null)
            {
                m_strViewID = procView.strViewID ?? string.Empty;
                m_strViewDescription = procView.strViewDescription ?? string.Empty;
                if (m_bUpdateInfo && m_Source != null)
                {
                    ApplyViewOrientation();
                    Process();
                }
            }
        }

        public void SetSeriesImage(BELROREL_SERIES_IMAGE seriesImage)
        {
            m_Series = seriesImage;
        }

        public void SetCurrentTech(BELROREL_CURRENT_TECHNICAL tech)
        {
            m_Tech = tech;
        }

        public void SetPanelInfo(BELROREL_PANEL_INFO panelInfo)
        {
            m_Panel = panelInfo;
        }

        public void SetSoftWare(BELROREL_SOFTWARE_INFO softwareInfo)
        {
        }

        public void SetCollimatorInfo(BELROREL_COLLIMATOR collimator)
        {
            m_Collimator = collimator;
        }

        public void SetCollimatorCenterInfo(float fCenterX, float fCenterY)
        {
            m_ProcParam.nCenterPosX = (int)fCenterX;
            m_ProcParam.nCenterPosY = (int)fCenterY;
        }

        public void SetEnableUpdateInfoMode(bool bEnable)
        {
            m_bUpdateInfo = bEnable;
        }

        public void ReSetViewID(string strViewID, string strViewDescription)
        {
            m_strViewID = strViewID ?? string.Empty;
            m_strViewDescription = strViewDescription ?? string.Empty;
        }

        /// <summary>
        /// The workstation of the opened file, else that of the current technique.
        /// </summary>
        public string WorkStation
        {
            get
            {
                if (m_OpenedHeader != null)
                {
                    return m_OpenedHeader.GetString(DicomImageIO.AcquisitionDeviceProcessingDescription);
                }
                return m_Tech == null ? string.Empty : m_Tech.strWorkStation ?? string.Empty;
            }
        }

        #endregion

        #region Loading

        /// <summary>
        /// Takes the detector frame (the shutter is the collimated field, or the reserved shutter)
        /// and processes it.
        /// </summary>
        public void SetFullImage(BELROREL_IMAGE_INFO imageInfo, BELROREL_EXI_PARAM exi, BELROREL_ROI_PARAM roi)
        {
            m_Source = GrayImage.FromPointer(imageInfo.pwData, imageInfo.nWidth, imageInfo.nHeight, imageInfo.nBits);
            m_strOpenedFile = null;
            m_OpenedHeader = null;
            ResetEdits();
            m_Shutter = s_ReservedShutter != Rectangle.Empty ? s_ReservedShutter : CollimatedField();
            ApplyViewOrientation();
            Process();
        }

        /// <summary>Shows the preview frame until the full image arrives.</summary>
        public void SetPreViewImage(BELROREL_IMAGE_INFO imageInfo)
        {
            m_Source = GrayImage.FromPointer(imageInfo.pwData, imageInfo.nWidth, imageInfo.nHeight, imageInfo.nBits);
            SetImage(m_Source.Copy());
        }

        /// <summary>
        /// Opens a processed image for reprocessing; its header (with its series) is kept for the
        /// update.
        /// </summary>
        public void OpenDicomFile(string strFileName)
        {
            m_Source = DicomImageIO.Load(strFileName);
            m_strOpenedFile = strFileName;
            m_OpenedHeader = DicomImageIO.ReadHeader(strFileName);
            m_Series = null;
            ResetEdits();
            if (m_OpenedHeader != null)
            {
                m_strViewID = m_OpenedHeader.GetString(DicomImageIO.ProtocolName);
                m_strViewDescription = m_OpenedHeader.GetString(DcmTag.SeriesDescription);
            }
            SetImage(m_Source.Copy());
        }

        private void ResetEdits()
        {
            m_Marks.Clear();
            m_Mask.Clear();
            m_Shutter = Rectangle.Empty;
            m_RemovedShutter = Rectangle.Empty;
        }

        private void ApplyViewOrientation()
        {
            if (m_ProcView == null)
            {
                return;
            }
            int angle;
            m_Source.Rotation = int.TryParse(m_ProcView.strImageRotate, out angle) ? (((angle / 90) % 4) + 4) % 4 : 0;
            string flip = (m_ProcView.strImageHorizontalFlip ?? string.Empty).Trim().ToUpperInvariant();
            m_Source.FlipH = flip == "1" || flip == "YES" || flip == "TRUE";
        }

        /// <summary>
        /// The collimated field (cm) centred on the frame, at the detector's pixel spacing.
        /// </summary>
        private Rectangle CollimatedField()
        {
            double spacing = PixelSpacing();
            if (m_Collimator == null || spacing <= 0 || m_Collimator.WIDTH <= 0 || m_Collimator.HEIGHT <= 0)
            {
                return Rectangle.Empty;
            }
            return Centred(m_Collimator.WIDTH * 10 / spacing, m_Collimator.HEIGHT * 10 / spacing);
        }

        private Rectangle Centred(double w, double h)
        {
            int iw = (int)Math.Min(m_Source.Width, w);
            int ih = (int)Math.Min(m_Source.Height, h);
            return new Rectangle((m_Source.Width - iw) / 2, (m_Source.Height - ih) / 2, iw, ih);
        }

        /// <summary>Detector pixel spacing in mm (a value above 5 is taken as micrometres).</summary>
        private double PixelSpacing()
        {
            if (m_OpenedHeader != null)
            {
                return m_OpenedHeader.GetNumber(DcmTag.PixelSpacing, 0);
            }
            double s = m_Panel == null ? 0 : m_Panel.fDetectorElementSpacing;
            return s > 5 ? s / 1000 : s;
        }

        #endregion

        #region Processing

        /// <summary>
        /// The window follows the 1st..99th percentile of the pixels. In Symphony
        /// mode contrast narrows it and latitude widens it (10 = unchanged); the shifts of the mode
        /// move its low and high edge by percent of that range.
        /// </summary>
        private void Process()
        {
            GrayImage image = m_Source.Copy();
            int lo, hi;
            image.Percentiles(0.01, 0.99, out lo, out hi);
            double range = Math.Max(1, hi - lo);
            SynphonyParam p = m_ProcParam.synP;
            double low = lo;
            double high = hi;
            if (m_Mode == ImageProcMode.SYMPHONY_MODE)
            {
                double scale = Math.Max(1, p.m_nLatitude) / (double)Math.Max(1, p.m_nContrast);
                double centre = (lo + hi) / 2.0;
                low = centre - range * scale / 2 + p.m_nSymLShift * range / 100;
                high = centre + range * scale / 2 + p.m_nSymRShift * range / 100;
            }
            else
            {
                low += p.m_nEsaLShift * range / 100;
                high += p.m_nEsaRShift * range / 100;
            }
            image.WindowWidth = (int)Math.Max(1, high - low);
            image.WindowCenter = (int)((low + high) / 2);
            SetImage(image);
        }

        private void SetImage(GrayImage image)
        {
            if (m_Image != null && image != m_Image)
            {
                m_Image.Changed();
            }
            m_Image = image;
            RefreshView();
        }

        private void RefreshView()
        {
            if (m_Image != null)
            {
                m_Image.Changed();
            }
            if (m_Histogram != null)
            {
                m_Histogram.Invalidate();
            }
            Invalidate();
        }

        public void SetImageProcessMode(ImageProcMode mode)
        {
            m_Mode = mode;
            m_ProcParam.synP.m_nImageProcMode = (int)mode;
            if (m_Source != null)
            {
                Process();
            }
        }

        public ImageProcMode GetImageProcessMode()
        {
            return m_Mode;
        }

        /// <summary>Processes again with m_ProcParam (the mode it names).</summary>
        public void showsymphony()
        {
            showsymphony(true);
        }

        public void showsymphony(bool bFull)
        {
            m_Mode = m_ProcParam.synP.m_nImageProcMode == 1 ? ImageProcMode.SYMPHONY_MODE : ImageProcMode.ESA_MODE;
            if (m_Source != null)
            {
                Process();
            }
        }

        public void SetCurveMode(string strCurveMode)
        {
            m_strCurveMode = strCurveMode ?? string.Empty;
            int curve;
            if (int.TryParse(m_strCurveMode, out curve))
            {
                m_ProcParam.synP.m_nCurveType = curve;
            }
        }

        /// <summary>Brings m_ProcParam in line with the image, view, technique and parameter file.</summary>
        public void SyncSymProcParam()
        {
            SymProcParam p = m_ProcParam;
            if (m_Source != null)
            {
                int lo, hi;
                m_Source.Percentiles(0, 1, out lo, out hi);
                p.nWidth = m_Source.Width;
                p.nHeight = m_Source.Height;
                p.nBits = m_Source.Bits;
                p.nMin = lo;
                p.nMax = hi;
            }
            p.rtAutoDetectShutter = new[] { m_Shutter.Left, m_Shutter.Top, m_Shutter.Right, m_Shutter.Bottom };
            p.strViewID = m_strViewID;
            p.strPramFilename = m_strParamFile;
            p.strCurrentPath = m_strImagePath;
            p.strParam = m_strCurveMode;
            p.strBodyPart = m_ProcView != null ? m_ProcView.strBodyPartExamined ?? string.Empty
                : m_OpenedHeader != null ? m_OpenedHeader.GetString(DcmTag.BodyPartExamined) : string.Empty;
            p.strBodySize = m_Tech != null && !string.IsNullOrEmpty(m_Tech.strBodySize) ? m_Tech.strBodySize : "MEDIUM";
            if (m_Panel != null)
            {
                p.strManufacturer = m_Panel.strVendor ?? string.Empty;
                p.strPanelType = m_Panel.strDetectorType ?? string.Empty;
            }
            p.synP.m_nImageProcMode = (int)m_Mode;
        }

        /// <summary>Back to the frame as acquired or opened, processed afresh.</summary>
        public void ReSetImageProcess()
        {
            if (m_Source == null)
            {
                return;
            }
            m_Source.Rotation = 0;
            m_Source.FlipH = false;
            m_Source.FlipV = false;
            m_Source.Invert = false;
            m_Source.FitWindow();
            ApplyViewOrientation();
            Process();
        }

        /// <summary>Clears the image and all that was set for it; the reserved shutter stays.</summary>
        public void ClearProcessParm()
        {
            m_Source = null;
            if (m_Image != null)
            {
                m_Image.Changed();
            }
            m_Image = null;
            m_strOpenedFile = null;
            m_OpenedHeader = null;
            m_Work = null;
            m_WorkRef = null;
            m_ProcView = null;
            m_Series = null;
            m_Collimator = null;
            m_strViewID = string.Empty;
            m_strViewDescription = string.Empty;
            ResetEdits();
            RefreshView();
        }

        #endregion

        #region Window level and orientation

        /// <summary>Window width and level (centre) of the shown image.</summary>
        public void GetWWWL(ref int nWW, ref int nWL)
        {
            if (m_Image != null)
            {
                nWL = m_Image.WindowCenter;
                nWW = m_Image.WindowWidth;
            }
        }

        public void SetWWWL(int nWW, int nWL)
        {
            if (m_Image == null)
            {
                return;
            }
            m_Image.WindowCenter = nWL;
            m_Image.WindowWidth = Math.Max(1, nWW);
            RefreshView();
        }

        /// <summary>The window from the histogram again.</summary>
        public void ReSetHistView()
        {
            if (m_Source != null)
            {
                Process();
            }
        }

        /// <summary>Absolute rotation, clockwise, in steps of 90 degrees.</summary>
        public void RotateImageAnyDegree(int nDegree)
        {
            if (m_Image == null)
            {
                return;
            }
            m_Source.Rotation = m_Image.Rotation = ((((int)Math.Round(nDegree / 90.0)) % 4) + 4) % 4;
            RefreshView();
        }

        public int GetCurrentImageRotation()
        {
            return m_Image == null ? 0 : m_Image.Rotation * 90;
        }

        public void FlipImage(ImageFlipRotate flip)
        {
            if (m_Image == null)
            {
                return;
            }
            if (flip == ImageFlipRotate.FlipH)
            {
                m_Source.FlipH = m_Image.FlipH = !m_Image.FlipH;
            }
            else
            {
                m_Source.FlipV = m_Image.FlipV = !m_Image.FlipV;
            }
            RefreshView();
        }

        public void InvertGrayScale()
        {
            if (m_Image != null)
            {
                m_Source.Invert = m_Image.Invert = !m_Image.Invert;
                RefreshView();
            }
        }

        #endregion

        #region Shutter, mask and marks

        /// <summary>
        /// Shutter of a film size such as "14INX17IN" or "35CMX43CM" (inches when no unit), centred.
        /// </summary>
        public void SetShutterString(string strFormat)
        {
            if (m_Source == null)
            {
                return;
            }
            string f = strFormat.ToUpperInvariant();
            string[] parts = f.Replace("IN", string.Empty).Replace("CM", string.Empty).Split('X', '*');
            double w, h, spacing = PixelSpacing();
            if (parts.Length != 2 || spacing <= 0
                || !double.TryParse(parts[0].Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out w)
                || !double.TryParse(parts[1].Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out h))
            {
                return;
            }
            double mm = f.Contains("CM") ? 10 : 25.4;
            m_Shutter = Centred(w * mm / spacing, h * mm / spacing);
            Invalidate();
        }

        /// <summary>Shutter on the smallest rectangle holding the exposed pixels (above 10 % of the range).</summary>
        public void SetAutoCrop()
        {
            if (m_Source == null)
            {
                return;
            }
            int lo, hi;
            m_Source.Percentiles(0, 1, out lo, out hi);
            int threshold = lo + (hi - lo) / 10;
            int left = m_Source.Width, top = m_Source.Height, right = -1, bottom = -1;
            for (int y = 0; y < m_Source.Height; y++)
            {
                for (int x = 0; x < m_Source.Width; x++)
                {
                    if (m_Source.Pixels[y * m_Source.Width + x] > threshold)
                    {
                        left = Math.Min(left, x);
                        right = Math.Max(right, x);
                        top = Math.Min(top, y);
                        bottom = Math.Max(bottom, y);
                    }
                }
            }
            m_Shutter = right < 0 ? Rectangle.Empty : Rectangle.FromLTRB(left, top, right + 1, bottom + 1);
            Invalidate();
        }

        public void RemoveShutter()
        {
            if (m_Shutter != Rectangle.Empty)
            {
                m_RemovedShutter = m_Shutter;
            }
            m_Shutter = Rectangle.Empty;
            Invalidate();
        }

        public void ReCoverShutter()
        {
            if (m_RemovedShutter != Rectangle.Empty)
            {
                m_Shutter = m_RemovedShutter;
                Invalidate();
            }
        }

        /// <summary>Keeps the current shutter for the following images.</summary>
        public void ReserveShutter()
        {
            s_ReservedShutter = m_Shutter;
        }

        public void CancelReserveShutter()
        {
            s_ReservedShutter = Rectangle.Empty;
        }

        /// <summary>1 when a mark lies outside the shutter, else 0.</summary>
        public int IS_MarkOutOfShutter()
        {
            if (m_Shutter == Rectangle.Empty)
            {
                return 0;
            }
            foreach (Mark mark in m_Marks)
            {
                if (!m_Shutter.Contains(mark.Position))
                {
                    return 1;
                }
            }
            return 0;
        }

        /// <summary>Adds a mark below the previous one at the top left of the shutter (or image).</summary>
        public void AddMark(string strContent, string strFont, int nSize)
        {
            if (m_Source == null)
            {
                return;
            }
            Rectangle field = m_Shutter != Rectangle.Empty ? m_Shutter : new Rectangle(0, 0, m_Source.Width, m_Source.Height);
            int step = Math.Max(nSize, 8) * m_Source.Height / 400;
            var position = new Point(field.X + step, field.Y + step * (1 + 2 * m_Marks.Count));
            m_Marks.Add(new Mark { Text = strContent, Font = strFont, Size = nSize, Position = position });
            Invalidate();
        }

        public void ClearMarks()
        {
            m_Marks.Clear();
            Invalidate();
        }

        public void SetMousePloyMaskMode(MouseMode mode)
        {
            m_MouseMode = mode;
        }

        /// <summary>True when a mask polygon (three points or more) is set.</summary>
        public bool GetMaskMode()
        {
            return m_Mask.Count >= 3;
        }

        public void ClearMaskPoint()
        {
            m_Mask.Clear();
            Invalidate();
        }

        #endregion

        #region Output

        /// <summary>Writes the processed image as the accepted one and returns its path.</summary>
        public string AcceptImageProcess()
        {
            return WriteProcessed(".dcm");
        }

        /// <summary>Writes the processed image as rejected (".rej") and returns its path.</summary>
        public string RejectImageProcess()
        {
            return WriteProcessed(".rej");
        }

        /// <summary>
        /// Rewrites the opened file with the processed image, the view (its position from a
        /// procedure view) and a series set since the opening; without an opened file it writes
        /// like AcceptImageProcess.
        /// </summary>
        public string UpDateImageProcess()
        {
            if (m_strOpenedFile == null || m_OpenedHeader == null || m_Image == null)
            {
                return WriteProcessed(".dcm");
            }
            if (m_Series != null && !string.IsNullOrEmpty(m_Series.strSeriesInstanceUID))
            {
                DicomImageIO.Put(m_OpenedHeader, DcmTag.SeriesInstanceUID, "UI", m_Series.strSeriesInstanceUID);
                DicomImageIO.Put(m_OpenedHeader, DcmTag.SeriesNumber, "IS", m_Series.nSeriesNumber);
            }
            if (m_ProcView != null)
            {
                DicomImageIO.Put(m_OpenedHeader, DcmTag.ViewPosition, "CS", m_ProcView.strViewPosition);
            }
            DicomImageIO.Put(m_OpenedHeader, DicomImageIO.ProtocolName, "LO", m_strViewID);
            DicomImageIO.Put(m_OpenedHeader, DcmTag.SeriesDescription, "LO", m_strViewDescription);
            WriteImage(m_strOpenedFile, m_OpenedHeader, OutputPixels());
            return m_strOpenedFile;
        }

        /// <summary>Writes the processed image as a new instance with the given SOP instance UID and returns its path.</summary>
        public string SaveAsImageProcess(string strSopUID)
        {
            return WriteProcessed(".dcm", strSopUID);
        }

        /// <summary>
        /// The new image goes to the image folder under its SOP instance UID; an acquired frame
        /// also leaves its raw counterpart "&lt;uid&gt;.1.raw" (DICOM, unprocessed).
        /// </summary>
        private string WriteProcessed(string extension, string sopUid = null)
        {
            if (m_Image == null)
            {
                return string.Empty;
            }
            DcmDataSet header = m_OpenedHeader != null ? CopyHeader(m_OpenedHeader) : BuildHeader();
            string sop = !string.IsNullOrEmpty(sopUid) ? sopUid : m_OpenedHeader == null && m_Series != null && !string.IsNullOrEmpty(m_Series.strPrimarySopUID)
                ? m_Series.strPrimarySopUID : DicomImageIO.NewUid();
            DicomImageIO.Put(header, DcmTag.SOPInstanceUID, "UI", sop);
            DicomImageIO.Put(header, DicomImageIO.ProtocolName, "LO", m_strViewID);
            DicomImageIO.Put(header, DcmTag.SeriesDescription, "LO", m_strViewDescription);
            string folder = m_strImagePath.TrimEnd('\\', '/');
            string fileName = Path.Combine(folder, sop + extension);
            WriteImage(fileName, header, OutputPixels());
            if (m_OpenedHeader == null)
            {
                string raw = m_Series != null && !string.IsNullOrEmpty(m_Series.strSecondarySopUID) ? m_Series.strSecondarySopUID : DicomImageIO.NewUid();
                DicomImageIO.Put(header, DcmTag.SOPInstanceUID, "UI", raw);
                DicomImageIO.Write(Path.Combine(folder, sop + ".1.raw"), header, m_Source.Pixels, m_Source.Width, m_Source.Height, m_Source.Bits, m_Image.WindowWidth, m_Image.WindowCenter);
            }
            return fileName;
        }

        private void WriteImage(string fileName, DcmDataSet header, ushort[] pixels)
        {
            int w, h;
            m_Image.Transformed(out w, out h);
            DicomImageIO.Write(fileName, header, pixels, w, h, m_Image.Bits, m_Image.WindowWidth, m_Image.WindowCenter);
        }

        private static DcmDataSet CopyHeader(DcmDataSet source)
        {
            var copy = new DcmDataSet();
            foreach (DcmElement e in source.Elements.Values)
            {
                copy.Elements[e.Tag] = e;
            }
            return copy;
        }

        /// <summary>The header of an acquired image from the work, view, series, technique and detector.</summary>
        private DcmDataSet BuildHeader()
        {
            var ds = new DcmDataSet();
            DicomImageIO.Put(ds, DcmTag.SOPClassUID, "UI", DicomPart10File.DigitalXRayImageStorage);
            DicomImageIO.Put(ds, DcmTag.Modality, "CS", "DX");
            DicomImageIO.Put(ds, DcmTag.ContentDate, "DA", DateTime.Now);
            DicomImageIO.Put(ds, DcmTag.ContentTime, "TM", DateTime.Now);
            DicomImageIO.Put(ds, DcmTag.SeriesDate, "DA", DateTime.Now);
            DicomImageIO.Put(ds, DcmTag.SeriesTime, "TM", DateTime.Now);
            if (m_Work != null)
            {
                DicomImageIO.Put(ds, DcmTag.PatientName, "PN", m_Work.PatientName);
                DicomImageIO.Put(ds, DcmTag.PatientID, "LO", m_Work.PatientID);
                DicomImageIO.Put(ds, DcmTag.PatientBirthDate, "DA", m_Work.PatientDOB);
                DicomImageIO.Put(ds, DcmTag.PatientSex, "CS", m_Work.PatientSex);
                DicomImageIO.Put(ds, DcmTag.PatientAge, "AS", m_Work.PatientAge);
                DicomImageIO.Put(ds, DcmTag.StudyInstanceUID, "UI", m_Work.StudyInstanceUID);
                DicomImageIO.Put(ds, DcmTag.StudyID, "SH", m_Work.StudyID);
                DicomImageIO.Put(ds, DcmTag.AccessionNumber, "SH", m_Work.AccessionNum);
                DicomImageIO.Put(ds, DcmTag.StudyDescription, "LO", m_Work.StudyDescription);
                DicomImageIO.Put(ds, DcmTag.StudyDate, "DA", m_Work.StudyStartDatetime);
                DicomImageIO.Put(ds, DcmTag.StudyTime, "TM", m_Work.StudyStartDatetime);
                DicomImageIO.Put(ds, DcmTag.ReferringPhysicianName, "PN", m_Work.RefPhysician);
            }
            if (m_Series != null)
            {
                DicomImageIO.Put(ds, DcmTag.SeriesInstanceUID, "UI", m_Series.strSeriesInstanceUID);
                DicomImageIO.Put(ds, DcmTag.SeriesNumber, "IS", m_Series.nSeriesNumber);
                DicomImageIO.Put(ds, DcmTag.InstanceNumber, "IS", 1);
                var source = new DcmDataSet();
                DicomImageIO.Put(source, DcmTag.ReferencedSOPClassUID, "UI", DicomPart10File.DigitalXRayImageStorage);
                DicomImageIO.Put(source, DcmTag.ReferencedSOPInstanceUID, "UI", m_Series.strSecondarySopUID);
                ds.SetSequence(DcmTag.SourceImageSequence, new List<DcmDataSet> { source });
            }
            if (m_ProcView != null)
            {
                DicomImageIO.Put(ds, DcmTag.BodyPartExamined, "CS", m_ProcView.strBodyPartExamined);
                DicomImageIO.Put(ds, DcmTag.ViewPosition, "CS", m_ProcView.strViewPosition);
                DicomImageIO.Put(ds, DicomImageIO.ImageLaterality, "CS", m_ProcView.strImageLaterality);
                DicomImageIO.Put(ds, DicomImageIO.InstitutionName, "LO", m_ProcView.strInstitutionName);
                DicomImageIO.Put(ds, DicomImageIO.StationName, "SH", m_ProcView.strStationName);
            }
            if (m_Tech != null)
            {
                DicomImageIO.Put(ds, DcmTag.KVP, "DS", m_Tech.nKVP);
                DicomImageIO.Put(ds, DcmTag.XRayTubeCurrent, "IS", (int)Math.Round(m_Tech.fmA));
                DicomImageIO.Put(ds, DcmTag.ExposureTime, "IS", (int)Math.Round(m_Tech.fmS));
                DicomImageIO.Put(ds, DcmTag.Exposure, "IS", (int)Math.Round(m_Tech.fFMA));
                DicomImageIO.Put(ds, DcmTag.AreaDoseProduct, "DS", m_Tech.fDAP);
                DicomImageIO.Put(ds, DicomImageIO.DistanceSourceToDetector, "DS", m_Tech.nSID);
                DicomImageIO.Put(ds, DicomImageIO.AcquisitionDeviceProcessingDescription, "LO", m_Tech.strWorkStation);
            }
            if (m_Panel != null)
            {
                DicomImageIO.Put(ds, DicomImageIO.Manufacturer, "LO", m_Panel.strVendor);
                DicomImageIO.Put(ds, DicomImageIO.DetectorID, "SH", m_Panel.strDetectorID);
            }
            double spacing = PixelSpacing();
            if (spacing > 0)
            {
                string s = spacing.ToString(System.Globalization.CultureInfo.InvariantCulture);
                DicomImageIO.Put(ds, DcmTag.PixelSpacing, "DS", s + "\\" + s);
            }
            return ds;
        }

        /// <summary>
        /// The shown pixels with inversion, the shutter (outside set to 0), the mask (inside set to
        /// 0) and the marks (set to the maximum) burnt in.
        /// </summary>
        private ushort[] OutputPixels()
        {
            var image = m_Source.Copy();
            int max = (1 << Math.Min(16, image.Bits)) - 1;
            ushort[] px = image.Pixels;
            if (image.Invert)
            {
                for (int i = 0; i < px.Length; i++)
                {
                    px[i] = (ushort)Math.Max(0, max - px[i]);
                }
            }
            var keep = new Bitmap(image.Width, image.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            using (Graphics g = Graphics.FromImage(keep))
            {
                g.Clear(Color.Black);
                g.FillRectangle(Brushes.White, m_Shutter != Rectangle.Empty ? m_Shutter : new Rectangle(0, 0, image.Width, image.Height));
                if (m_Mask.Count >= 3)
                {
                    g.FillPolygon(Brushes.Black, m_Mask.ToArray());
                }
                foreach (Mark mark in m_Marks)
                {
                    using (var font = new Font(string.IsNullOrEmpty(mark.Font) ? "Arial" : mark.Font, Math.Max(8, mark.Size) * image.Height / 400f, GraphicsUnit.Pixel))
                    {
                        g.DrawString(mark.Text, font, Brushes.Red, mark.Position);
                    }
                }
            }
            // White keeps the pixel, black clears it, red (a mark) sets it to the maximum.
            var data = keep.LockBits(new Rectangle(0, 0, image.Width, image.Height), System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            var bgr = new byte[data.Stride * image.Height];
            System.Runtime.InteropServices.Marshal.Copy(data.Scan0, bgr, 0, bgr.Length);
            keep.UnlockBits(data);
            keep.Dispose();
            for (int y = 0; y < image.Height; y++)
            {
                for (int x = 0; x < image.Width; x++)
                {
                    int o = y * data.Stride + x * 3;
                    if (bgr[o + 2] < 128)
                    {
                        px[y * image.Width + x] = 0;
                    }
                    else if (bgr[o + 1] < 128)
                    {
                        px[y * image.Width + x] = (ushort)max;
                    }
                }
            }
            image.Invert = false;
            int w, h;
            return image.Transformed(out w, out h);
        }

        /// <summary>Saves the shown image as JPEG; 1 on success, 0 on failure.</summary>
        public int SaveImagDataJPG(string strFileName)
        {
            if (m_Image == null)
            {
                return 0;
            }
            try
            {
                m_Image.Shown().Save(strFileName, System.Drawing.Imaging.ImageFormat.Jpeg);
                return 1;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        #endregion

        #region Histogram

        public void SetHistogramIsShow(HistViewShow show)
        {
            m_bShowHistogram = show == HistViewShow.IsShow;
            if (m_Histogram != null)
            {
                m_Histogram.Visible = m_bShowHistogram;
            }
        }

        /// <summary>Places the histogram of the shown image on the parent and returns it.</summary>
        public Control SetHistogramLocation(Point location, Size size, Control parent)
        {
            if (m_Histogram == null || m_Histogram.IsDisposed)
            {
                m_Histogram = new HistogramView(this);
            }
            if (m_Histogram.Parent != parent && parent != null)
            {
                parent.Controls.Add(m_Histogram);
            }
            m_Histogram.Bounds = new Rectangle(location, size);
            m_Histogram.Visible = m_bShowHistogram;
            m_Histogram.BringToFront();
            return m_Histogram;
        }

        public void RefreshHistogramLocation(Point location, Size size)
        {
            if (m_Histogram != null)
            {
                m_Histogram.Bounds = new Rectangle(location, size);
                m_Histogram.Invalidate();
            }
        }

        /// <summary>Bars of the pixel values with the window drawn over them.</summary>
        private class HistogramView : Control
        {
            private readonly ImageProcControl m_Owner;

            public HistogramView(ImageProcControl owner)
            {
                m_Owner = owner;
                DoubleBuffered = true;
                BackColor = Color.Black;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);
                GrayImage image = m_Owner.m_Image;
                if (image == null || Width <= 0)
                {
                    return;
                }
                int lo, hi;
                image.Percentiles(0, 1, out lo, out hi);
                var bins = new int[Width];
                foreach (ushort v in image.Pixels)
                {
                    bins[Math.Min(Width - 1, (int)((long)(v - lo) * Width / Math.Max(1, hi - lo + 1)))]++;
                }
                int top = Math.Max(1, Max(bins));
                for (int x = 0; x < Width; x++)
                {
                    int h = (int)((long)bins[x] * Height / top);
                    e.Graphics.DrawLine(Pens.Gray, x, Height, x, Height - h);
                }
                float scale = (float)Width / Math.Max(1, hi - lo + 1);
                float left = (image.WindowCenter - image.WindowWidth / 2f - lo) * scale;
                float right = (image.WindowCenter + image.WindowWidth / 2f - lo) * scale;
                e.Graphics.DrawLine(Pens.Yellow, left, 0, left, Height);
                e.Graphics.DrawLine(Pens.Yellow, right, 0, right, Height);
            }

            private static int Max(int[] values)
            {
                int m = 0;
                foreach (int v in values)
                {
                    m = Math.Max(m, v);
                }
                return m;
            }
        }

        #endregion

        #region Mouse and display

        public void SetMousePointMode()
        {
            m_MouseMode = MouseMode.MousePoint;
        }

        public void SetMousePanMode()
        {
            m_MouseMode = MouseMode.MousePan;
        }

        public void SetMouseZoomMode()
        {
            m_MouseMode = MouseMode.MouseZoom;
        }

        public void SetMouseMagn()
        {
            m_MouseMode = MouseMode.MouseMagn;
        }

        /// <summary>A negative step zooms in, a positive one zooms out (by a quarter per call).</summary>
        public void Zoom(int nStep)
        {
            if (m_Image == null || nStep == 0)
            {
                return;
            }
            m_Image.TrueSize = false;
            m_Image.Zoom = nStep < 0 ? m_Image.Zoom * 1.25 : m_Image.Zoom / 1.25;
            Invalidate();
        }

        public void FitWindowShow()
        {
            if (m_Image != null)
            {
                m_Image.FitWindow();
                Invalidate();
            }
        }

        public void OriginalShow()
        {
            if (m_Image != null)
            {
                m_Image.TrueSize = true;
                Invalidate();
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (m_bCatchFocus)
            {
                Focus();
            }
            m_DragStart = e.Location;
            Point pixel;
            if (m_MouseMode == MouseMode.MouseMask && m_Image != null && m_Image.ToImage(ClientRectangle, e.Location, out pixel))
            {
                m_Mask.Add(pixel);
                Invalidate();
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Button != MouseButtons.Left || m_Image == null)
            {
                return;
            }
            int dx = e.X - m_DragStart.X;
            int dy = e.Y - m_DragStart.Y;
            if (m_MouseMode == MouseMode.MousePan)
            {
                m_Image.Offset = new Point(m_Image.Offset.X + dx, m_Image.Offset.Y + dy);
            }
            else if (m_MouseMode == MouseMode.MouseZoom || m_MouseMode == MouseMode.MouseMagn)
            {
                m_Image.TrueSize = false;
                m_Image.Zoom = Math.Max(0.1, m_Image.Zoom * (1 - dy / 200.0));
            }
            else if (m_MouseMode == MouseMode.MousePoint)
            {
                m_Image.WindowWidth = Math.Max(1, m_Image.WindowWidth + dx * 8);
                m_Image.WindowCenter += dy * 8;
                m_Image.Changed();
            }
            m_DragStart = e.Location;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (m_Image == null)
            {
                return;
            }
            Rectangle r = m_Image.Placement(ClientRectangle);
            e.Graphics.DrawImage(m_Image.Shown(), r);
            using (var pen = new Pen(Color.Orange))
            {
                if (m_Shutter != Rectangle.Empty)
                {
                    e.Graphics.DrawPolygon(pen, new[] { m_Image.ToScreen(ClientRectangle, m_Shutter.Location), m_Image.ToScreen(ClientRectangle, new Point(m_Shutter.Right, m_Shutter.Top)), m_Image.ToScreen(ClientRectangle, new Point(m_Shutter.Right, m_Shutter.Bottom)), m_Image.ToScreen(ClientRectangle, new Point(m_Shutter.Left, m_Shutter.Bottom)) });
                }
                if (m_Mask.Count >= 2)
                {
                    e.Graphics.DrawPolygon(pen, m_Mask.ConvertAll(p => m_Image.ToScreen(ClientRectangle, p)).ToArray());
                }
            }
            foreach (Mark mark in m_Marks)
            {
                e.Graphics.DrawString(mark.Text, Font, Brushes.White, m_Image.ToScreen(ClientRectangle, mark.Position));
            }
        }

        #endregion
    }
}
