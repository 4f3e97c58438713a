// Stand-in for the ECOMP DICOM toolkit (ECOMPDicomCLR): a minimal DICOM Part 10 file reader and
// writer, explicit VR little endian only, used by the other stand-ins of this toolkit and of the
// local image archive (PPACS). It is not the vendor's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

// The stitch and dual-energy programs' stand-ins (stubs/Programs) read and write their images with
// this reader and writer.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("DROC.Stitch")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("DROC.DualEnergy")]

namespace ECOMPDicomCLR
{
    /// <summary>
    /// The tags the callers read and write, with the VR each is written with.
    /// </summary>
    internal static class DcmTag
    {
        public const uint TransferSyntaxUID = 0x00020010;
        public const uint SpecificCharacterSet = 0x00080005;
        public const uint SOPClassUID = 0x00080016;
        public const uint SOPInstanceUID = 0x00080018;
        public const uint StudyDate = 0x00080020;
        public const uint SeriesDate = 0x00080021;
        public const uint ContentDate = 0x00080023;
        public const uint StudyTime = 0x00080030;
        public const uint SeriesTime = 0x00080031;
        public const uint ContentTime = 0x00080033;
        public const uint AccessionNumber = 0x00080050;
        public const uint Modality = 0x00080060;
        public const uint ReferringPhysicianName = 0x00080090;
        public const uint StudyDescription = 0x00081030;
        public const uint SeriesDescription = 0x0008103E;
        public const uint ReferencedSOPClassUID = 0x00081150;
        public const uint ReferencedSOPInstanceUID = 0x00081155;
        public const uint SourceImageSequence = 0x00082112;
        public const uint PatientName = 0x00100010;
        public const uint PatientID = 0x00100020;
        public const uint PatientBirthDate = 0x00100030;
        public const uint PatientSex = 0x00100040;
        public const uint OtherPatientIDs = 0x00101000;
        public const uint OtherPatientNames = 0x00101001;
        public const uint PatientAge = 0x00101010;
        public const uint PregnancyStatus = 0x001021C0;
        public const uint PatientComments = 0x00104000;
        public const uint BodyPartExamined = 0x00180015;
        public const uint KVP = 0x00180060;
        public const uint ExposureTime = 0x00181150;
        public const uint XRayTubeCurrent = 0x00181151;
        public const uint Exposure = 0x00181152;
        public const uint AreaDoseProduct = 0x0018115E;
        public const uint ViewPosition = 0x00185101;
        public const uint StudyInstanceUID = 0x0020000D;
        public const uint SeriesInstanceUID = 0x0020000E;
        public const uint StudyID = 0x00200010;
        public const uint SeriesNumber = 0x00200011;
        public const uint InstanceNumber = 0x00200013;
        public const uint ImageComments = 0x00204000;
        public const uint MeasurementCreator = 0x00290010;
        public const uint PostItText = 0x00291010;
        public const uint SamplesPerPixel = 0x00280002;
        public const uint PhotometricInterpretation = 0x00280004;
        public const uint Rows = 0x00280010;
        public const uint Columns = 0x00280011;
        public const uint PixelSpacing = 0x00280030;
        public const uint BitsAllocated = 0x00280100;
        public const uint BitsStored = 0x00280101;
        public const uint HighBit = 0x00280102;
        public const uint PixelRepresentation = 0x00280103;
        public const uint WindowCenter = 0x00281050;
        public const uint WindowWidth = 0x00281051;
        public const uint StudyStatusID = 0x0032000A;
        public const uint RequestingPhysician = 0x00321032;
        public const uint RequestedProcedureDescription = 0x00321060;
        public const uint StudyComments = 0x00324000;
        public const uint PixelData = 0x7FE00010;

        /// <summary>The private creator written into (0029,0010) for the measurement block.</summary>
        public const string MeasurementCreatorName = "ECOMP MEASUREMENT";

