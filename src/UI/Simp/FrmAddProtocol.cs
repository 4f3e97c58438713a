/*
 * A borderless, top-most dialog for building a list of protocol entries. The left panel lists body
 * parts, and the middle panel shows the procedures or views for the chosen body part, depending on
 * ProtocolOperation.IsProcedureMode. Clicking one of those adds image viewers to the result panel,
 * each tagged with a BELROREL_PROTOCOL_INFO. CurrentProtocolSet keeps every generated button, and
 * the WorkStation value picks which of them reach the panel through the WorkStationFilter delegate
 * chosen in OnBodyPartChanged. Exam and OK read the tags back from the result panel and raise
 * OnProtocolAccepted. Exam then also hands control to GoToExamDelegate.
 */
#region

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Belrorel.Library.CommonLib.UIControl;
using Belrorel.Library.MiniControl;
using Belrorel.Library.DataModel;
using Belrorel.Library.DataModel.XmlEntity;
using Belrorel.Library.DataModel.XmlEntity.Protocol;

#endregion

namespace Belrorel.Library.MVC.UI.Simp
{
    public partial class FrmAddProtocol : MiniForm
    {
        #region 消息体

        /// <summary>
        /// Raised by Exam and OK with the BELROREL_PROTOCOL_INFO tags of the result panel's
        /// controls, in control order. OK can raise it with an empty list when GoToExamDelegate is
        /// set.
        /// </summary>
        public event Action<List<BELROREL_PROTOCOL_INFO>> OnProtocolAccepted;

        #endregion

        #region 字段

        /// <summary>
        /// Name of the extra body part entry inserted first in the list. LoadProcedures and
        /// LoadViews compare strName against it to fetch the often-used lists instead of a
        /// per-body-part lookup.
        /// </summary>
        private const string m_strOftenUsed = "OFTEN USED";
        private const string strLogSource = "DROC.AddProtocol";
        /// <summary>
        /// Disposed both in FrmAddProtocol_FormClosing and in the finalizer.
        /// </summary>
        private readonly MiniToolTip m_ToolTip = new MiniToolTip();
        /// <summary>
        /// When the constructor receives it, the Exam button is shown. BtnExam_Click invokes it
        /// after raising OnProtocolAccepted, and a null result just closes the form. The Exam
        /// button's visibility is decided only in the constructor.
        /// </summary>
        public Func<BELROREL_EXAM_PARAMETER> GoToExamDelegate;
        /// <summary>
        /// Entries passed through SetProtocols. Frm_Load turns them into viewers in the result
        /// panel.
        /// </summary>
        private List<BELROREL_PROTOCOL_INFO> m_Protocols = new List<BELROREL_PROTOCOL_INFO>();
        /// <summary>
        /// Every button generated for the current body part, before workstation filtering. The
        /// filter methods rebuild the visible panel from this list, so changing the workstation
        /// does not reload configuration.
        /// </summary>
        private readonly List<Control> CurrentProtocolSet = new List<Control>();
        private readonly AppSettingClass DR;
        /// <summary>
        /// -1 means no workstation filter. Any other value is cast to BELROREL_WORKSTATION by the
        /// WorkStation setter and the filters.
        /// </summary>
        private int _workStation = -1;

        /// <summary>
        /// Assigned in OnBodyPartChanged to the procedure or view overload. It must be set before
        /// the WorkStation setter runs, because the setter calls it.
        /// </summary>
        private Action<int> WorkStationFilter;

        #endregion

        #region 构造函数

