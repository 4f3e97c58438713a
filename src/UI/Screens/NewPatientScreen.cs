/*
 * Lays out a two-column form of patient fields above a row of buttons and turns the fields into a
 * BELROREL_WORK that PatientAgent writes, either as new studies or as an edit of works that
 * OnEnter received. GetWorkFromFields reads the fields. Register chooses between a new patient, a
 * save with protocols and the two edit calls. ShowInLocal then clears the form and hands the
 * resulting works to the Local screen. m_EditWork is the shared state: OnEnter sets it,
 * GetWorkFromFields clones it, Register edits through it and ClearFields resets it to null. Typed
 * characters are checked per field through ValidateKey, and ID card data arrives through a
 * mediator registered in the constructor and removed in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Belrorel.Library.DataModel;
using Belrorel.Library.DataModel.XmlEntity;
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace Belrorel.Library.MVC.UI.Screens
{
    /// <summary>
    /// Registers a patient through PatientAgent: typed in with protocols from the add-protocol
    /// dialog of the console's variant, or as an emergency or screening patient, or read from the
    /// ID card. With a list of works in its OnEnter body it edits that patient instead.
    /// </summary>
    public class NewPatientScreen : ScreenBase
    {
        #region Field

        private const string strLogSource = "NewPatientScreen";

        /// <summary>
        /// Codes stored in the work, in the same order as the sex combo items; Code and FillPatient
        /// map a combo index to and from this array, so its order must match the items added in the
        /// constructor.
        /// </summary>
        private static readonly string[] m_SexCodes = { "M", "F", "O" };
        /// <summary>
        /// Indexed like the four size texts added to m_CmbSize; for example, selecting the third
        /// item stores "LARGE" and a work with "MEDIUM" selects index 1.
        /// </summary>
        private static readonly string[] m_SizeCodes = { "SMALL", "MEDIUM", "LARGE", "PAEDIATRIC" };
        /// <summary>
        /// Each code is shown in m_CmbPregnancy by the text CommonMethods.GetPatientPregnancyState
        /// gives for it, so combo item i stands for m_PregnancyCodes[i].
        /// </summary>
        private static readonly string[] m_PregnancyCodes = { "0001", "0002", "0003", "0004" };

        private readonly PatientAgent m_Agent = new PatientAgent();
        private readonly TableLayoutPanel m_TlpFields = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true, Padding = new Padding(20, 10, 0, 0) };
        private readonly FlowLayoutPanel m_PnlButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 60 };
        private readonly TextBox m_TxtPID = new TextBox { Name = "m_TxtPID" };
        private readonly TextBox m_TxtLastName = new TextBox { Name = "m_TxtLastName" };
        private readonly TextBox m_TxtFirstName = new TextBox { Name = "m_TxtFirstName" };
        private readonly TextBox m_TxtMiddleName = new TextBox { Name = "m_TxtMiddleName" };
        private readonly ComboBox m_CmbSex = new ComboBox { Name = "m_CmbSex", DropDownStyle = ComboBoxStyle.DropDownList };
        /// <summary>
        /// Starts unchecked, which GetWorkFromFields reads as no birth date typed and then derives
        /// the date from the age box.
        /// </summary>
        private readonly DateTimePicker m_DtpBirthDate = new DateTimePicker { Name = "m_DtpBirthDate", Format = DateTimePickerFormat.Short, ShowCheckBox = true, Checked = false };
        private readonly TextBox m_TxtAge = new TextBox { Name = "m_TxtAge" };
        private readonly ComboBox m_CmbSize = new ComboBox { Name = "m_CmbSize", DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly ComboBox m_CmbPregnancy = new ComboBox { Name = "m_CmbPregnancy", DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly TextBox m_TxtAccessionNum = new TextBox { Name = "m_TxtAccessionNum" };
        private readonly TextBox m_TxtRefPhysician = new TextBox { Name = "m_TxtRefPhysician" };
        private readonly TextBox m_TxtComments = new TextBox { Name = "m_TxtComments", Multiline = true, Height = 60 };
        private readonly Button m_BtnAddProtocol = new Button { Name = "m_BtnAddProtocol" };
        private readonly Button m_BtnSave = new Button { Name = "m_BtnSave" };
        private readonly Button m_BtnEmergency = new Button { Name = "m_BtnEmergency" };
        private readonly Button m_BtnScreening = new Button { Name = "m_BtnScreening" };

        /// <summary>
        /// The work being edited (the first of the works the Local screen sent), else null.
        /// </summary>
        private BELROREL_WORK m_EditWork;

        #endregion

        #region Constructor

        public NewPatientScreen()
            : base("NewPatient")
        {
            AppSettingClass dr = ConfigManager.DROCUMResource;
            m_CmbSex.Items.AddRange(m_SexCodes);
            m_CmbSize.Items.AddRange(new object[] { dr["NewPatient_Btn_Small"], dr["NewPatient_Btn_Medium"], dr["NewPatient_Btn_Large"], dr["NewPatient_Btn_Pediatric"] });
            foreach (string code in m_PregnancyCodes)
            {
                m_CmbPregnancy.Items.Add(CommonMethods.GetPatientPregnancyState(code));
            }

            // Labels go in a 180-pixel column and fields in a 360-pixel one; AddRow sets each
            // field 340 wide so it fits its cell.
            m_TlpFields.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 180F));
            m_TlpFields.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 360F));
            // The two-column table fills left to right, so each AddRow puts its label in column 0
            // and its field in column 1, and the call order is the form's top-to-bottom order.
            AddRow(dr["NewPatient_Lbl_PID"], m_TxtPID);
            AddRow(dr["NewPatient_Lbl_LastName"], m_TxtLastName);
            AddRow(dr["NewPatient_Lbl_FirstName"], m_TxtFirstName);
            AddRow(dr["NewPatient_Lbl_MiddleName"], m_TxtMiddleName);
            AddRow(dr["NewPatient_Lbl_Sex"], m_CmbSex);
            AddRow(dr["NewPatient_Lbl_BirthDate"], m_DtpBirthDate);
            AddRow(dr["NewPatient_Lbl_Age"], m_TxtAge);
            AddRow(dr["NewPatient_Lbl_Size"], m_CmbSize);
            AddRow(dr["NewPatient_Lbl_Pregnancy"], m_CmbPregnancy);
            AddRow(dr["NewPatient_Lbl_AccessionNumber"], m_TxtAccessionNum);
            AddRow(dr["NewPatient_Lbl_RefPhysician"], m_TxtRefPhysician);
            AddRow(dr["NewPatient_Lbl_Comments"], m_TxtComments);

            AddButton(m_BtnAddProtocol, dr["VirtualMan_Btn_AddProtocol"], BtnAddProtocol_Click);
            AddButton(m_BtnSave, dr["NewPatient_Btn_Save"], BtnSave_Click);
            AddButton(m_BtnEmergency, dr["NewPatient_Btn_Emergency"], BtnEmergency_Click);
            AddButton(m_BtnScreening, dr["NewPatient_Btn_Screening"], BtnScreening_Click);
            // The fill-docked table is added after the bottom-docked button panel and brought to
            // front, so it docks last and takes only the space left above the buttons.
            Controls.Add(m_PnlButtons);
            Controls.Add(m_TlpFields);
            m_TlpFields.BringToFront();

            // Each text field's characters go through its own agent check; the age box checks only
            // the character and ignores the length argument.
            m_TxtPID.KeyPress += (s, e) => ValidateKey(e, m_TxtPID, m_Agent.ValidatePatientPID);
            m_TxtLastName.KeyPress += (s, e) => ValidateKey(e, m_TxtLastName, m_Agent.ValidatePatientName);
            m_TxtFirstName.KeyPress += (s, e) => ValidateKey(e, m_TxtFirstName, m_Agent.ValidatePatientName);
            m_TxtMiddleName.KeyPress += (s, e) => ValidateKey(e, m_TxtMiddleName, m_Agent.ValidatePatientName);
            m_TxtAge.KeyPress += (s, e) => ValidateKey(e, m_TxtAge, (c, length) => VerifyInputChar.ValidateAgeCharacter(c));
            m_TxtAccessionNum.KeyPress += (s, e) => ValidateKey(e, m_TxtAccessionNum, m_Agent.ValidatePatientACCNumber);
            m_TxtComments.KeyPress += (s, e) => ValidateKey(e, m_TxtComments, m_Agent.ValidatePatientComments);
            // Changing the date refreshes the age text, but only while the date is checked (see
            // ShowAge).
            m_DtpBirthDate.ValueChanged += (s, e) => ShowAge();

            // Registered here and removed in Dispose by NewPatientMediator.NAME, so card
            // notifications reach this screen only while it exists.
            MyFacade.getInstance().RegisterCustomMediator(new NewPatientMediator(this));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                MyFacade.getInstance().RemoveCustomMediator(NewPatientMediator.NAME);
            }
            base.Dispose(disposing);
        }

        private void AddRow(string label, Control field)
        {
            field.Width = 340;
            m_TlpFields.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
            m_TlpFields.Controls.Add(field);
        }

        private void AddButton(Button button, string text, EventHandler click)
        {
            button.Text = text;
            button.Size = new System.Drawing.Size(160, 44);
            button.FlatStyle = FlatStyle.Flat;
            button.Click += click;
            m_PnlButtons.Controls.Add(button);
        }

        #endregion

        #region Enter

        /// <summary>
        /// A list of works (from the Local screen's edit) fills the fields with its first work's
        /// patient, and the next save edits that patient; anything else ends an edit.
        /// </summary>
        public override void OnEnter(string fromScreen, object body)
        {
            base.OnEnter(fromScreen, body);
            IList<BELROREL_WORK> works = body as IList<BELROREL_WORK>;
            // Entering without works ends an edit left open; the fields are cleared only when an
            // edit was in progress, so a new registration being typed keeps its input.
            if (works == null || works.Count == 0)
            {
                if (m_EditWork != null)
                {
                    ClearFields();
                }
                return;
            }

            // Only the first work of the list is loaded and edited.
            m_EditWork = works[0];
            // A work without its reference record gets the one the agent finds, or an empty one,
            // so the WorkRef reads below and in GetWorkFromFields do not meet null.
            if (m_EditWork.WorkRef == null)
            {
                m_EditWork.WorkRef = m_Agent.SearchWorkRef(m_EditWork) ?? new BELROREL_WORKREF();
            }
            FillPatient(m_EditWork);
            // Array.IndexOf gives -1 for a code not in the array, which leaves the combo with no
            // selection.
            m_CmbSize.SelectedIndex = Array.IndexOf(m_SizeCodes, m_EditWork.PatientSize);
            m_CmbPregnancy.SelectedIndex = Array.IndexOf(m_PregnancyCodes, m_EditWork.WorkRef.PregnancyStatus);
            m_TxtAccessionNum.Text = m_EditWork.AccessionNum;
            m_TxtRefPhysician.Text = m_EditWork.RefPhysician;
            m_TxtComments.Text = m_EditWork.WorkRef.PatientComments;
            // Emergency and screening are turned off while editing; ClearFields turns them back
            // on.
            m_BtnEmergency.Enabled = m_BtnScreening.Enabled = false;
            Loggers.LogForWorkFlow.info(string.Format("Edit patient: PID({0}), StudyID({1})", m_EditWork.PatientID, m_EditWork.StudyID), strLogSource);
        }

        #endregion

        #region Buttons

        private void BtnAddProtocol_Click(object sender, EventArgs e)
        {
            // A null work means GetWorkFromFields refused the fields and already showed its
            // message; a false RunJob means the job failed.
            BELROREL_WORK work = null;
            if (!RunJob(() => work = GetWorkFromFields(true)) || work == null)
            {
                return;
            }

            List<BELROREL_WORK> works = null;
            bool startStudy = false;
            // Handed to the dialogs as a callback; it gives an exam parameter only after a
            // protocol list has been registered into works, and null before that.
            Func<BELROREL_EXAM_PARAMETER> goToExam = () => works == null ? null : new BELROREL_EXAM_PARAMETER { WorkList = works };
            // The console variant setting picks the add-protocol dialog; any value not listed
            // opens the Standard one.
            switch (ConfigManager.SystemConfig["Console_Variant"])
            {
                case "Siemens":
                    using (var dialog = new Siemens.FrmAddProtocol(work.PatientSize, goToExam))
                    {
                        // Each accepted protocol list registers the patient, and the result is
                        // captured in works for ShowInLocal below.
                        dialog.OnProtocolAccepted += list => RunJob(() => works = Register(work, list));
                        dialog.ShowDialog(this);
                    }
                    break;
                case "Simp":
                    using (var dialog = new Simp.FrmAddProtocol(work.PatientSize, goToExam))
                    {
                        dialog.OnProtocolAccepted += list => RunJob(() => works = Register(work, list));
                        dialog.ShowDialog(this);
                    }
                    break;
                case "DEL":
                    using (var dialog = new DEL.FrmAddProtocol(work, null, null))
                    {
                        dialog.OnAddToStudyList += list => RunJob(() => works = Register(work, list));
                        // Start Study records whether its registration job succeeded; that flag
                        // decides below whether the exam is started.
                        dialog.OnStartStudy += list => startStudy = RunJob(() => works = Register(work, list));
                        dialog.ShowDialog(this);
                    }
                    break;
                default:
                    using (var dialog = new Standard.FrmAddProtocol(work, goToExam))
                    {
                        dialog.OnProtocolAccepted += list => RunJob(() => works = Register(work, list));
                        dialog.ShowDialog(this);
                    }
                    break;
            }

            // DEL's Start Study goes to the exam from here, behind the licence.
            if (startStudy && RunJob(() => new WorkAgent(FindForm()).DEL_GotoExam(works, works)))
            {
                // Going to the exam skips ShowInLocal, so the form is cleared here instead.
                ClearFields();
                return;
            }
            // If the dialog closed without a protocol list, works is still null and ShowInLocal
            // leaves the form as it was.
            ShowInLocal(works);
        }

        /// <summary>
        /// Saves the patient without protocols (one study without views), or the edit.
        /// </summary>
        private void BtnSave_Click(object sender, EventArgs e)
        {
            BELROREL_WORK work = null;
            List<BELROREL_WORK> works = null;
            // When the last name is refused, work is null, Register is skipped and works stays
            // null, so ShowInLocal does nothing.
            if (RunJob(() => { work = GetWorkFromFields(true); if (work != null) works = Register(work, null); }))
            {
                ShowInLocal(works);
            }
        }

        private void BtnEmergency_Click(object sender, EventArgs e)
        {
            List<BELROREL_WORK> works = null;
            if (RunJob(() =>
                {
                    // Registration is false here: there is no last-name check and no generated
                    // accession number, and an empty age gives DateTime.MinValue.
                    BELROREL_WORK work = GetWorkFromFields(false);
                    m_Agent.GetWorkFromEmergency(work);
                    // The protocols come from the agent's emergency set.
                    m_Agent.SaveWorkToDB(work, m_Agent.GetProtocolFromEmergency(), ref works);
                }))
            {
                ShowInLocal(works);
            }
        }

        private void BtnScreening_Click(object sender, EventArgs e)
        {
            List<BELROREL_WORK> works = null;
            if (RunJob(() =>
                {
                    BELROREL_WORK work = GetWorkFromFields(false);
                    m_Agent.GetWorkFromScreening(work);
                    // Screening saves with the same GetProtocolFromEmergency protocols as the
                    // emergency button.
                    m_Agent.SaveWorkToDB(work, m_Agent.GetProtocolFromEmergency(), ref works);
                }))
            {
                ShowInLocal(works);
            }
        }

        #endregion

        #region Work

        /// <summary>
        /// The work the fields describe. A registration needs the last name (where the settings
        /// say so) and the birth date or age; it takes a new accession number when none was typed,
        /// so all its studies share one. Emergency and screening registrations leave the empty
        /// fields to the agent.
        /// </summary>
        private BELROREL_WORK GetWorkFromFields(bool registration)
        {
            // When the setting requires a last name, one made only of spaces also counts as empty.
            if (registration && ConfigManager.WorkFlowConfig["NewPatient_LastName_MustType"].Ex_IsYes() && m_TxtLastName.Text.Trim().Length == 0)
            {
                ShowMessage("NewPatient_MsgBox_LastName_Empty");
                return null;
            }

            // A new registration starts from an empty work with an empty WorkRef. An edit starts
            // from m_EditWork.Clone(), and Register later passes both m_EditWork and this work to
            // the agent's edit calls.
            BELROREL_WORK work = m_EditWork == null ? new BELROREL_WORK { WorkRef = new BELROREL_WORKREF() } : m_EditWork.Clone();
            work.PatientID = m_TxtPID.Text.Trim();
            work.PatientName = m_Agent.AssembleFullPatientName(m_TxtFirstName.Text.Trim(), m_TxtMiddleName.Text.Trim(), m_TxtLastName.Text.Trim());
            work.PatientSex = Code(m_CmbSex, m_SexCodes);
            work.PatientSize = Code(m_CmbSize, m_SizeCodes);
            if (m_DtpBirthDate.Checked)
            {
                work.PatientDOB = m_DtpBirthDate.Value.Date;
            }
            else
            {
                // Without a checked date, a registration or any typed age derives the birth date
                // from the age text. An emergency or screening entry with no age gets
                // DateTime.MinValue, which FillPatient reads as no birth date.
                work.PatientDOB = registration || m_TxtAge.TextLength > 0 ? m_Agent.GetBirthday(m_TxtAge.Text.Trim()) : DateTime.MinValue;
            }
            work.AccessionNum = m_TxtAccessionNum.Text.Trim();
            // Only registrations generate an accession number; emergency and screening leave an
            // empty one for the agent.
            if (registration && work.AccessionNum.Length == 0)
            {
                work.AccessionNum = m_Agent.CreateAccessionNum();
            }
            work.RefPhysician = m_TxtRefPhysician.Text.Trim();
            // Comments are kept untrimmed, unlike the other text fields.
            work.WorkRef.PatientComments = m_TxtComments.Text;
            work.WorkRef.PregnancyStatus = Code(m_CmbPregnancy, m_PregnancyCodes);
            return work;
        }

        /// <summary>
        /// Writes a new patient's studies, one per protocol group (without protocols one study
        /// without views), or the edit of the patient being edited.
        /// </summary>
        private List<BELROREL_WORK> Register(BELROREL_WORK work, List<BELROREL_PROTOCOL_INFO> protocols)
        {
            // An edit with protocols from the dialog goes through EditPatient and returns its
            // works. Without protocols, EditPatientInfo is called and only the edited work is
            // returned for display.
            if (m_EditWork != null)
            {
                if (protocols != null)
                {
                    return m_Agent.EditPatient(m_EditWork, work, protocols);
                }
                m_Agent.EditPatientInfo(m_EditWork, work);
                return new List<BELROREL_WORK> { work };
            }

            // An empty patient ID takes the generated one, where the settings say so.
            bool generatedPID = string.IsNullOrEmpty(work.PatientID);
            // For example, an empty PID box takes PIDGen.GetPID() here before the agent completes
            // the work.
            if (generatedPID)
            {
                work.PatientID = PIDGen.GetPID();
            }
            m_Agent.GetWorkFromInput(work);
            List<BELROREL_WORK> works = null;
            // With no protocols (the Save button), the agent creates the patient's single study;
            // with protocols, SaveWorkToDB fills works by ref.
            if (protocols == null)
            {
                works = m_Agent.NewPatient(work);
            }
            else
            {
                m_Agent.SaveWorkToDB(work, protocols, ref works);
            }
            // The generated ID is recorded with SavePID only when the save produced at least one
            // work.
            if (generatedPID && works.Count > 0)
            {
                PIDGen.SavePID(work.PatientID);
            }
            return works;
        }

        /// <summary>
        /// After a save the fields are cleared and the Local list shows the studies.
        /// </summary>
        private void ShowInLocal(List<BELROREL_WORK> works)
        {
            // Nothing is cleared when nothing was saved, so the input survives a refused or
            // cancelled save.
            if (works == null || works.Count == 0)
            {
                return;
            }
            ClearFields();
            // The works become the body of the Local screen's OnEnter.
            MessageExchange.NextStep("NewPatient", "Local", works);
        }

        #endregion

        #region Fields

        /// <summary>
        /// Fills name, ID, sex and birth date, as the ID card gives them.
        /// </summary>
        internal void FillPatient(BELROREL_WORK work)
        {
            if (work == null)
            {
                return;
            }
            // Element 0 goes to the first name, 1 to the middle name and 2 to the last name, the
            // same order GetWorkFromFields passes to AssembleFullPatientName; a null name is split
            // as an empty string.
            string[] names = m_Agent.DisassemblePatientName(work.PatientName ?? string.Empty);
            m_TxtFirstName.Text = names[0];
            m_TxtMiddleName.Text = names[1];
            m_TxtLastName.Text = names[2];
            m_TxtPID.Text = work.PatientID;
            // An unknown sex code gives -1 and clears the selection.
            m_CmbSex.SelectedIndex = Array.IndexOf(m_SexCodes, work.PatientSex);
            // DateTime.MinValue marks a missing birth date, which leaves the picker unchecked and
            // its old value in place.
            m_DtpBirthDate.Checked = work.PatientDOB != DateTime.MinValue;
            if (m_DtpBirthDate.Checked)
            {
                m_DtpBirthDate.Value = work.PatientDOB;
            }
            m_TxtAge.Text = m_Agent.GetAgeString(work.PatientDOB);
        }

        private void ClearFields()
        {
            // Resetting m_EditWork ends any edit, so the next save registers a new patient.
            m_EditWork = null;
            foreach (TextBox box in new[] { m_TxtPID, m_TxtLastName, m_TxtFirstName, m_TxtMiddleName, m_TxtAge, m_TxtAccessionNum, m_TxtRefPhysician, m_TxtComments })
            {
                box.Clear();
            }
            // Index -1 leaves each combo unselected, and Code turns that into an empty code.
            m_CmbSex.SelectedIndex = m_CmbSize.SelectedIndex = m_CmbPregnancy.SelectedIndex = -1;
            m_DtpBirthDate.Checked = false;
            m_BtnEmergency.Enabled = m_BtnScreening.Enabled = true;
        }

        private void ShowAge()
        {
            // While the date is unchecked, the age text is left alone, so a typed age is not
            // overwritten.
            if (m_DtpBirthDate.Checked)
            {
                m_TxtAge.Text = m_Agent.GetAgeString(m_DtpBirthDate.Value.Date);
            }
        }

        /// <summary>
        /// A typed character goes through the agent's check of its field; a refused one is
        /// dropped and its message shown.
        /// </summary>
        private void ValidateKey(KeyPressEventArgs e, TextBox box, Action<char, int> validate)
        {
            // Control characters such as Backspace pass without a check.
            if (char.IsControl(e.KeyChar))
            {
                return;
            }
            // The length passed is what the text will have once the key replaces the selection;
            // for example, 5 characters with 2 selected gives 4. A false RunJob marks the key
            // handled, which drops it.
            e.Handled = !RunJob(() => validate(e.KeyChar, box.TextLength - box.SelectionLength + 1));
        }

        private static string Code(ComboBox box, string[] codes)
        {
            // No selection gives an empty code; otherwise the code at the combo's index is
            // returned.
            return box.SelectedIndex < 0 ? string.Empty : codes[box.SelectedIndex];
        }

        #endregion
    }

    /// <summary>
    /// Hands the person read from the ID card (NT_CARD2_PERSONMSG, sent by Card2Proxy) to the
    /// screen on its thread.
    /// </summary>
    internal class NewPatientMediator : Mediator
    {
        /// <summary>
        /// The new modifier hides the base mediator's NAME, so Dispose removes this mediator by its
        /// own name.
        /// </summary>
        public new const string NAME = "NewPatientMediator";

        public NewPatientMediator(NewPatientScreen screen)
            : base(NAME, screen)
        {
        }

        public override IList<string> ListNotificationInterests()
        {
            return new List<string> { HW_NotificationType.NT_CARD2_PERSONMSG };
        }

        public override void HandleNotification(INotification notification)
        {
            switch (notification.Name)
            {
                case HW_NotificationType.NT_CARD2_PERSONMSG:
                    NewPatientScreen screen = (NewPatientScreen)ViewComponent;
                    // A body that is not a BELROREL_WORK becomes null, which FillPatient ignores.
                    CommonMethods.Instance.Invoke(screen, screen.FillPatient, notification.Body as BELROREL_WORK);
                    break;
            }
        }
    }
}
