// Stand-in for DROC.Stitch.exe, the console's external stitch program, which isn't here. It is a
// stand-in, not that program: it has no window. It keeps the image files that
// DROC_STITCH_LOADIMAGE names on the private queue DROC.STITCH; on DROC_STITCH_AUTOSTITCH it stacks
// them top to bottom into temp/Stitch/Temp_Stitch001.dcm beside itself (through the DICOM
// stand-in's reader and writer) and answers DROC_STITCHSHELL_SAVESTITCH with the new image's SOP
// instance UID on DROC.STITCHSHELL. Then it ends: under Mono the console can't find it by its
// process name, so it starts one for each stitch and can't stop it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Belrorel.Library.CommonLib;
using ECOMPDicomCLR;

namespace DROC.Stitch
{
    internal static class Program
    {
        private const string strLogSource = "DROC.Stitch";
        private static readonly ILogger m_Logger = CLoggerFactory.getLogger("Stitch.log");
        private static readonly MSMQListener m_Listener = new MSMQListener(@".\Private$\DROC.STITCH");
        private static readonly ManualResetEvent m_Stitched = new ManualResetEvent(false);
        private static List<string> m_ImageFiles = new List<string>();

        private static void Main(string[] args)
        {
            m_Logger.info(string.Format("Started, parent window {0}", string.Join(" ", args)), strLogSource);
            m_Listener.OnMessageReceiveCompleted += Listener_OnMessageReceiveCompleted;
            m_Listener.Start();
            m_Stitched.WaitOne();
        }

        private static void Listener_OnMessageReceiveCompleted(string label, object body)
        {
            switch (label)
            {
                case "DROC_STITCH_LOADIMAGE":
                    m_ImageFiles = body as List<string> ?? new List<string>();
                    m_Logger.info(string.Format("Load image: {0}", string.Join(", ", m_ImageFiles)), strLogSource);
                    break;
                case "DROC_STITCH_AUTOSTITCH":
                    try
                    {
                        string target = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "temp", "Stitch", "Temp_Stitch001.dcm");
                        string sopUid = Stitch(m_ImageFiles, target);
                        m_Logger.info(string.Format("Stitched {0} images into {1}: {2}", m_ImageFiles.Count, target, sopUid), strLogSource);
                        MSMQSender.Send(@".\Private$\DROC.STITCHSHELL", "DROC_STITCHSHELL_SAVESTITCH", sopUid);
                    }
                    catch (Exception ex)
                    {
                        m_Logger.error(ex.ToString(), strLogSource);
                    }
                    // The next stitch's messages are left in the queue for the next program.
                    m_Listener.Stop();
                    m_Stitched.Set();
                    break;
            }
        }

        /// <summary>
        /// Writes the images one under the other, as wide as the widest (narrower ones padded with
        /// black on the right), with the first image's header under a new series and instance;
        /// returns the new SOP instance UID.
        /// </summary>
        private static string Stitch(List<string> files, string target)
        {
            List<ushort[]> frames = new List<ushort[]>();
            List<int> widths = new List<int>();
            List<int> heights = new List<int>();
            DcmDataSet first = null;
            int bits = 0;
            foreach (string file in files)
            {
                DicomPart10File dicom = DicomPart10File.Load(file, false);
                int rows, columns;
                ushort[] pixels = dicom.GetPixelData16(out rows, out columns);
                if (pixels == null)
                {
                    throw new InvalidDataException("No 16-bit pixel data: " + file);
                }
                frames.Add(pixels);
                widths.Add(columns);
                heights.Add(rows);
                bits = Math.Max(bits, (int)dicom.DataSet.GetNumber(DcmTag.BitsStored, 16));
                first = first ?? dicom.DataSet;
            }
            if (first == null)
            {
                throw new InvalidOperationException("No image to stitch.");
            }

            int width = widths.Max();
            ushort[] stitched = new ushort[width * heights.Sum()];
            int top = 0;
            for (int i = 0; i < frames.Count; i++)
            {
                for (int y = 0; y < heights[i]; y++)
                {
                    Array.Copy(frames[i], y * widths[i], stitched, (top + y) * width, widths[i]);
                }
                top += heights[i];
            }

            DicomPart10File result = new DicomPart10File();
            foreach (DcmElement element in first.Elements.Values.Where(e => e.Tag != DcmTag.PixelData))
            {
                result.DataSet.Elements[element.Tag] = element;
            }
            string seriesUid = string.Empty;
            string sopUid = string.Empty;
            DICOMServerRef.CreateUID(ref seriesUid);
            DICOMServerRef.CreateUID(ref sopUid);
            DateTime now = DateTime.Now;
            result.DataSet.SetString(DcmTag.SeriesInstanceUID, seriesUid);
            result.DataSet.SetString(DcmTag.SOPInstanceUID, sopUid);
            result.DataSet.SetString(DcmTag.SeriesDescription, "STITCH " + now.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture));
            result.DataSet.SetString(DcmTag.SeriesDate, now.ToString("yyyyMMdd", CultureInfo.InvariantCulture));
            result.DataSet.SetString(DcmTag.SeriesTime, now.ToString("HHmmss", CultureInfo.InvariantCulture));
            result.DataSet.SetString(DcmTag.ContentDate, now.ToString("yyyyMMdd", CultureInfo.InvariantCulture));
            result.DataSet.SetString(DcmTag.ContentTime, now.ToString("HHmmss", CultureInfo.InvariantCulture));
            result.DataSet.Remove(DcmTag.SourceImageSequence);
            result.SetPixelData16(heights.Sum(), width, stitched, bits);
            result.Save(target);
            return sopUid;
        }
    }
}
