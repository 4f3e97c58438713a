/*
 * Shows a borderless, topmost window where the user picks a body part on a figure and then a
 * protocol from the set that part loads. While the window is open, WorkFlow.Instance.EditViewFlag
 * is true. The constructor sets it, and the cancel button, CloseWindow and the FormClosing handler
 * clear it. A body part chosen on the CartoonVirtualMan goes to MiniSelectedSet.LoadProtocol. A
 * protocol chosen there raises OnSelectProtocol, which callers reach through OnViewSelected.
 */
namespace Belrorel.Library.MVC.UI.Standard
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Belrorel.Library.DataModel;
    using Belrorel.Library.MiniControl;

    public class FrmEditView : MiniForm
    {
        private readonly Belrorel.Library.DataModel.XmlEntity.AppSettingClass _dr;
        private readonly MiniSelectedSet _selectSet;
        private readonly CartoonVirtualMan _virtualMan;
        private IContainer components;
        private MiniTableLayoutPanel m_TlpMain;
        private MiniTableLayoutPanel m_TlpBottom;
        private MiniButton m_BtnCancel;
        private MiniTableLayoutPanel m_TlpTopNavigate;
        private PatientInfoCtrl m_UcPatientInfo;
        private MiniPanel m_PnlVirtualMan;
        private MiniLabel m_LblSeperator;

        public FrmEditView(BELROREL_WORK work)
        {
            this.InitializeComponent();
            _dr = ConfigManager.DROCUMResource;
            WorkFlow.Instance.EditViewFlag = true;
            this._selectSet = new MiniSelectedSet
            {
                Dock = DockStyle.Fill,
                Margin = new Padding(0, 0, 0, 0)
            };
            // Column 1, row 1, above the separator and beside the figure panel in column 0.
            this.m_TlpMain.Controls.Add(this._selectSet, 1, 1);
            this.m_TlpMain.SetRowSpan(this._selectSet, 1);
            _virtualMan = new CartoonVirtualMan
            {
                Dock = DockStyle.Fill
            };
            // Passes each body part chosen on the figure to the protocol list.
            this._virtualMan.OnSelectBodyPart += obj => this._selectSet.LoadProtocol(obj);
            this.ShowInTaskbar = false;
            this.m_PnlVirtualMan.Controls.Add(this._virtualMan);
            this._virtualMan.SetAdvancedStatus(true);
            // A null work skips filling the patient header.
            if (work != null)
            {
                m_UcPatientInfo.SetInfo(work);
            }
            this.TopMost = true;
        }

        private void FrmAddProtocol_Shown(object sender, EventArgs e)
        {
            // Setting up the figure waits until the form is first displayed, after the constructor
            // has put it in its panel.
            this._virtualMan.Initialize();
        }

        private void LoadResource()
        {
            this.m_BtnCancel.Text = this._dr["MsgBox_Cancel"];
        }

        public event Action<object> OnViewSelected
        {
            add
            {
                // Each subscription attaches CloseWindow ahead of the caller's handler, so
                // choosing a protocol also closes this form. Remove detaches both.
                this._selectSet.OnSelectProtocol += CloseWindow;
                this._selectSet.OnSelectProtocol += value;
            }
            remove
            {
                this._selectSet.OnSelectProtocol -= value;
                this._selectSet.OnSelectProtocol -= CloseWindow;
            }
        }

        public void CloseWindow(object views)
        {
            WorkFlow.Instance.EditViewFlag = false;
            Close();
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            WorkFlow.Instance.EditViewFlag = false;
            Close();
        }

        private void FrmEditView_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Catches a close from any path, not only CloseWindow or the cancel button, so the
            // flag never stays true after the form closes.
            WorkFlow.Instance.EditViewFlag = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_TlpMain = new MiniTableLayoutPanel();
            this.m_TlpBottom = new MiniTableLayoutPanel();
            this.m_BtnCancel = new MiniButton();
            this.m_TlpTopNavigate = new MiniTableLayoutPanel();
            this.m_UcPatientInfo = new PatientInfoCtrl();
            this.m_LblSeperator = new MiniLabel();
            this.m_PnlVirtualMan = new MiniPanel();
            this.m_TlpMain.SuspendLayout();
            this.m_TlpBottom.SuspendLayout();
            this.m_TlpTopNavigate.SuspendLayout();
            base.SuspendLayout();
            this.m_TlpMain.AutoConfig = true;
            this.m_TlpMain.BackColor = Color.FromArgb(0xe5, 0xe5, 0xe5);
            this.m_TlpMain.BackgroundImageLayout = ImageLayout.Stretch;
            this.m_TlpMain.ColumnCount = 2;
            this.m_TlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 360f));
            this.m_TlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            this.m_TlpMain.Controls.Add(this.m_TlpBottom, 0, 4);
            this.m_TlpMain.Controls.Add(this.m_TlpTopNavigate, 0, 0);
            this.m_TlpMain.Controls.Add(this.m_PnlVirtualMan, 0, 1);
            this.m_TlpMain.Controls.Add(this.m_LblSeperator, 1, 2);
            this.m_TlpMain.Dock = DockStyle.Fill;
            this.m_TlpMain.Location = new Point(0, 0);
            this.m_TlpMain.Margin = new Padding(0);
            this.m_TlpMain.Name = "m_TlpMain";
            this.m_TlpMain.RowCount = 5;
            this.m_TlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 60f));
            this.m_TlpMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            this.m_TlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 10f));
            this.m_TlpMain.Size = new Size(0x500, 0x314);
            this.m_TlpMain.TabIndex = 0;
            this.m_TlpBottom.AutoConfig = true;
            this.m_TlpBottom.BackColor = Color.FromArgb(0xaf, 0xb0, 0xb3);
            this.m_TlpBottom.BackgroundImageLayout = ImageLayout.Stretch;
            this.m_TlpBottom.ColumnCount = 7;
            this.m_TlpMain.SetColumnSpan(this.m_TlpBottom, 2);
            this.m_TlpBottom.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40f));
            this.m_TlpBottom.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100f));
            this.m_TlpBottom.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 10f));
            this.m_TlpBottom.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100f));
            this.m_TlpBottom.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 10f));
            this.m_TlpBottom.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100f));
            this.m_TlpBottom.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40f));
            this.m_TlpBottom.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
            this.m_TlpBottom.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
            this.m_TlpBottom.Controls.Add(this.m_BtnCancel, 5, 0);
            this.m_TlpBottom.Dock = DockStyle.Fill;
            this.m_TlpBottom.Location = new Point(0, 0x2d8);
            this.m_TlpBottom.Margin = new Padding(0);
            this.m_TlpBottom.Name = "m_TlpBottom";
            this.m_TlpBottom.RowCount = 1;
            this.m_TlpBottom.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            this.m_TlpBottom.Size = new Size(0x500, 60);
            this.m_TlpBottom.TabIndex = 9;
            this.m_BtnCancel.AutoConfig = true;
            this.m_BtnCancel.Dock = DockStyle.Fill;
            this.m_BtnCancel.EnableTimer = false;
            this.m_BtnCancel.FlatAppearance.BorderSize = 0;
            this.m_BtnCancel.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.m_BtnCancel.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.m_BtnCancel.FlatStyle = FlatStyle.Flat;
            this.m_BtnCancel.Hot = false;
            this.m_BtnCancel.Location = new Point(0x317, 8);
            this.m_BtnCancel.LockHot = true;
            this.m_BtnCancel.Margin = new Padding(3, 8, 3, 8);
            this.m_BtnCancel.MaxTimerInterval = 200;
            this.m_BtnCancel.MinTimerInterval = 50;
            this.m_BtnCancel.Name = "m_BtnCancel";
            this.m_BtnCancel.Size = new Size(0x5e, 0x2c);
            this.m_BtnCancel.TabIndex = 1;
            this.m_BtnCancel.Text = "Cancel";
            this.m_BtnCancel.UseVisualStyleBackColor = true;
            this.m_BtnCancel.Click += new EventHandler(this.BtnCancel_Click);
            this.m_TlpTopNavigate.AutoConfig = true;
            this.m_TlpTopNavigate.BackColor = Color.FromArgb(0xaf, 0xb0, 0xb3);
            this.m_TlpTopNavigate.BackgroundImageLayout = ImageLayout.Stretch;
            this.m_TlpTopNavigate.ColumnCount = 1;
            this.m_TlpMain.SetColumnSpan(this.m_TlpTopNavigate, 2);
            this.m_TlpTopNavigate.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            this.m_TlpTopNavigate.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
            this.m_TlpTopNavigate.Controls.Add(this.m_UcPatientInfo, 0, 0);
            this.m_TlpTopNavigate.Dock = DockStyle.Fill;
            this.m_TlpTopNavigate.Location = new Point(0, 0);
            this.m_TlpTopNavigate.Margin = new Padding(0);
            this.m_TlpTopNavigate.Name = "m_TlpTopNavigate";
            this.m_TlpTopNavigate.RowCount = 1;
            this.m_TlpTopNavigate.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            this.m_TlpTopNavigate.RowStyles.Add(new RowStyle(SizeType.Absolute, 60f));
            this.m_TlpTopNavigate.Size = new Size(0x500, 60);
            this.m_TlpTopNavigate.TabIndex = 10;
            this.m_TlpTopNavigate.SetColumnSpan(this.m_UcPatientInfo, 2);
            this.m_UcPatientInfo.Dock = DockStyle.Fill;
            this.m_UcPatientInfo.Location = new Point(3, 3);
            this.m_UcPatientInfo.Name = "m_UcPatientInfo";
            this.m_UcPatientInfo.Size = new Size(0x4fa, 0x36);
            this.m_UcPatientInfo.TabIndex = 5;
            this.m_LblSeperator.AutoConfig = true;
            this.m_LblSeperator.AutoShrinkFontSize = false;
            this.m_LblSeperator.AutoSize = true;
            this.m_LblSeperator.Dock = DockStyle.Fill;
            this.m_LblSeperator.Location = new Point(0x16b, 0x189);
            this.m_LblSeperator.Margin = new Padding(3, 4, 3, 4);
            this.m_LblSeperator.Name = "m_LblSeperator";
            this.m_LblSeperator.Size = new Size(0x392, 2);
            this.m_LblSeperator.TabIndex = 12;
            this.m_PnlVirtualMan.AutoConfig = true;
            this.m_PnlVirtualMan.BorderStyle = BorderStyle.Fixed3D;
            this.m_PnlVirtualMan.Dock = DockStyle.Fill;
            this.m_PnlVirtualMan.Location = new Point(3, 0x3f);
            this.m_PnlVirtualMan.Name = "m_PnlVirtualMan";
            this.m_TlpMain.SetRowSpan(this.m_PnlVirtualMan, 3);
            this.m_PnlVirtualMan.Size = new Size(0x162, 0x296);
            this.m_PnlVirtualMan.TabIndex = 11;
            base.AutoScaleMode = AutoScaleMode.None;
            base.ClientSize = new Size(0x500, 0x314);
            base.Controls.Add(this.m_TlpMain);
            base.FormBorderStyle = FormBorderStyle.None;
            base.Name = "FrmEditView";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "FrmAddProtocol";
            this.FormClosing += new FormClosingEventHandler(this.FrmEditView_FormClosing);
            this.Shown += new EventHandler(this.FrmAddProtocol_Shown);
            this.m_TlpMain.ResumeLayout(false);
            this.m_TlpMain.PerformLayout();
            this.m_TlpBottom.ResumeLayout(false);
            this.m_TlpTopNavigate.ResumeLayout(false);
            base.ResumeLayout(false);
        }
    }
}
