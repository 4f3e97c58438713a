/*
 * Lets the user build a list of protocols for one work item and hand it back to the caller.
 * Picking a body part on the virtual-man control loads candidate protocols into the selection
 * control, and picking one of those adds it to the result control, whose count enables the start
 * button. Each of the two action buttons reads the result list, raises OnAddToStudyList or
 * OnStartStudy, then closes the form. Both constructors write static ProtocolOperation flags
 * before InitializeComponent runs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Belrorel.Library.DataModel;
using Belrorel.Library.DataModel.XmlEntity;
using Belrorel.Library.DataModel.XmlEntity.Protocol;
using Belrorel.Library.MiniControl;

namespace Belrorel.Library.MVC.UI.DEL
{
    /// <summary>
    /// 添加检查项目
    /// </summary>
    public partial class FrmAddProtocol : Form
    {
        /// <summary>
        /// 添加协议到StudyList的Handler
        /// </summary>
        public delegate void AcceptProtocolHandler(List<BELROREL_PROTOCOL_INFO> protocolList);

        /// <summary>
        /// 接受协议后添加到StudyList
        /// </summary>
        public event AcceptProtocolHandler OnAddToStudyList;

        /// <summary>
        /// 接受协议后开始检查Handler
        /// </summary>
        public event AcceptProtocolHandler OnStartStudy;

        /// <summary>
        /// These are set only by the first constructor, so Load initialises the virtual man only
        /// for forms built through it.
        /// </summary>
        BELROREL_WORK m_work;
        bool m_initOnLoad;
        /// <summary>
        /// Button texts that are null or empty keep the designer captions, and backVisible decides
        /// whether the add-to-study-list button is shown.
        /// </summary>
        public FrmAddProtocol(BELROREL_WORK work,string addToStudylist,string startStudy,bool backVisible = true)
        {
            ProtocolOperation.IsEditViewFun = false; //假如是父窗口调用改变量这改为false
            InitializeComponent();
            this.ShowInTaskbar = false;

            if (!string.IsNullOrEmpty(addToStudylist))
                this.m_BtnAddToStudyList.Text = addToStudylist;

            if (!string.IsNullOrEmpty(startStudy))
                this.m_BtnStartStudy.Text = startStudy;

            // Stays disabled until the result control reports at least one protocol through
            // OnResultSetChanged.
            this.m_BtnStartStudy.Enabled = false;

            this.m_BtnCancel.Text = ConfigManager.DROCUMResource["NewPatient_Btn_Back"];

            this.m_BtnAddToStudyList.Visible = backVisible;
            //加载病人信息
            this.m_UcPatientInfo.SetInfo(work);

            //选择身体部位时候弹出检查列表
            this.m_UcVirtualMan.OnSelectBodyPart += new Action<string, BodyDescription>(UcVirtualMan_OnSelectBodyPart);
            this.m_UcSelectSet.OnSelectProtocol += new Action<object>(UcSelectSet_OnSelectProtocol);
            this.m_UcResultSet.OnResultSetChanged += new Action<int>(UcResultSet_OnResultSetChanged);
            this.m_work = work;
            // Tells FrmAddProtocol_Load to run the deferred m_UcVirtualMan.Init with the stored
            // work.
            this.m_initOnLoad = true;
            this.TopMost = true;
        }
        private void FrmAddProtocol_Load(object sender, EventArgs e)
        {
            if (this.m_initOnLoad)
                this.m_UcVirtualMan.Init(this.m_work);
        }

        /// <summary>
        /// Same setup as the first constructor, but editview goes into
        /// ProtocolOperation.IsEditViewFun, true also clears IsProcedureMode, and the virtual man
        /// is initialised here at once instead of on Load.
        /// </summary>
        public FrmAddProtocol(BELROREL_WORK work, string addToStudylist, string startStudy,bool editview, bool backVisible = true)
        {
            ProtocolOperation.IsEditViewFun = editview;
            if (editview)
            {
                ProtocolOperation.IsProcedureMode = false;  // 为简版添加检查功能

            }
            InitializeComponent();
            this.ShowInTaskbar = false;

            if (!string.IsNullOrEmpty(addToStudylist))
                this.m_BtnAddToStudyList.Text = addToStudylist;

            if (!string.IsNullOrEmpty(startStudy))
                this.m_BtnStartStudy.Text = startStudy;

            this.m_BtnStartStudy.Enabled = false;

            this.m_BtnCancel.Text = ConfigManager.DROCUMResource["NewPatient_Btn_Back"];

            this.m_BtnAddToStudyList.Visible = backVisible;
            //加载病人信息
            this.m_UcPatientInfo.SetInfo(work);

            //选择身体部位时候弹出检查列表
            this.m_UcVirtualMan.OnSelectBodyPart += new Action<string, BodyDescription>(UcVirtualMan_OnSelectBodyPart);
            this.m_UcSelectSet.OnSelectProtocol += new Action<object>(UcSelectSet_OnSelectProtocol);
            this.m_UcResultSet.OnResultSetChanged += new Action<int>(UcResultSet_OnResultSetChanged);
            this.m_UcVirtualMan.Init(work);
            this.TopMost = true;
        }
        /// <summary>
        /// Passes the flag straight to the virtual-man control, which decides what it shows.
        /// </summary>
        public void SetSpecialProtocolStatus(bool visible)
        {
            this.m_UcVirtualMan.SetSpecialProtocolStatus(visible);
        }
        void UcVirtualMan_OnSelectBodyPart(string protocolMode, BodyDescription bd)
        {
            this.m_UcSelectSet.LoadProtocol(protocolMode, bd);
        }
        /// <summary>
        /// A stitch protocol cannot sit beside others: if the new protocol is a stitch or the list
        /// already holds one, the user must confirm. Cancel leaves the list unchanged, and OK
        /// empties it first, so adding any protocol while a stitch is present leaves a list of just
        /// that one protocol.
        /// </summary>
        void UcSelectSet_OnSelectProtocol(object p)
        {
            if (m_UcResultSet.IsStitchProtocol(p) || m_UcResultSet.IsExistStitchProtocol())
            {
                AppSettingClass config = ConfigManager.DROCUMResource;
                if (!MsgBox.ShowOkOrCancel(this, config["NewPatient_MsgBox_AddProtocolConstrait"], "", config["MsgBox_Ok"], config["MsgBox_Cancel"]))
                    return;

                this.m_UcResultSet.ClearProtocol();
            }
            this.m_UcResultSet.LoadProtocol(p);
        }

        #region 按钮事件
        /// <summary>
        /// With no subscriber the form simply closes. With a subscriber but an empty result list,
        /// GetProtocolList shows its message and the return keeps the form open so the user can add
        /// a protocol.
        /// </summary>
        private void BtnAddToStudyList_Click(object sender, EventArgs e)
        {
            if (OnAddToStudyList != null)
            {
                List<BELROREL_PROTOCOL_INFO> plist = GetProtocolList();
                if (plist == null)
                    return;
                OnAddToStudyList(plist);
            }
            this.Close();
        }

        /// <summary>
        /// Same flow as BtnAddToStudyList_Click, but it raises OnStartStudy.
        /// </summary>
        private void BtnStartStudy_Click(object sender, EventArgs e)
        {
            if (OnStartStudy != null)
            {
                List<BELROREL_PROTOCOL_INFO> plist = GetProtocolList();
                if (plist == null)
                    return;
                OnStartStudy(plist);
            }
            this.Close();
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion

        /// <summary>
        /// Returns null for a null or empty list after telling the user, so each caller stops with
        /// a single check.
        /// </summary>
        private List<BELROREL_PROTOCOL_INFO> GetProtocolList()
        {
            List<BELROREL_PROTOCOL_INFO> plist = m_UcResultSet.GetProtocolList();
            if (plist == null || plist.Count == 0)
            {
                AppSettingClass config = ConfigManager.DROCUMResource;
                MsgBox.ShowOk(this, config["NewPatient_MsgBox_VirtualMan_Empty"], "", config["MsgBox_Ok"]);
                return null;
            }
            return plist;
        }
        /// <summary>
        /// Removing the last protocol reports a count of 0 and disables the start button again.
        /// </summary>
        void UcResultSet_OnResultSetChanged(int count)
        {
            m_BtnStartStudy.Enabled = count > 0;
        }
    }
}