        /// <summary>
        /// With an exam delegate, OK is labelled Back and Exam is shown. Without one, OK is
        /// labelled Ok. Body parts come from the procedure or view configuration, and the
        /// often-used entry is placed first so Frm_Load selects it.
        /// </summary>
        public FrmAddProtocol(string patientSize = null, Func<BELROREL_EXAM_PARAMETER> gotoexamdelegate = null)
        {
            DR = ConfigManager.DROCUMResource;
            InitializeComponent();
            if (gotoexamdelegate != null)
            {
                GoToExamDelegate = gotoexamdelegate;
                m_BtnExam.Visible = true;
                m_BtnExam.Text = DR["Work_Btn_Exam"];
                m_BtnOK.Text = DR["NewPatient_Btn_Back"];
            }
            else
            {
                m_BtnExam.Visible = false;
                m_BtnOK.Text = DR["MsgBox_Ok"];
            }
            LoadResource();

            var lstBodyParts = ProtocolOperation.IsProcedureMode
                                   ? ConfigManager.Procedure.GetBodyPart()
                                   : ConfigManager.View.GetBodyPartExamined();
            lstBodyParts.Insert(0, new BodyDescription { strName = m_strOftenUsed, strDescription = DR["VirtualMan_Btn_OftenUsed"] });
            m_PnlBodyParts.Controls.Clear();
            for (var i = 0; i < lstBodyParts.Count; i++)
            {
                var btn = CommonMethods.Instance.GenerateDefaultButton();
                btn.Width = m_PnlBodyParts.Width - 24;
                // Stacks the buttons top to bottom with a 2-pixel gap. With a 40-pixel button
                // height, index 3 sits at y = 3 * 42 = 126.
                btn.Location = new Point(0, i * (btn.Height + 2));
                btn.Tag = lstBodyParts[i];
                btn.Text = lstBodyParts[i].strDescription;
                // btn is declared inside the loop, so each handler captures its own button.
                btn.Click += (o, e) => OnBodyPartChanged(btn);
                m_PnlBodyParts.Controls.Add(btn);
            }
            // The page buttons are only enabled when the panel shows a vertical scrollbar, that
            // is, when the buttons overflow it.
            m_BtnBodyPartPageUp.Enabled = m_BtnBodyPartPageDown.Enabled = m_PnlBodyParts.VerticalScroll.Visible;
            TopMost = true;
        }

        ~FrmAddProtocol()
        {
            if (m_ToolTip != null) m_ToolTip.Dispose();
        }

        #endregion

        #region OnProtocolAccepted

        /// <summary>
        /// Copies the sequence into a new list. Call it before the form loads: only Frm_Load reads
        /// m_Protocols into the result panel.
        /// </summary>
        public void SetProtocols(IEnumerable<BELROREL_PROTOCOL_INFO> protocols)
        {
            m_Protocols = protocols.ToList();
        }

        #endregion

        #region Load

        private void LoadResource()
        {
            m_LblTitle.Text = DR["VirtualMan_Btn_AddProtocol"];
            m_ToolTip.SetToolTip(m_BtnDelete, DR["VirtualMan_Btn_Delete"]);
            m_ToolTip.SetToolTip(m_BtnClear, DR["VirtualMan_Btn_Clear"]);
            var strPageUp = DR["Common_Btn_PageUp"];
            var strPageDown = DR["Common_Btn_PageDown"];
            m_ToolTip.SetToolTip(m_BtnBodyPartPageUp, strPageUp);
            m_ToolTip.SetToolTip(m_BtnBodyPartPageDown, strPageDown);
            m_ToolTip.SetToolTip(m_BtnPsPageUp, strPageUp);
            m_ToolTip.SetToolTip(m_BtnPsPageDown, strPageDown);
            m_ToolTip.SetToolTip(m_BtnRsPageUp, strPageUp);
            m_ToolTip.SetToolTip(m_BtnRsPageDown, strPageDown);
            m_BtnCancel.Text = DR["MsgBox_Cancel"];
        }