        private static readonly Dictionary<uint, string> s_VRs = new Dictionary<uint, string>
        {
            { TransferSyntaxUID, "UI" }, { SpecificCharacterSet, "CS" }, { SOPClassUID, "UI" },
            { SOPInstanceUID, "UI" }, { StudyDate, "DA" }, { SeriesDate, "DA" }, { ContentDate, "DA" },
            { StudyTime, "TM" }, { SeriesTime, "TM" }, { ContentTime, "TM" }, { AccessionNumber, "SH" },
            { Modality, "CS" }, { ReferringPhysicianName, "PN" }, { StudyDescription, "LO" },
            { SeriesDescription, "LO" }, { ReferencedSOPClassUID, "UI" }, { ReferencedSOPInstanceUID, "UI" },
            { SourceImageSequence, "SQ" }, { PatientName, "PN" }, { PatientID, "LO" },
            { PatientBirthDate, "DA" }, { PatientSex, "CS" }, { OtherPatientIDs, "LO" },
            { OtherPatientNames, "PN" }, { PatientAge, "AS" }, { PregnancyStatus, "US" },
            { PatientComments, "LT" }, { BodyPartExamined, "CS" }, { KVP, "DS" }, { ExposureTime, "IS" },
            { XRayTubeCurrent, "IS" }, { Exposure, "IS" }, { AreaDoseProduct, "DS" }, { ViewPosition, "CS" },
            { StudyInstanceUID, "UI" }, { SeriesInstanceUID, "UI" }, { StudyID, "SH" }, { SeriesNumber, "IS" },
            { InstanceNumber, "IS" }, { ImageComments, "LT" }, { MeasurementCreator, "LO" },
            { PostItText, "LT" }, { SamplesPerPixel, "US" }, { PhotometricInterpretation, "CS" },
            { Rows, "US" }, { Columns, "US" }, { PixelSpacing, "DS" }, { BitsAllocated, "US" },
            { BitsStored, "US" }, { HighBit, "US" }, { PixelRepresentation, "US" }, { WindowCenter, "DS" },
            { WindowWidth, "DS" }, { StudyStatusID, "CS" }, { RequestingPhysician, "PN" },
            { RequestedProcedureDescription, "LO" }, { StudyComments, "LT" }, { PixelData, "OW" }
        };

        public static string VROf(uint tag)
        {
            string vr;
            return s_VRs.TryGetValue(tag, out vr) ? vr : "UN";
        }
    }

    /// <summary>
    /// One data element: its VR and either its raw value or, for SQ, its items.
    /// </summary>
    internal class DcmElement
    {
        public uint Tag;
        public string VR;
        public byte[] Value = new byte[0];
        public List<DcmDataSet> Items;
    }

    /// <summary>
    /// A set of data elements kept in tag order.
    /// </summary>
    internal class DcmDataSet
    {
        private static readonly Encoding s_Text = new UTF8Encoding(false);

        public readonly SortedDictionary<uint, DcmElement> Elements = new SortedDictionary<uint, DcmElement>();

        public bool Contains(uint tag)
        {
            return Elements.ContainsKey(tag);
        }

        /// <summary>Returns the value as text without padding, or "" when the tag is absent.</summary>
        public string GetString(uint tag)
        {
            DcmElement e;
            if (!Elements.TryGetValue(tag, out e) || e.Items != null)
                return string.Empty;
            if (e.VR == "US" && e.Value.Length >= 2)
                return BitConverter.ToUInt16(e.Value, 0).ToString(CultureInfo.InvariantCulture);
            if (e.VR == "UL" && e.Value.Length >= 4)
                return BitConverter.ToUInt32(e.Value, 0).ToString(CultureInfo.InvariantCulture);
            return s_Text.GetString(e.Value).TrimEnd('\0', ' ');
        }

