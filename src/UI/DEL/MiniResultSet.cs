/*
 * Holds scan results as image viewers in a scrolling flow panel and lets the user page, delete
 * one, or clear all. LoadProtocol turns a procedure (NameDescription) into one viewer per view, or
 * a single Views into one viewer; each viewer carries a BELROREL_PROTOCOL_INFO in its Tag.
 * GetProtocolList and the stitch checks read those tags back, and GetProtocolList also empties the
 * panel. When the panel's control count changes, its event updates the button states and raises
 * OnResultSetChanged with the new count.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Belrorel.Library.CommonLib.UIControl;
using Belrorel.Library.DataModel.XmlEntity.Protocol;
using Belrorel.Library.MiniControl;

namespace Belrorel.Library.MVC.UI.DEL
{
    public partial class MiniResultSet : UserControl
    {
        public MiniResultSet()
        {
            InitializeComponent();

            // Resource lookups through ConfigManager are skipped when DesignMode reports true.
            if (!DesignMode)
            {
                LoadResource();
            }
        }

        #region 字段属性

        /// <summary>
        /// One tooltip instance serves all four buttons.
        /// </summary>
        private readonly MiniToolTip m_ToolTip = new MiniToolTip();

        #endregion

        #region 配置资源

        private void LoadResource()
        {
            // Tooltip texts come from ConfigManager.DROCUMResource by these keys.
            m_ToolTip.SetToolTip(m_BtnPageUp, ConfigManager.DROCUMResource["Common_Btn_PageUp"]);
            m_ToolTip.SetToolTip(m_BtnPageDown, ConfigManager.DROCUMResource["Common_Btn_PageDown"]);
            m_ToolTip.SetToolTip(m_BtnDelete, ConfigManager.DROCUMResource["VirtualMan_Btn_Delete"]);
            m_ToolTip.SetToolTip(m_BtnClear, ConfigManager.DROCUMResource["VirtualMan_Btn_Clear"]);
        }

        #endregion

        #region 手动扫描结果节点操作，包括：实现读取、添加、移除扫描结果节点

        /// <summary>
        /// 读取扫描结果
        /// </summary>
        /// <param name="protocol"></param>
        public void LoadProtocol(object protocol)
        {
            // When ProtocolOperation.IsEditViewFun is true, a load replaces the current results;
            // otherwise new viewers are appended to them.
            if (ProtocolOperation.IsEditViewFun)
            {
                ClearProtocol();
            }
            if (protocol is NameDescription)
            {
                NameDescription pdi = protocol as NameDescription;
                // A procedure with no view IDs (null or empty list) adds nothing, though any
                // clearing above has already happened.
                List<string> aryViewId = ConfigManager.Procedure.GetViewIDArrayByCode(pdi.strProcedureCode);
                if (aryViewId == null || aryViewId.Count == 0)
                {
                    return;
                }
                List<Views> viewDefineList = ConfigManager.View.GetViewsByViewIDArray(aryViewId.ToArray());

                // One guid is fetched per call and shared by every viewer created from this
                // procedure, so views loaded together carry the same Guid.
                string strGuid = ProtocolOperation.GetGuidOfProtocol();

                foreach (Views vd in viewDefineList)
                {
                    BELROREL_PROTOCOL_INFO tagProtocolInfo = new BELROREL_PROTOCOL_INFO
                    {
                        ProcedureInfo = pdi,
                        ViewInfo = vd,
                        Guid = strGuid
                    };

                    ImageViewerGeneral imgViewer = CommonMethods.GenerateImageViewer(tagProtocolInfo);
                    // Views for which GenerateImageViewer returns null are skipped.
                    if (imgViewer != null)
                    {
                        m_IvpViewResult.AddImage(imgViewer);
                    }
                }

                // The last control in the panel becomes active, even if this call added nothing
                // but earlier results remain.
                if (m_IvpViewResult.Controls.Count > 0)
                {
                    m_IvpViewResult.ActiveImageViewer = m_IvpViewResult.Controls[m_IvpViewResult.Controls.Count - 1] as ImageViewerGeneral;
                }
            }
            else if (protocol is Views)
            {
                // A single view is stored with a null ProcedureInfo, so IsExistStitchProtocol
                // never counts it.
                Views view = protocol as Views;

                string strGuid = ProtocolOperation.GetGuidOfProtocol();

                BELROREL_PROTOCOL_INFO tagProtocolInfo = new BELROREL_PROTOCOL_INFO
                {
                    ProcedureInfo = null,
                    ViewInfo = view,
                    Guid = strGuid
                };

                ImageViewerGeneral imgViewer = CommonMethods.GenerateImageViewer(tagProtocolInfo);
                if (imgViewer != null)
                {
                    m_IvpViewResult.AddImage(imgViewer);
                }

                if (m_IvpViewResult.Controls.Count > 0)
                {
                    m_IvpViewResult.ActiveImageViewer = m_IvpViewResult.Controls[m_IvpViewResult.Controls.Count - 1] as ImageViewerGeneral;
                }
            }
        }

        /// <summary>
        /// 获取当前结果集列表
        /// </summary>
        /// <returns></returns>
        public List<BELROREL_PROTOCOL_INFO> GetProtocolList()
        {
            // An empty panel yields null rather than an empty list, so callers must check for
            // null.
            if (m_IvpViewResult.Controls.Count == 0)
            {
                return null;
            }

            // Cast throws InvalidCastException if any panel control is not an ImageViewerGeneral;
            // only tags that are BELROREL_PROTOCOL_INFO with a non-null ViewInfo are kept, in
            // panel order.
            List<BELROREL_PROTOCOL_INFO> listView =
                m_IvpViewResult.Controls.Cast<ImageViewerGeneral>()
                    .Select(imgViewer => imgViewer.Tag)
                    .OfType<BELROREL_PROTOCOL_INFO>()
                    .Select(tagProtocolInfo => new
                    {
                        tagProtocolInfo,
                        tagProtocolInfo.ViewInfo
                    })
                    .Where(a => a.ViewInfo != null)
                    .Select(a => a.tagProtocolInfo)
                    .ToList();

            // Reading the list also empties the panel, so a second call returns null.
            m_IvpViewResult.ClearAll();

            return listView;
        }

        /// <summary>
        /// 清除当前结果集列表
        /// </summary>
        public void ClearProtocol()
        {
            m_IvpViewResult.ClearAll();
        }

        /// <summary>
        /// 是否为拼接协议
        /// </summary>
        /// <returns></returns>
        public bool IsStitchProtocol(object obj)
        {
            // An empty result set gives false whatever obj is.
            if (m_IvpViewResult.Controls.Count == 0)
            {
                return false;
            }

            NameDescription pi = obj as NameDescription;
            if (pi == null)
            {
                return false;
            }

            // The type is upper-cased and trimmed before comparing, e.g. " stitch " becomes
            // "STITCH" and matches.
            return pi.strProcedureType.ToUpperInvariant().Trim() == "STITCH";
        }

        /// <summary>
        /// 检查是否存拼接协议
        /// </summary>
        /// <returns></returns>
        public bool IsExistStitchProtocol()
        {
            // Only entries with a non-null ProcedureInfo are tested, so viewers loaded from a bare
            // Views never make this true.
            if (m_IvpViewResult.Controls.Count != 0)
            {
                return m_IvpViewResult.Controls.Cast<ImageViewerGeneral>()
                                .Select(imgViewer => imgViewer.Tag)
                                .OfType<BELROREL_PROTOCOL_INFO>()
                                .Select(tagProtocolInfo => tagProtocolInfo.ProcedureInfo)        //拼接管理记录了每个View关联的Procedure信息
                                .Where(pi => pi != null)
                                .Any(pi => pi.strProcedureType.ToUpperInvariant().Trim() == "STITCH");
            }
            return false;

        }

        #endregion

        #region 结果集窗口翻页、清除等操作

        private void BtnPageUp_Click(object sender, System.EventArgs e)
        {
            m_IvpViewResult.PageUp();
        }

        private void BtnPageDown_Click(object sender, System.EventArgs e)
        {
            m_IvpViewResult.PageDown();
        }

        private void BtnDelete_Click(object sender, System.EventArgs e)
        {
            // With no active viewer, or one that is not an ImageViewerGeneral, nothing is deleted.
            ImageViewerGeneral imgViewer = m_IvpViewResult.ActiveImageViewer as ImageViewerGeneral;
            if (imgViewer == null)
            {
                return;
            }

            // The index is taken before removal, so afterwards it points at the slot the removed
            // viewer left.
            int index = m_IvpViewResult.Controls.IndexOf(imgViewer);

            m_IvpViewResult.RemoveImageViewer(imgViewer);

            // Once the panel is empty there is no viewer left to make active.
            if (m_IvpViewResult.Controls.Count <= 0)
            {
                return;
            }

            // New selection after delete, e.g. with three viewers: deleting index 2 leaves count
            // 2, which equals index, so Controls[1] (the new last) is chosen; deleting index 1
            // selects Controls[1], the viewer that followed; deleting index 0 selects Controls[0].
            if (index == 0)
            {
                m_IvpViewResult.ActiveImageViewer = m_IvpViewResult.Controls[0] as ImageViewerGeneral;
            }
            else if (index == m_IvpViewResult.Controls.Count)
            {
                m_IvpViewResult.ActiveImageViewer = m_IvpViewResult.Controls[index - 1] as ImageViewerGeneral;
            }
            else
            {
                m_IvpViewResult.ActiveImageViewer = m_IvpViewResult.Controls[index] as ImageViewerGeneral;
            }
        }

        private void BtnClear_Click(object sender, System.EventArgs e)
        {
            ClearProtocol();
        }

        private void SetRemoveProtocolStatus()
        {
            // Delete and Clear are enabled only while the panel holds at least one control.
            m_BtnDelete.Enabled = !(m_IvpViewResult.Controls.Count == 0);
            m_BtnClear.Enabled = !(m_IvpViewResult.Controls.Count == 0);
        }

        private void SetRsScrollStatus()
        {
            // Both paging buttons follow the panel's vertical scrollbar visibility.
            m_BtnPageUp.Enabled = m_BtnPageDown.Enabled = m_IvpViewResult.VerticalScroll.Visible;
        }

        /// <summary>
        /// Wired in the designer to the panel's OnControlsCountChanged; button states are refreshed
        /// before listeners are told the new count.
        /// </summary>
        private void IvpResultSet_OnControlsCountChanged()
        {
            SetRemoveProtocolStatus();

            SetRsScrollStatus();

            if (OnResultSetChanged != null)
            {
                OnResultSetChanged(m_IvpViewResult.Controls.Count);
            }
        }

        #endregion

        #region 接收子控件事件/发出控件事件

        /// <summary>
        /// Raised with the panel's current control count after each change; it may have no
        /// subscribers, which the null check allows.
        /// </summary>
        public event System.Action<int> OnResultSetChanged;

        #endregion
    }
}