        /// <summary>
        /// Selects the first body part button, the often-used entry, so the protocol panel is
        /// filled on open. Then it adds any preloaded protocols.
        /// </summary>
        private void Frm_Load(object sender, EventArgs e)
        {
            OnBodyPartChanged(m_PnlBodyParts.Controls[0] as MiniButton);
            if (m_Protocols != null && m_Protocols.Any())
            {
                m_IvpResultSet.AddImageRange(CommonMethods.GenerateImageViewer(m_Protocols).ToArray());
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Ignores a null or untagged button. LoadProcedures and LoadViews position buttons by
        /// their unfiltered index. The following WorkStationFilter call re-lays out only the kept
        /// buttons from index 0, so a filtered grid has no gaps. Finally only the clicked body part
        /// button is highlighted.
        /// </summary>
        private void OnBodyPartChanged(MiniButton btn)
        {
            if (btn == null) return;
            var bodypart = btn.Tag as BodyDescription;
            if (bodypart == null) return;
            CommonMethods.FreezePainting(m_PnlProtocolSet, true);
            if (ProtocolOperation.IsProcedureMode)
            {
                WorkStationFilter = WorkStationFilterForProcedure;
                LoadProcedures(bodypart);
            }
            else
            {
                WorkStationFilter = WorkStationFilterForView;
                LoadViews(bodypart);
            }
            WorkStationFilter(WorkStation);
            CommonMethods.FreezePainting(m_PnlProtocolSet, false);
            m_PnlBodyParts.Controls.OfType<MiniButton>()
                .ToList().ForEach(b => b.Hot = false);
            btn.Hot = true;
        }

        #region ProtocolSet - Control
        
        /// <summary>
        /// Clears the panel and CurrentProtocolSet first. An empty or null result therefore leaves
        /// the panel empty. Exceptions are logged and not rethrown, so the panel may hold only part
        /// of the set.
        /// </summary>
        private void LoadProcedures(BodyDescription bd)
        {
            try
            {
                if (bd == null) return;
                m_PnlProtocolSet.Controls.Clear();
                CurrentProtocolSet.Clear();
                var procedures = bd.strName.Equals(m_strOftenUsed)
                                     ? ConfigManager.Procedure.GetOftenUsedProcedures()
                                     : ConfigManager.Procedure.GetProcedureByBodyPart(bd.strName);
                if (procedures == null || procedures.Count == 0) return;
                for (var i = 0; i < procedures.Count; i++)
                {
                    var btn = CommonMethods.Instance.GenerateDefaultButton();
                    // A null button is skipped, but the index i still advances, so the grid slot
                    // stays empty until the filter re-lays out the buttons.
                    if (btn == null) continue;
                    btn.Text = procedures[i].strDescription;
                    btn.Tag = procedures[i];
                    CalculateLocation(btn, i);
                    btn.Click += BtnProcedure_Click;
                    CurrentProtocolSet.Add(btn);
                }
                m_PnlProtocolSet.Controls.AddRange(
                    WorkStationFilterForProcedure(CurrentProtocolSet, WorkStation).ToArray());
                SetPsScrollStatus();
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), strLogSource);
            }
        }

