// Stand-in for DROC.DualEnergy.exe, the dual-energy program that DualEnergyAgent starts, which
// isn't here. It is a stand-in, not that program: it reads its queue DROC.DUALENERGY, makes the
// bone and the soft-tissue image of the high- and low-energy images a DROC_DUALENERGY_LOADIMAGE
// message hands it (a plain weighted subtraction of the two), writes them beside the high-energy
// image and answers on DROC.MAIN with DROC_MAIN_SENDFILE (the two files) and DROC_MAIN_REFRESHEXAM.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using Belrorel.Library.CommonLib;
using Belrorel.Library.DataModel;
using ECOMPDicomCLR;

namespace DROC.DualEnergy
{
    internal static class Program
    {
        private const string DualEnergyQueue = @".\Private$\DROC.DUALENERGY";
        private const string MainQueue = @".\Private$\DROC.MAIN";

        /// <summary>
        /// The soft-tissue image is the high-energy image less this share of the low-energy one,
        /// the bone image the low-energy image less this share of the high-energy one.
        /// </summary>
        private const double SubtractionWeight = 0.5;

        private static void Main(string[] args)
        {
            MSMQListener listener = new MSMQListener(DualEnergyQueue);
            listener.OnMessageReceiveCompleted += OnMessage;
            listener.Start();
            WaitForConsole();
            listener.Stop();
        }

        /// <summary>
        /// The console stops this program by its process name (WorkFlow.StopServer). Under Mono a
        /// program it started is named after the runtime, so the program also ends when the console
        /// that started it is gone: its parent process changes (Linux /proc; elsewhere it waits to
        /// be stopped).
        /// </summary>
        private static void WaitForConsole()
        {
            int parent = ParentProcessId();
            while (parent == 0 || ParentProcessId() == parent)
            {
                Thread.Sleep(1000);
            }
        }

        private static int ParentProcessId()
        {
            const string stat = "/proc/self/stat";
            if (!File.Exists(stat))
            {
                return 0;
            }
            string text = File.ReadAllText(stat);
            return int.Parse(text.Substring(text.LastIndexOf(')') + 2).Split(' ')[1], CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// DROC_DUALENERGY_CLEARSCREEN and DROC_DUALENERGY_NORMALWND concern the window, which the
        /// stand-in has not.
        /// </summary>
        private static void OnMessage(string label, object body)
        {
            BELROREL_DUALENERGY_PARAMETER parameter = body as BELROREL_DUALENERGY_PARAMETER;
            if (label != "DROC_DUALENERGY_LOADIMAGE" || parameter == null)
            {
                return;
            }
            DicomPart10File high = DicomPart10File.Load(parameter.HighImageFile, false);
            DicomPart10File low = DicomPart10File.Load(parameter.LowImageFile, false);
            int rows, columns, lowRows, lowColumns;
            ushort[] highPixels = high.GetPixelData16(out rows, out columns);
            ushort[] lowPixels = low.GetPixelData16(out lowRows, out lowColumns);
            if (highPixels == null || lowPixels == null || rows != lowRows || columns != lowColumns)
            {
                Console.Error.WriteLine("DROC.DualEnergy: the two images differ in size or hold no 16-bit pixels");
                return;
            }
            int bits = (int)high.DataSet.GetNumber(DcmTag.BitsStored, 16);
            string folder = Path.GetDirectoryName(parameter.HighImageFile);
            string bone = Write(high, Subtract(lowPixels, highPixels, bits), rows, columns, bits, "Bone", folder);
            string soft = Write(high, Subtract(highPixels, lowPixels, bits), rows, columns, bits, "Soft", folder);

            MSMQSender.Send(MainQueue, "DROC_MAIN_SENDFILE", new BELROREL_SENDFILE_PARAMETER
            {
                SeriesImageList = new List<BELROREL_SERIES_IMAGE>
                {
                    new BELROREL_SERIES_IMAGE { strReserve5 = bone },
                    new BELROREL_SERIES_IMAGE { strReserve5 = soft }
                }
            });
            MSMQSender.Send(MainQueue, "DROC_MAIN_REFRESHEXAM");
        }

        /// <summary>
        /// a less SubtractionWeight times b, stretched over the range of the stored bits.
        /// </summary>
        private static ushort[] Subtract(ushort[] a, ushort[] b, int bits)
        {
            double[] values = new double[a.Length];
            double min = double.MaxValue, max = double.MinValue;
            for (int i = 0; i < a.Length; i++)
            {
                values[i] = a[i] - SubtractionWeight * b[i];
                min = Math.Min(min, values[i]);
                max = Math.Max(max, values[i]);
            }
            double top = (1 << bits) - 1;
            double scale = max > min ? top / (max - min) : 0;
            ushort[] pixels = new ushort[a.Length];
            for (int i = 0; i < a.Length; i++)
            {
                pixels[i] = (ushort)((values[i] - min) * scale);
            }
            return pixels;
        }

        /// <summary>
        /// A new instance of its own series with the high-energy image's patient and study, named
        /// after its SOP instance UID as the archive names its images.
        /// </summary>
        private static string Write(DicomPart10File high, ushort[] pixels, int rows, int columns, int bits, string description, string folder)
        {
            string sopUid = string.Empty;
            string seriesUid = string.Empty;
            DICOMServerRef.CreateUID(ref sopUid);
            DICOMServerRef.CreateUID(ref seriesUid);
            DicomPart10File file = new DicomPart10File { DataSet = high.DataSet };
            file.DataSet.SetString(DcmTag.SOPInstanceUID, sopUid);
            file.DataSet.SetString(DcmTag.SeriesInstanceUID, seriesUid);
            file.DataSet.SetString(DcmTag.SeriesDescription, description);
            file.SetPixelData16(rows, columns, pixels, bits);
            file.DataSet.SetString(DcmTag.WindowCenter, ((1 << bits) / 2).ToString(CultureInfo.InvariantCulture));
            file.DataSet.SetString(DcmTag.WindowWidth, ((1 << bits) - 1).ToString(CultureInfo.InvariantCulture));
            string fileName = Path.Combine(folder, sopUid + ".dcm");
            file.Save(fileName);
            return fileName;
        }
    }
}
