/*
 * Drives the New Patient screen of the program that StartedProgram.Start brings up by typing into
 * its text boxes, clicking its buttons and sending a notification, then reads the stored works
 * back through a PatientAgent and checks the workflow state. The constructor starts the program
 * for each test and Dispose stops it. Modal dialogs are answered from WinForms timers armed before
 * the click that opens them, since PerformClick on a button that shows a modal dialog only returns
 * once the dialog closes. Stored queries the works by patient ID, or without one when given null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Belrorel.Library.DataModel;
using Belrorel.Library.MVC;
using Belrorel.Library.MVC.UI;
using Belrorel.Library.MVC.UI.Screens;
using Belrorel.Tests.Start;
using Xunit;

namespace Belrorel.Tests.Screens
{
    /// <summary>
    /// The New Patient screen under the started program: registration with the add-protocol
    /// dialog, refused input, emergency and screening, the ID card and the edit.
    /// </summary>
    public class NewPatientScreenTests : IDisposable
    {
        private readonly frmMain m_Main;
        private readonly NewPatientScreen m_Screen;
        private readonly PatientAgent m_Agent;

        public NewPatientScreenTests()
        {
            m_Main = StartedProgram.Start();
            // The screen is the Screen of the frmChild titled "NewPatient"; First throws if the
            // program has not opened that child.
            m_Screen = (NewPatientScreen)Application.OpenForms.OfType<frmChild>().First(f => f.Text == "NewPatient").Screen;
            // Used only to read back stored works, their views and the expected age string, never
            // to drive the screen.
            m_Agent = new PatientAgent();
        }

        public void Dispose()
        {
            StartedProgram.Stop(m_Main);
        }

        [Fact]
        public void RegistersAPatientWithTwoProtocolsOfTheDialogAndShowsTheStudiesInLocal()
        {
            Field("m_TxtPID").Text = "P200";
            Field("m_TxtLastName").Text = "Doe";
            Field("m_TxtFirstName").Text = "John";
            Field("m_TxtAge").Text = "45";

            // Armed before the click: the click shows the modal dialog and blocks, and the timer
            // then ticks inside the dialog's message loop.
            PickProtocols<Library.MVC.UI.Standard.FrmAddProtocol>("m_BtnOK", "Chest PA and lateral", "Lumbar spine AP and lateral");
            Click("m_BtnAddProtocol");

            // Ordering by protocol code fixes the indexes: stored[0] is the chest study and
            // stored[1] the lumbar one, which the view checks below rely on.
            List<BELROREL_WORK> stored = Stored("P200").OrderBy(w => w.PerformedProtocolCodeValue).ToList();
            Assert.Equal(new[] { "CHEST_PA_LAT", "LSPINE_AP_LAT" }, stored.Select(w => w.PerformedProtocolCodeValue).ToArray());
            Assert.All(stored, w => Assert.Equal("John^Doe", w.PatientName));
            // The typed "45" is kept as a DICOM age string, three digits and a Y for years.
            Assert.All(stored, w => Assert.Equal("045Y", w.PatientAge));
            // One accession number for both studies of the registration.
            Assert.Equal(stored[0].AccessionNum, stored[1].AccessionNum);
            Assert.Equal(new[] { "Chest PA", "Chest LAT" }, m_Agent.m_ViewProxy.GetViews(stored[0].StudyID).Select(v => v.ViewID).ToArray());
            Assert.Equal(new[] { "L-Spine AP", "L-Spine LAT" }, m_Agent.m_ViewProxy.GetViews(stored[1].StudyID).Select(v => v.ViewID).ToArray());

            Assert.Equal("Local", WorkFlow.CurrentState);
            // An empty PID shows that the form was cleared after the registration.
            Assert.Equal("", Field("m_TxtPID").Text);
        }

        [Fact]
        public void TheConsoleVariantPicksTheDialogAndDelsChoiceIsSavedToo()
        {
            Field("m_TxtLastName").Text = "Doe";
            Field("m_TxtAge").Text = "45";
            try
            {
                // For each variant the timer catches the dialog, records its type and closes it
                // without choosing a protocol, so nothing is stored yet.
                foreach (string variant in new[] { "Siemens", "Simp", "DEL" })
                {
                    ConfigManager.SystemConfig["Console_Variant"] = variant;
                    Type dialog = null;
                    var timer = new Timer { Interval = 100 };
                    timer.Tick += (s, e) =>
                    {
                        // Matched by Name rather than by type, since each variant has its own
                        // FrmAddProtocol class.
                        Form open = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Name == "FrmAddProtocol" && f.Visible);
                        if (open != null)
                        {
                            // Stopping first keeps this timer from firing again once the dialog is
                            // closed.
                            timer.Stop();
                            dialog = open.GetType();
                            open.Close();
                        }
                    };
                    timer.Start();
                    Click("m_BtnAddProtocol");
                    // If no dialog opened, dialog is still null and FullName throws, which fails
                    // the test.
                    Assert.Equal("Belrorel.Library.MVC.UI." + variant + ".FrmAddProtocol", dialog.FullName);
                }
                Assert.Empty(Stored(null));

                // "DEL" is still set from the last loop pass, so the DEL dialog opens, and its
                // confirming button is m_BtnAddToStudyList instead of m_BtnOK.
                PickProtocols<Library.MVC.UI.DEL.FrmAddProtocol>("m_BtnAddToStudyList", "Chest PA");
                Click("m_BtnAddProtocol");
            }
            finally
            {
                // Reset in finally so the variant goes back to "Standard" even when an assertion
                // fails.
                ConfigManager.SystemConfig["Console_Variant"] = "Standard";
            }
            Assert.Equal("CHEST_PA", Assert.Single(Stored(null)).PerformedProtocolCodeValue);
            Assert.Equal("Local", WorkFlow.CurrentState);
        }

        [Fact]
        public void ARefusedCharacterOrAMissingLastNameOrAgeShowsItsMessageAndSavesNothing()
        {
            TextBox lastName = Field("m_TxtLastName");
            KeyPressEventArgs key = new KeyPressEventArgs('*');
            // OnKeyPress is protected, so it is invoked through reflection to raise KeyPress on
            // the last-name box as if '*' were typed; the message box this opens is answered by
            // Dialogs.Answer.
            List<string> shown = Dialogs.Answer(() => typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(lastName, new object[] { key }));
            // Handled set to true means the character is dropped from the box.
            Assert.True(key.Handled);
            Assert.Contains(ConfigManager.DROCUMResource["MsgBox_InvalidCharacterException"], shown);

            Field("m_TxtAge").Text = "45";
            shown = Dialogs.Answer(() => Click("m_BtnAddProtocol"));
            // The whole array is compared, so exactly one message must appear: the empty last
            // name, while the age is valid.
            Assert.Equal(new[] { ConfigManager.DROCUMResource["NewPatient_MsgBox_LastName_Empty"] }, shown.ToArray());

            lastName.Text = "Doe";
            Field("m_TxtAge").Text = "";
            // With a last name but an empty age, Save shows only the invalid-age message.
            shown = Dialogs.Answer(() => Click("m_BtnSave"));
            Assert.Equal(new[] { ConfigManager.DROCUMResource["MsgBox_InvalidAgeFormatException"] }, shown.ToArray());

            Assert.Empty(Stored(null));
            Assert.Equal("NewPatient", WorkFlow.CurrentState);
        }

        [Fact]
        public void EmergencyAndScreeningRegisterTheDefaultProtocolUnderThePrefixAndTheCounter()
        {
            // Emergency registers a work with no field typed.
            Click("m_BtnEmergency");
            BELROREL_WORK emergency = Assert.Single(Stored(null));
            Assert.Equal("EM_" + emergency.AccessionNum, emergency.PatientName);
            Assert.Equal(emergency.AccessionNum, emergency.PatientID);
            Assert.Equal("O", emergency.PatientSex);
            Assert.Equal("CHEST_PA", emergency.PerformedProtocolCodeValue);
            Assert.Equal("Chest PA", Assert.Single(m_Agent.m_ViewProxy.GetViews(emergency.StudyID)).ViewID);
            Assert.Equal("Local", WorkFlow.CurrentState);

            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "conf", "AutoRegistConf.xml");
            // Read before the click: screening takes the current number as patient ID and then
            // raises it, so with 7 in the file the work gets PID "7" and name "EM_7", and the file
            // then holds 8.
            int number = CurrentNumber(file);
            // The emergency moved the workflow to Local, so this returns to New Patient for the
            // screening button.
            MessageExchange.NextStep("Local", "NewPatient");
            Click("m_BtnScreening");
            BELROREL_WORK screening = Assert.Single(Stored(number.ToString()));
            Assert.Equal("EM_" + number, screening.PatientName);
            Assert.Equal(number + 1, CurrentNumber(file));
        }

        [Fact]
        public void APersonReadFromTheIdCardFillsTheFields()
        {
            // As Card2Proxy sends the person that the card reader put on its queue.
            BELROREL_WORK person = new BELROREL_WORK { PatientName = "Jane^Roe", PatientID = "ID4711", PatientDOB = new DateTime(1980, 5, 1), PatientSex = "F" };
            // The assertions follow at once, so the fields must be filled while the notification
            // is being sent.
            MyFacade.getInstance().SendNotification(HW_NotificationType.NT_CARD2_PERSONMSG, person);

            Assert.Equal("ID4711", Field("m_TxtPID").Text);
            // The part of "Jane^Roe" before the caret goes to the first name, the part after it to
            // the last name.
            Assert.Equal("Jane", Field("m_TxtFirstName").Text);
            Assert.Equal("Roe", Field("m_TxtLastName").Text);
            Assert.Equal("F", ((ComboBox)m_Screen.Controls.Find("m_CmbSex", true)[0]).Text);
            Assert.Equal(new DateTime(1980, 5, 1), ((DateTimePicker)m_Screen.Controls.Find("m_DtpBirthDate", true)[0]).Value.Date);
            // The expected age comes from the same agent method, so it does not depend on the date
            // the test runs.
            Assert.Equal(m_Agent.GetAgeString(new DateTime(1980, 5, 1)), Field("m_TxtAge").Text);
        }

        [Fact]
        public void TheWorksOfTheLocalEditAreSavedAsAnEditOfThatPatient()
        {
            Click("m_BtnEmergency");
            BELROREL_WORK work = Assert.Single(Stored(null));

            // Handing the stored work to New Patient opens it for editing, in which Emergency is
            // disabled.
            MessageExchange.NextStep("Local", "NewPatient", new List<BELROREL_WORK> { work });
            Assert.Equal(work.PatientID, Field("m_TxtPID").Text);
            Assert.False(m_Screen.Controls.Find("m_BtnEmergency", true)[0].Enabled);
            Field("m_TxtPID").Text = "P300";
            Field("m_TxtLastName").Text = "Doe";
            Field("m_TxtFirstName").Text = "John";
            Click("m_BtnSave");

            // Still one work with the same StudyID: the save edited the existing study rather than
            // registering a new one.
            BELROREL_WORK edited = Assert.Single(Stored(null));
            Assert.Equal(work.StudyID, edited.StudyID);
            Assert.Equal("P300", edited.PatientID);
            Assert.Equal("John^Doe", edited.PatientName);
            Assert.Equal("Local", WorkFlow.CurrentState);
        }

        #region Helpers

        private TextBox Field(string name)
        {
            // Find searches nested controls; [0] throws if no control has that name, and the cast
            // throws if it is not a TextBox.
            return (TextBox)m_Screen.Controls.Find(name, true)[0];
        }

        private void Click(string name)
        {
            ((Button)m_Screen.Controls.Find(name, true)[0]).PerformClick();
            // Lets messages posted by the click be handled before the test checks the result.
            Application.DoEvents();
        }

        private List<BELROREL_WORK> Stored(string pid)
        {
            // With null the query has no patient ID and is not precise; the tests use it to count
            // all works stored.
            return m_Agent.SearchWorks(new BELROREL_WORKLIST_QUERY_CRITERIA { PatientID = pid, IsPreciseQuery = pid != null });
        }

        private static int CurrentNumber(string file)
        {
            // Takes the first data element keyed CurrentNumber; First throws if none exists and
            // int.Parse throws if its value is not an integer.
            return int.Parse(XDocument.Load(file).Root.Elements("data").First(d => (string)d.Attribute("key") == "CurrentNumber").Attribute("value").Value);
        }

        /// <summary>
        /// When the add-protocol dialog T opens, clicks the protocols of those texts in its list
        /// of the often used ones, then its button of that name.
        /// </summary>
        private static void PickProtocols<T>(string buttonName, params string[] protocols) where T : Form
        {
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // Null until the dialog opens; then only the buttons of m_PnlSelectSet whose text
                // is one of the wanted protocols.
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                List<Button> buttons = dialog == null ? new List<Button>()
                    : dialog.Controls.Find("m_PnlSelectSet", true)[0].Controls.OfType<Button>().Where(b => protocols.Contains(b.Text)).ToList();
                // Keeps waiting while the dialog is not open or its list does not yet show every
                // wanted protocol.
                if (buttons.Count < protocols.Length)
                {
                    return;
                }
                // Stopped before clicking so a later tick cannot click the protocols a second
                // time.
                timer.Stop();
                buttons.ForEach(b => b.PerformClick());
                ((Button)dialog.Controls.Find(buttonName, true)[0]).PerformClick();
            };
            timer.Start();
        }

        #endregion
    }
}