        /// <summary>Writes a text value, padded to even length; US values are given as decimal text.</summary>
        public void SetString(uint tag, string value)
        {
            string vr = DcmTag.VROf(tag);
            byte[] bytes;
            if (vr == "US")
            {
                ushort number;
                ushort.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out number);
                bytes = string.IsNullOrEmpty(value) ? new byte[0] : BitConverter.GetBytes(number);
            }
            else
            {
                bytes = s_Text.GetBytes(value ?? string.Empty);
                // Text beyond ASCII is written as UTF-8 and the data set says so.
                if (bytes.Length != (value ?? string.Empty).Length && tag != DcmTag.SpecificCharacterSet)
                    SetString(DcmTag.SpecificCharacterSet, "ISO_IR 192");
                if (bytes.Length % 2 == 1)
                {
                    Array.Resize(ref bytes, bytes.Length + 1);
                    bytes[bytes.Length - 1] = vr == "UI" ? (byte)0 : (byte)' ';
                }
            }
            Elements[tag] = new DcmElement { Tag = tag, VR = vr, Value = bytes };
        }

        /// <summary>Reads the first number of a DS/IS value, or the fallback when absent or bad.</summary>
        public double GetNumber(uint tag, double fallback)
        {
            string text = GetString(tag).Split('\\')[0].Trim();
            double value;
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : fallback;
        }

        public byte[] GetBytes(uint tag)
        {
            DcmElement e;
            return Elements.TryGetValue(tag, out e) && e.Items == null ? e.Value : null;
        }

        public void SetBytes(uint tag, byte[] value)
        {
            byte[] bytes = value ?? new byte[0];
            if (bytes.Length % 2 == 1)
                Array.Resize(ref bytes, bytes.Length + 1);
            Elements[tag] = new DcmElement { Tag = tag, VR = DcmTag.VROf(tag), Value = bytes };
        }

        public List<DcmDataSet> GetSequence(uint tag)
        {
            DcmElement e;
            return Elements.TryGetValue(tag, out e) ? e.Items : null;
        }

        public void SetSequence(uint tag, List<DcmDataSet> items)
        {
            Elements[tag] = new DcmElement { Tag = tag, VR = "SQ", Items = items };
        }

