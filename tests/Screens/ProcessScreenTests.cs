/*
 * Drives the Process screen of the started program with an image built as the exam builds one
 * after an exposure, then checks the stored image row, its file and the workflow state.
 * ExposedImage registers a one-view study, sets the workstation and detector, adds a local image
 * and assembles the process parameter over a generated pixel buffer; EnterProcess hands that
 * parameter to the screen with NextStep. The buffer is unmanaged memory allocated in the
 * constructor and freed in Dispose, which also deletes the files of every SOP UID the tests add to
 * m_Files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Belrorel.Library.CommonLib;
using Belrorel.Library.DataModel;
using Belrorel.Library.DataModel.XmlEntity.Setting;
using Belrorel.Library.MVC;
using Belrorel.Library.MVC.Model;
using Belrorel.Library.MVC.UI;
using Belrorel.Library.MVC.UI.Screens;
using Belrorel.Tests.Start;
using ImageProc;
using Xunit;

namespace Belrorel.Tests.Screens
{
    /// <summary>
    /// The Process screen from the program's start, handed the body as the exam builds it after
    /// an exposure (ExamAgent.AddLocalImage and AssembleProcessParameter over a generated raw
    /// frame).
    /// </summary>
    public class ProcessScreenTests : IDisposable
    {
        /// <summary>
        /// The frame is Size by Size pixels, 256 x 256, so the buffer takes 256 * 256 * 2 = 131072
        /// bytes.
        /// </summary>
        private const int Size = 256;
        private readonly frmMain m_Main;
        private readonly ViewProxy m_Views;
        private readonly IntPtr m_Pixels;
        /// <summary>
        /// A test adds a SOP UID here once its image has been written, so that Dispose deletes the
        /// files.
        /// </summary>
        private readonly List<string> m_Files = new List<string>();

        public ProcessScreenTests()
        {
            m_Main = StartedProgram.Start();
            m_Views = (ViewProxy)MyFacade.getInstance().RetrieveProxy(ViewProxy.NAME);
            // A 14-bit gradient as the detector delivers it.
            m_Pixels = Marshal.AllocHGlobal(Size * Size * 2);
            for (int i = 0; i < Size * Size; i++)
            {
                // Each pixel is (column + row) * 32 with column i % Size and row i / Size: i = 300
                // gives column 44, row 1 and value 1440; the largest, (255 + 255) * 32 = 16320,
                // stays below the 14-bit limit of 16384.
                Marshal.WriteInt16(m_Pixels, i * 2, (short)((i % Size + i / Size) * 32));
            }
        }

        public void Dispose()
        {
            // The program is stopped before the buffer that its image info points at is freed.
            StartedProgram.Stop(m_Main);
            Marshal.FreeHGlobal(m_Pixels);
            // The control writes the image and its raw counterpart into the local archive.
            foreach (string sop in m_Files)
            {
                // Deletes every file of that SOP UID in the local image folder whatever its
                // extension, such as .dcm or .rej.
                Directory.GetFiles(WorkFlow.Instance.PPacsImagePath, sop + ".*").ToList().ForEach(File.Delete);
            }
        }

        /// <summary>
        /// A registered study with one view, exposed: the body the exam hands to Process.
        /// </summary>
        private BELROREL_PROCESS_PARAMETER ExposedImage()
        {
            var work = new BELROREL_WORK { PatientID = "P14", PatientName = "Doe^John", AdmittingTime = DateTime.Now, StudyStartDatetime = DateTime.Now };
            var works = (WorklistProxy)MyFacade.getInstance().RetrieveProxy(WorklistProxy.NAME);
            Assert.True(works.AddWork(work, new List<BELROREL_VIEW> { new BELROREL_VIEW { ViewID = "Chest PA", Reserve1 = "Stand" } }));
            BELROREL_VIEW view = m_Views.GetViews(work.StudyID).Single();
            // The configured settings of the "Chest PA" view are attached before the parameter is
            // assembled from the view.
            view.ViewsObject = ConfigManager.View[view.ViewID];
            ExamAgent.Instance.CurrentWork = work;
            // The workstation as the device reports it once the stand is selected.
            WorkFlow.Instance.CurrentTechnical.strWorkStation = "Stand";
            // The detector as it reports itself before the image (43 cm across).
            HardwareAgent.Instance.CurrentPanelInfo = new BELROREL_PANEL_INFO { nColumn = Size, nRow = Size, nBits = 14, fDetectorElementSpacing = 430f / Size };
            // Creates the image whose SOP and series UIDs the tests later use to find the stored
            // row.
            BELROREL_LOCAL_IMAGE image = ExamAgent.Instance.AddLocalImage(view);
            var body = new BELROREL_PROCESS_PARAMETER();
            // Fills body by ref from the work, view and image, with the pixel data pointing at
            // m_Pixels.
            ExamAgent.Instance.AssembleProcessParameter(ref body, work, view, image,
                new BELROREL_IMAGE_INFO { nWidth = Size, nHeight = Size, nBits = 14, pwData = m_Pixels });
            return body;
        }

        private ProcessScreen EnterProcess(BELROREL_PROCESS_PARAMETER body)
        {
            MessageExchange.NextStep("Exam", "Process", body);
            Application.DoEvents();
            Assert.Equal("Process", WorkFlow.CurrentState);
            // Single fails the test unless exactly one Process child is open.
            return (ProcessScreen)Application.OpenForms.OfType<frmChild>().Single(f => f.Text == "Process").Screen;
        }

        private static void Click(Control parent, string button)
        {
            ((Button)parent.Controls.Find(button, true).Single()).PerformClick();
            Application.DoEvents();
        }

        /// <summary>
        /// Opens the dialog of type T with the screen's button and runs the action in it (queued,
        /// so it runs inside the dialog's loop); what is still open afterwards is cancelled.
        /// Returns the texts the dialogs showed meanwhile.
        /// </summary>
        private static List<string> InDialog<T>(Control screen, string button, Action<T> action) where T : Form
        {
            var texts = new List<string>();
            // Queued before the click, so it runs once the modal dialog's loop pumps messages,
            // when the dialog is already among the open forms; if no dialog of type T is open, it
            // does nothing.
            screen.BeginInvoke(new Action(() =>
            {
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault();
                if (dialog != null)
                {
                    // While the action runs, modal dialogs found open are answered by their
                    // m_BtnCancel button, or closed with Cancel if they lack one, and their label
                    // texts are kept.
                    texts.AddRange(Dialogs.Answer(() => action(dialog), "m_BtnCancel"));
                    // Closed only if the action left it open, which lets Click below return.
                    if (!dialog.IsDisposed && dialog.Visible)
                    {
                        dialog.Close();
                    }
                }
            }));
            // Returns only after the dialog has closed, so texts are complete when returned.
            Click(screen, button);
            return texts;
        }

        [Fact]
        public void AcceptingARawImageWritesTheDicomFileAndAnAcceptRowAndMovesToExam()
        {
            BELROREL_PROCESS_PARAMETER body = ExposedImage();
            ProcessScreen screen = EnterProcess(body);

            Click(screen, "m_BtnAccept");

            BELROREL_LOCAL_IMAGE stored = m_Views.GetLocalImage(body.LocalImage.PrimarySopUID);
            m_Files.Add(stored.PrimarySopUID);
            Assert.Equal("ACCEPT", stored.ImageStatus);
            // The accepted file is named after the image's primary SOP UID with a .dcm extension.
            Assert.Equal(body.LocalImage.PrimarySopUID + ".dcm", Path.GetFileName(stored.ImageFileName));
            Assert.True(File.Exists(stored.ImageFileName));
            Assert.Equal("Exam", WorkFlow.CurrentState);
        }

        [Fact]
        public void AnAcceptedImageFromReviewIsSavedAsANewImageOfItsSeriesAndReviewComesBack()
        {
            BELROREL_PROCESS_PARAMETER exposed = ExposedImage();
            Click(EnterProcess(exposed), "m_BtnAccept");
            m_Files.Add(exposed.LocalImage.PrimarySopUID);
            // Kept so that the image created by "save as new" can be found in the same series.
            string series = exposed.LocalImage.SeriesInstanceUID;
            // Review's "process again" on the accepted image in its viewer.
            var viewer = new AxXRViewerCtrlLib.AxXRViewerCtrl();
            // The process parameter is built from the accepted file open in a viewer, as Review
            // builds it.
            viewer.OpenDicomFile(m_Views.GetLocalImage(exposed.LocalImage.PrimarySopUID).ImageFileName);
            BELROREL_PROCESS_PARAMETER body = ViewAgent.Instance.GetProcessParameter(viewer);

            MessageExchange.NextStep("Review", "Process", body);
            Application.DoEvents();
            ProcessScreen screen = (ProcessScreen)frmMain.CurrentChildForm.Controls[0];
            Click(screen, "m_BtnSaveAsNew");

            // Exactly one image of the series other than the accepted one must exist: the one
            // saved as new.
            BELROREL_LOCAL_IMAGE created = m_Views.GetImages(series).Single(i => i.PrimarySopUID != exposed.LocalImage.PrimarySopUID);
            m_Files.Add(created.PrimarySopUID);
            Assert.Equal("ACCEPT", created.ImageStatus);
            Assert.True(File.Exists(created.ImageFileName));
            Assert.True(File.Exists(body.ImageFileList[0]));
            Assert.Equal("Review", WorkFlow.CurrentState);
        }

        [Fact]
        public void RejectingWithAChosenReasonWritesARejectRowAndMovesToExam()
        {
            BELROREL_PROCESS_PARAMETER body = ExposedImage();
            ProcessScreen screen = EnterProcess(body);

            // Clicks the first preset reason in m_PnlCommentSet, whose text the assertion below
            // expects to be "Patient motion".
            InDialog<FrmAddComment>(screen, "m_BtnReject", dialog => dialog.Controls.Find("m_PnlCommentSet", true).Single().Controls.OfType<Button>().First().PerformClick());

            BELROREL_LOCAL_IMAGE stored = m_Views.GetLocalImage(body.LocalImage.PrimarySopUID);
            m_Files.Add(stored.PrimarySopUID);
            Assert.Equal("REJECT", stored.ImageStatus);
            Assert.Equal("Patient motion", stored.Comments);
            Assert.Equal(".rej", Path.GetExtension(stored.ImageFileName));
            Assert.True(File.Exists(stored.ImageFileName));
            Assert.Equal("Exam", WorkFlow.CurrentState);
        }

        [Fact]
        public void RejectingWithoutAReasonKeepsTheImageAndSaysSo()
        {
            BELROREL_PROCESS_PARAMETER body = ExposedImage();
            ProcessScreen screen = EnterProcess(body);

            // OK is pressed with no reason chosen, so the dialog shows its empty-comment message.
            List<string> texts = InDialog<FrmAddComment>(screen, "m_BtnReject", dialog => Click(dialog, "m_BtnOK"));

            Assert.Contains(ConfigManager.DROCUMResource["AddComment_MsgBox_DefineComment_Empty"], texts);
            // An empty status means the image was neither rejected nor accepted.
            Assert.True(string.IsNullOrEmpty(m_Views.GetLocalImage(body.LocalImage.PrimarySopUID).ImageStatus));
            Assert.Equal("Process", WorkFlow.CurrentState);
            // The image is still there to be accepted.
            Click(screen, "m_BtnAccept");
            m_Files.Add(body.LocalImage.PrimarySopUID);
            Assert.Equal("ACCEPT", m_Views.GetLocalImage(body.LocalImage.PrimarySopUID).ImageStatus);
        }

        [Fact]
        public void TheWindowButtonsStepTheWidthAndTheLevelEachOnItsOwn()
        {
            BELROREL_PROCESS_PARAMETER body = ExposedImage();
            ProcessScreen screen = EnterProcess(body);
            m_Files.Add(body.LocalImage.PrimarySopUID);
            ImageProcControl image = screen.Controls.Find("m_ImgProcCtrl", true).OfType<ImageProcControl>().Single();
            // The step comes from the same BusinessLogic call the screen uses, so the expected
            // values track its setting.
            int ww = 0, wl = 0, step = BusinessLogic.GetWWWLStep();
            image.GetWWWL(ref ww, ref wl);

            // The width button marked for lower contrast widens the window by the step.
            Click(screen, "m_BtnDecreaseWW");
            int newWW = 0, newWL = 0;
            image.GetWWWL(ref newWW, ref newWL);
            Assert.Equal(new[] { ww + step, wl }, new[] { newWW, newWL });

            // The level rises by one step while the width keeps its earlier widening.
            Click(screen, "m_BtnIncreaseWL");
            image.GetWWWL(ref newWW, ref newWL);
            Assert.Equal(new[] { ww + step, wl + step }, new[] { newWW, newWL });
        }

        [Fact]
        public void TheEditOfTheExposureValuesRefusesANonNumber()
        {
            BELROREL_PROCESS_PARAMETER body = ExposedImage();
            // Read before entering Process, to show the refused edit leaves the exposure values
            // untouched.
            float kv = body.CurrentTechnical.nKVP;
            ProcessScreen screen = EnterProcess(body);

            List<string> texts = InDialog<FrmEditAPR>(screen, "m_BtnEditAPR", dialog =>
            {
                // "7x" does not parse as a number, so OK must refuse it.
                dialog.Controls.Find("m_TxtKV", true).Single().Text = "7x";
                Click(dialog, "m_BtnOK");
            });

            Assert.Contains(ConfigManager.DROCUMResource["Process_EditAPR_NotAcceptInvalidFloatNumber"], texts);
            Assert.Equal(kv, body.CurrentTechnical.nKVP);
        }

        [Fact]
        public void EditedExposureValuesReachTheStoredViewOnAcceptAndKeepItExposed()
        {
            BELROREL_PROCESS_PARAMETER body = ExposedImage();
            ProcessScreen screen = EnterProcess(body);

            InDialog<FrmEditAPR>(screen, "m_BtnEditAPR", dialog =>
            {
                dialog.Controls.Find("m_TxtKV", true).Single().Text = "90";
                Click(dialog, "m_BtnOK");
            });
            Click(screen, "m_BtnAccept");

            m_Files.Add(body.LocalImage.PrimarySopUID);
            BELROREL_VIEW view = m_Views.GetView(body.LocalImage.SeriesInstanceUID);
            // The edited kV reaches the stored view only through the accept.
            Assert.Equal(90f, view.KVP);
            Assert.Equal("EXPOSED", view.ExposeStatus);
            Assert.Equal("Chest PA", view.ViewID);
        }

        [Fact]
        public void TheDelVariantAcceptsThroughItsProcessAgent()
        {
            // The DEL variant is set for this test and reset to Standard in finally, even when an
            // assertion fails.
            WorkFlow.Instance.CurrentVersionT = VersionType.DEL;
            try
            {
                BELROREL_PROCESS_PARAMETER body = ExposedImage();
                Click(EnterProcess(body), "m_BtnAccept");

                m_Files.Add(body.LocalImage.PrimarySopUID);
                BELROREL_LOCAL_IMAGE stored = m_Views.GetLocalImage(body.LocalImage.PrimarySopUID);
                Assert.Equal("ACCEPT", stored.ImageStatus);
                Assert.True(File.Exists(stored.ImageFileName));
                Assert.Equal("Exam", WorkFlow.CurrentState);
            }
            finally
            {
                WorkFlow.Instance.CurrentVersionT = VersionType.Standard;
            }
        }

        [Fact]
        public void SavingTheProcessingParametersRewritesTheWorkstationFile()
        {
            // The parameter file of the "Stand" workstation, whose text is kept to be written back
            // afterwards.
            string file = ConfigManager.GetImgProcParameterFileByWorkstation("Stand");
            string original = File.ReadAllText(file);
            try
            {
                ProcessScreen screen = EnterProcess(ExposedImage());
                Click(screen, "m_BtnAdjustParameter");
                // Click returned, so this dialog is not modal; it is reached through its Instance.
                FrmAdjustParameter dialog = FrmAdjustParameter.Instance;
                Click(dialog, "m_BtnIncLShift");

                // Messages shown while saving are answered with their OK button.
                Dialogs.Answer(() => Click(dialog, "m_BtnSaveParameter"));

                ImgProcParameterSets chest = ObjectXMLSerializer<ImgProcParameter>.Load(file).parameterSets.Single(p => p.ViewID == "Chest PA");
                // One click on the L-shift increase writes "1" into both the MEDIUM and LARGE sets
                // of Chest PA.
                Assert.Equal("1", chest["MEDIUM"].Esa_LShift);
                Assert.Equal("1", chest["LARGE"].Esa_LShift);
            }
            finally
            {
                // Closes the window and restores the file's text even when the test fails, so
                // later runs read the original parameters.
                FrmAdjustParameter.CloseWindow();
                File.WriteAllText(file, original);
            }
        }
    }
}
