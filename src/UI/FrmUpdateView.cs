/*
 * Runs a single shared form that moves the current view to another study of the same patient. Init
 * loads every local work for the patient, and the accession combo lists their distinct accession
 * numbers with the original one preselected. Picking an accession number fills the study selector
 * with the works sharing it. Picking a study loads its views into the target view combo, and the
 * Other button can add a view to that combo. mTargetWork and mTargetView are cleared whenever an
 * earlier choice changes, and Save passes them to OnAcceptNewAccessionNum only when both are set.
 * Init must run before the form is shown, because the handlers read mOrginalWork and
 * mAllWorks4OnePatient.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Belrorel.Library.CommonLib;
using Belrorel.Library.DataModel;
using Belrorel.Library.MVC.Model;
using Belrorel.Library.DataModel.XmlEntity;
using Belrorel.Library.DataModel.XmlEntity.Protocol;
using Belrorel.Library.MVC.UI.Standard;

namespace Belrorel.Library.MVC.UI
{
    public partial class FrmUpdateView : System.Windows.Forms.Form
    {

        #region Singleton

        /// <summary>
        /// Guards the lazy creation in Instance so two threads cannot build two forms.
        /// </summary>
        private static readonly object lockObj = new object();
        private static FrmUpdateView _instance = null;

        public static FrmUpdateView Instance
        {
            get
            {
                lock (lockObj)
                {
                    // A new form is built on first access and again after CloseWindow has cleared
                    // _instance; handlers attached to OnAcceptNewAccessionNum on an earlier form
                    // do not carry over.
                    return _instance ?? (_instance = new FrmUpdateView());
                }
            }
        }
        #endregion Singleton

        /// <summary>
        /// Source tag passed to every log call in this form.
        /// </summary>
        private const string strLogSource = "Process.EditView";

        /// <summary>
        /// OrginalWork
        /// </summary>
        private BELROREL_WORK mOrginalWork;
        /// <summary>
        /// TargetWork
        /// </summary>
        private BELROREL_WORK mTargetWork;

        /// <summary>
        /// OrginalView
        /// </summary>
        private BELROREL_VIEW mOrginalView;
        /// <summary>
        /// TargetView
        /// </summary>
        private BELROREL_VIEW mTargetView;

        /// <summary>
        /// Work and View invoked the mothod
        /// </summary>
        public event Action<BELROREL_WORK, BELROREL_VIEW> OnAcceptNewAccessionNum;

        /// <summary>
        /// Fetched in Init and used to load the views of whichever study is chosen.
        /// </summary>
        private ViewProxy mViewProxy;
        private WorklistProxy mWorklistProxy;
        /// <summary>
        /// Filled once per Init; the accession list and the study filter both read from this cache
        /// rather than querying again.
        /// </summary>
        private List<BELROREL_WORK> mAllWorks4OnePatient;

        /// <summary>
        /// Private so the form is only reachable through Instance; handlers are attached after
        /// InitializeComponent because the controls exist only from then on.
        /// </summary>
        private FrmUpdateView()
        {
            InitializeComponent();

            //acc number options
            ((Control)this.m_CboAccNUM).KeyDown += new KeyEventHandler(CboAccNUM_KeyDown);
            // This can fire while Init fills the list, which is why Init stores the original work
            // and the patient's works before populating the combo.
            this.m_CboAccNUM.SelectedIndexChanged += new EventHandler(CboAccNUM_SelectedIndexChanged);

            //target view options
            this.m_CboTarView.SelectedIndexChanged += new EventHandler(CboTarView_SelectedIndexChanged);

            //Study selector
            m_UCStudySelector.SelectedItemChanged += UCStudySelector_SelectedItemChanged;

            //init other view
            ((Control)this.m_BtnOther).Click += new EventHandler(BtnOther_Click);

            ((Control)this.m_BtnSave).Click += new EventHandler(this.m_BtnSave_Click);
            ((Control)this.m_BtnCancel).Click += new EventHandler(this.m_BtnCancel_Click);
        }

        /// <summary>
        /// initialize the UI with protocol
        /// </summary>
        /// <param name="pBounds"></param>
        /// <param name="pWork"></param>
        /// <param name="pView"></param>
        public void Init(System.Drawing.Rectangle pBounds, BELROREL_WORK pWork, BELROREL_VIEW pView)
        {
            // The original work and view must be stored first, because the query below and the
            // selection logic read them.
            this.Bounds = pBounds;
            mOrginalWork = pWork;
            mOrginalView = pView;

            // Both proxies are fetched from the facade on every Init.
            mViewProxy = (ViewProxy)MyFacade.getInstance().RetrieveProxy(ViewProxy.NAME);
            mWorklistProxy = MyFacade.getInstance().RetrieveProxy(WorklistProxy.NAME) as WorklistProxy;

            Loggers.LogForWorkFlow.debug("GetLocalWorks -> DB", strLogSource);
            //  获取某个病人下所有检查
            BELROREL_WORKLIST_QUERY_CRITERIA c = new BELROREL_WORKLIST_QUERY_CRITERIA();
            // The patient ID, the name and the precise flag select the works used as the source
            // for every later choice.
            c.PatientID = mOrginalWork.PatientID;
            c.PatientName = mOrginalWork.PatientName;
            c.IsPreciseQuery = true;
            // Materialized once so the accession filter in InitializeStudySelector works on a
            // fixed list.
            this.mAllWorks4OnePatient = this.mWorklistProxy.GetLocalWorks(c).ToList();
            Loggers.LogForWorkFlow.debug(string.Format("Study count: {0}", mAllWorks4OnePatient.Count), strLogSource);

            //Init UI
            InitializeAccessionNumberOptions(this.mAllWorks4OnePatient.Distinct(new AccessionNumComparer()).ToList());

            // Fills the read-only labels from the original work and view.
            InitializeCurrentStudyInfo(mOrginalWork, mOrginalView);
        }

        /// <summary>
        /// close the instance
        /// </summary>
        public static void CloseWindow()
        {
            // Close comes before clearing the field; once cleared, the next Instance call builds a
            // fresh form.
            if (_instance != null)
            {
                _instance.Close();
                _instance = null;
            }
        }

        /// <summary>
        /// Accession Number compare
        /// </summary>
        public class AccessionNumComparer : IEqualityComparer<BELROREL_WORK>
        {
            // Works are equal if their accession numbers
            // are equal.
            public bool Equals(BELROREL_WORK x, BELROREL_WORK y)
            {
                // Two works with null accession numbers compare equal, so such works collapse into
                // one entry in the list.
                return x.AccessionNum == y.AccessionNum;
            }

            // If Equals() returns true for a pair of objects 
            // then GetHashCode() must return the same value for these objects.

            public int GetHashCode(BELROREL_WORK obj)
            {
                // Null maps to 0, so works that Equals treats as equal also share a hash. For
                // example, works with A1, A1 and A2 reduce to two entries after Distinct, which
                // keeps the first A1.
                return obj.AccessionNum == null ? 0 : obj.AccessionNum.GetHashCode();
            }
        }

        #region [ UI EVENT Function]

        /// <summary>
        /// Prevent the KeyDown Event of Combobox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CboAccNUM_KeyDown(object sender, KeyEventArgs e)
        {
            //PreventKeyDownEvent
            this.m_CboAccNUM.DroppedDown = false;
        }

        /// <summary>
        /// 选定检查号的时候刷新检查名称
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CboAccNUM_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Items are BELROREL_WORK objects because the combo's DataSource is the list of works.
            var vCboItems = this.m_CboAccNUM.SelectedItem as BELROREL_WORK;
            if (vCboItems != null)
            {
                string vCurAccNum = vCboItems.AccessionNum;
                // The target is reset so Save cannot send a study or view left over from the
                // previous accession number.
                mTargetWork = null;
                mTargetView = null;
                //Init StudySelector
                this.m_CboTarView.Items.Clear();
                // The original work is passed so the selector can highlight its study when it
                // belongs to this accession group.
                InitializeStudySelector(vCurAccNum, mOrginalWork);
            }
            else
                Loggers.LogForException.warn("Cannot Initialize StudySelector: NO Work Found", strLogSource);
        }

        /// <summary>
        /// 选择的检查发生改变事件
        /// </summary>
        /// <param name="pWork"></param>
        private void UCStudySelector_SelectedItemChanged(BELROREL_WORK pWork)
        {
            // A null selection is ignored and the previous target stays in place.
            if (pWork != null)
            {
                mTargetWork = pWork;
                if (mTargetWork.WorkRef == null)
                {
                    // Every work passed to OnAcceptNewAccessionNum therefore carries a WorkRef,
                    // created here from its StudyID if it had none.
                    mTargetWork.WorkRef = new BELROREL_WORKREF()
                    {
                        StudyID = mTargetWork.StudyID
                    };
                }
                // The view is cleared before reloading so that only a view of the newly chosen
                // study can be saved.
                mTargetView = null;
                this.m_CboTarView.Items.Clear();
                // Passing the original view lets the view with the same ViewID be preselected.
                InitializeTargetViewOptions(mTargetWork, mOrginalView);
            }
        }

        /// <summary>
        /// 目标视图选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CboTarView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only a non-null selection is stored; clearing Items does not reset mTargetView here,
            // so each caller sets it to null itself.
            var vCboItems = this.m_CboTarView.SelectedItem as BELROREL_VIEW;
            if (vCboItems != null)
            {
                mTargetView = vCboItems;
            }
        }

        private void m_BtnCancel_Click(object sender, EventArgs e)
        {
            CloseWindow();
        }

        private void m_BtnSave_Click(object sender, EventArgs e)
        {
            // With no subscriber, Save does nothing and the window stays open.
            if (OnAcceptNewAccessionNum != null)
            {
                // Both a study and a view are needed; if either is missing the user is prompted
                // and the form stays open.
                if (mTargetWork != null && mTargetView != null)
                {
                    // Subscribers run before the form is closed and the singleton is cleared.
                    OnAcceptNewAccessionNum(mTargetWork, mTargetView);
                    CloseWindow();
                }
                else
                {
                    MsgBox.ShowOk(this, "Please choose target study or view!", "", "OK");
                }
                
            }
        }

        private void BtnOther_Click(object sender, EventArgs e)
        {
            // Opened modally for the original work and disposed once ShowDialog returns.
            using (FrmEditView vDlg = new FrmEditView(mOrginalWork))
            {
                WorkFlow.Instance.SetDialogBounds(vDlg);
                // A view picked in the dialog is appended to the target combo through
                // SelectOtherView.
                vDlg.OnViewSelected += new Action<object>(SelectOtherView);
                vDlg.ShowDialog();
            }
        }

        private void SelectOtherView(object pOtherView)
        {
            // Only Views objects are accepted; each one is wrapped in a new BELROREL_VIEW that
            // keeps the ID, the description and the source object.
            var tView = pOtherView as Views;
            if (tView != null)
            {
                this.m_CboTarView.Items.Add(new BELROREL_VIEW
                {
                    ViewID = tView.ViewID,
                    ViewDescription = tView.ViewDescription,
                    ViewsObject = tView
                });

                // Selecting the newly added last item raises CboTarView_SelectedIndexChanged,
                // which makes it the target view. For example, with three views listed, the new
                // one lands at index 3.
                this.m_CboTarView.SelectedIndex = this.m_CboTarView.Items.Count - 1;
            }
        }

        #endregion

        #region [UI Initialization]

        /// <summary>
        /// Initialize AccessionNumberOption
        /// </summary>
        private void InitializeAccessionNumberOptions(List<BELROREL_WORK> pWorksAsSrc)
        {
            // Any failure is logged as a warning and the combo stays as it was.
            try
            {
                if (pWorksAsSrc != null)
                {
                    //Update ComboBoxItms
                    var tvCbo = this.m_CboAccNUM;
                    tvCbo.Items.Clear();

                    //Set Display Value
                    tvCbo.DisplayMember = "AccessionNum";
                    tvCbo.ValueMember = "AccessionNum";
                    // DataSource is assigned after DisplayMember and ValueMember, so the items
                    // show their accession number.
                    tvCbo.DataSource = pWorksAsSrc;

                    // After Distinct, at most one item can match the original accession number; if
                    // none matches, the combo keeps the selection the binding gave it.
                    foreach (var item in tvCbo.Items)
                    {
                        BELROREL_WORK vWork = item as BELROREL_WORK;
                        if (vWork != null && vWork.AccessionNum == mOrginalWork.AccessionNum)
                        {
                            tvCbo.SelectedItem = item;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Loggers.LogForException.warn("Failed to initailize AccessionNumber list:" + e.ToString(), strLogSource);
            }
        }

        /// <summary>
        /// Initialize StudySelector
        /// </summary>
        /// <param name="pAccessionNum">Current AccessionNumber.</param>
        /// <param name="pWork">Current Work.</param>
        private void InitializeStudySelector(string pAccessionNum, BELROREL_WORK pWork)
        {
            try
            {
                // Exact string match, so only the patient's works sharing this accession number
                // reach the selector.
                List<BELROREL_WORK> result = this.mAllWorks4OnePatient.Where(vw => vw.AccessionNum == pAccessionNum).ToList();
                this.m_UCStudySelector.Initialize(result);

                // Marks the original study by its StudyID.
                this.m_UCStudySelector.SetCurrentNode(pWork.StudyID);
            }
            catch (Exception e)
            {
                Loggers.LogForException.warn("Failed to initailize StudySelector:" + e.ToString(), strLogSource);
            }
        }

        /// <summary>
        /// InitializeTargetViewOptioins
        /// </summary>
        /// <param name="pWork"></param>
        /// <param name="pView"></param>
        private void InitializeTargetViewOptions(BELROREL_WORK pWork, BELROREL_VIEW pView)
        {
            try
            {
                if (pWork != null)
                {
                    List<BELROREL_VIEW> viewList = mViewProxy.GetViews(pWork.StudyID);
                    // A null or empty list leaves the combo empty, which the callers have already
                    // cleared, so mTargetView stays null and Save shows its prompt.
                    if (viewList != null && viewList.Count > 0)
                    {
                        this.m_CboTarView.Items.Clear();
                        this.m_CboTarView.Items.AddRange(viewList.ToArray());

                        // Preselection matches on ViewID. For example, with the original view at
                        // ID 5 and the study holding views 2, 5 and 7, view 5 is chosen; with only
                        // 2 and 7, index 0 (view 2) is chosen.
                        if (pView != null)
                        {
                            bool vSel = false;
                            foreach (var item in this.m_CboTarView.Items)
                            {
                                BELROREL_VIEW vView = item as BELROREL_VIEW;
                                if (vView != null && vView.ViewID == pView.ViewID)
                                {
                                    this.m_CboTarView.SelectedItem = item;
                                    vSel = true;
                                    break;
                                }
                            }

                            //Set default view as accurate view
                            if (vSel == false)
                                this.m_CboTarView.SelectedIndex = 0;
                        }
                        else
                            this.m_CboTarView.SelectedIndex = 0;
                    }
                }
            }
            catch (Exception e)
            {
                Loggers.LogForException.warn("Failed to initailize TargetViewOptions:" + e.ToString(), strLogSource);
            }

        }

        /// <summary>
        /// 初始化检查状态
        /// </summary>
        /// <param name="pWork"></param>
        /// <param name="pView"></param>
        private void InitializeCurrentStudyInfo(BELROREL_WORK pWork, BELROREL_VIEW pView)
        {
            // Each block is independent; a null work or view leaves the designer's placeholder
            // text in its labels.
            if (pWork != null)
            {
                this.m_LblPN.Text = pWork.PatientName;
                this.m_LblPAge.Text = pWork.PatientAge;
                // ToShortDateString formats the date using the current culture.
                this.m_LblBirthDate.Text = pWork.PatientDOB.ToShortDateString();
                this.m_LblPSex.Text = pWork.PatientSex;
                this.m_LblStudy.Text = pWork.StudyDescription;
                this.m_LblStudyDate.Text = pWork.StudyStartDatetime.ToShortDateString();
                this.m_LblACN.Text = pWork.AccessionNum;
            }

            if (pView != null)
            {
                this.m_LblSeries.Text = pView.ViewDescription;
                this.m_LblSeriesDate.Text = pView.PerformedDatetime.ToShortDateString();
            }
        }

        #endregion


        /// <summary>
        /// Autocomplete on the accession combo suggests only values already in its list.
        /// </summary>
        private void FrmUpdateView_Load(object sender, EventArgs e)
        {
            //启用自动补全
            ((ComboBox)m_CboAccNUM).AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            ((ComboBox)m_CboAccNUM).AutoCompleteSource = AutoCompleteSource.ListItems;

            // DR must be assigned before LoadResource, which reads every caption from it.
            DR = ConfigManager.DROCUMResource;

            LoadResource();
        }

        private AppSettingClass DR;

        private void LoadResource()
        {
            // The same resource text is used for both accession captions.
            this.m_LblACNCaption.Text = this.m_LblAccessionNumCaption.Text = DR["FrmUpdateView_LblAccessionNumCaption"];
            this.m_LblPAgeCaption.Text = DR["FrmUpdateView_LblPatientAgeCaption"];
            this.m_LblPBirthDateCaption.Text = DR["FrmUpdateView_LblBirthDateCaption"];
            this.m_LblPNCaption.Text = DR["FrmUpdateView_LblPatienNameCaption"];
            this.m_LblPSexCaption.Text = DR["FrmUpdateView_LblSexCaption"];
            this.m_LblSeriesCaption.Text = DR["FrmUpdateView_LblSeriesInfoCaption"];
            this.m_LblSeriesDateCaption.Text = DR["FrmUpdateView_LblSeriesDateCaption"];
            this.m_LblStudyCaption.Text = DR["FrmUpdateView_LblStudyDescriptionCaption"];
            this.m_LblStudyDateCaption.Text = DR["FrmUpdateView_LblStudyDateCaption"];
            this.m_LblStudyInfoCaption.Text = DR["FrmUpdateView_LblCurrentStudyInfoCaption"];
            this.m_LblTarViewCaption.Text = DR["FrmUpdateView_LblTargetViewCaption"];

            this.m_BtnOther.Text = DR["FrmUpdateView_BtnOtherCaption"];
            this.m_BtnSave.Text = DR["FrmUpdateView_BtnSaveCaption"];
            this.m_BtnCancel.Text = DR["FrmUpdateView_BtnCancelCaption"];

            // The study selector's header caption comes from the same resource set.
            this.m_UCStudySelector.SetHeaderLabelText(DR["FrmUpdateView_LblStudySelectorCaption"]);
        }
    }
}