        public void Remove(uint tag)
        {
            Elements.Remove(tag);
        }
    }

    /// <summary>
    /// A DICOM Part 10 file: 128-byte preamble, "DICM", the file meta group and the data set, all
    /// in explicit VR little endian (1.2.840.10008.1.2.1).
    /// </summary>
    internal class DicomPart10File
    {
        public const string ExplicitVRLittleEndian = "1.2.840.10008.1.2.1";
        public const string DigitalXRayImageStorage = "1.2.840.10008.5.1.4.1.1.1.1";
        private const string ImplementationClassUID = "2.25.1";

        private const uint ItemTag = 0xFFFEE000;
        private const uint ItemDelimitationTag = 0xFFFEE00D;
        private const uint SequenceDelimitationTag = 0xFFFEE0DD;

        private static readonly HashSet<string> s_LongVRs = new HashSet<string> { "OB", "OW", "OF", "OD", "OL", "SQ", "UT", "UN", "UC", "UR" };

        public DcmDataSet DataSet = new DcmDataSet();

        #region Read

        /// <summary>
        /// Loads a file. With headerOnly the reading stops before the pixel data.
        /// </summary>
        public static DicomPart10File Load(string fileName, bool headerOnly)
        {
            using (var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = new BinaryReader(stream))
            {
                if (stream.Length < 132)
                    throw new InvalidDataException("Not a DICOM Part 10 file: " + fileName);
                stream.Seek(128, SeekOrigin.Begin);
                if (Encoding.ASCII.GetString(reader.ReadBytes(4)) != "DICM")
                    throw new InvalidDataException("Not a DICOM Part 10 file: " + fileName);

                var meta = new DcmDataSet();
                while (stream.Position < stream.Length)
                {
                    long start = stream.Position;
                    ushort group = reader.ReadUInt16();
                    stream.Position = start;
                    if (group != 0x0002)
                        break;
                    DcmElement e = ReadElement(reader);
                    meta.Elements[e.Tag] = e;
                }

                string syntax = meta.GetString(DcmTag.TransferSyntaxUID);
                if (syntax != ExplicitVRLittleEndian)
                    throw new NotSupportedException(string.Format("Transfer syntax {0} is not supported: {1}", syntax, fileName));

                var file = new DicomPart10File();
                ReadDataSet(reader, file.DataSet, stream.Length, headerOnly);
                return file;
            }
        }

        private static void ReadDataSet(BinaryReader reader, DcmDataSet dataSet, long end, bool headerOnly)
        {
            Stream stream = reader.BaseStream;
            while (stream.Position + 8 <= end)
            {
                long start = stream.Position;
                uint tag = ReadTag(reader);
                if (tag == ItemDelimitationTag)
                {
                    reader.ReadUInt32();
                    return;
                }
                if (headerOnly && tag == DcmTag.PixelData)
                    return;
                stream.Position = start;
                DcmElement e = ReadElement(reader);
                dataSet.Elements[e.Tag] = e;
            }
        }

        private static uint ReadTag(BinaryReader reader)
        {
            uint group = reader.ReadUInt16();
            uint element = reader.ReadUInt16();
            return (group << 16) | element;
        }

        private static DcmElement ReadElement(BinaryReader reader)
        {
            var e = new DcmElement { Tag = ReadTag(reader) };
            e.VR = Encoding.ASCII.GetString(reader.ReadBytes(2));
            uint length;
            if (s_LongVRs.Contains(e.VR))
            {
                reader.ReadUInt16();
                length = reader.ReadUInt32();
            }
            else
            {
                length = reader.ReadUInt16();
            }

            if (e.VR == "SQ")
            {
                e.Items = ReadItems(reader, length);
            }
            else if (length == 0xFFFFFFFF)
            {
                throw new NotSupportedException("Encapsulated values are not supported.");
            }
            else
            {
                e.Value = reader.ReadBytes((int)length);
            }
            return e;
        }

        private static List<DcmDataSet> ReadItems(BinaryReader reader, uint length)
        {
            var items = new List<DcmDataSet>();
            Stream stream = reader.BaseStream;
            long end = length == 0xFFFFFFFF ? stream.Length : stream.Position + length;
            while (stream.Position + 8 <= end)
            {
                uint tag = ReadTag(reader);
                uint itemLength = reader.ReadUInt32();
                if (tag == SequenceDelimitationTag)
                    break;
                var item = new DcmDataSet();
                ReadDataSet(reader, item, itemLength == 0xFFFFFFFF ? end : stream.Position + itemLength, false);
                items.Add(item);
            }
            return items;
        }

        #endregion

        #region Write

        /// <summary>
        /// Writes the file through a temporary file next to it, so a reader never sees half a file.
        /// </summary>
        public void Save(string fileName)
        {
            string directory = Path.GetDirectoryName(Path.GetFullPath(fileName));
            Directory.CreateDirectory(directory);

            var meta = new MemoryStream();
            var metaWriter = new BinaryWriter(meta);
            WriteElement(metaWriter, new DcmElement { Tag = 0x00020001, VR = "OB", Value = new byte[] { 0, 1 } });
            WriteText(metaWriter, 0x00020002, "UI", DataSet.GetString(DcmTag.SOPClassUID));
            WriteText(metaWriter, 0x00020003, "UI", DataSet.GetString(DcmTag.SOPInstanceUID));
            WriteText(metaWriter, 0x00020010, "UI", ExplicitVRLittleEndian);
            WriteText(metaWriter, 0x00020012, "UI", ImplementationClassUID);

            string temp = fileName + ".tmp";
            using (var writer = new BinaryWriter(new FileStream(temp, FileMode.Create, FileAccess.Write)))
            {
                writer.Write(new byte[128]);
                writer.Write(Encoding.ASCII.GetBytes("DICM"));
                WriteElement(writer, new DcmElement { Tag = 0x00020000, VR = "UL", Value = BitConverter.GetBytes((uint)meta.Length) });
                writer.Write(meta.ToArray());
                foreach (DcmElement e in DataSet.Elements.Values)
                {
                    if ((e.Tag >> 16) != 0x0002)
                        WriteElement(writer, e);
                }
            }
            if (File.Exists(fileName))
                File.Delete(fileName);
            File.Move(temp, fileName);
        }

        private static void WriteText(BinaryWriter writer, uint tag, string vr, string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text ?? string.Empty);
            if (bytes.Length % 2 == 1)
                Array.Resize(ref bytes, bytes.Length + 1);
            WriteElement(writer, new DcmElement { Tag = tag, VR = vr, Value = bytes });
        }

        private static void WriteElement(BinaryWriter writer, DcmElement e)
        {
            writer.Write((ushort)(e.Tag >> 16));
            writer.Write((ushort)(e.Tag & 0xFFFF));
            writer.Write(Encoding.ASCII.GetBytes(e.VR));
            byte[] value = e.Items != null ? EncodeItems(e.Items) : e.Value;
            if (s_LongVRs.Contains(e.VR))
            {
                writer.Write((ushort)0);
                writer.Write((uint)value.Length);
            }
            else
            {
                writer.Write((ushort)value.Length);
            }
            writer.Write(value);
        }

        private static byte[] EncodeItems(List<DcmDataSet> items)
        {
            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            foreach (DcmDataSet item in items)
            {
                var body = new MemoryStream();
                var bodyWriter = new BinaryWriter(body);
                foreach (DcmElement e in item.Elements.Values)
                    WriteElement(bodyWriter, e);
                writer.Write((ushort)0xFFFE);
                writer.Write((ushort)0xE000);
                writer.Write((uint)body.Length);
                writer.Write(body.ToArray());
            }
            return stream.ToArray();
        }

        #endregion

        #region Pixel data

        /// <summary>
        /// Stores a 16-bit monochrome image with its image pixel module.
        /// </summary>
        public void SetPixelData16(int rows, int columns, ushort[] pixels, int bitsStored)
        {
            DataSet.SetString(DcmTag.SamplesPerPixel, "1");
            DataSet.SetString(DcmTag.PhotometricInterpretation, "MONOCHROME2");
            DataSet.SetString(DcmTag.Rows, rows.ToString(CultureInfo.InvariantCulture));
            DataSet.SetString(DcmTag.Columns, columns.ToString(CultureInfo.InvariantCulture));
            DataSet.SetString(DcmTag.BitsAllocated, "16");
            DataSet.SetString(DcmTag.BitsStored, bitsStored.ToString(CultureInfo.InvariantCulture));
            DataSet.SetString(DcmTag.HighBit, (bitsStored - 1).ToString(CultureInfo.InvariantCulture));
            DataSet.SetString(DcmTag.PixelRepresentation, "0");
            var bytes = new byte[pixels.Length * 2];
            Buffer.BlockCopy(pixels, 0, bytes, 0, bytes.Length);
            DataSet.SetBytes(DcmTag.PixelData, bytes);
        }

        /// <summary>
        /// Returns the 16-bit pixels, or null when the file holds none or another layout.
        /// </summary>
        public ushort[] GetPixelData16(out int rows, out int columns)
        {
            rows = (int)DataSet.GetNumber(DcmTag.Rows, 0);
            columns = (int)DataSet.GetNumber(DcmTag.Columns, 0);
            byte[] bytes = DataSet.GetBytes(DcmTag.PixelData);
            if (bytes == null || DataSet.GetString(DcmTag.BitsAllocated) != "16" || bytes.Length < rows * columns * 2)
                return null;
            var pixels = new ushort[rows * columns];
            Buffer.BlockCopy(bytes, 0, pixels, 0, pixels.Length * 2);
            return pixels;
        }

        #endregion
    }
}
