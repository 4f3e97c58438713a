/*
 * Checks the stitch round trip in a freshly started program. A two-view study gets one accepted
 * image per view, 40 and 30 rows of 50 columns, and the workflow then goes from Exam to Stitch
 * with the parameter the exam passes. The test processes messages until the workflow returns to
 * Exam, then reads back the new view, its image record and the stitched file. AcceptImage produces
 * each source image through a processing control and BusinessLogic.AcceptRawImage.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using AxXRViewerCtrlLib;
using Belrorel.Library.DataModel;
using Belrorel.Library.MVC;
using Belrorel.Library.MVC.Model;
using Belrorel.Library.MVC.UI;
using ImageProc;
using Belrorel.Tests.Start;
using Xunit;

namespace Belrorel.Tests.Screens
{
    /// <summary>
    /// The Stitch screen with the stitch program's stand-in, entered with the body that the exam
    /// hands over after its licence check.
    /// </summary>
    public class StitchScreenTests
    {
        [Fact]
        public void AStitchOfTwoImagesAddsOneStitchedImageToTheStudyAndReturnsToTheExam()
        {
            // This test starts its own program rather than sharing one, and the finally stops it
            // whatever the outcome.
            frmMain main = StartedProgram.Start();
            try
            {
                WorklistProxy works = (WorklistProxy)MyFacade.getInstance().RetrieveProxy(WorklistProxy.NAME);
                ViewProxy views = (ViewProxy)MyFacade.getInstance().RetrieveProxy(ViewProxy.NAME);
                BELROREL_WORK work = new BELROREL_WORK { PatientID = "P16", PatientName = "Doe^Stitch", AdmittingTime = DateTime.Now };
                Assert.True(works.AddWork(work, new List<BELROREL_VIEW> { new BELROREL_VIEW { ViewID = "Chest PA" }, new BELROREL_VIEW { ViewID = "Chest LAT" } }));
                List<BELROREL_VIEW> exposed = views.GetViews(work.StudyID);
                // The two heights differ, so the stitched height of 40 + 30 = 70 rows shows that
                // both images went into the result.
                AcceptImage(work, exposed[0], 40);
                AcceptImage(work, exposed[1], 30);

                // ExamAgent.GotoStitch after its licence check: the first image of each accepted
                // view of the active study.
                BELROREL_STITCH_PARAMETER parameter = new BELROREL_STITCH_PARAMETER
                {
                    FromState = "Exam",
                    Work = work,
                    ImageFileList = exposed.Select(v => v.LocalImageList[0].ImageFileName).ToList()
                };
                // Exam is entered from NewPatient first, so the Stitch step starts from Exam, as
                // the parameter's FromState says.
                MessageExchange.NextStep("NewPatient", "Exam");
                MessageExchange.NextStep("Exam", "Stitch", parameter);
                Assert.Equal("Stitch", WorkFlow.CurrentState);

                Stopwatch watch = Stopwatch.StartNew();
                // Waits up to 60 seconds, processing window messages so the stitch can finish and
                // the workflow can return to Exam.
                while (WorkFlow.CurrentState != "Exam" && watch.Elapsed < TimeSpan.FromSeconds(60))
                {
                    Application.DoEvents();
                    Thread.Sleep(50);
                }

                Assert.Equal("Exam", WorkFlow.CurrentState);
                List<BELROREL_VIEW> stored = views.GetViews(work.StudyID);
                // Two source views plus one new view for the stitched image.
                Assert.Equal(3, stored.Count);
                // The stitched view is the one whose series UID matches neither source view.
                BELROREL_VIEW stitchView = stored.Single(v => exposed.All(e => e.SeriesInstanceUID != v.SeriesInstanceUID));
                // Merged into the study after its two source images.
                Assert.Equal(3, stitchView.SeriesNumber);
                BELROREL_LOCAL_IMAGE stitched = Assert.Single(views.GetImages(stitchView.SeriesInstanceUID));
                Assert.Equal("ACCEPT", stitched.ImageStatus);
                Assert.Equal("STITCH", stitched.Reserve4);
                // The stitched file sits in the image folder, named by its primary SOP UID with
                // the .emi extension.
                Assert.Equal(Path.Combine(BELROREL.PPACS.GlobalData.ImagePath, stitched.PrimarySopUID + ".emi"), stitched.ImageFileName);
                // The two images one under the other, as the viewer reads the file.
                AxXRViewerCtrl viewer = new AxXRViewerCtrl();
                viewer.OpenDicomFile(stitched.ImageFileName);
                XElement rowsTag = XDocument.Parse(viewer.GetDicomFileInfoXML()).Descendants("DICOMIOD").Single(e => (string)e.Element("Description") == "Rows");
                // The Rows value the viewer reads from the file must be 70, the source heights 40
                // and 30 added.
                Assert.Equal("70", (string)rowsTag.Element("Value"));
                // The stitched file is removed from the image folder.
                File.Delete(stitched.ImageFileName);
            }
            finally
            {
                StartedProgram.Stop(main);
            }
        }

        /// <summary>
        /// An exposure of the view as the exam takes it in: a local image record, the detector
        /// frame processed and written, and the record accepted.
        /// </summary>
        private static void AcceptImage(BELROREL_WORK work, BELROREL_VIEW view, int rows)
        {
            // The new record's SOP UIDs go into the series image so that the written file and the
            // database record match.
            BELROREL_LOCAL_IMAGE image = ExamAgent.Instance.AddLocalImage(view);
            ImageProcControl control = new ImageProcControl();
            control.SetFilePath(TestEnvironment.Folder, TestEnvironment.Folder, TestEnvironment.Folder, TestEnvironment.Folder);
            control.SetWorkInfo(work, null);
            control.SetSeriesImage(new BELROREL_SERIES_IMAGE
            {
                strStudyID = work.StudyID,
                strSeriesInstanceUID = view.SeriesInstanceUID,
                strPrimarySopUID = image.PrimarySopUID,
                strSecondarySopUID = image.SecondarySopUID,
                nSeriesNumber = view.SeriesNumber
            });
            // Holds rows * 50 samples, for example 2000 at 40 rows; i * 7 mod 4096 keeps each
            // sample within the 12 bits given as nBits.
            ushort[] frame = Enumerable.Range(0, rows * 50).Select(i => (ushort)(i * 7 % 4096)).ToArray();
            // Pinned so the frame's address can be handed to the processing control as pwData.
            GCHandle pinned = GCHandle.Alloc(frame, GCHandleType.Pinned);
            control.SetFullImage(new BELROREL_IMAGE_INFO { nWidth = 50, nHeight = rows, nBits = 12, pwData = pinned.AddrOfPinnedObject() }, null, null);
            pinned.Free();
            BusinessLogic.AcceptRawImage(image, control.AcceptImageProcess);
        }
    }
}
