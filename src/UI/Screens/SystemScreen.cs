/*
 * Gathers system administration into tabs built by AddTab, each with a main control filling the
 * page and a right-hand column of captions, fields and buttons. User jobs go through UserProxy and
 * ConfigManager, which holds the profiles, and through a settings folder for each user. The
 * calibration buttons run CalibrationAgent steps through RunJob. Meanwhile SystemMediator forwards
 * device notifications to OnDeviceNotification on the screen's thread, which collects the
 * calibration info and exposure values that Accept then stores. Queue and statistic queries use a
 * span from the start of the From day to the last second of the To day. Emergency settings and
 * users are read again on every OnEnter.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Belrorel.Library.CommonLib;
using Belrorel.Library.DataModel;
using Belrorel.Library.DataModel.XmlEntity.Protocol;
using Belrorel.Library.MVC.Model;
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace Belrorel.Library.MVC.UI.Screens
{
    /// <summary>
    /// The system settings, a tab each: the users and the logged-on user (UserProxy), detector
    /// calibration (CalibrationAgent through the device), the send and print queues (QueueAgent),
    /// statistics of a span (ReportsProxy, StatisticAgent) and the emergency registration settings
    /// (EmergencySettingsAgent).
    /// </summary>
    public class SystemScreen : ScreenBase
    {
        #region Fields

        private const string strLogSource = "SystemScreen";

        /// <summary>
        /// The order matters: an index into this array is the same index in m_CmbUserLevel.
        /// ShowSelectedUser and both user handlers convert between level and index through it.
        /// </summary>
        private static readonly string[] m_UserLevels = { "M", "A", "T" };

        /// <summary>
        /// Both proxies are looked up once, when the screen is constructed, so they have to be
        /// registered with the facade before that.
        /// </summary>
        private readonly UserProxy m_UserProxy = (UserProxy)MyFacade.getInstance().RetrieveProxy(UserProxy.NAME);
        private readonly ReportsProxy m_ReportsProxy = (ReportsProxy)MyFacade.getInstance().RetrieveProxy(ReportsProxy.NAME);
        private readonly CalibrationAgent m_CalibrationAgent;
        private readonly SystemMediator m_Mediator;
        private readonly TabControl m_TabSystem = new TabControl { Dock = DockStyle.Fill, Name = "m_TabSystem" };

        private readonly ListView m_LsvUsers = NewListView("m_LsvUsers", "User ID", "Name", "Level");
        private readonly TextBox m_TxtUserID = new TextBox { Name = "m_TxtUserID" };
        private readonly TextBox m_TxtUserName = new TextBox { Name = "m_TxtUserName" };
        private readonly TextBox m_TxtPassword = new TextBox { Name = "m_TxtPassword", UseSystemPasswordChar = true };
        private readonly ComboBox m_CmbUserLevel = new ComboBox { Name = "m_CmbUserLevel", DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly Label m_LblLogonUser = new Label { Name = "m_LblLogonUser", Height = 40 };

        private readonly Label m_LblCalMode = new Label { Name = "m_LblCalMode", Width = 700, Text = "Mode:" };
        private readonly Label m_LblCalStep = new Label { Name = "m_LblCalStep", Width = 700, Text = "Step:" };
        private readonly Label m_LblCalState = new Label { Name = "m_LblCalState", Width = 700, Text = "State:" };
        private readonly Label m_LblCalImage = new Label { Name = "m_LblCalImage", Width = 700, Text = "Image:" };
        private readonly Label m_LblCalDevice = new Label { Name = "m_LblCalDevice", Width = 700, Text = "Device:" };
        /// <summary>
        /// The detector and calibration step of the last calibration exposure and its kV, mA, ms,
        /// as the device reported them; an accept stores them as the step's reference exposure.
        /// </summary>
        private BELROREL_CALIB_INFO m_CalibInfo;
        /// <summary>
        /// The generator values of the last exposure, reported one by one: kV at index 0, mA at 1,
        /// ms at 2. Unlike m_CalibInfo they are not reset after an accept, so each slot keeps its
        /// last reported value until the device reports it again.
        /// </summary>
        private readonly string[] m_CalibExposure = new string[3];

        private readonly DateTimePicker m_DtpQueueFrom = new DateTimePicker { Name = "m_DtpQueueFrom", Format = DateTimePickerFormat.Short };
        private readonly DateTimePicker m_DtpQueueTo = new DateTimePicker { Name = "m_DtpQueueTo", Format = DateTimePickerFormat.Short };
        /// <summary>
        /// The status column comes last because each row gets the agent's status text appended
        /// after the agent's own fields.
        /// </summary>
        private readonly ListView m_LsvQueue = NewListView("m_LsvQueue", "Patient name", "Patient ID", "Issued", "SOP instance UID", "Priority", "Retries", "Remote AE", "Status");

        private readonly ComboBox m_CmbStatistic = new ComboBox { Name = "m_CmbStatistic", DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly DateTimePicker m_DtpStatisticFrom = new DateTimePicker { Name = "m_DtpStatisticFrom", Format = DateTimePickerFormat.Short };
        private readonly DateTimePicker m_DtpStatisticTo = new DateTimePicker { Name = "m_DtpStatisticTo", Format = DateTimePickerFormat.Short };
        private readonly TextBox m_TxtStatisticFile = new TextBox { Name = "m_TxtStatisticFile" };
        // Mono's WebBrowser renders nothing, so the report's HTML is shown as text.
        private readonly TextBox m_TxtStatistic = new TextBox { Name = "m_TxtStatistic", Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false };

        private readonly TextBox m_TxtPrefixList = new TextBox { Name = "m_TxtPrefixList", Multiline = true, Height = 80 };
        private readonly ComboBox m_CmbDefaultPrefix = new ComboBox { Name = "m_CmbDefaultPrefix" };
        private readonly TextBox m_TxtInitialNumber = new TextBox { Name = "m_TxtInitialNumber" };
        private readonly TextBox m_TxtCurrentNumber = new TextBox { Name = "m_TxtCurrentNumber" };
        private readonly FlowLayoutPanel m_PnlProtocols = new FlowLayoutPanel { Name = "m_PnlProtocols", AutoScroll = true };

        #endregion

        #region Constructor

        public SystemScreen()
            : base("System")
        {
            // Added in m_UserLevels order so that SelectedIndex and the array index agree.
            m_CmbUserLevel.Items.AddRange(m_UserLevels);
            // Selecting a row copies that user into the fields, which the edit button then reads
            // back.
            m_LsvUsers.SelectedIndexChanged += (s, e) => ShowSelectedUser();
            AddTab("Users", m_LsvUsers,
                Caption("User ID"), m_TxtUserID, Caption("Name"), m_TxtUserName, Caption("Password"), m_TxtPassword, Caption("Level"), m_CmbUserLevel,
                NewButton("m_BtnAddUser", "Add user", BtnAddUser_Click),
                NewButton("m_BtnEditUser", "Save user", BtnEditUser_Click),
                NewButton("m_BtnDeleteUser", "Delete user", BtnDeleteUser_Click),
                NewButton("m_BtnLogon", "Log on", BtnLogon_Click),
                m_LblLogonUser);

            // The agent reports through these callbacks: the mode, the step, the start, the text
            // after which a save is expected, and the end. Each callback only rewrites a label.
            m_CalibrationAgent = new CalibrationAgent(
                mode => m_LblCalMode.Text = "Mode: " + mode,
                step => m_LblCalStep.Text = "Step: " + step,
                () => m_LblCalState.Text = "State: calibration began",
                text => m_LblCalState.Text = "State: " + text + ", save now",
                () => m_LblCalState.Text = "State: calibration ended");
            FlowLayoutPanel calibration = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown };
            calibration.Controls.AddRange(new Control[] { m_LblCalMode, m_LblCalStep, m_LblCalState, m_LblCalImage, m_LblCalDevice });
            // Every step goes through RunJob, so a BusinessException from the agent shows its
            // message and ends that step instead of leaving the click handler. Which step may
            // follow which is up to the agent.
            AddTab("Detector calibration", calibration,
                NewButton("m_BtnCalibrate", "Calibrate", (s, e) => RunJob(m_CalibrationAgent.Calibrate)),
                NewButton("m_BtnLoadCalMode", "Load mode", (s, e) => RunJob(m_CalibrationAgent.LoadCalibrationMode)),
                NewButton("m_BtnBeginCal", "Begin", (s, e) => RunJob(m_CalibrationAgent.Begin)),
                NewButton("m_BtnCalExpose", "Expose", (s, e) => RunJob(m_CalibrationAgent.GetImage)),
                NewButton("m_BtnCalAccept", "Accept", BtnCalAccept_Click),
                NewButton("m_BtnCalReject", "Reject", (s, e) => RunJob(m_CalibrationAgent.Reject)),
                NewButton("m_BtnCalNextStep", "Next step", (s, e) => RunJob(m_CalibrationAgent.GetNextStep)),
                NewButton("m_BtnCalSave", "Save", (s, e) => RunJob(m_CalibrationAgent.Save)),
                NewButton("m_BtnCalEnd", "End", (s, e) => RunJob(m_CalibrationAgent.End)));

            // Both queue buttons fill the same list with the same columns and clear it first, so
            // only one queue is shown at a time.
            AddTab("Queues", m_LsvQueue,
                Caption("From"), m_DtpQueueFrom, Caption("To"), m_DtpQueueTo,
                NewButton("m_BtnSendQueue", "Send queue", BtnSendQueue_Click),
                NewButton("m_BtnPrintQueue", "Print queue", BtnPrintQueue_Click));

            // QueryStatistic switches on this index: 0, and any index it does not list, gives
            // studies per day; 1 gives reject reasons; 2 gives body parts; 3 gives the X-ray book.
            // Keep the two in step.
            m_CmbStatistic.Items.AddRange(new object[] { "Studies per day", "Reject reasons", "Body parts", "X-ray book" });
            // Starts with a statistic chosen.
            m_CmbStatistic.SelectedIndex = 0;
            AddTab("Statistics", m_TxtStatistic,
                Caption("Statistic"), m_CmbStatistic, Caption("From"), m_DtpStatisticFrom, Caption("To"), m_DtpStatisticTo,
                NewButton("m_BtnShowStatistic", "Show", (s, e) => m_TxtStatistic.Text = QueryStatistic().ReadWebBrowserContent()),
                Caption("File"), m_TxtStatisticFile,
                NewButton("m_BtnWriteHtml", "Write HTML", (s, e) => WriteStatistic(false)),
                NewButton("m_BtnWriteExcel", "Write Excel", (s, e) => WriteStatistic(true)));

            AddTab("Emergency", m_PnlProtocols,
                Caption("Prefixes (one a line)"), m_TxtPrefixList, Caption("Default prefix"), m_CmbDefaultPrefix,
                Caption("Initial number"), m_TxtInitialNumber, Caption("Current number"), m_TxtCurrentNumber,
                NewButton("m_BtnEmergencyProtocols", "Protocols", BtnEmergencyProtocols_Click),
                NewButton("m_BtnSaveEmergency", "Save", BtnSaveEmergency_Click));

            // Brought to the front so it is docked last and fills what the title label leaves.
            Controls.Add(m_TabSystem);
            m_TabSystem.BringToFront();

            // Kept in a field so the Disposed handler can remove it by its MediatorName, which
            // stops device notifications reaching a disposed screen.
            m_Mediator = new SystemMediator(this);
            MyFacade.getInstance().RegisterCustomMediator(m_Mediator);
            Disposed += (s, e) => MyFacade.getInstance().RemoveCustomMediator(m_Mediator.MediatorName);
        }

        private static ListView NewListView(string name, params string[] columns)
        {
            // With MultiSelect off and full-row selection, SelectedUser sees at most one row.
            // HideSelection off keeps the chosen row visible while focus is in the fields.
            ListView list = new ListView { Name = name, View = System.Windows.Forms.View.Details, FullRowSelect = true, MultiSelect = false, HideSelection = false };
            foreach (string column in columns)
            {
                // Every column gets the same width of 140.
                list.Columns.Add(column, 140);
            }
            return list;
        }

        private static Label Caption(string text)
        {
            return new Label { Text = text, Height = 18 };
        }

        private static Button NewButton(string name, string text, EventHandler click)
        {
            Button button = new Button { Name = name, Text = text, Height = 34, FlatStyle = FlatStyle.Flat };
            button.Click += click;
            return button;
        }

        /// <summary>
        /// A tab with its main control and a column of the fields and buttons of its jobs.
        /// </summary>
        private void AddTab(string text, Control main, params Control[] tools)
        {
            // The page takes the screen's dark background.
            TabPage page = new TabPage(text) { BackColor = BackColor, ForeColor = Color.Black };
            // The column's text is white; AddTab forces every tool in it to 250 wide inside the
            // 280 width.
            FlowLayoutPanel column = new FlowLayoutPanel { Dock = DockStyle.Right, Width = 280, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true, ForeColor = Color.White };
            foreach (Control tool in tools)
            {
                tool.Width = 250;
                column.Controls.Add(tool);
            }
            // main is added before column, so column sits further back in z-order and is docked
            // first. main then fills the rest of the page.
            main.Dock = DockStyle.Fill;
            // Panels, here the calibration and protocol panels, get white text; list views and
            // text boxes get black text.
            main.ForeColor = main is Panel ? Color.White : Color.Black;
            page.Controls.Add(main);
            page.Controls.Add(column);
            m_TabSystem.TabPages.Add(page);
        }

        #endregion

        /// <summary>
        /// Each time the screen comes forward the users and the emergency settings are read again.
        /// </summary>
        public override void OnEnter(string fromScreen, object body)
        {
            base.OnEnter(fromScreen, body);
            // Users are reloaded on every entry, so changes made elsewhere show up here.
            LoadUsers();
            LoadEmergencySettings();
        }

        #region Users

        private void LoadUsers()
        {
            // Each row's Tag holds the user object itself. SelectedUser returns that instance,
            // which the edit handler changes and hands to UpdateUser.
            m_LsvUsers.Items.Clear();
            foreach (BELROREL_USER user in m_UserProxy.GetAllUsers())
            {
                m_LsvUsers.Items.Add(new ListViewItem(new[] { user.Userid, user.Username, user.Userlevel }) { Tag = user });
            }
            BELROREL_USER logon = WorkFlow.Instance.CurrentUser;
            // Empty after the label when no user is current.
            m_LblLogonUser.Text = "Logged on: " + (logon == null ? string.Empty : logon.Username);
        }

        private BELROREL_USER SelectedUser
        {
            // Null when no row is selected; the edit and delete handlers check for that.
            get { return m_LsvUsers.SelectedItems.Count == 0 ? null : (BELROREL_USER)m_LsvUsers.SelectedItems[0].Tag; }
        }

        private void ShowSelectedUser()
        {
            BELROREL_USER user = SelectedUser;
            if (user != null)
            {
                m_TxtUserID.Text = user.Userid;
                m_TxtUserName.Text = user.Username;
                // A stored level that is not in m_UserLevels gives -1, which clears the combo. The
                // edit handler then keeps the stored level.
                m_CmbUserLevel.SelectedIndex = Array.IndexOf(m_UserLevels, user.Userlevel);
                // Cleared so that a save without a typed password leaves the stored one unchanged.
                m_TxtPassword.Clear();
            }
        }

        /// <summary>
        /// A new user with its profile entry and its own settings folder, a copy of the default
        /// settings, as the manager account is created.
        /// </summary>
        private void BtnAddUser_Click(object sender, EventArgs e)
        {
            string userid = m_TxtUserID.Text.Trim();
            // An ID and a password are required; the name is optional.
            if (userid.Length == 0 || m_TxtPassword.TextLength == 0)
            {
                ShowMessage("System_MsgBox_UserEmpty");
                return;
            }
            // The name falls back to the ID. When no level is picked, the level is "T".
            BELROREL_USER user = new BELROREL_USER
            {
                Userid = userid,
                Username = m_TxtUserName.Text.Trim().Length == 0 ? userid : m_TxtUserName.Text.Trim(),
                Password = DES.EncryptString(m_TxtPassword.Text),
                Userlevel = m_CmbUserLevel.SelectedIndex < 0 ? "T" : m_UserLevels[m_CmbUserLevel.SelectedIndex]
            };
            // When AddUser returns false, nothing else is created: no profile and no folder.
            if (!m_UserProxy.AddUser(user))
            {
                ShowMessage("System_MsgBox_UserExist");
                return;
            }
            // The profile's ID, key and folder location are all the user ID.
            Profile profile = new Profile { ProfileID = userid, ProfileName = user.Username, Key = userid, Location = userid };
            ConfigManager.AddUserProfiles(profile);
            // The path is joined by plain concatenation, so AppConfigPath must end with a
            // separator.
            string userConfigFolder = WorkFlow.Instance.AppConfigPath + profile.Location;
            // A folder that already exists is left as it is, and no defaults are copied into it.
            if (!Directory.Exists(userConfigFolder))
            {
                Directory.CreateDirectory(userConfigFolder);
                // Only the top-level files of Default are copied, because Directory.GetFiles
                // without a search option does not descend into subfolders.
                foreach (string s in Directory.GetFiles(WorkFlow.Instance.AppConfigPath + "Default"))
                {
                    File.Copy(s, Path.Combine(userConfigFolder, Path.GetFileName(s)));
                }
            }
            Loggers.LogForWorkFlow.info(string.Format("Add user: {0}", userid), strLogSource);
            LoadUsers();
        }

        /// <summary>
        /// The selected user takes the name and level typed, and the password when one is typed.
        /// </summary>
        private void BtnEditUser_Click(object sender, EventArgs e)
        {
            BELROREL_USER user = SelectedUser;
            if (user == null)
            {
                ShowMessage("System_MsgBox_SelectUser");
                return;
            }
            // An empty name falls back to the ID. With no level selected, the stored level stays.
            user.Username = m_TxtUserName.Text.Trim().Length == 0 ? user.Userid : m_TxtUserName.Text.Trim();
            user.Userlevel = m_CmbUserLevel.SelectedIndex < 0 ? user.Userlevel : m_UserLevels[m_CmbUserLevel.SelectedIndex];
            // An empty password field keeps the stored password.
            if (m_TxtPassword.TextLength > 0)
            {
                user.Password = DES.EncryptString(m_TxtPassword.Text);
            }
            m_UserProxy.UpdateUser(user);
            // A user without a profile entry gets a new one built like the one from
            // BtnAddUser_Click before it is handed to UpdateUserProfiles.
            Profile profile = ConfigManager.Profiles[user.Userid] ?? new Profile { ProfileID = user.Userid, Key = user.Userid, Location = user.Userid };
            profile.ProfileName = user.Username;
            ConfigManager.UpdateUserProfiles(profile);
            Loggers.LogForWorkFlow.info(string.Format("Edit user: {0}", user.Userid), strLogSource);
            LoadUsers();
        }

        /// <summary>
        /// The selected user, its profile entry and its settings folder.
        /// </summary>
        private void BtnDeleteUser_Click(object sender, EventArgs e)
        {
            BELROREL_USER user = SelectedUser;
            if (user == null)
            {
                ShowMessage("System_MsgBox_SelectUser");
                return;
            }
            // Read before DeleteUserProfiles so that its Location is still known for removing the
            // folder.
            Profile profile = ConfigManager.Profiles[user.Userid];
            m_UserProxy.DeleteUser(user.Userid);
            ConfigManager.DeleteUserProfiles(user.Userid);
            if (profile != null && Directory.Exists(WorkFlow.Instance.AppConfigPath + profile.Location))
            {
                // Recursive: the whole settings folder goes, with everything in it.
                Directory.Delete(WorkFlow.Instance.AppConfigPath + profile.Location, true);
            }
            Loggers.LogForWorkFlow.info(string.Format("Delete user: {0}", user.Userid), strLogSource);
            LoadUsers();
        }

        /// <summary>
        /// Logs on the user of the typed ID when the typed password is the stored one: the user and
        /// its profile become the current ones, are kept for the next start and audited.
        /// </summary>
        private void BtnLogon_Click(object sender, EventArgs e)
        {
            BELROREL_USER user = m_UserProxy.GetUser(m_TxtUserID.Text.Trim());
            // Compares encrypted forms, so it relies on EncryptString giving the same text for the
            // same password. An unknown ID and a wrong password get the same message.
            if (user == null || user.Password != DES.EncryptString(m_TxtPassword.Text))
            {
                // Only the typed ID is logged.
                Loggers.LogForWorkFlow.warn(string.Format("Logon refused: {0}", m_TxtUserID.Text.Trim()), strLogSource);
                ShowMessage("System_MsgBox_WrongPassword");
                return;
            }
            // Set first; the save, the audit switch and the profile initialisation follow with
            // this user as current.
            WorkFlow.Instance.CurrentUser = user;
            WorkFlow.Instance.SaveLastLogonUserInfo();
            AuditAgent.Instance.SwitchLogonUser(user.Username);
            ConfigManager.InitProfile();
            // Cleared after a good logon, then the label is refreshed by LoadUsers.
            m_TxtPassword.Clear();
            LoadUsers();
        }

        #endregion

        #region Detector calibration

        private void BtnCalAccept_Click(object sender, EventArgs e)
        {
            RunJob(() =>
            {
                // The calibration info is stored only when the device has reported some since the
                // last accept. It is cleared after the save, so a second accept without a new
                // report stores nothing. If SaveParameter throws, RunJob stops the lambda before
                // the clear and before Accept.
                if (m_CalibInfo != null)
                {
                    m_CalibrationAgent.SaveParameter(m_CalibInfo, m_CalibExposure);
                    m_CalibInfo = null;
                }
                // Accept is called whether or not calibration info was stored.
                m_CalibrationAgent.Accept();
            });
        }

        /// <summary>
        /// What the device reports during a calibration (the mediator hands it over on the
        /// screen's thread).
        /// </summary>
        internal void OnDeviceNotification(string name, object body)
        {
            // Names not listed here are ignored.
            switch (name)
            {
                case HW_NotificationType.NT_UI_CALIBRATION_MODE_BELROREL_FCALEXP:
                    m_LblCalDevice.Text = "Device: exposure made, accept or reject it";
                    break;
                case HW_NotificationType.NT_UI_CALIBRATION_MODE_BELROREL_ACCEPT:
                    m_LblCalDevice.Text = "Device: exposure accepted";
                    break;
                case HW_NotificationType.NT_UI_CALIBRATION_MODE_BELROREL_REJECTACCEPTED:
                    // The body is shown as it came, through string concatenation.
                    m_LblCalDevice.Text = "Device: " + body;
                    break;
                case HW_NotificationType.NT_PANEL_INFO_BELROREL_PANEL_CALIB_INFO:
                    // A body of any other type leaves null here, so the next accept stores
                    // nothing.
                    m_CalibInfo = body as BELROREL_CALIB_INFO;
                    break;
                case HW_NotificationType.NT_PANEL_INFO_CALIBRATION_DATA_LEVEL:
                    // A direct cast: this message has to carry a BELROREL_IMAGE_INFO body.
                    BELROREL_IMAGE_INFO image = (BELROREL_IMAGE_INFO)body;
                    m_LblCalImage.Text = string.Format("Image: {0} x {1}, {2} bits, type {3}", image.nWidth, image.nHeight, image.nBits, image.nimageType);
                    break;
                case HW_NotificationType.NT_POST_DOSE_PARAM_GEN_PD_KVP:
                    // The bodies of the three exposure messages are kept as text. A null body
                    // would throw at ToString.
                    m_CalibExposure[0] = body.ToString();
                    break;
                case HW_NotificationType.NT_POST_DOSE_PARAM_GEN_PD_MA:
                    m_CalibExposure[1] = body.ToString();
                    break;
                case HW_NotificationType.NT_POST_DOSE_PARAM_GEN_PD_MS:
                    m_CalibExposure[2] = body.ToString();
                    break;
            }
        }

        #endregion

        #region Queues

        private BELROREL_WORKLIST_QUERY_CRITERIA QueueCriteria()
        {
            // The span runs from midnight of the From day to 23:59:59 of the To day. For example,
            // From day D and To day D+2 give D 00:00:00 to D+2 23:59:59. A From later than To
            // gives a start after the end.
            return new BELROREL_WORKLIST_QUERY_CRITERIA { AdmittingTimeStart = m_DtpQueueFrom.Value.Date, AdmittingTimeEnd = m_DtpQueueTo.Value.Date.AddDays(1).AddSeconds(-1) };
        }

        private void BtnSendQueue_Click(object sender, EventArgs e)
        {
            m_LsvQueue.Items.Clear();
            // Each row is the agent's text for the item, with its status text appended.
            foreach (BELROREL_SENDFILE_QUEUE_ITEM item in QueueAgent.Instance.QuerySendQueueItems(QueueCriteria()))
            {
                List<string> row = QueueAgent.Instance.GetSendQueueItem(item);
                row.Add(QueueAgent.Instance.GetSendStatus(item.strQueueStatus));
                m_LsvQueue.Items.Add(new ListViewItem(row.ToArray()));
            }
        }

        private void BtnPrintQueue_Click(object sender, EventArgs e)
        {
            m_LsvQueue.Items.Clear();
            foreach (BELROREL_PRINT_QUEUE_ITEM item in QueueAgent.Instance.QueryPrintQueueItems(QueueCriteria()))
            {
                List<string> row = QueueAgent.Instance.GetPrintQueueItem(item);
                row.Add(QueueAgent.Instance.GetPrintStatus(item.strQueueStatus));
                m_LsvQueue.Items.Add(new ListViewItem(row.ToArray()));
            }
        }

        #endregion

        #region Statistics

        /// <summary>
        /// The chosen statistic of the span, written as the statistic source beside the other
        /// temporary files, with the report sheets of the settings.
        /// </summary>
        private StatisticAgent QueryStatistic()
        {
            // Same span rule as QueueCriteria.
            BELROREL_STATISTIC_WORKINFO_QUERY span = new BELROREL_STATISTIC_WORKINFO_QUERY { StartTime = m_DtpStatisticFrom.Value.Date, EndTime = m_DtpStatisticTo.Value.Date.AddDays(1).AddSeconds(-1) };
            // Makes sure the temporary folder exists; this does nothing when it is already there.
            Directory.CreateDirectory(WorkFlow.Instance.AppSysTempPath);
            // Every statistic is written to the same file name, so each query replaces the last
            // source.
            string source = string.Format("{0}Statistic.xml", WorkFlow.Instance.AppSysTempPath);
            switch (m_CmbStatistic.SelectedIndex)
            {
                case 1:
                    ObjectXMLSerializer<List<BELROREL_STATISTIC_REJECTREASON>>.Save(m_ReportsProxy.GetStatisticRejectReason(span), source);
                    break;
                case 2:
                    ObjectXMLSerializer<List<BELROREL_STATISTIC_BODYPART>>.Save(m_ReportsProxy.GetStatisticBodyPart(span), source);
                    break;
                case 3:
                    BELROREL_STATISTIC_XRAYBOOKINFO_QUERY book = new BELROREL_STATISTIC_XRAYBOOKINFO_QUERY { StartTime = span.StartTime, EndTime = span.EndTime };
                    ObjectXMLSerializer<List<BELROREL_STATISTIC_XRAYBOOKINFO>>.Save(m_ReportsProxy.GetStatisticXRayBookInfo(book), source);
                    break;
                default:
                    ObjectXMLSerializer<List<BELROREL_STATISTIC_WORKINFO>>.Save(m_ReportsProxy.GetStatisticWorkInfo(span), source);
                    break;
            }
            // A new agent on each call, with the HTML and Excel style sheets from the settings
            // folder.
            return new StatisticAgent(source, WorkFlow.Instance.AppConfigPath + "Statistic.xsl", WorkFlow.Instance.AppConfigPath + "StatisticExcel.xsl");
        }

        private void WriteStatistic(bool excel)
        {
            string file = m_TxtStatisticFile.Text.Trim();
            // A file name is required before anything is queried.
            if (file.Length == 0)
            {
                ShowMessage("System_MsgBox_StatisticFile_Empty");
                return;
            }
            // The statistic is queried again here, so the file holds the current choice and span,
            // not necessarily what was last shown.
            StatisticAgent agent = QueryStatistic();
            if (excel)
            {
                agent.WriteExcel(file);
            }
            else
            {
                agent.WriteHtml(file);
            }
            // The shown text follows the file just written.
            m_TxtStatistic.Text = agent.ReadWebBrowserContent();
        }

        #endregion

        #region Emergency settings

        private void LoadEmergencySettings()
        {
            string[] prefixes = EmergencySettingsAgent.LoadPrefixList();
            m_TxtPrefixList.Lines = prefixes;
            m_CmbDefaultPrefix.Items.Clear();
            // The prefix list also feeds the default prefix choices. The combo allows free text,
            // so a default outside the list still shows.
            m_CmbDefaultPrefix.Items.AddRange(prefixes);
            m_CmbDefaultPrefix.Text = EmergencySettingsAgent.LoadDefaultPrefix();
            m_TxtInitialNumber.Text = EmergencySettingsAgent.LoadInitialNumber();
            m_TxtCurrentNumber.Text = EmergencySettingsAgent.LoadCurrentNumber();
            ShowProtocols(EmergencySettingsAgent.LoadProtocol());
        }

        private void ShowProtocols(Control[] viewers)
        {
            m_PnlProtocols.Controls.Clear();
            m_PnlProtocols.Controls.AddRange(viewers);
        }

        /// <summary>
        /// The protocols picked in the add-protocol dialog become the emergency protocols.
        /// </summary>
        private void BtnEmergencyProtocols_Click(object sender, EventArgs e)
        {
            using (var dialog = new Standard.FrmAddProtocol())
            {
                // Runs only when the dialog accepts a list. The list is saved first and the panel
                // is then rebuilt from it.
                dialog.OnProtocolAccepted += list =>
                {
                    EmergencySettingsAgent.SaveProtocol(list);
                    ShowProtocols(EmergencySettingsAgent.LoadProtocol(list));
                };
                dialog.ShowDialog(this);
            }
        }

        private void BtnSaveEmergency_Click(object sender, EventArgs e)
        {
            // Lines are trimmed, and empty lines dropped, before they are saved.
            string[] prefixes = m_TxtPrefixList.Lines.Select(p => p.Trim()).Where(p => p.Length > 0).ToArray();
            EmergencySettingsAgent.SavePrefixList(prefixes);
            EmergencySettingsAgent.SaveDefaultPrefix(m_CmbDefaultPrefix.Text.Trim());
            EmergencySettingsAgent.SaveInitialNumber(m_TxtInitialNumber.Text.Trim());
            EmergencySettingsAgent.SaveCurrentNumber(m_TxtCurrentNumber.Text.Trim());
            // Commit follows all four saves. The reload after it shows the fields as stored, with
            // the trimmed prefixes.
            EmergencySettingsAgent.Commit();
            LoadEmergencySettings();
        }

        #endregion
    }

    /// <summary>
    /// Hands what the device reports during a detector calibration (the calibration mode
    /// messages, the calibration info and image, the exposure values) to the screen on its thread.
    /// </summary>
    internal class SystemMediator : Mediator
    {
        /// <summary>
        /// new hides the base NAME; this is the name handed to the base constructor.
        /// </summary>
        public new const string NAME = "SystemMediator";

        public SystemMediator(SystemScreen screen)
            : base(NAME, screen)
        {
        }

        public override IList<string> ListNotificationInterests()
        {
            // The same names as the cases of SystemScreen.OnDeviceNotification; keep the two in
            // step.
            return new List<string>
            {
                HW_NotificationType.NT_UI_CALIBRATION_MODE_BELROREL_FCALEXP,
                HW_NotificationType.NT_UI_CALIBRATION_MODE_BELROREL_ACCEPT,
                HW_NotificationType.NT_UI_CALIBRATION_MODE_BELROREL_REJECTACCEPTED,
                HW_NotificationType.NT_PANEL_INFO_BELROREL_PANEL_CALIB_INFO,
                HW_NotificationType.NT_PANEL_INFO_CALIBRATION_DATA_LEVEL,
                HW_NotificationType.NT_POST_DOSE_PARAM_GEN_PD_KVP,
                HW_NotificationType.NT_POST_DOSE_PARAM_GEN_PD_MA,
                HW_NotificationType.NT_POST_DOSE_PARAM_GEN_PD_MS
            };
        }

        public override void HandleNotification(INotification notification)
        {
            SystemScreen screen = (SystemScreen)ViewComponent;
            // Invoke runs OnDeviceNotification on the screen's thread with the notification's name
            // and body, since the labels may only be changed there.
            CommonMethods.Instance.Invoke(screen, screen.OnDeviceNotification, notification.Name, notification.Body);
        }
    }
}
