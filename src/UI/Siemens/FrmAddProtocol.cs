/*
 * Lets the user pick protocols by body part and collect them in a result panel. A body part comes
 * from the virtual-man control or from the often-used button. Each time a body part changes,
 * ProtocolOperation.IsProcedureMode decides whether procedures or views are listed.
 * WorkStationFilter is then pointed at the matching filter. CurrentProtocolSet keeps every button
 * made for that body part, while the panel shows only the subset for the selected workstation.
 * Clicking a button adds image viewers whose Tag is a BELROREL_PROTOCOL_INFO. OK and Exam gather
 * those tags into a list and raise OnProtocolAccepted. Protocols passed to SetProtocols are
 * preloaded into the result panel in Frm_Load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Belrorel.Library.CommonLib;
using Belrorel.Library.CommonLib.UIControl;
using Belrorel.Library.DataModel;
using Belrorel.Library.DataModel.XmlEntity;
using Belrorel.Library.DataModel.XmlEntity.Protocol;
using Belrorel.Library.MiniControl;
using System.Threading;

namespace Belrorel.Library.MVC.UI.Siemens
{
    public partial class FrmAddProtocol : MiniForm
    {
        /// <summary>
        /// Raised by OK with whatever list is present, possibly empty. Exam raises it only when the
        /// list is non-empty.
        /// </summary>
        public event Action<List<BELROREL_PROTOCOL_INFO>> OnProtocolAccepted;
        /// <summary>
        /// When it is non-null, the Exam button is shown. It is called after OnProtocolAccepted,
        /// and a non-null result moves the workflow on to the exam step.
        /// </summary>
        public Func<BELROREL_EXAM_PARAMETER> GoToExamDelegate;
        private readonly MiniToolTip m_ToolTip = new MiniToolTip();

        /// <summary>
        /// Stored as strName on the often-used button's BodyDescription. LoadProcedures and
        /// LoadViews compare against it to choose the often-used lists instead of a body-part
        /// lookup.
        /// </summary>
        private const string m_strOftenUsed = "OFTEN USED";
        private const string strLogSource = "DROC.AddProtocol";

        /// <summary>
        /// Read only in Frm_Load, so changes made after the form has loaded never reach the result
        /// panel.
        /// </summary>
        List<BELROREL_PROTOCOL_INFO> m_Protocols = new List<BELROREL_PROTOCOL_INFO>();
        /// <summary>
        /// Every button built for the current body part, before workstation filtering. The filters
        /// always start again from this list, so turning a workstation off brings hidden buttons
        /// back.
        /// </summary>
        List<Control> CurrentProtocolSet = new List<Control>();
        readonly AppSettingClass _dr;
        AbstractVirtualMan man;
        /// <summary>
        /// Reassigned on every body-part change to the int overload matching the current mode. The
        /// WorkStation setter calls it to redo the panel.
        /// </summary>
        private Action<int> WorkStationFilter;
        /// <summary>
        /// -1 means no workstation filter. Any other value is cast to BELROREL_WORKSTATION.
        /// </summary>
        private int _workStation = -1;
        /// <summary>
        /// A patientSize of exactly "PAEDIATRIC" selects the child virtual man; any other value,
        /// null included, selects the adult one. _dr must be assigned before LoadResource reads
        /// resource strings from it.
        /// </summary>
        public FrmAddProtocol(string patientSize = null,Func<BELROREL_EXAM_PARAMETER> gotoexamdelegate = null)
        {
            _dr = ConfigManager.DROCUMResource;
            InitializeComponent();

            if (gotoexamdelegate == null)
            {
                m_BtnExam.Visible = false;
                m_BtnOK.Text = _dr["MsgBox_Ok"];                
            }
            else
            {
                GoToExamDelegate = gotoexamdelegate;
                m_BtnExam.Visible = true;
                m_BtnOK.Text = _dr["NewPatient_Btn_Back"];
            }
 
            // Runs after InitializeComponent so the localized texts replace the designer's default
            // texts.
            LoadResource();
            //根据病人大小展示不同的View，默认为成人
            if("PAEDIATRIC".Equals(patientSize))
            {
                man = new ChildVirtualMan();
            }
            else
            {
                man = new AdultVirtualMan();
            }
            m_PnlVirtualMan.Controls.Clear();
            // Body-part picks on the virtual man are sent to OnBodyPartChanged, the same path the
            // often-used button takes.
            man.BodyPartChanged += OnBodyPartChanged;
            man.Initialize();
            man.Dock = DockStyle.Fill;
            m_PnlVirtualMan.Controls.Add(man);
            TopMost = true;
        }

        /// <summary>
        /// Runs when the object is collected. FormClosing disposes the same tooltip as well.
        /// </summary>
        ~FrmAddProtocol()
        {
            if (m_ToolTip != null)
            {
                m_ToolTip.Dispose();
            }
        }
        
        /// <summary>
        /// ToList copies the sequence into a new list. A null argument throws
        /// ArgumentNullException.
        /// </summary>
        public void SetProtocols(IEnumerable<BELROREL_PROTOCOL_INFO> protocols)
        {
            m_Protocols = protocols.ToList();
        }

        /// <summary>
        /// Both page-up/page-down pairs share the same two tooltip strings.
        /// </summary>
        private void LoadResource()
        {
            m_LblTitle.Text = _dr["VirtualMan_Btn_AddProtocol"];

            m_ToolTip.SetToolTip(m_BtnDelete, _dr["VirtualMan_Btn_Delete"]);
            m_ToolTip.SetToolTip(m_BtnClear, _dr["VirtualMan_Btn_Clear"]);
            string pageUp = _dr["Common_Btn_PageUp"];
            string pageDown = _dr["Common_Btn_PageDown"];
            m_ToolTip.SetToolTip(m_BtnPsPageUp, pageUp);
            m_ToolTip.SetToolTip(m_BtnPsPageDown, pageDown);
            m_ToolTip.SetToolTip(m_BtnRsPageUp, pageUp);
            m_ToolTip.SetToolTip(m_BtnRsPageDown, pageDown);
            m_BtnCancel.Text = _dr["MsgBox_Cancel"];
            

            m_ToolTip.SetToolTip(btn_Table, _dr["Exam_Btn_Table"]);
            m_ToolTip.SetToolTip(btn_Stand, _dr["Exam_Btn_Stand"]);
            m_ToolTip.SetToolTip(btn_Mobile, _dr["Exam_Btn_Mobile"]);
            m_ToolTip.SetToolTip(btn_Free, _dr["Exam_Btn_Free"]);
        }

        /// <summary>
        /// The often-used list is shown first. Any preloaded protocols are then turned into
        /// viewers: null results are dropped and only ImageViewer instances are kept. Last, the
        /// Delete, Clear and result-scroll buttons are enabled or disabled to match.
        /// </summary>
        private void Frm_Load(object sender, EventArgs e)
        {
            LoadBodyPart();
            // Must come after LoadBodyPart, because BodyPartMouseClick returns early when the
            // sender's Tag is not a BodyDescription.
            BodyPartMouseClick(btn_FrequentlyUsed, null);

            // Add relative protocols
            if (m_Protocols != null && m_Protocols.Any())
            {
                m_IvpResultSet.ClearAll();
                var imgViewers = m_Protocols
                    .Select(CommonMethods.GenerateImageViewer)
                    .Where(i => i != null)
                    .OfType<ImageViewer>()
                    .ToArray();
                m_IvpResultSet.AddImageRange(imgViewers);
            }

            SetRemoveProtocolStatus();
            SetRsScrollStatus();
        }

        private void LoadBodyPart()
        {
            btn_FrequentlyUsed.Tag = new BodyDescription
            {
                strName = m_strOftenUsed,
                strDescription = _dr["VirtualMan_Btn_OftenUsed"]
            };
        }

        /// <summary>
        /// Loads the list for the clicked button's BodyDescription. It then clears the virtual
        /// man's selection so no body part appears chosen.
        /// </summary>
        private void BodyPartMouseClick(object sender, EventArgs e)
        {
            Control ctl = sender as Control;
            BodyDescription bd = ctl.Tag as BodyDescription;
            if (bd == null)
            {
                return;
            }

            man.ClearSelection();
            OnBodyPartChanged(bd);
            // OnBodyPartChanged sets Hot to false as its last step, so this line must come after
            // it for the often-used button to stay highlighted.
            btn_FrequentlyUsed.Hot = true;
            man.CurrentBodyPart = null; 
        }

        /// <summary>
        /// Painting is frozen while the panel is rebuilt. The load methods place buttons by their
        /// unfiltered index. The following WorkStationFilter call then lays out only the visible
        /// buttons again, closing any gaps. When a body part comes from the virtual man, the final
        /// Hot = false removes the often-used highlight.
        /// </summary>
        private void OnBodyPartChanged(BodyDescription bd)
        {
            CommonMethods.FreezePainting(m_PnlProtocolSet, true);
            // Load Procedures
            if (ProtocolOperation.IsProcedureMode)
            {
                WorkStationFilter = WorkStationFilterForProcedure;
                LoadProcedures(bd);
            }
            // Load Views
            else
            {
                WorkStationFilter = WorkStationFilterForView;
                LoadViews(bd);
            }
            WorkStationFilter(WorkStation);
            CommonMethods.FreezePainting(m_PnlProtocolSet, false);
            btn_FrequentlyUsed.Hot = false;
        }

        private void LoadProcedures(BodyDescription bd)
        {
            try
            {
                if (bd == null)
                {
                    return;
                }

                m_PnlProtocolSet.Controls.Clear();
                CurrentProtocolSet.Clear();

                // Uses the often-used procedures for the often-used pseudo part; otherwise it
                // looks up procedures by the body part's name.
                var nds = bd.strName.Equals(m_strOftenUsed) 
                    ? ConfigManager.Procedure.GetOftenUsedProcedures()
                    : ConfigManager.Procedure.GetProcedureByBodyPart(bd.strName);

                // With no results the panel and CurrentProtocolSet stay empty. The scroll buttons
                // keep their previous enabled state.
                if (nds == null || nds.Count == 0)
                {
                    return;
                }

                for (int iProtocol = 0; iProtocol < nds.Count; iProtocol++)
                {
                    MiniButton btn = CommonMethods.Instance.GenerateDefaultButton();
                    // The loop index still advances past a null button, so this first layout can
                    // leave a gap. The later filter pass packs the buttons together again.
                    if (btn == null)
                    {
                        continue;
                    }
                    btn.Text = nds[iProtocol].strDescription;
                    btn.Tag = nds[iProtocol];
                    CalculateLocation(btn, iProtocol);
                    btn.Click += BtnProcedure_Click;
                    CurrentProtocolSet.Add(btn);
                }
                m_PnlProtocolSet.Controls.AddRange(WorkStationFilterForProcedure(CurrentProtocolSet, WorkStation).ToArray());
                SetPsScrollStatus();
            }
            catch (Exception ex)
            {
                // Any failure is only logged, so the panel can be left partly filled.
                Loggers.LogForException.error(ex.ToString(), strLogSource);
            }
        }

        private void LoadViews(BodyDescription bd)
        {
            try
            {
                if (bd == null)
                {
                    return;
                }

                m_PnlProtocolSet.Controls.Clear();
                CurrentProtocolSet.Clear();

                // Same choice as in LoadProcedures, applied to view lists.
                var views = bd.strName.Equals(m_strOftenUsed) 
                    ? ConfigManager.View.GetOftenUsedViews() 
                    : ConfigManager.View.GetViewsByBodyPart(bd.strName);

                if (views == null || views.Count == 0)
                {
                    return;
                }
                for (int iProtocol = 0; iProtocol < views.Count; iProtocol++)
                {
                    MiniButton btn = CommonMethods.Instance.GenerateDefaultButton();
                    if (btn == null)
                    {
                        continue;
                    }
                    btn.Text = views[iProtocol].ViewDescription;
                    btn.Tag = views[iProtocol];
                    CalculateLocation(btn, iProtocol);
                    btn.Click += BtnView_Click;
                    CurrentProtocolSet.Add(btn);
                }
                m_PnlProtocolSet.Controls.AddRange(WorkStationFilterForView(CurrentProtocolSet, WorkStation).ToArray());
                SetPsScrollStatus();
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), strLogSource);
            }
        }

        /// <summary>
        /// Places the button in a three-column grid and keeps its height. Width is (panel width −
        /// 48) / 3. With the designer width of 952 that gives 904 / 3 = 301. Index 4 is row 1,
        /// column 1, giving x = 6 + 307 × 1 = 313 and y = 3 + (height + 3) × 1.
        /// </summary>
        private void CalculateLocation(Control btn, int nIndex)
        {
            int row = nIndex / 3;
            int column = nIndex % 3;
            btn.Size = new System.Drawing.Size((m_PnlProtocolSet.Width - 6 - 24 - 18) / 3, btn.Height);
            btn.Location = new System.Drawing.Point(
                6 + (btn.Width + 6) * column,
                3 + (btn.Height + 3) * row);
        }

        /// <summary>
        /// Adds one viewer per view of the clicked procedure. All viewers from one click share one
        /// protocol GUID. A sys-log entry is written for every view returned, even one whose viewer
        /// comes back null.
        /// </summary>
        private void BtnProcedure_Click(object sender, EventArgs e)
        {
            MiniButton btn = sender as MiniButton;
            if (btn == null)
            {
                return;
            }

            NameDescription nd = btn.Tag as NameDescription;
            if (nd == null)
            {
                return;
            }

            // Create new Image Viewer
            var viewIds = ConfigManager.Procedure.GetViewIDArrayByCode(nd.strProcedureCode);
            if (viewIds == null || viewIds.Count == 0)
            {
                return;
            }
            var views = ConfigManager.View.GetViewsByViewIDArray(viewIds.ToArray());
            string guid = ProtocolOperation.GetGuidOfProtocol();
            foreach (var v in views)
            {
                BusinessLogic.WriteSysLog(BusinessLogic.GetSysLog("04050001", "Add Protocol", string.Format("Add Protocol: Procedure({0}), View({1})", nd.strProcedureCode, v.ViewID), null, null, null));
            }
            var imgViewers = views
                .Select(v => CommonMethods.GenerateImageViewer(new BELROREL_PROTOCOL_INFO
                {
                    ProcedureInfo = nd,
                    ViewInfo = v,
                    Guid = guid
                }))
                .Where(imgViewer => imgViewer != null)
                .OfType<ImageViewer>()
                .ToArray();
            m_IvpResultSet.AddImageRange(imgViewers);
        }

        /// <summary>
        /// Adds one standalone view. ProcedureInfo is null and a new GUID is fetched on each click.
        /// The log entry is written only when a viewer was actually made.
        /// </summary>
        private void BtnView_Click(object sender, EventArgs e)
        {
            MiniButton btn = sender as MiniButton;
            if (btn == null)
            {
                return;
            }

            Views v = btn.Tag as Views;
            if (v == null)
            {
                return;
            }

            // Create new Image Viewer
            string guid = ProtocolOperation.GetGuidOfProtocol();
            var imgViewer = CommonMethods.GenerateImageViewer(new BELROREL_PROTOCOL_INFO
            {
                ProcedureInfo = null,
                ViewInfo = v,
                Guid = guid
            });

            if (imgViewer != null)
            {
                BusinessLogic.WriteSysLog(BusinessLogic.GetSysLog("04050001", "Add Protocol", string.Format("Add Protocol: Procedure({0}), View({1})", "", v.ViewID), null, null, null));
                m_IvpResultSet.AddImage(imgViewer);
            }
        }

        /// <summary>
        /// Filters CurrentProtocolSet and rebuilds the panel. Buttons are positioned by their index
        /// within the filtered list, so the visible ones pack without gaps.
        /// </summary>
        private void WorkStationFilterForProcedure(int workstation)
        {
            CommonMethods.FreezePainting(m_PnlProtocolSet, true);
            List<Control> current = WorkStationFilterForProcedure(CurrentProtocolSet, workstation);
            m_PnlProtocolSet.Controls.Clear();
            for (int iProtocol = 0; iProtocol < current.Count; iProtocol++)
            {
                CalculateLocation(current[iProtocol], iProtocol);
            }
            m_PnlProtocolSet.Controls.AddRange(current.ToArray());
            CommonMethods.FreezePainting(m_PnlProtocolSet, false);
        }
        /// <summary>
        /// With -1 every button is kept. Otherwise a procedure button stays if any of its views has
        /// a Workstation string equal to the enum name. For example,
        /// (int)BELROREL_WORKSTATION.Table matches "Table". The lookup reads
        /// ConfigManager.CurrentUserProfile.views by view ID.
        /// </summary>
        private List<Control> WorkStationFilterForProcedure(IEnumerable<Control> ctrls, int workstation)
        {
            List<Control> ret = workstation == -1
                ? ctrls.ToList()
                : ctrls.Where(c => ConfigManager.Procedure
                    .GetViewIDArrayByCode((c.Tag as NameDescription).strProcedureCode)
                    .Any(v => ConfigManager.CurrentUserProfile.views[v].Workstation == ((BELROREL_WORKSTATION)workstation).ToString()))
                    .ToList();
            return ret;
        }

        /// <summary>
        /// Same rebuild as the procedure overload, using the view filter.
        /// </summary>
        private void WorkStationFilterForView(int workstation)
        {
            CommonMethods.FreezePainting(m_PnlProtocolSet, true);
            List<Control> current = WorkStationFilterForView(CurrentProtocolSet, workstation);
            m_PnlProtocolSet.Controls.Clear();
            for (int iProtocol = 0; iProtocol < current.Count; iProtocol++)
            {
                CalculateLocation(current[iProtocol], iProtocol);
            }
            m_PnlProtocolSet.Controls.AddRange(current.ToArray());
            CommonMethods.FreezePainting(m_PnlProtocolSet, false);
        }
        /// <summary>
        /// Compares the single view's Workstation string against the enum name, with -1 keeping
        /// every button.
        /// </summary>
        private List<Control> WorkStationFilterForView(IEnumerable<Control> ctrls, int workstation)
        {
            List<Control> ret = workstation == -1
                ? ctrls.ToList()
                : ctrls
                    .Where(c => ConfigManager.CurrentUserProfile.views[(c.Tag as Views).ViewID].Workstation == ((BELROREL_WORKSTATION)workstation).ToString()).ToList();
            return ret;
        }

        /// <summary>
        /// Acts only on the active viewer, and only if it is an ImageViewerGeneral. The log writes
        /// an empty procedure code for view-only protocols.
        /// </summary>
        private void BtnDelete_Click(object sender, EventArgs e)
        {
            ImageViewerGeneral imgViewer = m_IvpResultSet.ActiveImageViewer as ImageViewerGeneral;
            if (imgViewer == null)
            {
                return;
            }

            BELROREL_PROTOCOL_INFO protocol = imgViewer.Tag as BELROREL_PROTOCOL_INFO;
            if (protocol != null)
            {
                BusinessLogic.WriteSysLog(BusinessLogic.GetSysLog("04050002", "Delete Protocol", string.Format("Delete Protocol: Procedure({0}), View({1})", protocol.ProcedureInfo == null ? "" : protocol.ProcedureInfo.strProcedureCode, protocol.ViewInfo.ViewID), null, null, null));
            }

            m_IvpResultSet.RemoveImageViewer(imgViewer);
        }
        /// <summary>
        /// Logs the clear and removes every viewer from the result panel.
        /// </summary>
        private void BtnClear_Click(object sender, EventArgs e)
        {
            BusinessLogic.WriteSysLog(BusinessLogic.GetSysLog("04060003", "Clear Protocol", "Clear Protocol", null, null, null));
            m_IvpResultSet.ClearAll();
        }

        /// <summary>
        /// Both page buttons are enabled only while the panel's vertical scrollbar is visible. This
        /// runs after loading a list, not after workstation filtering.
        /// </summary>
        private void SetPsScrollStatus()
        {
            m_BtnPsPageUp.Enabled = m_BtnPsPageDown.Enabled = m_PnlProtocolSet.VerticalScroll.Visible;
        }

        /// <summary>
        /// Delete and Clear are enabled whenever at least one viewer is present.
        /// </summary>
        private void SetRemoveProtocolStatus()
        {
            m_BtnDelete.Enabled = m_IvpResultSet.Controls.Count != 0;
            m_BtnClear.Enabled = m_IvpResultSet.Controls.Count != 0;
        }

        private void SetRsScrollStatus()
        {
            m_BtnRsPageUp.Enabled = m_BtnRsPageDown.Enabled = m_IvpResultSet.VerticalScroll.Visible;
        }

        /// <summary>
        /// Wired in the designer, so Delete, Clear and the result-scroll buttons follow every add
        /// or remove.
        /// </summary>
        private void IvpResultSet_OnControlsCountChanged()
        {
            SetRemoveProtocolStatus();
            SetRsScrollStatus();
        }
        /// <summary>
        /// The exposure-mode check comes first. Protocols are then gathered. With none, or with no
        /// subscriber to OnProtocolAccepted, a message is shown and the form stays open. Otherwise
        /// GoToExamDelegate decides whether to move to the exam step or simply close.
        /// </summary>
        private void BtnExam_Click(object sender, EventArgs e)
        {
            if (!WorkFlow.Instance.bAllowToActualExposeMode)
            {
                MessageBox.Show(_dr["CheckLicense_DogCheck_ExpiredOrError"], _dr["MessageBox_DROC_Alert"]);
                return;
            }
            // Treats every control in the result panel as an ImageViewerGeneral. Tags that are not
            // BELROREL_PROTOCOL_INFO are dropped.
            List<BELROREL_PROTOCOL_INFO> protocols = m_IvpResultSet.Controls
                .Cast<ImageViewerGeneral>()
                .Select(imgViewer => imgViewer.Tag)
                .OfType<BELROREL_PROTOCOL_INFO>()
                .ToList();
            if (protocols.Count > 0 && OnProtocolAccepted!=null) OnProtocolAccepted(protocols);
            else
            {
                MsgBox.ShowOk(this, _dr["NewPatient_MsgBox_VirtualMan_Empty"], "", _dr["MsgBox_Ok"]);
                return;
            }

            var belrorel =GoToExamDelegate();
            if(belrorel != null)
            {
                BusinessLogic.WriteSysLog(
                    BusinessLogic.GetSysLog("02060009",
                                            "On NewPatient to Exam",
                                            "On NewPatient to Exam", 
                                            null, null, null));
                MessageExchange.NextStep("NewPatient", "Exam", belrorel);
                // A background thread checks WorkFlow.CurrentState every 100 ms until it becomes
                // "Exam" or the form is disposed. It then closes the form through BeginInvoke,
                // since Close must run on the UI thread. IsBackground keeps the thread from
                // holding the process open.
                new Thread(() =>
                               {
                                   while (WorkFlow.CurrentState != "Exam" && !IsDisposed)  Thread.Sleep(100);
                                   if (!IsDisposed) BeginInvoke(new MethodInvoker(Close));
                                   return;
                               }) { IsBackground = true }.Start();
              
                return;
            }
            Close();
        }

        /// <summary>
        /// The empty-list warning applies only when no exam delegate was given. In that case the
        /// button is labelled OK. In Back mode an empty list is accepted and raised.
        /// </summary>
        private void BtnOK_Click(object sender, EventArgs e)
        {
            // Warning and return if there's no protocol added
            if (m_IvpResultSet.Controls.Count == 0 && GoToExamDelegate == null)
            {
                MsgBox.ShowOk(this, _dr["NewPatient_MsgBox_VirtualMan_Empty"], "", _dr["MsgBox_Ok"]);
                return;
            }

            List<BELROREL_PROTOCOL_INFO> protocols = m_IvpResultSet.Controls
                .Cast<ImageViewerGeneral>()
                .Select(imgViewer => imgViewer.Tag)
                .OfType<BELROREL_PROTOCOL_INFO>()
                .ToList();

            // There's no need to alert that there's no protocol added
            if (OnProtocolAccepted != null) OnProtocolAccepted(protocols);

            // Clear all the protocol viewers
            m_IvpResultSet.ClearAll();

            // After ClearAll the FormClosing handler clears the panel again, which finds nothing
            // left to clear.
            Close();
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            // Clears the viewers without raising OnProtocolAccepted, so the caller gets nothing.
            m_IvpResultSet.ClearAll();//清除protocol界面内protocol
            Close();
        }

        private void BtnPsPageUp_Click(object sender, EventArgs e)
        {
            // The protocol panel scrolls by its window handle, while the result panel uses its own
            // PageUp and PageDown.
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

        /// <summary>
        /// Clears the viewers on every way of closing, which includes the Exam path that does not
        /// clear them itself.
        /// </summary>
        private void FrmAddProtocol_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Every protocol images used in Reacquire mode will be destroyed
            // when exit.

            m_IvpResultSet.ClearAll();

            if (m_ToolTip != null)
            {
                m_ToolTip.Dispose();
            }
        }

        /// <summary>
        /// Works as a toggle. Clicking the highlighted workstation button sets -1, meaning no
        /// filter; clicking any other one selects Table.
        /// </summary>
        private void BtnTable_Click(object sender, System.EventArgs e)
        {
            WorkStation = btn_Table.Hot ? -1 : (int)BELROREL_WORKSTATION.Table;
        }

        private void btn_Stand_Click(object sender, System.EventArgs e)
        {
            WorkStation = btn_Stand.Hot ? -1 : (int)BELROREL_WORKSTATION.Stand;
        }

        private void btn_Mobile_Click(object sender, System.EventArgs e)
        {
            WorkStation = btn_Mobile.Hot ? -1 : (int)BELROREL_WORKSTATION.Mobile;
        }

        /// <summary>
        /// The free button maps to BELROREL_WORKSTATION.Others.
        /// </summary>
        private void btn_Free_Click(object sender, System.EventArgs e)
        {
            WorkStation = btn_Free.Hot ? -1 : (int)BELROREL_WORKSTATION.Others;
        }

        /// <summary>
        /// The setter turns off all four highlights and lights the one that matches the value. It
        /// then runs the current filter with the new value before storing it. A value that matches
        /// none of the four cases is still used to filter, but no button is lit.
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
                {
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
                        case DataModel.BELROREL_WORKSTATION.Others:
                            btn_Free.Hot = true;
                            break;
                    }
                }
                WorkStationFilter(value);
                _workStation = value;
            }
        }        
    }
}
