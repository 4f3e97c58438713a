// Stand-in helper shared by the image-processing and viewer stand-ins (ImageProc,
// AxXRViewerCtrlLib, AxFilmComposeCtrlLib): loads and writes their images through the stand-in
// DICOM reader/writer of ECOMPDicomCLR, and lists a file's tags as the DataSet/DICOMIOD XML the
// viewers hand out. Not part of any outside product.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml.Linq;
using ECOMPDicomCLR;

namespace Stubs.Imaging
{
    internal static class DicomImageIO
    {
        #region Tags the viewers write besides those of ECOMPDicomCLR.DcmTag

        public const uint Manufacturer = 0x00080070;
        public const uint InstitutionName = 0x00080080;
        public const uint StationName = 0x00081010;
        public const uint ProtocolName = 0x00181030;
        public const uint DistanceSourceToDetector = 0x00181110;
        public const uint AcquisitionDeviceProcessingDescription = 0x00181400;
        public const uint DetectorID = 0x0018700A;
        public const uint ImageLaterality = 0x00200062;
        public const string SecondaryCaptureImageStorage = "1.2.840.10008.5.1.4.1.1.7";

        #endregion

        private static Dictionary<uint, string> s_Names;

        /// <summary>
        /// The frame of a DICOM file (16-bit pixel data, its window or a window from the pixels) or,
        /// for any other file, of a bitmap.
        /// </summary>
        public static GrayImage Load(string fileName)
        {
            GrayImage image;
            if (IsDicom(fileName))
            {
                DicomPart10File file = DicomPart10File.Load(fileName, false);
                int rows, columns;
                ushort[] pixels = file.GetPixelData16(out rows, out columns);
                if (pixels == null)
                {
                    throw new InvalidDataException("No 16-bit pixel data: " + fileName);
                }
                DcmDataSet ds = file.DataSet;
                image = new GrayImage(pixels, columns, rows, (int)ds.GetNumber(DcmTag.BitsStored, 16));
                double ww = ds.GetNumber(DcmTag.WindowWidth, 0);
                if (ww > 0)
                {
                    image.WindowWidth = (int)ww;
                    image.WindowCenter = (int)ds.GetNumber(DcmTag.WindowCenter, image.WindowCenter);
                }
                image.Label = string.Format("{0}  {1}", ds.GetString(DcmTag.PatientName).Replace('^', ' '), ds.GetString(DcmTag.SeriesDescription)).Trim();
            }
            else
            {
                using (var bmp = new Bitmap(fileName))
                {
                    image = GrayImage.FromBitmap(bmp);
                }
                image.Label = Path.GetFileName(fileName);
            }
            image.FileName = fileName;
            return image;
        }

        public static bool IsDicom(string fileName)
        {
            using (var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                var head = new byte[132];
                return stream.Read(head, 0, head.Length) == head.Length
                    && head[128] == 'D' && head[129] == 'I' && head[130] == 'C' && head[131] == 'M';
            }
        }

        /// <summary>
        /// The header of a DICOM file (no pixel data), or null when the file is none.
        /// </summary>
        public static DcmDataSet ReadHeader(string fileName)
        {
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName) || !IsDicom(fileName))
            {
                return null;
            }
            return DicomPart10File.Load(fileName, true).DataSet;
        }

        /// <summary>
        /// Sets a text value with the given VR (the toolkit's own table is used for the VR of the
        /// tags it knows).
        /// </summary>
        public static void Put(DcmDataSet ds, uint tag, string vr, object value)
        {
            string text;
            if (value is DateTime)
            {
                text = ((DateTime)value) == DateTime.MinValue ? string.Empty : ((DateTime)value).ToString(vr == "TM" ? "HHmmss" : "yyyyMMdd", CultureInfo.InvariantCulture);
            }
            else
            {
                text = Convert.ToString(value, CultureInfo.InvariantCulture) ?? string.Empty;
            }
            ds.SetString(tag, text);
            ds.Elements[tag].VR = vr;
        }

        /// <summary>
        /// Writes a frame (as shown: orientation applied) with the given header to a new file.
        /// </summary>
        public static void Write(string fileName, DcmDataSet header, ushort[] pixels, int width, int height, int bits, int windowWidth, int windowCenter)
        {
            var file = new DicomPart10File();
            foreach (DcmElement e in header.Elements.Values)
            {
                if (e.Tag != DcmTag.PixelData)
                {
                    file.DataSet.Elements[e.Tag] = e;
                }
            }
            file.SetPixelData16(height, width, pixels, bits);
            Put(file.DataSet, DcmTag.WindowWidth, "DS", windowWidth);
            Put(file.DataSet, DcmTag.WindowCenter, "DS", windowCenter);
            if (!file.DataSet.Contains(DcmTag.SOPClassUID))
            {
                Put(file.DataSet, DcmTag.SOPClassUID, "UI", DicomPart10File.DigitalXRayImageStorage);
            }
            file.Save(fileName);
        }

        public static string NewUid()
        {
            string uid = string.Empty;
            DICOMServerRef.CreateUID(ref uid);
            return uid;
        }

        /// <summary>
        /// The file's tags as &lt;DataSet&gt;&lt;DICOMIOD&gt; items (Group, Element, Length, VR,
        /// Description, Value); binary values and sequences are left out. "" when the file is no
        /// DICOM file.
        /// </summary>
        public static string InfoXml(string fileName)
        {
            DcmDataSet ds;
            try
            {
                ds = ReadHeader(fileName);
            }
            catch (Exception)
            {
                ds = null;
            }
            if (ds == null)
            {
                return string.Empty;
            }
            var root = new XElement("DataSet");
            foreach (DcmElement e in ds.Elements.Values)
            {
                if (e.Items != null || e.VR == "OB" || e.VR == "OW" || e.VR == "UN" && e.Value.Length > 1024)
                {
                    continue;
                }
                string value = ds.GetString(e.Tag);
                root.Add(new XElement("DICOMIOD",
                    new XElement("Group", string.Format("0x{0:X4}", e.Tag >> 16)),
                    new XElement("Element", string.Format("0x{0:X4}", e.Tag & 0xFFFF)),
                    new XElement("Length", e.Value.Length.ToString(CultureInfo.InvariantCulture)),
                    new XElement("VR", e.VR),
                    new XElement("Description", NameOf(e.Tag)),
                    new XElement("Value", value)));
            }
            return new XDocument(new XDeclaration("1.0", "utf-8", "yes"), root).ToString();
        }

        /// <summary>
        /// The keyword of a tag, from the constant names of the toolkit's tag table and of this class.
        /// </summary>
        private static string NameOf(uint tag)
        {
            if (s_Names == null)
            {
                var names = new Dictionary<uint, string>();
                foreach (Type t in new[] { typeof(DcmTag), typeof(DicomImageIO) })
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Static))
                    {
                        if (f.IsLiteral && f.FieldType == typeof(uint))
                        {
                            names[(uint)f.GetRawConstantValue()] = f.Name;
                        }
                    }
                }
                s_Names = names;
            }
            string name;
            return s_Names.TryGetValue(tag, out name) ? name : string.Empty;
        }
    }
}