        /// <summary>
        /// Same flow as LoadProcedures, but for views: each button is tagged with a Views object
        /// and wired to BtnView_Click.
        /// </summary>
        private void LoadViews(BodyDescription bd)
        {
            try
            {
                if (bd == null) return;
                m_PnlProtocolSet.Controls.Clear();
                CurrentProtocolSet.Clear();
                var views = bd.strName.Equals(m_strOftenUsed)
                                ? ConfigManager.View.GetOftenUsedViews()
                                : ConfigManager.View.GetViewsByBodyPart(bd.strName);
                if (views == null || views.Count == 0) return;
                for (var i = 0; i < views.Count; i++)
                {
                    var btn = CommonMethods.Instance.GenerateDefaultButton();
                    if (btn== null) continue;
                    btn.Text = views[i].ViewDescription;
                    btn.Tag = views[i];
                    CalculateLocation(btn, i);
                    btn.Click += BtnView_Click;
                    CurrentProtocolSet.Add(btn);
                }
                m_PnlProtocolSet.Controls.AddRange(
                    WorkStationFilterForView(CurrentProtocolSet, WorkStation).ToArray());
                SetPsScrollStatus();
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), strLogSource);
            }
        }

        /// <summary>
        /// Places buttons in a 3-column grid with 6-pixel horizontal and 3-pixel vertical gaps. The
        /// width is (panel width - 48) / 3 in integer division. For a 952-pixel panel the width is
        /// 904 / 3 = 301. Index 4 is row 1, column 1, so x = 6 + 307 = 313, and with a 40-pixel
        /// height y = 3 + 43 = 46.
        /// </summary>
        private void CalculateLocation(Control btn, int nIndex)
        {
            var nRow = nIndex / 3;
            var nColumn = nIndex % 3;
            btn.Size = new Size((m_PnlProtocolSet.Width - 6 - 24 - 18)/3, btn.Height);
            btn.Location = new Point(6 + (btn.Width + 6)*nColumn, 3 + (btn.Height + 3)*nRow);
        }

        /// <summary>
        /// Expands a procedure into its views. Each view gets its own viewer, and all of them share
        /// one Guid from GetGuidOfProtocol, which ties them to the same procedure. It returns
        /// silently if the procedure lists no views. The last added viewer becomes active, so
        /// Delete removes it first.
        /// </summary>
        private void BtnProcedure_Click(object sender, EventArgs e)
        {
            var btn = sender as MiniButton;
            if (btn == null) return;
            var procedure = btn.Tag as NameDescription;
            if (procedure == null) return;
            var views = ConfigManager.Procedure.GetViewIDArrayByCode(procedure.strProcedureCode);
            if (views == null || views.Count == 0) return;
            var lstViewInfo = ConfigManager.View.GetViewsByViewIDArray(views.ToArray());
            var guid = ProtocolOperation.GetGuidOfProtocol();
            CommonMethods.FreezePainting(m_IvpResultSet, true);
            foreach (var view in lstViewInfo)
                m_IvpResultSet.AddImage(CommonMethods.GenerateImageViewer(new BELROREL_PROTOCOL_INFO { ViewInfo = view, ProcedureInfo = procedure, Guid = guid }));
            if (m_IvpResultSet.Controls.Count > 0)
                m_IvpResultSet.ActiveImageViewer =
                    m_IvpResultSet.Controls[m_IvpResultSet.Controls.Count - 1] as ImageViewerGeneral;
            CommonMethods.FreezePainting(m_IvpResultSet, false);
        }

        /// <summary>
        /// Adds a single entry with no ProcedureInfo and a fresh Guid, then makes it the active
        /// viewer.
        /// </summary>
        private void BtnView_Click(object sender, EventArgs e)
        {
            var btn = sender as MiniButton;
            if (btn == null) return;
            var view = btn.Tag as Views;
            if (view == null) return;
            var guid = ProtocolOperation.GetGuidOfProtocol();
            m_IvpResultSet.AddImage(CommonMethods.GenerateImageViewer(new BELROREL_PROTOCOL_INFO { ViewInfo = view, Guid = guid }));
            if (m_IvpResultSet.Controls.Count > 0)
                m_IvpResultSet.ActiveImageViewer =
                    m_IvpResultSet.Controls[m_IvpResultSet.Controls.Count - 1] as ImageViewerGeneral;
        }

        #endregion

        #region ProtocolSet - Workstation Filter

        /// <summary>
        /// Re-filters the full CurrentProtocolSet, not the visible panel. This lets widening the
        /// filter bring back hidden buttons. Positions are recomputed from 0 so the kept buttons
        /// pack the grid.
        /// </summary>
        private void WorkStationFilterForProcedure(int workstation)
        {
            CommonMethods.FreezePainting(m_PnlProtocolSet, true);
            var ctrls = WorkStationFilterForProcedure(CurrentProtocolSet, workstation);
            m_PnlProtocolSet.Controls.Clear();
            for (var i = 0; i < ctrls.Count; i++)
                CalculateLocation(ctrls[i], i);
            m_PnlProtocolSet.Controls.AddRange(ctrls.ToArray());
            CommonMethods.FreezePainting(m_PnlProtocolSet, false);
        }

        private static List<Control> WorkStationFilterForProcedure(IEnumerable<Control> ctrls, int workstation)
        {
            // -1 keeps every button. Otherwise a procedure stays if any of its views lists the
            // chosen workstation, compared as the BELROREL_WORKSTATION member name.
            return workstation == -1 ? ctrls.ToList() :
                ctrls.Where(c => ConfigManager.Procedure.GetViewIDArrayByCode((c.Tag as NameDescription).strProcedureCode).Any(
                            v => ConfigManager.CurrentUserProfile.views[v].Workstation == ((BELROREL_WORKSTATION)workstation).ToString()
                    )).ToList();        
        }

        /// <summary>
        /// View counterpart of the procedure re-filter: same freeze, clear, re-lay-out and re-add
        /// steps.
        /// </summary>
        private void WorkStationFilterForView(int workstation)
        {
            CommonMethods.FreezePainting(m_PnlProtocolSet, true);
            var ctrls = WorkStationFilterForView(CurrentProtocolSet, workstation);
            m_PnlProtocolSet.Controls.Clear();
            for (var i = 0; i < ctrls.Count; i++)
                CalculateLocation(ctrls[i], i);
            m_PnlProtocolSet.Controls.AddRange(ctrls.ToArray());
            CommonMethods.FreezePainting(m_PnlProtocolSet, false);
        }

        private static List<Control> WorkStationFilterForView(IEnumerable<Control> ctrls, int workstation)
        {
            // Keeps a button when the user profile's entry for its ViewID has a Workstation string
            // equal to the enum member name. -1 keeps every button.
            return workstation == -1 ? ctrls.ToList() :
                ctrls.Where(c => ConfigManager.CurrentUserProfile.views[(c.Tag as Views).ViewID].Workstation == ((BELROREL_WORKSTATION)workstation).ToString()).ToList();         
        }

        #endregion

        #region SelectedItem - Control

        /// <summary>
        /// Delete needs an active viewer. Otherwise it shows a message and leaves the panel
        /// unchanged.
        /// </summary>
        private void BtnDelete_Click(object sender, EventArgs e)
        {
            if (m_IvpResultSet.ActiveImageViewer == null)
            {
                MsgBox.ShowOk(this, DR["Work_MsgBox_SelectItem"], "", DR["MsgBox_Ok"]);
                return;
            }
            m_IvpResultSet.RemoveActiveImageViewer();
        }

        private void BtnClear_Click(object sender, EventArgs e)
        {
            m_IvpResultSet.ClearAll();
        }

        #endregion

        #region Button Enabled

        private void SetPsScrollStatus()
        {
            m_BtnPsPageUp.Enabled = m_BtnPsPageDown.Enabled = m_PnlProtocolSet.VerticalScroll.Visible;
        }

        /// <summary>
        /// Delete and Clear are enabled only while the result panel holds at least one viewer.
        /// </summary>
        private void SetRemoveProtocolStatus()
        {
            m_BtnDelete.Enabled = !(m_IvpResultSet.Controls.Count == 0);
            m_BtnClear.Enabled = !(m_IvpResultSet.Controls.Count == 0);
        }

        private void SetRsScrollStatus()
        {
            m_BtnRsPageUp.Enabled = m_BtnRsPageDown.Enabled = m_IvpResultSet.VerticalScroll.Visible;
        }

        /// <summary>
        /// Called by the result panel whenever its control count changes. This keeps the remove and
        /// page buttons in step with every add, delete and clear.
        /// </summary>
        private void IvpResultSet_OnControlsCountChanged()
        {
            SetRemoveProtocolStatus();
            SetRsScrollStatus();
        }

        #endregion

        #region OK/Cancel

        /// <summary>
        /// Checks the exposure permission first. The protocols must be non-empty and someone must
        /// subscribe to OnProtocolAccepted; otherwise a message is shown and the form stays open. A
        /// non-null exam from GoToExamDelegate is logged and passed to MessageExchange.NextStep
        /// before the form closes. The result panel is cleared afterwards by
        /// FrmAddProtocol_FormClosing.
        /// </summary>
        private void BtnExam_Click(object sender, EventArgs e)
        {
            if (!WorkFlow.Instance.bAllowToActualExposeMode)
            {
                MessageBox.Show(DR["CheckLicense_DogCheck_ExpiredOrError"], DR["MessageBox_DROC_Alert"]);
                return;
            }

            var protocols
                = m_IvpResultSet.Controls.Cast<Control>()
                .Select(c => c.Tag).OfType<BELROREL_PROTOCOL_INFO>().ToList();
            if (protocols.Any() && OnProtocolAccepted != null)
            {
                OnProtocolAccepted(protocols);
            }
            else
            {
                MsgBox.ShowOk(this, DR["NewPatient_MsgBox_VirtualMan_Empty"], "", DR["MsgBox_Ok"]);
                return;
            }

            var exam = GoToExamDelegate();
            if (exam != null)
            {
                BusinessLogic.WriteSysLog(
                    BusinessLogic.GetSysLog("02060009", "On NewPatient to Exam", "On NewPatient to Exam", null,
                                            null, null));
                MessageExchange.NextStep("NewPatient", "Exam", exam);
                Close();
            }
            else
            {
                Close();
            }
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            // An empty panel is rejected only in plain OK mode. In Back mode, with a delegate set,
            // the event still fires with whatever is present, even nothing.
            if (m_IvpResultSet.Controls.Count == 0 && GoToExamDelegate == null)
            {
                MsgBox.ShowOk(this, DR["NewPatient_MsgBox_VirtualMan_Empty"], "", DR["MsgBox_Ok"]);
                return;
            }
            var protocols =
                m_IvpResultSet.Controls.Cast<Control>().Select(c => c.Tag).OfType<BELROREL_PROTOCOL_INFO>();
            // The tags are copied with ToList while the event is raised. protocols is a deferred
            // query, so enumerating it after ClearAll would yield nothing.
            if (OnProtocolAccepted != null) OnProtocolAccepted(protocols.ToList());
            m_IvpResultSet.ClearAll();
          
            Close();
        }

        /// <summary>
        /// Discards the chosen items without raising OnProtocolAccepted.
        /// </summary>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            m_IvpResultSet.ClearAll();

            Close();
        }

        #endregion

        #region Page Button

        /// <summary>
        /// Scrolls the body part and protocol panels through their window handles. The result panel
        /// pages itself through PageUp and PageDown.
        /// </summary>
        private void BtnBpPageUp_Click(object sender, EventArgs e)
        {
            CommonMethods.Instance.ScrollUp(m_PnlBodyParts.Handle);
        }

        private void BtnBpPageDown_Click(object sender, EventArgs e)
        {
            CommonMethods.Instance.ScrollDown(m_PnlBodyParts.Handle);
        }

        private void BtnPsPageUp_Click(object sender, EventArgs e)
        {
            CommonMethods.Instance.ScrollUp(m_PnlProtocolSet.Handle);
        }

        private void BtnPsPageDown_Click(object sender, EventArgs e)
        {
            CommonMethods.Instance.ScrollDown(m_PnlProtocolSet.Handle);
        }

        private void BtnRsPageUp_Click(object sender, EventArgs e)
        {
            m_IvpResultSet.PageUp();
        }

        private void BtnRsPageDown_Click(object sender, EventArgs e)
        {
            m_IvpResultSet.PageDown();
        }

        #endregion

        #endregion

        #region 释放资源

        /// <summary>
        /// Runs on every close path, so the result panel is always cleared and the tooltip
        /// disposed.
        /// </summary>
        private void FrmAddProtocol_FormClosing(object sender, FormClosingEventArgs e)
        {
            m_IvpResultSet.ClearAll();
            if (m_ToolTip != null) m_ToolTip.Dispose();
        }

        #endregion

        #region Filter By WorkStation

        private void BtnTable_Click(object sender, EventArgs e)
        {
            // Clicking the highlighted button again clears the filter (-1). The setter casts the
            // number to BELROREL_WORKSTATION, so it must match this button's enum member.
            WorkStation = btn_Table.Hot ? -1 : 0;
        }

        private void btn_Stand_Click(object sender, EventArgs e)
        {
            WorkStation = btn_Stand.Hot ? -1 : 1;
        }

        private void btn_Mobile_Click(object sender, EventArgs e)
        {
            WorkStation = btn_Mobile.Hot ? -1 : 3;
        }

        private void btn_Free_Click(object sender, EventArgs e)
        {
            WorkStation = btn_Free.Hot ? -1 : 2;
        }

        /// <summary>
        /// The setter clears all four highlights, then highlights the button matching the enum
        /// member, or none for -1. It runs the current filter with the new value and only then
        /// stores it. For example, clicking the highlighted Stand button passes -1, which leaves no
        /// highlight and restores all buttons.
        /// </summary>
        private int WorkStation
        {
            get { return _workStation; }
            set
            {
                btn_Table.Hot = false;
                btn_Stand.Hot = false;
                btn_Mobile.Hot = false;
                btn_Free.Hot = false;
                if (value != -1)
                    switch ((BELROREL_WORKSTATION)value)
                    {
                        case BELROREL_WORKSTATION.Table:
                            btn_Table.Hot = true;
                            break;
                        case BELROREL_WORKSTATION.Stand:
                            btn_Stand.Hot = true;
                            break;
                        case BELROREL_WORKSTATION.Mobile:
                            btn_Mobile.Hot = true;
                            break;
                        case BELROREL_WORKSTATION.C:
                            btn_Free.Hot = true;
                            break;
                    }
                WorkStationFilter(value);
                _workStation = value;
            }
        }

        #endregion

    }
}
