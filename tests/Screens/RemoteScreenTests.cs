/*
 * Drives the Remote screen end to end against an archive node that is a plain folder. The
 * constructor starts the program, writes two single-image studies for a fresh patient ID as Part
 * 10 files into the PACS node folder, and switches the workflow to Remote, so each test starts on
 * that screen. Query picks a node button, enters the patient ID and returns the works list, from
 * which the tests retrieve, review, print or preview. Dispose stops the program and removes each
 * written file together with any file of the same name in the local image folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Belrorel.Library.DataModel;
using Belrorel.Library.MVC;
using Belrorel.Library.MVC.Model;
using Belrorel.Library.MVC.UI;
using BELROREL.PPACS;
using Belrorel.Tests.Start;
using Xunit;

namespace Belrorel.Tests.Screens
{
    /// <summary>
    /// The Remote screen from the program's start, over the DICOM stand-in: the archive node PACS
    /// is its folder under PPACS/Nodes, the local archive the image folder; the tests put their
    /// own studies there and take them away again.
    /// </summary>
    public class RemoteScreenTests : IDisposable
    {
        /// <summary>
        /// The node folder sits under the run's base directory, and the files written here are what
        /// a query of the PACS node finds.
        /// </summary>
        private static readonly string PacsFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PPACS", "Nodes", "PACS");
        /// <summary>
        /// R followed by the first eight hex digits of a new GUID, so a patient-ID query finds only
        /// the two studies this instance wrote.
        /// </summary>
        private readonly string m_PatientID = "R" + Guid.NewGuid().ToString("N").Substring(0, 8);
        /// <summary>
        /// Made unique per instance by the clock ticks. Study number n gets UID root.n, its series
        /// root.n.1 and its image root.n.1.1, which also names the file.
        /// </summary>
        private readonly string m_UidRoot = "1.2.826.0.9." + DateTime.Now.Ticks;
        private readonly List<string> m_Files = new List<string>();
        private readonly frmMain m_Main;
        private readonly Control m_Screen;

        public RemoteScreenTests()
        {
            // Start returns the main form, which Dispose hands back to StartedProgram.Stop.
            m_Main = StartedProgram.Start();
            // Two studies of one patient on the archive node.
            WriteStudy(1, "20250601", "Chest PA");
            WriteStudy(2, "20250602", "Knee AP");
            // The screen is opened after both studies exist on the node. Its child form is then
            // found by its title, and Single throws unless exactly one such form is open.
            MessageExchange.NextStep(WorkFlow.CurrentState, "Remote");
            m_Screen = Application.OpenForms.OfType<frmChild>().Single(f => f.Text == "Remote").Screen;
        }

        public void Dispose()
        {
            StartedProgram.Stop(m_Main);
            // Pairs each written file with a file of the same name in the image folder, where a
            // retrieve puts it. File.Delete does not throw for a file that is absent, so studies
            // that were never retrieved pass through.
            foreach (string file in m_Files.Concat(m_Files.Select(f => Path.Combine(GlobalData.ImagePath, Path.GetFileName(f)))))
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// A DICOM Part 10 file (explicit VR little endian) of one image of the study, named as
        /// the archive names its files.
        /// </summary>
        private void WriteStudy(int number, string date, string description)
        {
            // For number 2 the SOP UID is root.2.1.1, which is the file name the retrieve test
            // expects in the local archive.
            string sop = m_UidRoot + "." + number + ".1.1";
            // Tag, value representation and value of each element, in ascending tag order, written
            // after the meta element.
            var elements = new[]
            {
                Tuple.Create(0x00080016u, "UI", "1.2.840.10008.5.1.4.1.1.1.1"), Tuple.Create(0x00080018u, "UI", sop),
                Tuple.Create(0x00080020u, "DA", date), Tuple.Create(0x00080030u, "TM", "090000"),
                Tuple.Create(0x00080050u, "SH", "A" + number), Tuple.Create(0x00080060u, "CS", "DX"),
                Tuple.Create(0x00081030u, "LO", description), Tuple.Create(0x00100010u, "PN", "ROE^ANN"),
                Tuple.Create(0x00100020u, "LO", m_PatientID), Tuple.Create(0x00100030u, "DA", "19800101"),
                Tuple.Create(0x00100040u, "CS", "F"), Tuple.Create(0x0020000Du, "UI", m_UidRoot + "." + number),
                Tuple.Create(0x0020000Eu, "UI", m_UidRoot + "." + number + ".1"), Tuple.Create(0x00200010u, "SH", m_PatientID + number),
                Tuple.Create(0x00200011u, "IS", "1"), Tuple.Create(0x00200013u, "IS", "1")
            };
            string file = Path.Combine(PacsFolder, sop + ".dcm");
            using (var writer = new BinaryWriter(File.Create(file)))
            {
                // A 128-byte zero preamble and the DICM prefix form the Part 10 header that
                // readers check before the elements.
                writer.Write(new byte[128]);
                writer.Write(Encoding.ASCII.GetBytes("DICM"));
                // The transfer syntax element goes first, in group 0002, so the elements after it
                // are read as explicit VR little endian.
                WriteElement(writer, 0x00020010u, "UI", "1.2.840.10008.1.2.1");
                foreach (var e in elements)
                {
                    WriteElement(writer, e.Item1, e.Item2, e.Item3);
                }
            }
            m_Files.Add(file);
        }

        private static void WriteElement(BinaryWriter writer, uint tag, string vr, string value)
        {
            // Values are padded to an even length: UIDs with a NUL, other VRs with a space. For
            // example, Knee AP (7 characters) becomes 8 bytes, while Chest PA stays at 8.
            byte[] bytes = Encoding.ASCII.GetBytes(value.Length % 2 == 0 ? value : value + (vr == "UI" ? "\0" : " "));
            // Group and element go out as two 16-bit words, the VR as two ASCII characters, then a
            // 16-bit length (the short explicit VR form), all little endian through BinaryWriter.
            // The length field caps a value at 65535 bytes.
            writer.Write((ushort)(tag >> 16));
            writer.Write((ushort)(tag & 0xFFFF));
            writer.Write(Encoding.ASCII.GetBytes(vr));
            writer.Write((ushort)bytes.Length);
            writer.Write(bytes);
        }

        private T Find<T>(string name) where T : Control
        {
            // Searches the screen's controls recursively by name. Single throws if the name is
            // missing or appears more than once.
            return (T)m_Screen.Controls.Find(name, true).Single();
        }

        private ListView.ListViewItemCollection Query(string node)
        {
            // The node button is the one in the nodes panel whose caption equals the node name,
            // such as PACS or Local.
            Find<Control>("m_NodesSelector").Controls.Find("m_PnlDicomNodes", true).Single()
                .Controls.OfType<Button>().Single(b => b.Text == node).PerformClick();
            Find<TextBox>("m_TxtPatientID").Text = m_PatientID;
            Find<Button>("m_BtnQuery").PerformClick();
            return Find<ListView>("m_LsvWorks").Items;
        }

        [Fact]
        public void AQueryOfTheNodeListsItsTwoStudiesAndARetrieveStoresTheSelectedOneLocally()
        {
            // Both studies carry this patient ID, so the node must return exactly those two.
            // Sorting the descriptions makes the comparison ignore list order.
            ListView.ListViewItemCollection items = Query("PACS");
            Assert.Equal(new[] { "Chest PA", "Knee AP" },
                items.Cast<ListViewItem>().Select(i => ((BELROREL_WORK)i.Tag).StudyDescription).OrderBy(d => d).ToArray());
            ListViewItem knee = items.Cast<ListViewItem>().Single(i => ((BELROREL_WORK)i.Tag).StudyDescription == "Knee AP");
            knee.Selected = true;
            // The retrieve acts on the selected item only, so the Chest PA study stays on the
            // node.
            Find<Button>("m_BtnRetrieve").PerformClick();

            // The study is in the database with its image, and the image in the local archive.
            WorklistProxy works = (WorklistProxy)MyFacade.getInstance().RetrieveProxy(WorklistProxy.NAME);
            BELROREL_WORK stored = Assert.Single(works.GetWorks(m_PatientID));
            Assert.Equal(m_UidRoot + ".2", stored.StudyInstanceUID);
            // R is the registration source a retrieved study is expected to carry.
            Assert.Equal("R", stored.RegSource);
            ViewProxy views = (ViewProxy)MyFacade.getInstance().RetrieveProxy(ViewProxy.NAME);
            BELROREL_LOCAL_IMAGE image = Assert.Single(views.LoadViewImageByWork(stored.StudyID).SelectMany(v => v.LocalImageList));
            // The image lands in the local image folder under the same file name it had on the
            // node.
            Assert.Equal(Path.Combine(GlobalData.ImagePath, m_UidRoot + ".2.1.1.dcm"), image.ImageFileName);
            Assert.True(File.Exists(image.ImageFileName));

            // The local archive now lists that study only.
            BELROREL_WORK local = (BELROREL_WORK)Assert.Single(Query("Local").Cast<ListViewItem>()).Tag;
            Assert.Equal(m_UidRoot + ".2", local.StudyInstanceUID);
        }

        [Fact]
        public void ReviewPrintAndPreviewStopAtTheLicenceOrWhereNoPreviewCanBe()
        {
            // Any study from the node will do; the buttons only need a selection to act on.
            Query("PACS")[0].Selected = true;
            // Review and Print on a remote study both stop at the licence check, whose message
            // must be among the texts Dialogs.Answer returns for each click.
            string refused = ConfigManager.DROCUMResource["MsgBox_DongleException"];
            Assert.Contains(refused, Dialogs.Answer(() => Find<Button>("m_BtnReview").PerformClick()));
            Assert.Contains(refused, Dialogs.Answer(() => Find<Button>("m_BtnPrint").PerformClick()));
            // Previews come only from the local archive.
            Assert.Contains(ConfigManager.DROCUMResource["MsgBox_NoPreviewException"],
                Dialogs.Answer(() => Find<Button>("m_BtnPreview").PerformClick()));
            // None of the refusals may move the workflow off the Remote screen.
            Assert.Equal("Remote", WorkFlow.CurrentState);
        }
    }
}
