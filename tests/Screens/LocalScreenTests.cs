/*
 * Drives the running program's Local worklist screen through its real controls and checks the
 * results in the proxies, on disk, in audit rows and in message queues. xUnit builds a new
 * instance for each test, so the constructor resets the environment before every test. It then
 * reopens the Local screen by stepping to NewPatient and back, and clears the filter fields so a
 * query lists every study. Helpers add studies with two views, write minimal DICOM files
 * registered as local images, and locate controls, rows and cells by name, StudyID or header text.
 * Buttons are clicked with PerformClick, and the dialogs they raise are answered through
 * Dialogs.Answer, whose returned message texts are asserted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Belrorel.Library.CommonLib;
using Belrorel.Library.DataModel;
using Belrorel.Library.MVC;
using Belrorel.Library.MVC.Model;
using Belrorel.Library.MVC.UI;
using Belrorel.Library.MVC.UI.Screens;
using Belrorel.Tests.CommonLib;
using Belrorel.Tests.Start;
using DROCService.Contract;
using ECOMPDicomCLR;
using Xunit;

namespace Belrorel.Tests.Screens
{
    /// <summary>
    /// The Local screen as the started program shows it: its query goes through
    /// NT_LocalWorklistCommand, its mediator fills the list, and its buttons run the WorkAgent
    /// jobs on the selection.
    /// </summary>
    [Collection("Program")]
    public class LocalScreenTests : IDisposable
    {
        /// <summary>
        /// The Local screen instance is taken from the open child form titled "Local" once the
        /// constructor has stepped back to that state.
        /// </summary>
        private readonly LocalScreen m_Screen;
        /// <summary>
        /// Proxies fetched from the facade let tests add, update and read studies and views
        /// directly, bypassing the screen, so its list can be checked against the stored data.
        /// </summary>
        private readonly WorklistProxy m_Works;
        private readonly ViewProxy m_Views;

        public LocalScreenTests()
        {
            // The reset comes first so the proxies and screen see only the studies the current
            // test adds.
            TestEnvironment.Reset();
            m_Works = (WorklistProxy)MyFacade.getInstance().RetrieveProxy(WorklistProxy.NAME);
            m_Views = (ViewProxy)MyFacade.getInstance().RetrieveProxy(ViewProxy.NAME);
            // Leaving Local and returning makes the screen enter its state again after the reset,
            // so its list is rebuilt from the now empty store.
            MessageExchange.NextStep("Local", "NewPatient");
            MessageExchange.NextStep("NewPatient", "Local");
            // Pending window messages are pumped so the child form for the new state exists before
            // OpenForms is searched.
            Application.DoEvents();
            // Single throws unless exactly one child form carries the text "Local".
            m_Screen = (LocalScreen)Application.OpenForms.OfType<frmChild>().Single(f => f.Text == "Local").Screen;
            // The filters are blanked because a text left by an earlier test would narrow every
            // Query in this one.
            foreach (TextBox field in new[] { "m_TxtPatientID", "m_TxtPatientName", "m_TxtAccessionNum" }.Select(Find<TextBox>))
            {
                field.Text = string.Empty;
            }
            // Both date pickers are unchecked so no admitting-time range applies until a test sets
            // one.
            Find<DateTimePicker>("m_DtpFrom").Checked = Find<DateTimePicker>("m_DtpTo").Checked = false;
        }

        public void Dispose()
        {
            // Restores the version type, since the preview test switches it to DEL and later tests
            // expect the standard screen.
            WorkFlow.Instance.CurrentVersionT = VersionType.Standard;
        }

        #region Helpers

        /// <summary>
        /// Each added study gets the local source, COMPLETED status and two views, "Chest PA" and
        /// "Chest LAT". Tests rely on the second view having no image. The assertion fails the test
        /// at once if the proxy refuses the insert.
        /// </summary>
        private BELROREL_WORK AddWork(string pid, string name, DateTime admitted)
        {
            BELROREL_WORK work = new BELROREL_WORK { PatientID = pid, PatientName = name, AdmittingTime = admitted, RegSource = "L", StudyStatus = "COMPLETED", Reserve1 = "NORMAL" };
            Assert.True(m_Works.AddWork(work, new List<BELROREL_VIEW> { new BELROREL_VIEW { ViewID = "Chest PA" }, new BELROREL_VIEW { ViewID = "Chest LAT" } }));
            return work;
        }

        /// <summary>
        /// Stores an image of the study's first view, its file a DICOM header with the study UID.
        /// </summary>
        private string AddImage(BELROREL_WORK work, string status)
        {
            // Only the first view receives images, leaving the second empty for the DEL preview
            // case.
            BELROREL_VIEW view = m_Views.GetViews(work.StudyID).First();
            string uid = view.SeriesInstanceUID + "." + (m_Views.GetLocalImageCount(view.SeriesInstanceUID) + 1);
            string file = Path.Combine(TestEnvironment.Folder, uid + ".dcm");
            // The UID is null-padded to 20 bytes because DICOM value lengths must be even.
            byte[] syntax = Encoding.ASCII.GetBytes("1.2.840.10008.1.2.1\0");
            using (BinaryWriter writer = new BinaryWriter(File.Create(file)))
            {
                // The file is built as a 128-byte zero preamble, the "DICM" prefix, and one
                // explicit-VR element (0002,0010) of type UI with a 2-byte length. That is just
                // enough for the DICOM utility to open and update it.
                writer.Write(new byte[128]);
                writer.Write(Encoding.ASCII.GetBytes("DICM"));
                writer.Write((ushort)0x0002);
                writer.Write((ushort)0x0010);
                writer.Write(Encoding.ASCII.GetBytes("UI"));
                writer.Write((ushort)syntax.Length);
                writer.Write(syntax);
            }
            // Writes the study ID and study UID into the file so exports and sends carry the right
            // study.
            Assert.True(DICOMUtilityRef.UpdateStitchImageInfo(file, work.StudyID, work.StudyInstanceUID));
            Assert.True(m_Views.AddLocalImage(new BELROREL_LOCAL_IMAGE { SeriesInstanceUID = view.SeriesInstanceUID, PrimarySopUID = uid, ImageStatus = status, ImageFileName = file }));
            return file;
        }

        private T Find<T>(string name) where T : Control
        {
            // Searches nested containers too. Single fails the test if the name is absent or used
            // by more than one control.
            return (T)m_Screen.Controls.Find(name, true).Single();
        }

        private ListView List
        {
            get { return Find<ListView>("m_LsvWorks"); }
        }

        private void Query()
        {
            Find<Button>("m_BtnQuery").PerformClick();
        }

        private void Select(BELROREL_WORK work)
        {
            // Every row is visited so all other rows are deselected and only the given study
            // remains selected.
            foreach (ListViewItem item in List.Items)
            {
                item.Selected = ((BELROREL_WORK)item.Tag).StudyID == work.StudyID;
            }
        }

        private string Cell(BELROREL_WORK work, string column)
        {
            // Rows are matched through the BELROREL_WORK kept in each item's Tag, and the cell
            // through the index of the column with that header text. A missing row or column
            // throws.
            ListViewItem row = List.Items.Cast<ListViewItem>().Single(i => ((BELROREL_WORK)i.Tag).StudyID == work.StudyID);
            return row.SubItems[List.Columns.Cast<ColumnHeader>().Single(c => c.Text == column).Index].Text;
        }

        #endregion

        [Fact]
        public void AQueryByPatientIdOrStudyDateListsTheMatchingStudiesInTheConfiguredColumns()
        {
            BELROREL_WORK first = AddWork("P1", "Doe^Jane", DateTime.Today.AddDays(-3));
            // The second study is admitted today at 09:00 and the first three days earlier, so
            // only the second falls inside the today-to-today range used later.
            BELROREL_WORK second = AddWork("P1", "Doe^Jane", DateTime.Today.AddHours(9));
            AddWork("P2", "Roe^Richard", DateTime.Today.AddHours(10));

            // Entering the screen lists every study.
            MessageExchange.NextStep("Local", "NewPatient");
            // Reopening the screen after the studies exist shows that entering the state queries
            // with no filter.
            MessageExchange.NextStep("NewPatient", "Local");
            Assert.Equal(3, List.Items.Count);
            // The expected headers match the configured column order, beginning with an unnamed
            // first column.
            Assert.Equal(new[] { "", "PatientName", "PatientID", "PatientSex", "PatientDOB", "PatientAge", "AccessionNum", "StudyDescription", "AdmittingTime", "StudyStatus", "StudyLock", "SendStatus", "ReportStatus", "DAP" },
                List.Columns.Cast<ColumnHeader>().Select(c => c.Text).ToArray());

            Find<TextBox>("m_TxtPatientID").Text = "P1";
            Query();
            // Both P1 studies are listed, in the order they were added, and the P2 study is
            // excluded.
            Assert.Equal(new[] { first.StudyID, second.StudyID }, List.Items.Cast<ListViewItem>().Select(i => ((BELROREL_WORK)i.Tag).StudyID).ToArray());
            Assert.Equal("Doe^Jane", Cell(first, "PatientName"));
            Assert.Equal(first.AccessionNum, Cell(first, "AccessionNum"));

            // Only the studies of the one day (up to its end) with the patient ID.
            DateTimePicker from = Find<DateTimePicker>("m_DtpFrom");
            DateTimePicker to = Find<DateTimePicker>("m_DtpTo");
            // Setting both dates to today without a time part still matches the 09:00 admission,
            // which shows the upper bound covers the whole day.
            from.Value = to.Value = DateTime.Today;
            from.Checked = to.Checked = true;
            Query();
            Assert.Equal(second.StudyID, ((BELROREL_WORK)Assert.Single(List.Items.Cast<ListViewItem>()).Tag).StudyID);
        }

        [Fact]
        public void DeleteRemovesTheStudyRowsAndImageFilesAfterTheConfirmation()
        {
            BELROREL_WORK kept = AddWork("P1", "Doe^Jane", DateTime.Now);
            BELROREL_WORK work = AddWork("P2", "Roe^Richard", DateTime.Now);
            // An accepted image gives the delete a file on disk whose removal can be checked.
            string image = AddImage(work, "ACCEPT");
            Query();

            // Cancelled: nothing changes.
            Select(work);
            // Answering the confirmation with its cancel button must leave both the file and the
            // database row in place.
            Dialogs.Answer(() => Find<Button>("m_BtnDelete").PerformClick(), "m_BtnCancel");
            Assert.True(File.Exists(image));
            Assert.NotNull(m_Works.GetWork(work.StudyID));

            Select(work);
            // Answering without naming a button takes the confirming path. The returned texts hold
            // the confirmation message that was shown.
            List<string> texts = Dialogs.Answer(() => Find<Button>("m_BtnDelete").PerformClick());
            Assert.Contains("Delete the selected studies?", texts);
            // The list is awaited rather than read at once, and it must keep only the other study.
            StartedProgram.WaitFor(() => List.Items.Count == 1);
            Assert.Equal(kept.StudyID, ((BELROREL_WORK)List.Items[0].Tag).StudyID);
            Assert.Null(m_Works.GetWork(work.StudyID));
            // Deletion also removes the study's views and its image file, not just the work row.
            Assert.Empty(m_Views.GetViews(work.StudyID));
            Assert.False(File.Exists(image));
        }

        [Fact]
        public void ACancelledDeleteOrALockedStudyWritesNoDeleteAuditRow()
        {
            BELROREL_WORK work = AddWork("P2", "Roe^Richard", DateTime.Now);
            BELROREL_WORK locked = AddWork("P3", "Poe^Edgar", DateTime.Now);
            Query();
            Select(locked);
            // Locking the second study first sets up the mixed selection used below.
            Find<Button>("m_BtnLock").PerformClick();
            Select(work);
            Dialogs.Answer(() => Find<Button>("m_BtnDelete").PerformClick(), "m_BtnCancel");
            // A cancelled delete must leave no audit row for the study.
            Assert.Empty(AuditTrailTests.ReadRows(work.StudyInstanceUID));

            // Both selected: the locked study stays, and only the deleted one is audited.
            foreach (ListViewItem item in List.Items)
            {
                item.Selected = true;
            }
            // With both rows selected, the delete runs for the unlocked study and skips the locked
            // one.
            Dialogs.Answer(() => Find<Button>("m_BtnDelete").PerformClick());
            // Exactly one audit row exists for the deleted study, and its text ends with the
            // action, the result and the patient ID.
            Assert.EndsWith("/Delete/Study/Successful/PID: P2", Assert.Single(AuditTrailTests.ReadRows(work.StudyInstanceUID)));
            Assert.Empty(AuditTrailTests.ReadRows(locked.StudyInstanceUID));
            // The test waits for the list to drop to the locked study alone, so the delete has
            // finished before the test ends.
            StartedProgram.WaitFor(() => List.Items.Count == 1);
        }

        [Fact]
        public void LockThenUnlockFlipsStudyLockAndALockedStudyIsNotDeleted()
        {
            BELROREL_WORK work = AddWork("P1", "Doe^Jane", DateTime.Now);
            Query();

            Select(work);
            // The lock button toggles the lock. The first click on an unlocked study stores
            // "LOCKED" and refreshes the row.
            Find<Button>("m_BtnLock").PerformClick();
            Assert.Equal("LOCKED", m_Works.GetWork(work.StudyID).StudyLock);
            Assert.Equal("LOCKED", Cell(work, "StudyLock"));

            Select(work);
            // Deleting a locked study shows the lock message instead of removing it.
            List<string> texts = Dialogs.Answer(() => Find<Button>("m_BtnDelete").PerformClick());
            Assert.Contains("The study is locked.", texts);
            Assert.NotNull(m_Works.GetWork(work.StudyID));

            Select(work);
            // A second click on the same study turns the lock back to "UNLOCKED".
            Find<Button>("m_BtnLock").PerformClick();
            Assert.Equal("UNLOCKED", m_Works.GetWork(work.StudyID).StudyLock);
            Assert.Equal("UNLOCKED", Cell(work, "StudyLock"));
        }

        [Fact]
        public void ExportLeavesTheAcceptedImageFilesInTheExportFolder()
        {
            string folder = WorkFlow.Instance.AppUsrTempPath + "ExportDirectory";
            // The export folder is removed first so files from an earlier run cannot satisfy the
            // checks below.
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
            BELROREL_WORK work = AddWork("P1", "Doe^Jane", DateTime.Now);
            BELROREL_WORK empty = AddWork("P2", "Roe^Richard", DateTime.Now);
            string accepted = AddImage(work, "ACCEPT");
            // A rejected image of the same study must not be exported, while the accepted one
            // must.
            string rejected = AddImage(work, "REJECT");
            Query();

            // A study without accepted images has nothing to export.
            Select(empty);
            // A study with no accepted image reports that nothing is available rather than
            // exporting.
            Assert.Contains("No image is available.", Dialogs.Answer(() => Find<Button>("m_BtnExport").PerformClick()));

            Select(work);
            // The export of a study with images raises no dialog at all.
            Assert.Empty(Dialogs.Answer(() => Find<Button>("m_BtnExport").PerformClick()));
            string exported = Path.Combine(folder, Path.GetFileName(accepted));
            // The test waits until the copy exists and has the source's length, because reading
            // earlier could see a partly written file.
            StartedProgram.WaitFor(() => File.Exists(exported) && new FileInfo(exported).Length == new FileInfo(accepted).Length);
            Assert.Equal(File.ReadAllBytes(accepted), File.ReadAllBytes(exported));
            Assert.False(File.Exists(Path.Combine(folder, Path.GetFileName(rejected))));
        }

        [Fact]
        public void AReportShellMessageUpdatesTheReportStatusInTheList()
        {
            BELROREL_WORK work = AddWork("P1", "Doe^Jane", DateTime.Now);
            // The report button starts the report program through ReportAgent, whose listener
            // takes the program's answers; here the answer is sent as the program sends it.
            Assert.NotNull(ReportAgent.Instance);
            // The message body is the study UID and the new report status joined by a comma.
            MSMQSender.Send(".\\Private$\\DROC.REPORTSHELL", "DROC_REPORTSHELL_REPORTSTATUS", work.StudyInstanceUID + ",FINAL");
            // The stored status is awaited, because the listener applies the message on its own
            // schedule.
            StartedProgram.WaitFor(() => m_Works.GetWork(work.StudyID).ReportStatus == "FINAL");

            // A new query is needed because the list only shows the new status after rereading.
            Query();
            Assert.Equal("FINAL", Cell(work, "ReportStatus"));
        }

        [Fact]
        public void SendQueuesTheAcceptedImagesToTheChosenNodeAndTheListShowsTheSendStatus()
        {
            BELROREL_WORK work = AddWork("P1", "Doe^Jane", DateTime.Now);
            string image = AddImage(work, "ACCEPT");
            Query();

            Select(work);
            // The send dialog is answered with its own send button, which sends to the node chosen
            // in that dialog.
            Dialogs.Answer(() => Find<Button>("m_BtnSend").PerformClick(), "m_BtnSend");
            // The queue reports the status; the screen lists it again.
            StartedProgram.WaitFor(() => List.Items.Count == 1 && Cell(work, "SendStatus") == "COMPLETED");
            Assert.Equal("COMPLETED", m_Works.GetWork(work.StudyID).SendStatus);
            // The sent image lands in the PACS node's folder under the application base directory,
            // under the same file name.
            Assert.True(File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PPACS", "Nodes", "PACS", Path.GetFileName(image))));
        }

        [Fact]
        public void TheWaitingRoomGetsTheSelectedScheduledStudies()
        {
            BELROREL_WORK work = AddWork("P1", "Doe^Jane", DateTime.Now);
            // Only scheduled studies go to the waiting room, so the stored status is changed
            // before querying.
            work.StudyStatus = "SCHEDULED";
            Assert.True(m_Works.UpdateWork(work));
            Query();
            // A review-station subscriber with a fresh ID gets its own inbox folder, so stale
            // files cannot match.
            SubscribeModule display = new SubscribeModule { ModuleID = Guid.NewGuid().ToString(), ModuleType = ModuleType.ReviewStation };
            BasicObject server = new BasicObject();
            server.Subscribe(display);
            try
            {
                Select(work);
                Find<Button>("m_BtnWaitingRoom").PerformClick();
                // Single requires exactly one message file in the subscriber's inbox after the
                // click.
                string message = File.ReadAllText(Directory.GetFiles(Path.Combine(Path.GetTempPath(), "DROCService", "inbox", display.ModuleID)).Single());
                Assert.Contains("<PID>P1</PID>", message);
                Assert.Contains("<PatientName>Doe^Jane</PatientName>", message);
            }
            finally
            {
                // Unsubscribing in finally keeps the subscriber from receiving messages in later
                // tests even when an assertion fails.
                server.Unsubscribe(display);
            }
        }

        [Fact]
        public void ExamReviewPrintAndReportAreRefusedWithoutTheLicence()
        {
            BELROREL_WORK work = AddWork("P1", "Doe^Jane", DateTime.Now);
            Query();
            foreach (string button in new[] { "m_BtnExam", "m_BtnReview", "m_BtnPrint", "m_BtnReport" })
            {
                // The study is selected again on each pass so every button meets the same
                // selection.
                Select(work);
                Assert.Contains("No valid licence key was found. This function is not available.",
                    Dialogs.Answer(() => Find<Button>(button).PerformClick()));
                // Each refused button leaves the program in the Local state.
                Assert.Equal("Local", WorkFlow.CurrentState);
            }
        }

        [Fact]
        public void DeleteOrEditWithNothingSelectedShowsTheNoSelectionMessageAndChangesNothing()
        {
            AddWork("P1", "Doe^Jane", DateTime.Now);
            Query();
            foreach (string button in new[] { "m_BtnDelete", "m_BtnEditPatient" })
            {
                // The no-selection message must be the only dialog text, and the state and stored
                // studies must stay as they were.
                Assert.Equal(new List<string> { "Please select a study." }, Dialogs.Answer(() => Find<Button>(button).PerformClick()));
                Assert.Equal("Local", WorkFlow.CurrentState);
                Assert.Single(m_Works.GetLocalWorks(null));
            }
        }

        [Fact]
        public void EditPatientHandsTheSelectedStudiesOfOnePatientToTheNewPatientScreen()
        {
            BELROREL_WORK first = AddWork("P1", "Doe^Jane", DateTime.Now);
            BELROREL_WORK second = AddWork("P1", "Doe^Jane", DateTime.Now);
            BELROREL_WORK other = AddWork("P2", "Roe^Richard", DateTime.Now);
            Query();
            foreach (ListViewItem item in List.Items)
            {
                item.Selected = true;
            }
            // A selection that spans two patient IDs is refused before any screen change.
            Assert.Contains("The selected studies are not of the same patient.", Dialogs.Answer(() => Find<Button>("m_BtnEditPatient").PerformClick()));

            Select(first);
            // Select keeps only the first study, and the second is then added, giving a two-study
            // selection of one patient.
            List.Items.Cast<ListViewItem>().Single(i => ((BELROREL_WORK)i.Tag).StudyID == second.StudyID).Selected = true;
            Find<Button>("m_BtnEditPatient").PerformClick();
            Assert.Equal("NewPatient", WorkFlow.CurrentState);
            ScreenBase newPatient = (ScreenBase)Application.OpenForms.OfType<frmChild>().Single(f => f.Text == "NewPatient").Screen;
            // The NewPatient screen's Body holds the selected works in list order.
            Assert.Equal(new[] { first.StudyID, second.StudyID }, ((List<BELROREL_WORK>)newPatient.Body).Select(w => w.StudyID).ToArray());
        }

        [Fact]
        public void ThePreviewsShowTheImagesOfOneStudyAndInDelAlsoTheViewsWithoutImages()
        {
            BELROREL_WORK work = AddWork("P1", "Doe^Jane", DateTime.Now);
            string accepted = AddImage(work, "ACCEPT");
            // The preview panel is found once, and its child controls are counted after each
            // selection.
            Control previews = m_Screen.Controls.Find("m_PnlPreviews", true).Single();
            Query();

            Select(work);
            // In the standard version, the one image gives one frozen viewer tile, and the view
            // without an image gives none.
            Assert.True(((Belrorel.Library.CommonLib.UIControl.ImageViewer)Assert.Single(previews.Controls.Cast<Control>())).IsFreeze);

            // DEL: the empty second view shows as a tile of its own.
            WorkFlow.Instance.CurrentVersionT = VersionType.DEL;
            // The study is set to IN PROGRESS and stored before the next query runs under DEL.
            work.StudyStatus = "IN PROGRESS";
            Assert.True(m_Works.UpdateWork(work));
            Query();
            Select(work);
            // In DEL the empty "Chest LAT" view gets its own tile next to the image, giving two
            // controls. Dispose restores the version afterwards.
            Assert.Equal(2, previews.Controls.Count);
        }
    }
}
