/*
 * Exercises the Review screen inside one started console that the whole class shares through the
 * xUnit fixture, with the environment reset before each test. StoreStudy builds a completed study:
 * it adds a work with views and accepts one synthetic 64 by 64 frame per view through the
 * processing control and the accept call. OpenForReview then opens that study from the Local
 * state, so the workflow lands on Review. Where a button opens a modal dialog, a WinForms timer
 * answers it, because timer ticks keep running inside the dialog's message loop. The checks read
 * the viewer control, the database proxies and the DICOM files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using AxXRViewerCtrlLib;
using Belrorel.Library.DataModel;
using Belrorel.Library.DataModel.XmlEntity.NetWork;
using Belrorel.Library.MVC;
using Belrorel.Library.MVC.Model;
using Belrorel.Library.MVC.UI;
using Belrorel.Library.MVC.UI.Screens;
using ECOMPDicomCLR;
using ImageProc;
using Belrorel.Tests.Start;
using Xunit;

namespace Belrorel.Tests.Screens
{
    /// <summary>
    /// The Review screen in the started console, handed a study of accepted images as the local
    /// list opens a completed study (WorkAgent.OpenStudy).
    /// </summary>
    public class ReviewScreenTests : IClassFixture<StartedProgram>, IDisposable
    {
        private readonly frmMain m_Main;
        private readonly WorklistProxy m_Works;
        private readonly ViewProxy m_Views;

        public ReviewScreenTests(StartedProgram console)
        {
            // Runs before every test, while the console from the fixture stays up for all of them.
            TestEnvironment.Reset();
            m_Main = console.Main;
            m_Works = (WorklistProxy)MyFacade.getInstance().RetrieveProxy(WorklistProxy.NAME);
            m_Views = (ViewProxy)MyFacade.getInstance().RetrieveProxy(ViewProxy.NAME);
        }

        public void Dispose()
        {
            // The calibration dialog is a single instance. Closing it keeps a window left open by
            // one test from being found by the next, which looks it up with Single.
            FrmMeasurementCalibration.Instance.CloseWindow();
        }

        #region Study and screen

        /// <summary>
        /// A completed study with one image a view, accepted as the processing screen accepts a
        /// frame (ImageProcControl writes the file, BusinessLogic marks the row ACCEPT).
        /// </summary>
        private BELROREL_WORK StoreStudy(int imageCount)
        {
            // Each call adds a new work for the same patient, with imageCount views, all of them
            // Chest PA.
            BELROREL_WORK work = new BELROREL_WORK { PatientID = "P15", PatientName = "Doe^John", AdmittingTime = DateTime.Now };
            Assert.True(m_Works.AddWork(work, Enumerable.Range(0, imageCount).Select(i => new BELROREL_VIEW { ViewID = "Chest PA", ViewDescription = "Chest PA" }).ToList()));
            // The 4096 samples fill the 64 by 64 frame, and i mod 4096 keeps every sample within
            // the 12 bits given as nBits.
            ushort[] frame = Enumerable.Range(0, 64 * 64).Select(i => (ushort)(i % 4096)).ToArray();
            // Pinned so that the address handed over as pwData cannot move while each view's image
            // is processed. The finally frees it even if an accept fails.
            GCHandle pixels = GCHandle.Alloc(frame, GCHandleType.Pinned);
            try
            {
                foreach (BELROREL_VIEW view in m_Views.GetViews(work.StudyID))
                {
                    // The new local image record supplies the primary and secondary SOP UIDs that
                    // the processing control writes into the file.
                    BELROREL_LOCAL_IMAGE image = ExamAgent.Instance.AddLocalImage(view);
                    using (ImageProcControl processing = new ImageProcControl())
                    {
                        // All four paths point to the test folder, so the written files end up
                        // there.
                        processing.SetFilePath(TestEnvironment.Folder, TestEnvironment.Folder, TestEnvironment.Folder, TestEnvironment.Folder);
                        processing.SetWorkInfo(work, null);
                        processing.SetSeriesImage(new BELROREL_SERIES_IMAGE { strSeriesInstanceUID = view.SeriesInstanceUID, strPrimarySopUID = image.PrimarySopUID, strSecondarySopUID = image.SecondarySopUID });
                        processing.SetFullImage(new BELROREL_IMAGE_INFO { nWidth = 64, nHeight = 64, nBits = 12, pwData = pixels.AddrOfPinnedObject() }, null, null);
                        // This runs inside the using block because the callback belongs to the
                        // control, which is disposed right after.
                        BusinessLogic.AcceptRawImage(image, processing.AcceptImageProcess);
                    }
                }
            }
            finally
            {
                pixels.Free();
            }
            // The study is marked COMPLETED and saved only after every image is accepted, so
            // OpenStudy receives a completed study.
            work.StudyStatus = "COMPLETED";
            Assert.True(m_Works.UpdateWork(work));
            return work;
        }

        /// <summary>
        /// Opens the study from the local list, as a double click there does.
        /// </summary>
        private ReviewScreen OpenForReview(BELROREL_WORK work)
        {
            // OpenStudy is called from Local, so the workflow is switched there first unless it is
            // already there.
            if (WorkFlow.CurrentState != "Local")
            {
                MessageExchange.NextStep(WorkFlow.CurrentState, "Local");
            }
            new WorkAgent(m_Main).OpenStudy(work);
            // Processes pending window messages before the state is checked.
            Application.DoEvents();
            Assert.Equal("Review", WorkFlow.CurrentState);
            // The Review child form is looked up by its title.
            return (ReviewScreen)Application.OpenForms.OfType<frmChild>().First(f => f.Text == "Review").Screen;
        }

        private static AxXRViewerCtrl Viewer(ReviewScreen screen)
        {
            // Returns the first control named _xrViewerCtrl anywhere under the screen. The tests
            // read image counts and the hot image's file from it.
            return (AxXRViewerCtrl)screen.Controls.Find("_xrViewerCtrl", true)[0];
        }

        private static int Layout(AxXRViewerCtrl viewer, string field)
        {
            // Reads a private instance field of the viewer by reflection. An unknown name makes
            // GetField return null and the call throw, and the value must be a boxed int.
            return (int)typeof(AxXRViewerCtrl).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(viewer);
        }

        private static void Click(ReviewScreen screen, string button)
        {
            ((Button)screen.Controls.Find(button, true)[0]).PerformClick();
        }

        #endregion

        [Fact]
        public void ATwoImageStudyIsShownSideBySideAndAnotherVisitKeepsOrReplacesIt()
        {
            BELROREL_WORK work = StoreStudy(2);
            ReviewScreen screen = OpenForReview(work);
            AxXRViewerCtrl viewer = Viewer(screen);

            // Two images are laid out as one row of two columns.
            Assert.Equal(2, viewer.GetNbOfImage());
            Assert.Equal(1, Layout(viewer, "m_nRows"));
            Assert.Equal(2, Layout(viewer, "m_nColumns"));

            // Coming back through the navigation bar (no body) keeps the images; another study
            // handed in replaces them.
            MessageExchange.NextStep("Review", "Local");
            // A NextStep without a parameter carries no study, so the same viewer still holds the
            // two images.
            MessageExchange.NextStep("Local", "Review");
            Assert.Equal(2, viewer.GetNbOfImage());
            // The viewer fetched earlier is still the screen's viewer, and a one-image study
            // handed in now leaves one image in one column.
            OpenForReview(StoreStudy(1));
            Assert.Equal(1, viewer.GetNbOfImage());
            Assert.Equal(1, Layout(viewer, "m_nColumns"));
        }

        [Fact]
        public void AChangeOfViewMovesTheImageAndItsFileAndAnImageSavedAsNewIsShownOnReturn()
        {
            BELROREL_WORK work = StoreStudy(1);
            // A second view without an image is added to the study as the target of the move.
            Assert.True(m_Views.AddViewsByWork(work, new List<BELROREL_VIEW> { new BELROREL_VIEW { ViewID = "Chest LAT", ViewDescription = "Chest LAT" } }));
            BELROREL_VIEW target = m_Views.GetViews(work.StudyID).Single(v => v.ViewID == "Chest LAT");
            ReviewScreen screen = OpenForReview(work);
            // The hot image's file, whose path must be the same after the move.
            string file = Viewer(screen).GetHotImageFileName();

            // FrmUpdateView offers the study's views; the target is picked and saved.
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            // The update dialog is modal, so Click below returns only once the dialog closes. The
            // first tick that finds the dialog visible stops the timer, picks Chest LAT and saves.
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.OfType<FrmUpdateView>().FirstOrDefault(f => f.Visible);
                if (dialog != null)
                {
                    timer.Stop();
                    ComboBox views = (ComboBox)dialog.Controls.Find("m_CboTarView", true)[0];
                    views.SelectedItem = views.Items.Cast<BELROREL_VIEW>().Single(v => v.ViewID == "Chest LAT");
                    ((Button)dialog.Controls.Find("m_BtnSave", true)[0]).PerformClick();
                }
            };
            timer.Start();
            Click(screen, "m_BtnUpdateView");
            timer.Dispose();

            var inFile = new BELROREL_VIEW();
            // Reads the file's series values into an empty view for comparison with the target.
            DicomDataSet.ReadFile(file, null, null, inFile, null);
            // The target series now owns exactly one image, under the same file name as before.
            Assert.Equal(file, m_Views.GetImages(target.SeriesInstanceUID).Single().ImageFileName);
            // The series UID, description and series number written in the file all match the
            // target view.
            Assert.Equal(new object[] { target.SeriesInstanceUID, "Chest LAT", target.SeriesNumber }, new object[] { inFile.SeriesInstanceUID, inFile.ViewDescription, inFile.SeriesNumber });

            // Process again and save as new: back on Review both images are shown.
            Click(screen, "m_BtnProcess");
            ((Button)frmMain.CurrentChildForm.Controls[0].Controls.Find("m_BtnSaveAsNew", true)[0]).PerformClick();
            // Save As New on the processing screen (the first control of the current child form)
            // leads back to Review, where the first image and the new one are both shown.
            Assert.Equal("Review", WorkFlow.CurrentState);
            Assert.Equal(2, Viewer(screen).GetNbOfImage());
        }

        [Fact]
        public void CalibrationWritesThePixelSpacingOfTheDrawnLineAndRefusesALengthThatIsNoNumber()
        {
            BELROREL_WORK work = StoreStudy(1);
            ReviewScreen screen = OpenForReview(work);
            string file = Viewer(screen).GetHotImageFileName();
            DicomProxy dicom = (DicomProxy)MyFacade.getInstance().RetrieveProxy(DicomProxy.NAME);

            // The click opens the calibration dialog, which is then found as the only open
            // instance.
            Click(screen, "m_BtnCalibrate");
            FrmMeasurementCalibration dialog = Application.OpenForms.OfType<FrmMeasurementCalibration>().Single();
            TextBox length = (TextBox)dialog.Controls.Find("m_TxtCalibratedLength", true)[0];
            Button calibrate = (Button)dialog.Controls.Find("m_BtnCalibrate", true)[0];

            // No line drawn yet.
            length.Text = "100";
            // With no line drawn, the texts Dialogs.Answer returns for the click must include the
            // missing-line message.
            List<string> texts = Dialogs.Answer(calibrate.PerformClick);
            Assert.Contains(ConfigManager.DROCUMResource["MsgBox_NoCalibrateLineException"], texts);

            // The line the length tool keeps in the file: (0,0) to (300,400) is 500 pixels.
            dicom.DCM_SetMeasurementInfoToDicomFile(file, new MeasurementItemRef { PostItText = "<Measurement><Line><Begin X=\"0\" Y=\"0\" /><End X=\"300\" Y=\"400\" /></Line></Measurement>" });
            // A length that does not parse is refused with its own message. The dialog stays open,
            // and the file's pixel spacing has not been set to the calibrated value.
            length.Text = "ten";
            texts = Dialogs.Answer(calibrate.PerformClick);
            Assert.Contains(ConfigManager.DROCUMResource["MsgBox_CalibratedLengthFormatException"], texts);
            Assert.True(dialog.Visible);
            Assert.NotEqual("0.2\\0.2", dicom.DCM_GetMeasurementInfoFromDicomFile(file).PixelSpacing);

            // A length of 100 over the 500-pixel line gives 0.2 per pixel, stored for rows and
            // columns as the two-valued string 0.2\0.2. No message appears, and the dialog hides.
            length.Text = "100";
            Assert.Empty(Dialogs.Answer(calibrate.PerformClick));
            Assert.Equal("0.2\\0.2", dicom.DCM_GetMeasurementInfoFromDicomFile(file).PixelSpacing);
            Assert.False(dialog.Visible);
        }

        [Fact]
        public void TheDicomInformationShowsTheTagsOfTheHotImage()
        {
            ReviewScreen screen = OpenForReview(StoreStudy(1));
            // The tick fills this from the dialog's text box and then closes the dialog, which
            // lets Click return.
            string shown = null;
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                FrmDicomInformation dialog = Application.OpenForms.OfType<FrmDicomInformation>().FirstOrDefault(f => f.Visible);
                if (dialog != null)
                {
                    shown = dialog.Controls.Find("m_TxtDicomInformation", true)[0].Text;
                    dialog.Close();
                }
            };
            timer.Start();
            Click(screen, "m_BtnDicomInformation");
            timer.Dispose();

            // Each tag is shown as its name, a tab, then its value.
            Assert.Contains("PatientName\tDoe^John", shown);
            Assert.Contains("StudyID", shown);
        }

        [Fact]
        public void SendingNeedsANodeAndTheLicenceAndTheQueueReportsTheSentStudy()
        {
            BELROREL_WORK work = StoreStudy(2);
            ReviewScreen screen = OpenForReview(work);
            // The PACS node's folder under the system path, where a sent file appears under its
            // own name.
            string nodeFolder = Path.Combine(BELROREL.PPACS.GlobalData.SystemPath, "Nodes", "PACS");
            // Every DICOM file in the test folder, including the two images of this study.
            List<string> images = Directory.GetFiles(TestEnvironment.Folder, "*.dcm").ToList();
            Func<string, string> sent = image => Path.Combine(nodeFolder, Path.GetFileName(image));
            var texts = new List<string>();
            // Counts the answered dialogs: even steps expect the node selector, odd steps a
            // message box.
            int step = 0;

            // Send with the default node unticked: the code's message, the dialog stays; Send
            // with the node ticked again: the licence refuses (its alert) and the dialog closes.
            // Each answer is posted, so that the dialog it opens is answered by the next tick.
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // The topmost visible modal form is the one waiting for an answer.
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                // A form that is not the kind this step expects is left for a later tick. This
                // also stops a dialog whose posted answer has not yet run from being answered
                // twice.
                if (form == null || (form is FrmSelectArchiveNode) != (step % 2 == 0))
                {
                    return;
                }
                step++;
                // The first button in the nodes panel toggles the default node: it is unticked on
                // the first visit and ticked again on the second.
                if (form is FrmSelectArchiveNode)
                {
                    ((Button)form.Controls.Find("m_PnlDicomNodes", true)[0].Controls[0]).PerformClick();
                    form.BeginInvoke(new Action(((Button)form.Controls.Find("m_BtnSend", true)[0]).PerformClick));
                }
                else
                {
                    texts.Add(form.Text);
                    texts.AddRange(form.Controls.Find("m_LblMessage", true).Select(l => l.Text));
                    // The title and the message labels are both recorded, so the no-node message
                    // and the licence alert can each be found in texts.
                    form.BeginInvoke(new Action(() => form.DialogResult = DialogResult.OK));
                }
            };
            timer.Start();
            Click(screen, "m_BtnSend");
            timer.Dispose();

            // Four steps in all: selector, no-node message, selector, licence alert.
            Assert.Equal(4, step);
            Assert.Contains(ConfigManager.DROCUMResource["View_MsgBox_NoSendNodeAvailable"], texts);
            Assert.Contains(ConfigManager.DROCUMResource["MessageBox_DROC_Alert"], texts);
            // The refused sends copied no image to the node folder.
            Assert.DoesNotContain(images.Select(sent), File.Exists);
            // Single throws unless exactly one destination archive node is set; that node is used
            // for the direct send below.
            DicomNode node = WorkFlow.Instance.DestinationArchiveNodes.Single();

            // Past the licence check SendImage hands the selected images to the send queue; with
            // none selected, the hot one.
            List<string> selected = ViewAgent.Instance.GetSelectedImages(Viewer(screen));
            Assert.Equal(new[] { Viewer(screen).GetHotImageFileName() }, selected);
            DicomProxy dicom = (DicomProxy)MyFacade.getInstance().RetrieveProxy(DicomProxy.NAME);
            // Hands the images to the send queue directly, past the licence check that stopped the
            // button.
            dicom.PACS_Send(new List<DicomNode> { node }, selected);
            Label status = (Label)screen.Controls.Find("m_LblSendStatus", true)[0];
            string successful = ConfigManager.DROCUMResource["Review_Lbl_NT_SendFile_Successful"];
            DateTime until = DateTime.Now.AddSeconds(30);
            // Polls for up to 30 seconds until the status label shows the success text, processing
            // messages so the label can update.
            while (DateTime.Now < until && status.Text.Trim() != successful)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            try
            {
                Assert.Equal(successful, status.Text.Trim());
                Assert.True(File.Exists(sent(selected[0])));
                // Only the hot image went out; the study's other image was not sent.
                Assert.Equal(1, images.Select(sent).Count(File.Exists));
                // The study's send status reads COMPLETED once the queue reports success.
                Assert.Equal("COMPLETED", m_Works.GetWork(work.StudyID).SendStatus);
            }
            finally
            {
                // Sent copies are removed from the node folder even when an assertion fails.
                images.Select(sent).Where(File.Exists).ToList().ForEach(File.Delete);
            }
        }
    }
}
