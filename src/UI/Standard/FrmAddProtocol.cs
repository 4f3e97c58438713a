/*
 * Runs a borderless, topmost form for picking examination protocols. Choosing a body part on the
 * cartoon figure loads candidate protocols into the selection set, and choosing one there adds it
 * to the result set. The constructor picks the mode from the go-to-exam callback: without it only
 * OK and Cancel show; with it the Exam button appears and OK is labelled Back. OK and Exam pass
 * the result list to OnProtocolAccepted subscribers. A watchdog flag is set while the form is open
 * and cleared when it closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Belrorel.Library.DataModel;
using Belrorel.Library.DataModel.XmlEntity;
using Belrorel.Library.DataModel.XmlEntity.Protocol;
using Belrorel.Library.MiniControl;
using Thread = System.Threading.Thread;

namespace Belrorel.Library.MVC.UI.Standard
{
    public class FrmAddProtocol : MiniForm
    {
        #region Field

        /// <summary>
        /// Set only when a callback is passed to the constructor, which is also the only case where
        /// the Exam button is shown; a non-null return starts the move to the exam step.
        /// </summary>
        public Func<BELROREL_EXAM_PARAMETER> GoToExamDelegate;
        private readonly AppSettingClass _dr;

        private readonly MiniSelectedSet _selectSet;
        private readonly MiniResultSet _resultSet;
        private readonly CartoonVirtualMan _virtualMan;
        private readonly BELROREL_WORK _work;

        private IContainer components = null;
        private MiniTableLayoutPanel m_TlpMain;
        private MiniLabel m_LblTitle;
        private MiniTableLayoutPanel m_TlpBottom;
        private MiniButton m_BtnOK;
        private MiniButton m_BtnCancel;
        private MiniTableLayoutPanel m_TlpTopNavigate;
        private MiniButton m_BtnExam;
        private MiniPanel m_PnlVirtualMan;
        private MiniLabel m_LblSeperator;
        /// <summary>
        /// Raised with the result list just before OK or Exam closes the form or changes step.
        /// </summary>
        public event Action<List<BELROREL_PROTOCOL_INFO>> OnProtocolAccepted;
        #endregion

        #region Constructor

        public FrmAddProtocol(BELROREL_WORK work = null, Func<BELROREL_EXAM_PARAMETER> gotoexamdelegate = null)
        {
            InitializeComponent();

            _dr = ConfigManager.DROCUMResource;
            LoadResource();

            _resultSet = new MiniResultSet
            {
                Dock = DockStyle.Fill
            };
            m_TlpMain.Controls.Add(_resultSet, 1, 3);

            _selectSet = new MiniSelectedSet
            {
                Dock = DockStyle.Fill
            };
            m_TlpMain.Controls.Add(_selectSet, 1, 1);

            _selectSet.OnSelectProtocol += obj => _resultSet.LoadProtocol(obj);
            // Replaces the result list with one protocol built from the work's performed code,
            // meaning and Reserve1; _work is read when the event fires, after the constructor has
            // assigned it below.
            _selectSet.RisCodeMappingCompleted += () =>
            {
                NameDescription vd = new NameDescription();
                vd.strProcedureCode = _work.PerformedProtocolCodeValue;
                vd.strDescription = _work.PerformedProtocolCodeMeaning;
                vd.strProcedureType = _work.Reserve1;
                _resultSet.ClearProtocol();
                _resultSet.LoadProtocol(vd);
            };
            _virtualMan = new CartoonVirtualMan
            {
                Dock = DockStyle.Fill
            };
            _virtualMan.OnSelectBodyPart += obj => _selectSet.LoadProtocol(obj);

            if (gotoexamdelegate == null)
            {
                m_BtnExam.Visible = false;
                m_BtnOK.Text = _dr["MsgBox_Ok"];
                _virtualMan.SetAdvancedStatus(true);
            }
            else
            {
                this.GoToExamDelegate = gotoexamdelegate;
                m_BtnExam.Visible = true;
                m_BtnExam.Text = _dr["Work_Btn_Exam"];
                m_BtnOK.Text = _dr["NewPatient_Btn_Back"];
                _virtualMan.SetAdvancedStatus(false);
            }

            m_PnlVirtualMan.Controls.Add(_virtualMan);
            _work = work;


            // Reset in FrmAddProtocol_FormClosing, so the flag stays true only while this form is
            // open.
            DogMoniterTask.Instance.IsInAddProtocol = true;

            TopMost = true;
        }
        #endregion

        /// <summary>
        /// Passes the current work and the visibility flag to the selection set.
        /// </summary>
        public void SetRisCodeMappingStatus(bool visible)
        {
            if (_selectSet != null)
            {
                _selectSet.SetRisCodeMappingStatus(_work, visible);
            }
        }

        #region Load
        /// <summary>
        /// Initializes the figure on the first Shown event rather than in the constructor.
        /// </summary>
        private void FrmAddProtocol_Shown(object sender, EventArgs e)
        {
            _virtualMan.Initialize();
        }

        private void LoadResource()
        {
            m_LblTitle.Text = _dr["VirtualMan_Btn_AddProtocol"];
            m_BtnCancel.Text = _dr["MsgBox_Cancel"];
        }
        #endregion

        private void BtnExam_Click(object sender, EventArgs e)
        {
            // Without the license or dog check passing, nothing is handed over and the form stays
            // open.
            if (!WorkFlow.Instance.bAllowToActualExposeMode)
            {
                MessageBox.Show(_dr["CheckLicense_DogCheck_ExpiredOrError"], _dr["MessageBox_DROC_Alert"]);
                return;
            }

            var list = _resultSet.GetProtocolList();
            if (list == null || list.Count == 0)
            {
                MsgBox.ShowOk(this, _dr["NewPatient_MsgBox_VirtualMan_Empty"], "", _dr["MsgBox_Ok"]);
                return;
            }

            if (OnProtocolAccepted != null)
                OnProtocolAccepted(list);

            // A null result means no step change, so the form only closes; FormClosing still
            // clears the list.
            var nextStateData = GoToExamDelegate();
            if (nextStateData != null)
            {
                BusinessLogic.WriteSysLog(BusinessLogic.GetSysLog("02060009", "On NewPatient to Exam", "On NewPatient to Exam", null, null, null));
                MessageExchange.NextStep("NewPatient", "Exam", nextStateData);

                // Polls every 100 ms until the workflow reaches "Exam" or the form is disposed,
                // then closes through BeginInvoke so Close runs on the UI thread; as a background
                // thread it does not keep the process alive.
                new Thread(() => { while (WorkFlow.CurrentState != "Exam" && !this.IsDisposed) { Thread.Sleep(100); } if (!this.IsDisposed) this.BeginInvoke(new Action(this.Close)); }) { IsBackground = true }.Start();
            }
            else
            {
                this.Close();
            }
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            var list = _resultSet.GetProtocolList();
            if (list == null || list.Count == 0)
            {
                MsgBox.ShowOk(this, _dr["NewPatient_MsgBox_VirtualMan_Empty"], "", _dr["MsgBox_Ok"]);
                return;
            }

            if (OnProtocolAccepted != null)
                OnProtocolAccepted(list);

            // Cleared after subscribers get the list; FormClosing clears it again.
            _resultSet.ClearProtocol();
            Close();
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            _resultSet.ClearProtocol();
            Close();
        }

        /// <summary>
        /// Every close path ends here, including Exam's delayed close, so the watchdog flag and
        /// result list are reset once per close.
        /// </summary>
        private void FrmAddProtocol_FormClosing(object sender, FormClosingEventArgs e)
        {
            DogMoniterTask.Instance.IsInAddProtocol = false;

            _resultSet.ClearProtocol();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Main grid: a 360 px figure column and a column for the rest; rows are title 60 px,
        /// selection 50%, separator 10 px, result 50%, buttons 60 px. The figure panel spans rows 1
        /// to 3, and the constructor places the selection and result sets in column 1, rows 1 and
        /// 3.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_TlpMain = new MiniTableLayoutPanel();
            this.m_TlpBottom = new MiniTableLayoutPanel();
            this.m_BtnCancel = new MiniButton();
            this.m_BtnOK = new MiniButton();
            this.m_BtnExam = new MiniButton();
            this.m_TlpTopNavigate = new MiniTableLayoutPanel();
            this.m_LblTitle = new MiniLabel();
            this.m_PnlVirtualMan = new MiniPanel();
            this.m_LblSeperator = new MiniLabel();
            this.m_TlpMain.SuspendLayout();
            this.m_TlpBottom.SuspendLayout();
            this.m_TlpTopNavigate.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_TlpMain
            // 
            this.m_TlpMain.AutoConfig = true;
            this.m_TlpMain.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229)))));
            this.m_TlpMain.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_TlpMain.ColumnCount = 2;
            this.m_TlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 360F));
            this.m_TlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_TlpMain.Controls.Add(this.m_TlpBottom, 0, 4);
            this.m_TlpMain.Controls.Add(this.m_TlpTopNavigate, 0, 0);
            this.m_TlpMain.Controls.Add(this.m_PnlVirtualMan, 0, 1);
            this.m_TlpMain.Controls.Add(this.m_LblSeperator, 1, 2);
            this.m_TlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_TlpMain.Location = new System.Drawing.Point(0, 0);
            this.m_TlpMain.Margin = new System.Windows.Forms.Padding(0);
            this.m_TlpMain.Name = "m_TlpMain";
            this.m_TlpMain.RowCount = 5;
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.m_TlpMain.Size = new System.Drawing.Size(1280, 788);
            this.m_TlpMain.TabIndex = 0;
            // 
            // m_TlpBottom
            // 
            this.m_TlpBottom.AutoConfig = true;
            this.m_TlpBottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(175)))), ((int)(((byte)(176)))), ((int)(((byte)(179)))));
            this.m_TlpBottom.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_TlpBottom.ColumnCount = 7;
            this.m_TlpMain.SetColumnSpan(this.m_TlpBottom, 2);
            this.m_TlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.m_TlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.m_TlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.m_TlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.m_TlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.m_TlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.m_TlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.m_TlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.m_TlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.m_TlpBottom.Controls.Add(this.m_BtnCancel, 5, 0);
            this.m_TlpBottom.Controls.Add(this.m_BtnOK, 1, 0);
            this.m_TlpBottom.Controls.Add(this.m_BtnExam, 3, 0);
            this.m_TlpBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_TlpBottom.Location = new System.Drawing.Point(0, 728);
            this.m_TlpBottom.Margin = new System.Windows.Forms.Padding(0);
            this.m_TlpBottom.Name = "m_TlpBottom";
            this.m_TlpBottom.RowCount = 1;
            this.m_TlpBottom.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_TlpBottom.Size = new System.Drawing.Size(1280, 60);
            this.m_TlpBottom.TabIndex = 9;
            // 
            // m_BtnCancel
            // 
            this.m_BtnCancel.AutoConfig = true;
            this.m_BtnCancel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_BtnCancel.EnableTimer = false;
            this.m_BtnCancel.FlatAppearance.BorderSize = 0;
            this.m_BtnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnCancel.Hot = false;
            this.m_BtnCancel.Location = new System.Drawing.Point(791, 8);
            this.m_BtnCancel.LockHot = true;
            this.m_BtnCancel.Margin = new System.Windows.Forms.Padding(3, 8, 3, 8);
            this.m_BtnCancel.MaxTimerInterval = 200;
            this.m_BtnCancel.MinTimerInterval = 50;
            this.m_BtnCancel.Name = "m_BtnCancel";
            this.m_BtnCancel.Size = new System.Drawing.Size(94, 44);
            this.m_BtnCancel.TabIndex = 1;
            this.m_BtnCancel.Text = "Cancel";
            this.m_BtnCancel.UseVisualStyleBackColor = true;
            this.m_BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // m_BtnOK
            // 
            this.m_BtnOK.AutoConfig = true;
            this.m_BtnOK.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_BtnOK.EnableTimer = false;
            this.m_BtnOK.FlatAppearance.BorderSize = 0;
            this.m_BtnOK.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnOK.Hot = false;
            this.m_BtnOK.Location = new System.Drawing.Point(395, 8);
            this.m_BtnOK.LockHot = true;
            this.m_BtnOK.Margin = new System.Windows.Forms.Padding(3, 8, 3, 8);
            this.m_BtnOK.MaxTimerInterval = 200;
            this.m_BtnOK.MinTimerInterval = 50;
            this.m_BtnOK.Name = "m_BtnOK";
            this.m_BtnOK.Size = new System.Drawing.Size(94, 44);
            this.m_BtnOK.TabIndex = 0;
            this.m_BtnOK.Text = "Back";
            this.m_BtnOK.UseVisualStyleBackColor = true;
            this.m_BtnOK.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // m_BtnExam
            // 
            this.m_BtnExam.AutoConfig = true;
            this.m_BtnExam.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_BtnExam.EnableTimer = false;
            this.m_BtnExam.FlatAppearance.BorderSize = 0;
            this.m_BtnExam.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnExam.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnExam.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnExam.Hot = false;
            this.m_BtnExam.Location = new System.Drawing.Point(593, 8);
            this.m_BtnExam.LockHot = true;
            this.m_BtnExam.Margin = new System.Windows.Forms.Padding(3, 8, 3, 8);
            this.m_BtnExam.MaxTimerInterval = 200;
            this.m_BtnExam.MinTimerInterval = 50;
            this.m_BtnExam.Name = "m_BtnExam";
            this.m_BtnExam.Size = new System.Drawing.Size(94, 44);
            this.m_BtnExam.TabIndex = 0;
            this.m_BtnExam.Text = "Exam";
            this.m_BtnExam.UseVisualStyleBackColor = true;
            this.m_BtnExam.Click += new System.EventHandler(this.BtnExam_Click);
            // 
            // m_TlpTopNavigate
            // 
            this.m_TlpTopNavigate.AutoConfig = true;
            this.m_TlpTopNavigate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(175)))), ((int)(((byte)(176)))), ((int)(((byte)(179)))));
            this.m_TlpTopNavigate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_TlpTopNavigate.ColumnCount = 1;
            this.m_TlpMain.SetColumnSpan(this.m_TlpTopNavigate, 2);
            this.m_TlpTopNavigate.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_TlpTopNavigate.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.m_TlpTopNavigate.Controls.Add(this.m_LblTitle, 0, 0);
            this.m_TlpTopNavigate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_TlpTopNavigate.Location = new System.Drawing.Point(0, 0);
            this.m_TlpTopNavigate.Margin = new System.Windows.Forms.Padding(0);
            this.m_TlpTopNavigate.Name = "m_TlpTopNavigate";
            this.m_TlpTopNavigate.RowCount = 1;
            this.m_TlpTopNavigate.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_TlpTopNavigate.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.m_TlpTopNavigate.Size = new System.Drawing.Size(1280, 60);
            this.m_TlpTopNavigate.TabIndex = 10;
            // 
            // m_LblTitle
            // 
            this.m_LblTitle.AutoConfig = true;
            this.m_LblTitle.AutoShrinkFontSize = false;
            this.m_LblTitle.AutoSize = true;
            this.m_LblTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.m_LblTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_LblTitle.Font = new System.Drawing.Font("Arial", 12F);
            this.m_LblTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.m_LblTitle.Location = new System.Drawing.Point(10, 0);
            this.m_LblTitle.Margin = new System.Windows.Forms.Padding(10, 0, 3, 0);
            this.m_LblTitle.Name = "m_LblTitle";
            this.m_LblTitle.Size = new System.Drawing.Size(1267, 60);
            this.m_LblTitle.TabIndex = 0;
            this.m_LblTitle.Text = "Add Protocol";
            this.m_LblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_PnlVirtualMan
            // 
            this.m_PnlVirtualMan.AutoConfig = true;
            this.m_PnlVirtualMan.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_PnlVirtualMan.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_PnlVirtualMan.Location = new System.Drawing.Point(3, 63);
            this.m_PnlVirtualMan.Name = "m_PnlVirtualMan";
            this.m_TlpMain.SetRowSpan(this.m_PnlVirtualMan, 3);
            this.m_PnlVirtualMan.Size = new System.Drawing.Size(354, 662);
            this.m_PnlVirtualMan.TabIndex = 11;
            // 
            // m_LblSeperator
            // 
            this.m_LblSeperator.AutoConfig = true;
            this.m_LblSeperator.AutoShrinkFontSize = false;
            this.m_LblSeperator.AutoSize = true;
            this.m_LblSeperator.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_LblSeperator.Location = new System.Drawing.Point(363, 393);
            this.m_LblSeperator.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.m_LblSeperator.Name = "m_LblSeperator";
            this.m_LblSeperator.Size = new System.Drawing.Size(914, 2);
            this.m_LblSeperator.TabIndex = 12;
            // 
            // FrmAddProtocol
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1280, 788);
            this.Controls.Add(this.m_TlpMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmAddProtocol";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FrmAddProtocol";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmAddProtocol_FormClosing);
            this.Shown += new System.EventHandler(this.FrmAddProtocol_Shown);
            this.m_TlpMain.ResumeLayout(false);
            this.m_TlpMain.PerformLayout();
            this.m_TlpBottom.ResumeLayout(false);
            this.m_TlpTopNavigate.ResumeLayout(false);
            this.m_TlpTopNavigate.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
