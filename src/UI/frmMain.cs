/*
 * Builds the console's main window. Navigation buttons and menu items lead to SwitchTo, which asks
 * MessageExchange for the step from the current state. The status-bar labels are fed by the
 * CommonMessageAgent callbacks set up in OnLoad. These updates go through SetText and
 * SetForeColor, which post them to the label's thread and drop them when the label has no handle
 * or is disposed. The state label is refreshed on each MDI child activation, and the warning
 * button reuses a single warning window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Belrorel.Library.DataModel.XmlEntity;
using Belrorel.Library.MiniControl;

namespace Belrorel.Library.MVC.UI
{
    /// <summary>
    /// The main window: an MDI parent with the navigation bar on top, the screens (frmChild) in
    /// the middle and the CommonMessageAgent status bar at the bottom.
    /// </summary>
    public class frmMain : Form
    {
        private const string strLogSource = "frmMain";
        private readonly FlowLayoutPanel m_PnlNavigate = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 56, BackColor = Color.FromArgb(32, 32, 32) };
        private readonly Panel m_PnlStatus = new Panel { Dock = DockStyle.Bottom, BackColor = Color.FromArgb(32, 32, 32), ForeColor = Color.White };
        private readonly Label m_LblTime = new Label { Dock = DockStyle.Right, Width = 120, TextAlign = ContentAlignment.MiddleCenter };
        private readonly Label m_LblNetwork = new Label { Dock = DockStyle.Right, Width = 160, TextAlign = ContentAlignment.MiddleCenter };
        private readonly Label m_LblDiskSpace = new Label { Dock = DockStyle.Right, Width = 240, TextAlign = ContentAlignment.MiddleCenter };
        private readonly Label m_LblState = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft };
        private readonly MiniButton m_BtnWarningError = new MiniButton { Name = "m_BtnWarningError", Dock = DockStyle.Left, Width = 120, FlatStyle = FlatStyle.Flat };
        private CommonMessageAgent m_CommonMessageAgent;
        private FrmWarningError m_FrmWarningError;

        public frmMain()
        {
            // Every caption is looked up by key in this resource set.
            AppSettingClass dr = ConfigManager.DROCUMResource;
            Text = "X-ray Console";
            IsMdiContainer = true;
            WindowState = FormWindowState.Maximized;
            MinimumSize = new Size(1024, 700);
            m_PnlStatus.Height = WorkFlow.Instance.CommonMessageFormHeight;
            m_BtnWarningError.Text = dr["CommonMessage_Btn_WarningError"];
            m_BtnWarningError.Click += (s, e) => ShowWarningError();
            // Docking runs from the last added control back to the first. The button takes the
            // left edge, then Time, Network and Disk take the right edge from outside inward, and
            // the state label fills what is left.
            m_PnlStatus.Controls.AddRange(new Control[] { m_LblState, m_LblDiskSpace, m_LblNetwork, m_LblTime, m_BtnWarningError });

            AddNavigateButton(dr["Navigate_Btn_System"], "System");
            // With more than one screen the button opens a menu. The exit button below has no
            // screens, so its only click handler is the Close added after it.
            AddNavigateButton(dr["Navigate_Btn_Work"], "NewPatient", "Local", "Worklist", "Remote");
            AddNavigateButton(dr["Navigate_Btn_Exam"], "Exam");
            AddNavigateButton(dr["Navigate_Btn_Process"], "Process");
            AddNavigateButton(dr["Navigate_Btn_Stitch"], "Stitch");
            AddNavigateButton(dr["Navigate_Btn_Output"], "Review", "Print");
            MiniButton exit = AddNavigateButton(dr["Navigate_Btn_Exit"]);
            exit.Click += (s, e) => Close();

            Controls.Add(m_PnlNavigate);
            Controls.Add(m_PnlStatus);
        }

        /// <summary>
        /// The screen in front, the owner of the dialogs that the agents raise.
        /// </summary>
        public static Form CurrentChildForm
        {
            // Null when there is no main form or no active child.
            get { return WorkFlow.MainForm == null ? null : WorkFlow.MainForm.ActiveMdiChild; }
        }

        /// <summary>
        /// Takes a screen in as a borderless MDI child filling the client area.
        /// </summary>
        public void ShowPanel(frmChild child)
        {
            // MdiParent is set before Show so the screen opens inside the main window and not as a
            // separate window.
            child.MdiParent = this;
            child.Dock = DockStyle.Fill;
            child.Show();
            Loggers.LogForWorkFlow.info(string.Format("Screen loaded: {0}", child.Text), strLogSource);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The three callbacks may come from any thread; each goes through SetText, so a value
            // that arrives before a label has a handle is lost.
            m_CommonMessageAgent = new CommonMessageAgent(this,
                time => SetText(m_LblTime, time),
                connected => SetText(m_LblNetwork, connected ? "Network: OK" : "Network: --"),
                disk => SetText(m_LblDiskSpace, string.Format("Free: {0} ({1})", disk.TotalFreeSpace, disk.DiskSpaceStatus)));
            // The label stays red until DiskSpaceResumedNormal puts back the status panel's own
            // colour.
            m_CommonMessageAgent.DiskSpaceRunOut += space => SetForeColor(m_LblDiskSpace, Color.Red);
            m_CommonMessageAgent.DiskSpaceResumedNormal += () => SetForeColor(m_LblDiskSpace, m_PnlStatus.ForeColor);
            m_CommonMessageAgent.Initialize();
        }

        protected override void OnMdiChildActivate(EventArgs e)
        {
            base.OnMdiChildActivate(e);
            // Shows the state as it is when the child becomes active. WorkflowPlugin sets it
            // before calling Activate.
            m_LblState.Text = "  " + WorkFlow.CurrentState;
        }

        /// <summary>
        /// A button that switches to its one screen, or opens a menu of its screens.
        /// </summary>
        private MiniButton AddNavigateButton(string text, params string[] screens)
        {
            // The Name is built from the shown caption, so two buttons with the same caption get
            // the same Name.
            var button = new MiniButton { Text = text, Width = 120, Height = 48, FlatStyle = FlatStyle.Flat, ForeColor = Color.White, Name = "m_BtnNavigate" + text };
            // With no screens the button gets no navigation handler at all.
            if (screens.Length == 1)
            {
                button.Click += (s, e) => SwitchTo(screens[0]);
            }
            else if (screens.Length > 1)
            {
                var menu = new ContextMenuStrip();
                foreach (string screen in screens)
                {
                    string target = screen;
                    // Each item's handler captures its own copy of the screen name.
                    menu.Items.Add(target, null, (s, e) => SwitchTo(target));
                }
                // The menu opens just below the button, lined up with its left edge.
                button.Click += (s, e) => menu.Show(button, new Point(0, button.Height));
            }
            m_PnlNavigate.Controls.Add(button);
            return button;
        }

        /// <summary>
        /// The warning window (one at a time; it registers its mediator while it is open) with the
        /// errors, warnings and output warnings logged today.
        /// </summary>
        private void ShowWarningError()
        {
            // Only one warning window at a time: an open one is brought forward, and one that has
            // been closed (disposed) is replaced. Show(this) makes the main window its owner.
            if (m_FrmWarningError == null || m_FrmWarningError.IsDisposed)
            {
                m_FrmWarningError = new FrmWarningError(ConfigManager.DROCUMResource["CommonMessage_Lbl_WarningError"]);
                m_FrmWarningError.Show(this);
            }
            m_FrmWarningError.Activate();
            // Sent on every click, so a window that is already open also gets the current text:
            // error, warning and output warning content joined in that order.
            MyFacade.getInstance().SendNotification("NT_WarningError", m_CommonMessageAgent.GetErrorLogContent()
                + m_CommonMessageAgent.GetWarningLogContent() + m_CommonMessageAgent.GetOutputWarningLogContent());
        }

        private void SwitchTo(string screen)
        {
            // Clicking the screen that is already current does nothing; the comparison ignores
            // case.
            if (!string.Equals(WorkFlow.CurrentState, screen, StringComparison.OrdinalIgnoreCase))
            {
                MessageExchange.NextStep(WorkFlow.CurrentState, screen);
            }
        }

        private void SetText(Label label, string text)
        {
            if (!label.IsHandleCreated || label.IsDisposed)
            {
                return;
            }
            // BeginInvoke queues the change and returns at once, so it is usable from the agent's
            // threads as well as from the UI thread.
            label.BeginInvoke(new Action(() => label.Text = text));
        }

        /// <summary>
        /// As SetText, for the colour: the disk part is red while the free space is below the
        /// prompt threshold.
        /// </summary>
        private void SetForeColor(Label label, Color color)
        {
            if (!label.IsHandleCreated || label.IsDisposed)
            {
                return;
            }
            // Queued in the same way as SetText, and dropped under the same conditions.
            label.BeginInvoke(new Action(() => label.ForeColor = color));
        }
    }
}
