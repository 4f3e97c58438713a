/*
 * Drives the System screen through its named controls inside a shown form, then checks the config
 * manager, the workflow, the hardware agent and the files under the application's conf folder. The
 * constructor resets the test environment, points the config manager at conf, makes the manager
 * account the current user, loads the profiles and enters the screen, so each test starts from the
 * same state. The helpers find a control by name anywhere in the screen, bring a button's tab
 * forward before clicking it, and return the message texts that Dialogs.Answer collects while an
 * action runs. Dispose removes what the tests add and saves the manager as the next logon.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Belrorel.Library.CommonLib;
using Belrorel.Library.DataModel;
using Belrorel.Library.DataModel.XmlEntity.HardWare;
using Belrorel.Library.MVC;
using Belrorel.Library.MVC.Model;
using Belrorel.Library.MVC.UI.Screens;
using Xunit;

namespace Belrorel.Tests.Screens
{
    /// <summary>
    /// The System screen on a fresh database, logged on as the manager account as the start
    /// leaves it: users and the user switch, detector calibration through the device stand-in,
    /// statistics of a span.
    /// </summary>
    public class SystemScreenTests : IDisposable
    {
        /// <summary>
        /// The path ends with a separator, so a user folder or a file name is joined by plain
        /// concatenation, as in m_ConfigPath + userid.
        /// </summary>
        private readonly string m_ConfigPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "conf") + Path.DirectorySeparatorChar;
        private readonly Form m_Form = new Form { Width = 1200, Height = 800 };
        private readonly SystemScreen m_Screen;

        public SystemScreenTests()
        {
            TestEnvironment.Reset();
            ConfigManager.SetAPPPath(m_ConfigPath);
            // The screen fills a shown form because PerformClick acts only on a button that can be
            // selected, and a button can be selected only while it is visible.
            m_Screen = new SystemScreen { Dock = DockStyle.Fill };
            m_Form.Controls.Add(m_Screen);
            m_Form.Show();
            // The current user is set before the profiles load and before the screen is entered,
            // the way the program's start leaves it.
            WorkFlow.Instance.CurrentUser = new BELROREL_USER { Userid = "mgr", Username = "mgr", Userlevel = "M" };
            // InitProfile has to succeed here because the tests read ConfigManager.Profiles and
            // CurrentUserProfile afterwards.
            Assert.True(ConfigManager.InitProfile());
            // Listing the users creates the manager account on the empty database.
            m_Screen.OnEnter("Start", null);
        }

        /// <summary>
        /// The users the tests add leave no profile or folder, and the manager logs on next.
        /// </summary>
        public void Dispose()
        {
            // These are the only two IDs the tests add. Each one's profile and conf folder are
            // removed so that no later run finds them left over.
            foreach (string userid in new[] { "tech1", "tech2" })
            {
                ConfigManager.DeleteUserProfiles(userid);
                if (Directory.Exists(m_ConfigPath + userid))
                {
                    // The delete is recursive because an added user's folder holds at least its
                    // Profile.xml.
                    Directory.Delete(m_ConfigPath + userid, true);
                }
            }
            // The saved logon ID is what the next logon reads. A test that last logged on as tech1
            // would otherwise leave that ID saved.
            ConfigManager.LogonConf["UserID"] = "mgr";
            ConfigManager.SaveLogonConf();
            m_Form.Close();
            m_Form.Dispose();
        }

        private T Find<T>(string name) where T : Control
        {
            // Single throws when the name is missing from the screen's control tree or appears
            // twice in it, so a renamed or duplicated control fails the test at once.
            return (T)m_Screen.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Brings the button's tab forward and clicks it.
        /// </summary>
        private void Click(string name)
        {
            Button button = Find<Button>(name);
            // The code assumes the button sits in a container that sits directly in a TabPage.
            // Selecting that page makes the button visible, which PerformClick needs before it
            // will click.
            TabPage page = (TabPage)button.Parent.Parent;
            ((TabControl)page.Parent).SelectedTab = page;
            button.PerformClick();
        }

        /// <summary>
        /// Types the user ID and password and clicks the button; the texts of the messages shown.
        /// </summary>
        private List<string> UserJob(string button, string userid, string password)
        {
            Find<TextBox>("m_TxtUserID").Text = userid;
            Find<TextBox>("m_TxtPassword").Text = password;
            // An empty result means the action showed no message box.
            return Dialogs.Answer(() => Click(button));
        }

        private void SelectUser(string userid)
        {
            // Delete and edit act on this selected row. Single fails unless exactly one row's
            // first column equals the ID.
            Find<ListView>("m_LsvUsers").Items.Cast<ListViewItem>().Single(i => i.Text == userid).Selected = true;
        }

        private static void WaitFor(Func<bool> condition)
        {
            // Pumps window messages every 10 ms until the condition holds, and fails after ten
            // seconds. DoEvents lets the work posted to this UI thread update the labels and lists
            // that the condition reads.
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.ElapsedMilliseconds < 10000, "timed out");
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        [Fact]
        public void AddsAUserLogsOnAsItWithItsPasswordOnlyAndDeletesIt()
        {
            // The same wrong-password text is shown for a bad password and for an unknown user ID.
            string wrong = ConfigManager.DROCUMResource["System_MsgBox_WrongPassword"];
            // Adding a user shows no message. It lists the ID, stores a profile whose Location is
            // the ID, and writes that user's folder with its Profile.xml.
            Assert.Empty(UserJob("m_BtnAddUser", "tech1", "secret"));
            Assert.Contains("tech1", Find<ListView>("m_LsvUsers").Items.Cast<ListViewItem>().Select(i => i.Text));
            Assert.Equal("tech1", ConfigManager.Profiles["tech1"].Location);
            Assert.True(File.Exists(m_ConfigPath + Path.Combine("tech1", "Profile.xml")));
            // The same ID again is refused.
            Assert.Contains(ConfigManager.DROCUMResource["System_MsgBox_UserExist"], UserJob("m_BtnAddUser", "tech1", "other"));

            // "Secret" differs from the stored "secret" only in case and is refused, so the
            // password check is case-sensitive.
            Assert.Contains(wrong, UserJob("m_BtnLogon", "tech1", "Secret"));
            Assert.Contains(wrong, UserJob("m_BtnLogon", "nobody", "secret"));
            // Neither failed logon changes the current user.
            Assert.Equal("mgr", WorkFlow.Instance.CurrentUser.Userid);

            // The manager's profile object is kept so the test can show that a successful logon
            // replaces it.
            var managerProfile = ConfigManager.CurrentUserProfile;
            Assert.Empty(UserJob("m_BtnLogon", "tech1", "secret"));
            Assert.Equal("tech1", WorkFlow.Instance.CurrentUser.Userid);
            Assert.Equal("tech1", ConfigManager.LogonConf["UserID"]);
            // The new user's own profile is in use.
            Assert.NotSame(managerProfile, ConfigManager.CurrentUserProfile);
            // After the switch, the technical parameter files resolve under the new user's own
            // folder.
            Assert.StartsWith(m_ConfigPath + "tech1", ConfigManager.GetTechnicalParameterFileByWorkstation("Stand"));
            Assert.Equal("Logged on: tech1", Find<Label>("m_LblLogonUser").Text);

            // The test logs back on as the manager before deleting tech1. Deleting drops the
            // profile entry and the folder, and tech1 can no longer log on.
            Assert.Empty(UserJob("m_BtnLogon", "mgr", "mgr"));
            Assert.Equal("mgr", ConfigManager.LogonConf["UserID"]);
            SelectUser("tech1");
            Assert.Empty(Dialogs.Answer(() => Click("m_BtnDeleteUser")));
            Assert.Null(ConfigManager.Profiles["tech1"]);
            Assert.False(Directory.Exists(m_ConfigPath + "tech1"));
            Assert.Contains(wrong, UserJob("m_BtnLogon", "tech1", "secret"));
        }

        [Fact]
        public void AnEditedPasswordReplacesTheOldOne()
        {
            // The user is edited by selecting its row and then changing the name and password
            // boxes. The edit writes the new name into the profile.
            UserJob("m_BtnAddUser", "tech2", "first");
            SelectUser("tech2");
            Find<TextBox>("m_TxtUserName").Text = "Tech Two";
            Find<TextBox>("m_TxtPassword").Text = "second";
            Assert.Empty(Dialogs.Answer(() => Click("m_BtnEditUser")));
            Assert.Equal("Tech Two", ConfigManager.Profiles["tech2"].ProfileName);

            // After the edit the old password is refused. The new one logs on and carries the
            // edited name into the current user.
            Assert.NotEmpty(UserJob("m_BtnLogon", "tech2", "first"));
            Assert.Empty(UserJob("m_BtnLogon", "tech2", "second"));
            Assert.Equal("Tech Two", WorkFlow.Instance.CurrentUser.Username);
        }

        [Fact]
        public void ListingTheUsersOfAnEmptyDatabaseKeepsOneManagerProfile()
        {
            // The constructor has already entered the screen, so this reset empties the database
            // while the manager profile still exists. Entering again must not add a second manager
            // entry, either in memory or in Profiles.xml.
            TestEnvironment.Reset();
            m_Screen.OnEnter("Start", null);
            Assert.Equal(1, ConfigManager.Profiles.data.Count(p => p.Key == "mgr"));
            // Loading the saved Profiles.xml checks the written list as well as the one in memory.
            Assert.Equal(1, ObjectXMLSerializer<Belrorel.Library.DataModel.XmlEntity.Protocol.Profiles>.Load(m_ConfigPath + "Profiles.xml").data.Count(p => p.Key == "mgr"));
        }

        [Fact]
        public void ACalibrationRunsThroughTheDeviceToItsEndAndStoresTheReferenceExposures()
        {
            // The reference exposures start other than the device's.
            PanelOprConf conf = ConfigManager.PanelOprConf;
            // Every reference MS is set to 1 and saved first, so the final values can only come
            // from the calibration.
            conf["0"].panelsCalibration.refrenceCals.ForEach(c => c.MS = "1");
            ConfigManager.SavePanelOprConf();
            // Hardware started here is always exited in finally, even when an assertion fails.
            Assert.True(HardwareAgent.InitHardware());
            try
            {
                Label state = Find<Label>("m_LblCalState");
                Label device = Find<Label>("m_LblCalDevice");
                Click("m_BtnCalibrate");
                Click("m_BtnLoadCalMode");
                Assert.Equal("Mode: GAIN", Find<Label>("m_LblCalMode").Text);

                // Not on the workstation that calibration refuses. (A selection would hold the wait
                // dialog over the main window, which this screen alone has not.)
                ((HardwareProxy)MyFacade.getInstance().RetrieveProxy(HardwareProxy.NAME)).HW_SetGenWorkStation(0);
                // Setting the generator workstation takes effect later, so the test waits until
                // the agent reports workstation 0.
                WaitFor(() => HardwareAgent.Instance.CurrentWorkstation == 0);
                // While the technical parameters name workstation 2 and the device is on 0, Begin
                // is refused with the wrong-workstation message. Once set back to 0, it starts.
                WorkFlow.Instance.CurrentTechnical.nWorkStation = 2;
                Assert.Contains(ConfigManager.DROCUMResource["MsgBox_WrongWorkstationException"], Dialogs.Answer(() => Click("m_BtnBeginCal")));
                WorkFlow.Instance.CurrentTechnical.nWorkStation = 0;

                Click("m_BtnBeginCal");
                Assert.Equal("State: calibration began", state.Text);
                int steps = 0;
                // Each pass is one step. The step label numbers it from 1 of 4, an exposure is
                // made and its image described, and then the image is accepted. The state ends
                // with "save now" after the last step, so the loop must run exactly four times.
                while (!state.Text.EndsWith("save now", StringComparison.Ordinal))
                {
                    Assert.StartsWith("Step: GAIN calibration " + (steps + 1) + "/4", Find<Label>("m_LblCalStep").Text);
                    Click("m_BtnCalExpose");
                    WaitFor(() => device.Text.Contains("exposure made"));
                    Assert.Equal("Image: 1024 x 1024, 14 bits, type 3", Find<Label>("m_LblCalImage").Text);
                    Click("m_BtnCalAccept");
                    WaitFor(() => device.Text.Contains("accepted"));
                    steps++;
                }
                Assert.Equal(4, steps);
                // Saving is what moves the state to ended.
                Click("m_BtnCalSave");
                Assert.Equal("State: calibration ended", state.Text);
            }
            finally
            {
                HardwareAgent.ExitHardware();
            }

            // The test reads the file from disk rather than the in-memory config, so it checks
            // what was written. KV stays 70 and MA stays 100 while MS doubles from 10 to 80,
            // replacing the 1 set above.
            PanelOprConf saved = ObjectXMLSerializer<PanelOprConf>.Load(m_ConfigPath + "PanelOprConf.xml");
            Assert.Equal(new[] { "70/100/10", "70/100/20", "70/100/40", "70/100/80" },
                saved["0"].panelsCalibration.refrenceCals.Select(c => c.KV + "/" + c.MA + "/" + c.MS).ToArray());
        }

        [Fact]
        public void ASentImageIsListedInTheSendQueueWithItsStatusText()
        {
            var dicom = (DicomProxy)MyFacade.getInstance().RetrieveProxy(DicomProxy.NAME);
            // As the start sets it.
            WorkFlow.Instance.PPacsRootPath = dicom.GetPPacsRootPath();
            ListView queue = Find<ListView>("m_LsvQueue");
            Click("m_BtnSendQueue");
            // The rows already queued are counted, so the new row is the one at index before.
            int before = queue.Items.Count;

            // A file gone before the send fails.
            dicom.PACS_Send(ConfigManager.GetDicomNodes().Single(n => n.Name == "PACS"), new List<string> { Path.Combine(TestEnvironment.Folder, "gone.dcm") });
            // The send completes in the background. Each poll clicks the queue button again to
            // reload the list, until exactly one new row reads Failed in column 7.
            WaitFor(() =>
            {
                Click("m_BtnSendQueue");
                return queue.Items.Count == before + 1 && queue.Items[before].SubItems[7].Text == "Failed";
            });
            // Columns 4 to 6 of the new row hold the priority Medium, 0 and the node name PACS.
            Assert.Equal(new[] { "Medium", "0", "PACS" }, queue.Items[before].SubItems.Cast<ListViewItem.ListViewSubItem>().Skip(4).Take(3).Select(c => c.Text).ToArray());
        }

        [Fact]
        public void TheStatisticsOfASpanCountItsStudiesShownAndWrittenToTheNamedFiles()
        {
            var works = (WorklistProxy)MyFacade.getInstance().RetrieveProxy(WorklistProxy.NAME);
            // There are five admissions: the hour before the span's first day, two on the first
            // day, one on the second day, and the midnight after the last day. Each ID is built
            // from the month, day and hour, so no two studies share an ID.
            foreach (DateTime admitted in new[] { new DateTime(2024, 4, 30, 23, 0, 0), new DateTime(2024, 5, 1, 9, 0, 0), new DateTime(2024, 5, 1, 15, 0, 0), new DateTime(2024, 5, 2, 10, 0, 0), new DateTime(2024, 5, 3, 0, 0, 0) })
            {
                string id = admitted.ToString("MMddHH");
                Assert.True(works.AddWork(new BELROREL_WORK { StudyID = id, StudyInstanceUID = "1.2." + id, PatientID = "P1", AdmittingTime = admitted }, new List<BELROREL_VIEW> { new BELROREL_VIEW { SeriesInstanceUID = id + ".0" } }));
            }
            // The shown rows count 2 on the first day and 1 on the second, and the two outside
            // admissions are absent. So the To day counts through its end, while the midnight
            // after it does not.
            Find<DateTimePicker>("m_DtpStatisticFrom").Value = new DateTime(2024, 5, 1);
            Find<DateTimePicker>("m_DtpStatisticTo").Value = new DateTime(2024, 5, 2);

            Click("m_BtnShowStatistic");
            string shown = Find<TextBox>("m_TxtStatistic").Text;
            Assert.Contains("<th>WorkCount</th>", shown);
            Assert.Contains("<td>2024-05-01T00:00:00</td><td>2</td>", shown);
            Assert.Contains("<td>2024-05-02T00:00:00</td><td>1</td>", shown);
            Assert.DoesNotContain("2024-04-30", shown);
            Assert.DoesNotContain("2024-05-03", shown);

            // No file named: nothing is written.
            Assert.Contains(ConfigManager.DROCUMResource["System_MsgBox_StatisticFile_Empty"], Dialogs.Answer(() => Click("m_BtnWriteHtml")));

            // Writing reads the target path from the file box, which is why the empty box above
            // brought the empty-file message.
            string html = Path.Combine(TestEnvironment.Folder, "statistic.html");
            string excel = Path.Combine(TestEnvironment.Folder, "statistic.xls");
            Find<TextBox>("m_TxtStatisticFile").Text = html;
            Click("m_BtnWriteHtml");
            // The written HTML equals the shown text exactly.
            Assert.Equal(shown, File.ReadAllText(html));
            Find<TextBox>("m_TxtStatisticFile").Text = excel;
            // The workbook form is XML spreadsheet markup in which each cell, the counts included,
            // is typed String.
            Click("m_BtnWriteExcel");
            string workbook = File.ReadAllText(excel);
            Assert.Contains("<Workbook", workbook);
            Assert.Contains("<Data ss:Type=\"String\">2024-05-01T00:00:00</Data></Cell><Cell><Data ss:Type=\"String\">2</Data>", workbook);
        }

        [Fact]
        public void TheXRayBookKeepsAColumnThatItsFirstRowLeavesEmpty()
        {
            var works = (WorklistProxy)MyFacade.getInstance().RetrieveProxy(WorklistProxy.NAME);
            // The study with no description is added first, as XB1 at the earlier hour. The study
            // with a description is added second, as XB2.
            foreach (string description in new[] { null, "Chest PA" })
            {
                string id = "XB" + (description == null ? 1 : 2);
                Assert.True(works.AddWork(new BELROREL_WORK { StudyID = id, StudyInstanceUID = "1.3." + id, PatientID = id, StudyDescription = description, AdmittingTime = new DateTime(2023, 2, 1, description == null ? 8 : 9, 0, 0) }, new List<BELROREL_VIEW> { new BELROREL_VIEW { SeriesInstanceUID = id + ".0" } }));
            }
            Find<DateTimePicker>("m_DtpStatisticFrom").Value = Find<DateTimePicker>("m_DtpStatisticTo").Value = new DateTime(2023, 2, 1);
            // Index 3 picks the listing whose header includes StudyDescription.
            Find<ComboBox>("m_CmbStatistic").SelectedIndex = 3;

            Click("m_BtnShowStatistic");
            // The header and each row as their cells; the second row's value sits under its name.
            List<string[]> rows = Find<TextBox>("m_TxtStatistic").Text.Split('\n').Take(3)
                .Select(r => Regex.Matches(r, "<t[hd](?: />|>([^<]*))").Cast<Match>().Select(m => m.Groups[1].Value).ToArray()).ToList();
            // The regex turns every cell into its text, and a self-closing empty cell into an
            // empty string. The first row's missing description therefore keeps its place, and the
            // column index taken from the header fits both rows.
            int column = Array.IndexOf(rows[0], "StudyDescription");
            Assert.Equal(new[] { "", "Chest PA" }, new[] { rows[1][column], rows[2][column] });
        }
    }
}
