/*
 * Starts the whole program, replaces the RIS worklist file with three items under fresh patient
 * IDs, and switches to the Worklist screen. Dispose stops the program and writes the file's
 * earlier text back. Query types a patient name, clicks the query button and returns the listed
 * rows; each row's Tag holds the work for that item. The tests cover filtering by name and
 * scheduled date, saving an item locally, an unreachable RIS, and the licence refusal of an exam.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Belrorel.Library.DataModel;
using Belrorel.Library.MVC;
using Belrorel.Library.MVC.Model;
using Belrorel.Library.MVC.UI;
using Belrorel.Library.MVC.UI.Screens;
using Belrorel.Tests.Start;
using Xunit;

namespace Belrorel.Tests.Screens
{
    /// <summary>
    /// The Worklist screen from the program's start, over the RIS of the DICOM stand-in: the
    /// worklist file in the RIS node folder, which these tests write and restore.
    /// </summary>
    public class WorklistScreenTests : IDisposable
    {
        private static readonly string RisFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PPACS", "Nodes", "RIS");
        private static readonly string WorklistFile = Path.Combine(RisFolder, "worklist.xml");
        private readonly string m_ShippedWorklist;
        private readonly frmMain m_Main;
        private readonly Control m_Screen;

        public WorklistScreenTests()
        {
            m_Main = StartedProgram.Start();
            // The earlier text is read before overwriting so that Dispose can restore it.
            m_ShippedWorklist = File.ReadAllText(WorklistFile);
            // The random 8-character suffix keeps these patient IDs apart from works stored
            // earlier, so a saved item is the only work found for its ID.
            string id = Guid.NewGuid().ToString("N").Substring(0, 8);
            File.WriteAllText(WorklistFile, "<Worklist>"
                + Item("W1" + id, "DOE^JOHN", "CHEST_PA_LAT", "20250601")
                + Item("W2" + id, "ROE^MARY", "KNEE_AP", "20250601")
                + Item("W3" + id, "POE^ALEX", "HAND_PA", "20250602")
                + "</Worklist>");
            // The switch opens the Worklist child form, and that form's Screen is the control the
            // helpers search.
            MessageExchange.NextStep(WorkFlow.CurrentState, "Worklist");
            m_Screen = Application.OpenForms.OfType<frmChild>().Single(f => f.Text == "Worklist").Screen;
        }

        public void Dispose()
        {
            StartedProgram.Stop(m_Main);
            File.WriteAllText(WorklistFile, m_ShippedWorklist);
        }

        private static string Item(string patientId, string name, string code, string date)
        {
            // Placeholder 0 is the patient ID, which also forms the accession number after "A".
            // Placeholder 1 is the name, 2 is the protocol code used as both value and meaning,
            // and 3 is the scheduled date.
            return string.Format("<Item><PatientID>{0}</PatientID><PatientName>{1}</PatientName><PatientBirthDate>19800101</PatientBirthDate><Modality>DX</Modality>"
                + "<AccessionNumber>A{0}</AccessionNumber><ScheduledProcedureStepStartDate>{3}</ScheduledProcedureStepStartDate>"
                + "<ScheduledProcedureStepStartTime>090000</ScheduledProcedureStepStartTime><ScheduledProtocolCodeSequence>"
                + "<Code CodeValue=\"{2}\" CodingSchemeDesignator=\"LOCAL\" CodeMeaning=\"{2}\" /></ScheduledProtocolCodeSequence></Item>",
                patientId, name, code, date);
        }

        private T Find<T>(string name) where T : Control
        {
            return (T)m_Screen.Controls.Find(name, true).Single();
        }

        private ListView.ListViewItemCollection Query(string patientName)
        {
            Find<TextBox>("m_TxtPatientName").Text = patientName;
            Find<Button>("m_BtnQuery").PerformClick();
            return Find<ListView>("m_LsvWorks").Items;
        }

        [Fact]
        public void AQueryByNameListsTheMatchingItemsAndSavingOneWritesItsWorkAndViewsAndTakesItOutOfTheWorklist()
        {
            // An empty name lists all three items.
            Assert.Equal(3, Query("").Count);
            // A ticked date asks for the items scheduled on that day.
            DateTimePicker date = Find<DateTimePicker>("m_DtpDate");
            date.Value = new DateTime(2025, 6, 2);
            date.Checked = true;
            // Only the third item is scheduled on that day.
            Assert.Equal("POE^ALEX", ((BELROREL_WORK)Assert.Single(Query("").Cast<ListViewItem>()).Tag).PatientName);
            date.Checked = false;
            // "roe" matches ROE^MARY and neither of the others, so matching ignores case.
            ListView.ListViewItemCollection items = Query("roe");
            BELROREL_WORK work = (BELROREL_WORK)Assert.Single(items.Cast<ListViewItem>()).Tag;
            Assert.Equal("ROE^MARY", work.PatientName);
            // The configured columns follow the empty text of the item: patient name first.
            Assert.Equal("ROE^MARY", items[0].SubItems[1].Text);

            items[0].Selected = true;
            // Saving removes the row from the list and stores a work with RegSource W and the
            // item's protocol code.
            Find<Button>("m_BtnSaveToLocal").PerformClick();
            Assert.Empty(items);
            WorklistProxy proxy = (WorklistProxy)MyFacade.getInstance().RetrieveProxy(WorklistProxy.NAME);
            BELROREL_WORK stored = Assert.Single(proxy.GetWorks(work.PatientID));
            Assert.Equal("W", stored.RegSource);
            Assert.Equal("KNEE_AP", stored.PerformedProtocolCodeValue);
            // The views of the procedure's view set are stored with the work.
            ViewProxy views = (ViewProxy)MyFacade.getInstance().RetrieveProxy(ViewProxy.NAME);
            Assert.NotEmpty(views.GetViews(stored.StudyID));

            // The saved item is in the local identity index and is no longer offered.
            Assert.Equal(new[] { "DOE^JOHN", "POE^ALEX" },
                Query("").Cast<ListViewItem>().Select(i => ((BELROREL_WORK)i.Tag).PatientName).OrderBy(n => n).ToArray());
        }

        [Fact]
        public void AQueryOfAnUnreachableRisShowsTheEchoFailureAndListsNothing()
        {
            // Renaming the node folder makes the RIS unreachable. The finally block moves it back
            // even when an assertion fails.
            Directory.Move(RisFolder, RisFolder + ".off");
            try
            {
                var texts = Dialogs.Answer(() => Query(""));
                Assert.Contains(ConfigManager.DataFlowNotify["InitRISError"], texts);
                Assert.Empty(Find<ListView>("m_LsvWorks").Items);
            }
            finally
            {
                Directory.Move(RisFolder + ".off", RisFolder);
            }
        }

        [Fact]
        public void ExamStopsAtTheLicenceInBothVariantsAndKeepsTheItem()
        {
            ListView.ListViewItemCollection items = Query("doe");
            items[0].Selected = true;
            string refused = ConfigManager.DROCUMResource["MsgBox_DongleException"];
            // The exam is refused with the dongle message in the standard variant and again in
            // DEL. Afterwards the state stays Worklist, the row remains, and no work is stored for
            // its patient.
            Assert.Contains(refused, Dialogs.Answer(() => Find<Button>("m_BtnExam").PerformClick()));
            WorkFlow.Instance.CurrentVersionT = VersionType.DEL;
            try
            {
                Assert.Contains(refused, Dialogs.Answer(() => Find<Button>("m_BtnExam").PerformClick()));
            }
            finally
            {
                // The variant is restored in finally so that later tests start from the standard
                // one.
                WorkFlow.Instance.CurrentVersionT = VersionType.Standard;
            }
            Assert.Equal("Worklist", WorkFlow.CurrentState);
            Assert.Single(items);
            WorklistProxy proxy = (WorklistProxy)MyFacade.getInstance().RetrieveProxy(WorklistProxy.NAME);
            Assert.Empty(proxy.GetWorks(((BELROREL_WORK)items[0].Tag).PatientID));
        }
    }
}
