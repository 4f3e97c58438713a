/*
 * Runs the exam screen inside a program started anew for each test, with no mouse or user. Each
 * test stores a study through WorklistProxy, enters Exam by posting the Local-to-Exam switch
 * directly, and presses the screen's buttons and tiles by their control names. Whatever the
 * program opened is then checked through the proxies and the workflow state. An image reaches
 * Process and comes back by running ProcessBaseAgent on it as the Process screen would. Dialog
 * answering and polling are left to Dialogs and StartedProgram.WaitFor, and Dispose stops the
 * program after each test.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Belrorel.Library.CommonLib.UIControl;
using Belrorel.Library.DataModel;
using Belrorel.Library.DataModel.XmlEntity.Protocol;
using Belrorel.Library.MVC;
using Belrorel.Library.MVC.Model;
using Belrorel.Library.MVC.UI;
using Belrorel.Library.MVC.UI.Screens;
using Belrorel.Tests.Start;
using Xunit;

namespace Belrorel.Tests.Screens
{
    /// <summary>
    /// The exam screen from the program's start: entered with the body that the local list builds
    /// behind its licence check, exposing through the device stand-in, the image on to Process.
    /// </summary>
    public class ExamScreenTests : IDisposable
    {
        /// <summary>
        /// The main form returned by StartedProgram.Start; the refused-licence check passes it to
        /// WorkAgent, and Dispose hands it back to StartedProgram.Stop.
        /// </summary>
        private readonly frmMain m_Main;
        private readonly WorklistProxy m_Works;
        private readonly ViewProxy m_Views;

        /// <summary>
        /// xUnit builds a new instance for each test, so every test runs against its own start. The
        /// proxies are taken from the facade singleton once that start has returned.
        /// </summary>
        public ExamScreenTests()
        {
            m_Main = StartedProgram.Start();
            m_Works = (WorklistProxy)MyFacade.getInstance().RetrieveProxy(WorklistProxy.NAME);
            m_Views = (ViewProxy)MyFacade.getInstance().RetrieveProxy(ViewProxy.NAME);
        }

        /// <summary>
        /// Runs after each test, even a failed one, so the next test's start does not find this
        /// program still running.
        /// </summary>
        public void Dispose()
        {
            StartedProgram.Stop(m_Main);
        }

        [Fact]
        public void AnExamOfTwoViewsGivesTwoViewersAndSelectingTheSecondSendsItsTechnique()
        {
            // CHEST_PA_LAT gives two views, which become the two viewers checked below.
            BELROREL_WORK work = AddStudy("CHEST_PA_LAT");
            // No accumulated DAP yet: stored as empty text.
            Assert.Equal("", m_Works.GetWork(work.StudyID).Reserve2);
            // The local list's way in stops at the refused licence.
            Assert.Throws<DongleException>(() => new WorkAgent(m_Main).OpenStudy(work));

            // The test has to come in through Enter, because WorkAgent.OpenStudy throws on the
            // refused licence just above.
            Enter(work);
            // Viewer order follows the control order in the viewers panel, which here matches the
            // procedure's view order.
            ImageViewerExam[] viewers = Viewers();
            Assert.Equal(new[] { "Chest PA", "Chest lateral" }, viewers.Select(v => v.TitleTop).ToArray());
            Assert.Equal("IN PROGRESS", m_Works.GetWork(work.StudyID).StudyStatus);
            Assert.True(HardwareAgent.Instance.CurrentWorkMode);
            // The technique reaches the workflow some time after the switch, so this polls for it
            // rather than asserting at once.
            StartedProgram.WaitFor(() => WorkFlow.Instance.CurrentTechnical.nKVP == 120f);

            // Selecting the second tile makes its view current, and the device is then expected to
            // report that view's technique.
            Click(viewers[1]);
            Assert.Equal("Chest LAT", ExamAgent.Instance.CurrentView.ViewID);
            // The view had no image yet: loading gave it exactly one.
            Assert.Single(ExamAgent.Instance.CurrentView.LocalImageList);
            // The generator reports the technique of Chest LAT, MEDIUM, back.
            StartedProgram.WaitFor(() => WorkFlow.Instance.CurrentTechnical.nKVP == 125f && WorkFlow.Instance.CurrentTechnical.fmS == 16f);
        }

        [Fact]
        public void ADemoExposureEndsWithAnExposedViewItsLocalImageAndTheProcessBody()
        {
            BELROREL_WORK work = AddStudy("CHEST_PA");
            Enter(work);

            // Press waits until the button can be selected, then clicks it. The switch to Process
            // that follows is waited for by WaitForProcess.
            Press("m_BtnExpose");
            BELROREL_PROCESS_PARAMETER parameter = WaitForProcess();
            Assert.Equal("Exam", parameter.FromState);
            // An image coming from the exam arrives as image info with its pixel size, not as a
            // list of files.
            Assert.Null(parameter.ImageFileList);
            Assert.Equal(1024, parameter.ImageInfo.nWidth);
            Assert.Equal(work.StudyID, parameter.Work.StudyID);
            Assert.Equal("Chest PA", parameter.ProcedureView.strViewID);
            Assert.Equal(120f, parameter.CurrentTechnical.nKVP);
            // Assert.Single both checks that CHEST_PA stored exactly one view and returns that
            // view for the checks below.
            BELROREL_VIEW view = Assert.Single(m_Views.GetViews(work.StudyID));
            Assert.Equal("EXPOSED", view.ExposeStatus);
            Assert.Equal(120f, view.KVP);
            Assert.NotNull(m_Views.GetLocalImage(parameter.LocalImage.PrimarySopUID));
        }

        [Fact]
        public void ALargeSizeChosenOnTheScreenReachesProcessWithTheLargeTechnique()
        {
            // The patient size is changed on the screen itself after entering, not on the stored
            // work, so the LARGE technique has to come from the combo box.
            Enter(AddStudy("CHEST_PA"));
            ((ComboBox)Screen("Exam").Controls.Find("m_CmbPatientSize", true)[0]).SelectedItem = "LARGE";

            Press("m_BtnExpose");
            BELROREL_PROCESS_PARAMETER parameter = WaitForProcess();
            Assert.Equal(125f, parameter.CurrentTechnical.nKVP);
            Assert.Equal(2.4f, parameter.CurrentTechnical.fFMA);
            Assert.Equal("LARGE", HardwareAgent.Instance.CurrentPatientSize);
        }

        [Fact]
        public void AnAcceptedImageIsRejectedAndRecovered()
        {
            // Rejecting and then recovering the image must move its file away and then back to the
            // same path.
            BELROREL_WORK work = AddStudy("CHEST_PA");
            Enter(work);
            Press("m_BtnExpose");
            AcceptInProcess();

            // After AcceptInProcess the tile holds a frozen image whose file already exists on
            // disk.
            ImageViewerExam viewer = Assert.Single(Viewers());
            BELROREL_LOCAL_IMAGE image = viewer.GetLocalImage();
            string accepted = image.ImageFileName;
            Assert.True(viewer.IsFreeze);
            Assert.True(File.Exists(accepted));

            Click(viewer);
            Press("m_BtnRejectImage");
            Assert.True(viewer.IsReject);
            Assert.Equal("REJECT", m_Views.GetLocalImage(image.PrimarySopUID).ImageStatus);
            // Rejecting moves the file: nothing is left at the accepted path, and the image object
            // now names a different path that does exist.
            Assert.False(File.Exists(accepted));
            Assert.True(File.Exists(image.ImageFileName));

            Press("m_BtnRecoverImage");
            Assert.False(viewer.IsReject);
            Assert.Equal("ACCEPT", m_Views.GetLocalImage(image.PrimarySopUID).ImageStatus);
            // The same image object is checked again, so recovery must have written the accepted
            // path back into it.
            Assert.Equal(accepted, image.ImageFileName);
            Assert.True(File.Exists(accepted));
        }

        [Fact]
        public void AViewWithItsImageIsNotExposedAgain()
        {
            // A second exposure of the one view must change nothing, because that view already has
            // its image.
            Enter(AddStudy("CHEST_PA"));
            Press("m_BtnExpose");
            BELROREL_PROCESS_PARAMETER first = AcceptInProcess();

            // The one view has its image: selecting it disables exposure on the device.
            Press("m_BtnExpose");
            // WaitFor cannot wait for something not to happen, so messages are pumped for a fixed
            // 1.5 s. The checks after that confirm the state stayed put.
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < 1500)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            Assert.Equal("Exam", WorkFlow.CurrentState);
            // Assert.Same shows the Process screen still holds the first exposure's parameter
            // object, so no new body was sent to it.
            Assert.Same(first, Screen("Process").Body);
        }

        [Fact]
        public void TheDevicesWarningOnAnExposureNotEnabledReachesTheWarningLineAndClears()
        {
            Enter(AddStudy("CHEST_PA"));
            Press("m_BtnExpose");
            AcceptInProcess();

            // The exposed view has exposure disabled: the device refuses with its warning.
            Press("m_BtnExpose");
            // The warning label is found by its name anywhere under the Exam screen.
            Label warning = (Label)Screen("Exam").Controls.Find("m_LblDeviceWarning", true)[0];
            // The label first shows the device's text and is then cleared again. Both steps are
            // polled, so each has to happen within WaitFor's limit.
            StartedProgram.WaitFor(() => warning.Text == "Exposure disabled");
            StartedProgram.WaitFor(() => warning.Text == string.Empty);
        }

        [Fact]
        public void CopiedAndDeletedViewsChangeTheViewersAndTheStudy()
        {
            BELROREL_WORK work = AddStudy("CHEST_PA");
            Enter(work);

            // Copying the one view adds a second viewer and a second stored view of the same view
            // ID.
            Press("m_BtnCopyView");
            ImageViewerExam copy = Viewers()[1];
            Assert.Equal("Chest PA", copy.GetView().ViewID);
            Assert.Equal(2, m_Views.GetViews(work.StudyID).Count);

            Click(copy);
            Press("m_BtnDeleteView");
            Assert.Single(Viewers());
            Assert.Single(m_Views.GetViews(work.StudyID));
            // Deleting the copied view must also remove its local image record; the copy's tile
            // object is still used to read the image UID.
            Assert.Null(m_Views.GetLocalImage(copy.GetLocalImage().PrimarySopUID));
        }

        [Fact]
        public void ProtocolsAddedAndViewsEditedThroughTheirDialogsChangeTheStudy()
        {
            // Both the new study and the edited view are checked through the database, not only
            // through the viewers.
            BELROREL_WORK work = AddStudy("CHEST_PA");
            Enter(work);

            // Often used procedures, Chest PA/LAT, OK: a study of its own (one procedure, one study).
            ClickThrough(() => Press("m_BtnAddProtocol"), "m_BtnOftenUsed", "Chest PA and lateral", "m_BtnOK");
            Assert.Equal(new[] { "Chest PA", "Chest PA", "Chest LAT" }, Viewers().Select(v => v.GetView().ViewID).ToArray());
            // The patient ID is unique to each AddStudy call, so the only other work under it is
            // the study that the dialog added.
            BELROREL_WORK added = m_Works.GetWorks(work.PatientID).Single(w => w.StudyID != work.StudyID);
            Assert.Equal("CHEST_PA_LAT", added.PerformedProtocolCodeValue);
            Assert.Equal(new[] { "Chest PA", "Chest LAT" }, ViewIds(added));

            // Its lateral view becomes a PA: often used views, Chest PA.
            Click(Viewers()[2]);
            // Here ClickThrough ends on the view's text rather than an OK button, so that click
            // alone is expected to close the dialog.
            ClickThrough(() => Press("m_BtnEditView"), "m_BtnOftenUsed", "Chest PA");
            Assert.Equal("Chest PA", Viewers()[2].TitleTop);
            Assert.Equal(new[] { "Chest PA", "Chest PA" }, ViewIds(added));
        }

        [Fact]
        public void CompletingTheStudyGoesBackToLocalWithTheStudyCompleted()
        {
            // The image has to be accepted first, so that completing the study has an exposure
            // whose DAP it can store.
            BELROREL_WORK work = AddStudy("CHEST_PA");
            Enter(work);
            Press("m_BtnExpose");
            AcceptInProcess();

            // The automatic send of the accepted image asks the licence, which refuses.
            Dialogs.Answer(() => Press("m_BtnComplete"));
            // Dialogs.Answer clicks through the licence refusal that the automatic send raises;
            // Press alone would block on that modal dialog.
            Assert.Equal("Local", WorkFlow.CurrentState);
            Assert.Equal("COMPLETED", m_Works.GetWork(work.StudyID).StudyStatus);
            // The visit's DAP of the exposure, stored for the local list.
            Assert.True(float.Parse(m_Works.GetWork(work.StudyID).Reserve2, System.Globalization.CultureInfo.InvariantCulture) > 0);
            // The refused send leaves the image's send status empty, so the image counts as never
            // sent.
            Assert.True(string.IsNullOrEmpty(m_Views.GetImages(m_Views.GetViews(work.StudyID)[0].SeriesInstanceUID)[0].SendStatus));
            Assert.False(HardwareAgent.Instance.CurrentWorkMode);
        }

        [Fact]
        public void AStitchStudyHoldsTheDeviceInStitchModeUntilItIsComplete()
        {
            // The mediator is registered before entering, so the device's stitch answers sent
            // during the switch are already caught.
            StitchMediator stitch = new StitchMediator();
            MyFacade.getInstance().RegisterCustomMediator(stitch);
            try
            {
                Enter(AddStudy("WHOLE_SPINE"));
                // 900 mm with 50 mm overlap on a 43 cm panel: three images.
                StartedProgram.WaitFor(() => stitch.TotalImages == 3);

                // The stitch button's dialog is answered with OK, and the screen must still be
                // Exam afterwards.
                Dialogs.Answer(() => Press("m_BtnStitch"));
                Assert.Equal("Exam", WorkFlow.CurrentState);

                Press("m_BtnComplete");
                // Completing the study is what releases stitch mode, which shows up here as the
                // exit notification reaching the mediator.
                StartedProgram.WaitFor(() => stitch.Exited);
            }
            finally
            {
                // The facade is a singleton shared by every test, so the mediator is removed even
                // when an assertion fails.
                MyFacade.getInstance().RemoveCustomMediator(stitch.MediatorName);
            }
        }

        [Fact]
        public void TheDualEnergyProgramsBoneAndSoftImagesAreAddedToTheStudy()
        {
            BELROREL_WORK work = AddStudy("CHEST_DE");
            Enter(work);
            try
            {
                // The first exposure, right after the study opened.
                Press("m_BtnExpose");
                // The high-energy view comes first; the second AcceptInProcess then picks up the
                // low-energy image once the program returns to Process.
                Assert.Equal("Chest DE High", AcceptInProcess().ProcedureView.strViewID);
                // The low-energy image waited and goes on to Process on the way back.
                Assert.Equal("Chest DE Low", AcceptInProcess().ProcedureView.strViewID);

                // The bone and soft views are added on top of the two exposed views, making four.
                StartedProgram.WaitFor(() => m_Views.GetViews(work.StudyID).Count == 4);
                foreach (string viewId in new[] { "Bone", "Soft" })
                {
                    BELROREL_VIEW view = m_Views.GetViews(work.StudyID).Single(v => v.ViewID == viewId);
                    BELROREL_LOCAL_IMAGE image = Assert.Single(m_Views.GetImages(view.SeriesInstanceUID));
                    Assert.Equal("ACCEPT", image.ImageStatus);
                    Assert.True(File.Exists(image.ImageFileName));
                }
                StartedProgram.WaitFor(() => Viewers().Length == 4);

                // A result that can't be read is not stored, and its path is still cleared.
                WorkFlow.Instance.BoneImagePath = Path.GetTempFileName();
                // The refresh notification reads the bone path. An empty temp file cannot be read
                // as an image, so no view is added, yet the path still goes back to empty.
                MyFacade.getInstance().SendNotification(NotificationType.NT_RefreshExamFromDualEnergy);
                StartedProgram.WaitFor(() => WorkFlow.Instance.BoneImagePath == "");
                Assert.Equal(4, m_Views.GetViews(work.StudyID).Count);
            }
            finally
            {
                // Dual-energy mode is switched off even after a failure, so later tests in the
                // same process do not start with it on.
                HardwareAgent.SetDualEnergyMode(false);
            }
        }

        #region Helpers

        /// <summary>
        /// A registered study of the procedure with its views, as the new-patient screen stores it.
        /// </summary>
        private BELROREL_WORK AddStudy(string procedureCode)
        {
            Procedure procedure = ConfigManager.Procedure[procedureCode];
            // The patient ID is built from the current ticks, so each call gets its own patient.
            // The procedure's code, name, description and type are copied onto the work.
            BELROREL_WORK work = new BELROREL_WORK
            {
                PatientID = "EXAM" + DateTime.Now.Ticks,
                PatientName = "Exam^Test",
                PatientSex = "M",
                PatientDOB = new DateTime(1970, 1, 1),
                PatientSize = "MEDIUM",
                RegSource = "L",
                StudyStatus = "SCHEDULED",
                AdmittingTime = DateTime.Now,
                PerformedProtocolCodeValue = procedure.ProcedureCode,
                PerformedProtocolCodeMeaning = procedure.ProcedureName,
                StudyDescription = procedure.ProcedureDescription,
                Reserve1 = procedure.ProcedureType
            };
            // Each child view's text is the key into ConfigManager.View. The stored views keep the
            // order of the procedure's child views.
            List<BELROREL_VIEW> views = procedure.viewSets.ChildViews.Select(c => ConfigManager.View[c.Text])
                .Select(v => new BELROREL_VIEW { ViewID = v.ViewID, ViewDescription = v.ViewDescription, BodyPart = v.BodyPartExamined, Reserve1 = v.WorkStation })
                .ToList();
            Assert.True(m_Works.AddWork(work, views));
            return work;
        }

        /// <summary>
        /// The body as WorkAgent.OpenStudy builds it after its licence check, then the switch.
        /// </summary>
        private static void Enter(BELROREL_WORK work)
        {
            // Posts the exam body that WorkAgent.OpenStudy would post after its licence check,
            // leaving that check out.
            MessageExchange.NextStep("Local", "Exam", new BELROREL_EXAM_PARAMETER { WorkList = new List<BELROREL_WORK> { work } });
            // Pumps messages once so the posted switch is handled before the state is checked.
            Application.DoEvents();
            Assert.Equal("Exam", WorkFlow.CurrentState);
        }

        private string[] ViewIds(BELROREL_WORK work)
        {
            // Views are put in series-number order, so the comparison does not depend on how the
            // proxy happens to return them.
            return m_Views.GetViews(work.StudyID).OrderBy(v => v.SeriesNumber).Select(v => v.ViewID).ToArray();
        }

        private static ScreenBase Screen(string id)
        {
            // Screens are looked up by the child form's text. Single throws if no form, or more
            // than one, carries that text.
            return (ScreenBase)Application.OpenForms.OfType<frmChild>().Single(f => f.Text == id).Screen;
        }

        private static ImageViewerExam[] Viewers()
        {
            // Only the panel's direct ImageViewerExam children count, in the panel's control
            // order.
            return Screen("Exam").Controls.Find("m_PnlViewers", true)[0].Controls.OfType<ImageViewerExam>().ToArray();
        }

        private static void Press(string name)
        {
            Button button = (Button)Screen("Exam").Controls.Find(name, true)[0];
            // Waits until the button is visible and enabled, since a button that is still disabled
            // would ignore PerformClick.
            StartedProgram.WaitFor(() => button.CanSelect);
            button.PerformClick();
        }

        /// <summary>
        /// A mouse press on the tile, as the user selects a view.
        /// </summary>
        private static void Click(ImageViewerExam viewer)
        {
            // OnMouseDown is protected, so it is called through reflection with a left-button
            // press at 10,10, as a real click would raise it.
            typeof(Control).GetMethod("OnMouseDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(viewer, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0) });
        }

        /// <summary>
        /// What the Process screen does with an image from the exam: ProcessBaseAgent reads it
        /// into the image control and accepts it, which goes back to the exam.
        /// </summary>
        private static BELROREL_PROCESS_PARAMETER AcceptInProcess()
        {
            // The image is processed with a fresh control and agent on the test's thread, not with
            // the Process screen's own ones.
            BELROREL_PROCESS_PARAMETER parameter = WaitForProcess();
            ImageProcessControl control = new ImageProcessControl();
            control.Initialize();
            ProcessBaseAgent agent = new ProcessBaseAgent(control);
            agent.SetProcessParameter(parameter);
            // Raw mode is set before ReadImage, as the Process screen does for an image coming
            // from the exam.
            agent.SetRawProcessMode();
            agent.ReadImage();
            agent.AcceptImage();
            // Accepting posts the way back to Exam, and DoEvents lets that switch run before the
            // caller checks anything.
            Application.DoEvents();
            return parameter;
        }

        /// <summary>
        /// Runs the action and, in the modal dialog it opens, clicks the buttons of these names or
        /// texts one after the other, as the user does.
        /// </summary>
        private static void ClickThrough(Action action, params string[] buttons)
        {
            // The names are clicked strictly in queue order; a name is taken off only after its
            // button has been clicked.
            Queue<string> next = new Queue<string>(buttons);
            Stopwatch watch = Stopwatch.StartNew();
            // This is a Windows Forms timer, so it ticks on the UI thread while the dialog's modal
            // loop is running inside the action.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible);
                // After 40 s any modal dialog still open is cancelled, so the action returns and
                // the Assert.Empty below fails instead of hanging.
                if (dialog != null && watch.Elapsed > TimeSpan.FromSeconds(40))
                {
                    dialog.DialogResult = DialogResult.Cancel;
                    return;
                }
                // Only visible buttons are matched, by their name or their text against the head
                // of the queue. A button that is not found yet is simply tried again on the next
                // tick.
                Button button = dialog == null || next.Count == 0 ? null : Buttons(dialog)
                    .FirstOrDefault(b => b.Visible && (b.Name == next.Peek() || b.Text == next.Peek()));
                if (button != null)
                {
                    next.Dequeue();
                    button.PerformClick();
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                // Disposing the timer also stops it, so no tick can click anything after the
                // action has returned.
                timer.Dispose();
            }
            // Any name left in the queue means the expected dialog, or one of its buttons, never
            // appeared.
            Assert.Empty(next);
        }

        private static IEnumerable<Button> Buttons(Control parent)
        {
            // Walks down the control tree recursively, but does not look inside a Button's own
            // child controls.
            return parent.Controls.Cast<Control>().SelectMany(c => c is Button ? new[] { (Button)c } : Buttons(c));
        }

        private static BELROREL_PROCESS_PARAMETER WaitForProcess()
        {
            // Polls until the workflow has moved to Process, then reads the parameter that the
            // Process screen was given.
            StartedProgram.WaitFor(() => WorkFlow.CurrentState == "Process");
            return (BELROREL_PROCESS_PARAMETER)Screen("Process").Body;
        }

        #endregion

        /// <summary>
        /// Takes the device's stitch answers.
        /// </summary>
        private class StitchMediator : PureMVC.Patterns.Mediator
        {
            /// <summary>
            /// Written in HandleNotification and read by WaitFor polling from the test.
            /// </summary>
            public int TotalImages;
            public bool Exited;

            public StitchMediator()
                : base("Belrorel.Tests.Screens.StitchMediator")
            {
            }

            public override IList<string> ListNotificationInterests()
            {
                // Any notification other than the total-image one counts as the exit.
                return new List<string> { HW_NotificationType.NT_HW_STITCH_PARAM_TOTAL_IMAGE, "NT_HW_STITCH_PARAM_EXIT " };
            }

            public override void HandleNotification(PureMVC.Interfaces.INotification notification)
            {
                if (notification.Name == HW_NotificationType.NT_HW_STITCH_PARAM_TOTAL_IMAGE)
                {
                    // The body of the total-image notification is cast straight to int.
                    TotalImages = (int)notification.Body;
                }
                else
                {
                    Exited = true;
                }
            }
        }
    }
}
