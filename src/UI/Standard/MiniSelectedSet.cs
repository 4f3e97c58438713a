/*
 * Shows a scrollable grid of protocol buttons built from either a list of NameDescription or a
 * list of Views, and raises OnSelectProtocol with the clicked button's Tag. LoadProtocol clears
 * the panel and creates one button per item, CalculateLocation places them three per row, and
 * SetPsScrollStatus then enables the page buttons only while the panel shows a vertical scrollbar.
 * SetRisCodeMappingStatus decides whether the mapping button is visible and stores the work that
 * its click handler passes to the mapping dialog.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Belrorel.Library.DataModel;
using Belrorel.Library.DataModel.XmlEntity;
using Belrorel.Library.DataModel.XmlEntity.Protocol;
using Belrorel.Library.MiniControl;

namespace Belrorel.Library.MVC.UI.Standard
{
    public partial class MiniSelectedSet : UserControl
    {
        #region Private
        /// <summary>
        /// Disposed in the designer's Dispose, after the base call.
        /// </summary>
        private readonly MiniToolTip _toolTip = new MiniToolTip();
        /// <summary>
        /// Set only when SetRisCodeMappingStatus gets visible true and a non-null work; otherwise
        /// the earlier value stays.
        /// </summary>
        private BELROREL_WORK _work;
        #endregion

        #region Event
        public event Action<object> OnSelectProtocol;
        public event Action RisCodeMappingCompleted;
        #endregion

        #region Constructor
        public MiniSelectedSet()
        {
            InitializeComponent();
            LoadResource();
        }

        public void SetRisCodeMappingStatus(BELROREL_WORK work, bool visible)
        {
            if (!visible)
            {
                m_BtnRISCodeMapping.Visible = false;
                return;
            }
            if (work == null)
            {
                m_BtnRISCodeMapping.Visible = false;
                return;
            }
            // Both the work's RIS origin and the workflow setting must hold, yet the work is
            // stored even when the button ends up hidden.
            m_BtnRISCodeMapping.Visible = work.Ex_IsFromRis() && ConfigManager.WorkFlowConfig["AddProtocol_RISCodeMapping"].Ex_IsYes();
            _work = work;
        }
        #endregion

        #region Reource
        private void LoadResource()
        {
            AppSettingClass resource = ConfigManager.DROCUMResource;
            _toolTip.SetToolTip(m_BtnPageUp, resource["Common_Btn_PageUp"]);
            _toolTip.SetToolTip(m_BtnPageDown, resource["Common_Btn_PageDown"]);
            _toolTip.SetToolTip(m_BtnRISCodeMapping, resource["RISCodeMapping_Btn_RISMapping"]);
        }
        #endregion

        #region Public
        /// <summary>
        /// 加载协议
        /// </summary>
        /// <param name="obj">协议集合</param>
        public void LoadProtocol<T>(T obj) where T : class
        {
            // The old buttons go first, so an empty list or an object of any other type leaves the
            // panel empty.
            m_PnlSelectSet.Controls.Ex_ClearAndDispose();
            if (obj is List<NameDescription>)
            {
                List<NameDescription> protocols = obj as List<NameDescription>;
                // Returning here skips SetPsScrollStatus, so the page buttons keep whatever
                // enabled state they had before.
                if (protocols.Count == 0)
                {
                    return;
                }
                for (int i = 0; i < protocols.Count; ++i)
                {
                    MiniButton btn = CommonMethods.Instance.GenerateDefaultButton();
                    // A null button is skipped but i still advances, so its grid cell stays empty.
                    if (btn != null)
                    {
                        btn.Text = protocols[i].strDescription;
                        btn.Tag = protocols[i];
                        CalculateLocation(btn, i);
                        btn.Click += BtnProtocol_Click;
                        m_PnlSelectSet.Controls.Add(btn);
                    }
                }
            }
            else if (obj is List<Views>)
            {
                List<Views> protocols = obj as List<Views>;
                if (protocols.Count == 0)
                {
                    return;
                }
                for (int i = 0; i < protocols.Count; ++i)
                {
                    MiniButton btn = CommonMethods.Instance.GenerateDefaultButton();
                    if (btn != null)
                    {
                        btn.Text = protocols[i].ViewDescription;
                        btn.Tag = protocols[i];
                        CalculateLocation(btn, i);
                        btn.Click += BtnProtocol_Click;
                        m_PnlSelectSet.Controls.Add(btn);
                    }
                }
            }
            SetPsScrollStatus();
        }

        /// <summary>
        /// 计算协议按钮位置
        /// </summary>
        private void CalculateLocation(MiniButton btn, int nIndex)
        {
            // Example with the panel 864 wide: width is (864 - 48) / 3 = 272, and index 4 gives
            // row 1, column 1, so x = 6 + 278 = 284 and y = 6 + (height + 6).
            int rowIndex = nIndex / 3;
            int colIndex = nIndex % 3;
            btn.Size = new Size((m_PnlSelectSet.Width - 6 - 24 - 18) / 3, btn.Height);
            btn.Location = new Point(6 + (btn.Width + 6) * colIndex, 6 + (btn.Height + 6) * rowIndex);
        }

        /// <summary>
        /// 设置ProtocolSet按钮状态
        /// </summary>
        private void SetPsScrollStatus()
        {
            // Read after the buttons are added, because only then does the scrollbar reflect the
            // new content.
            m_BtnPageUp.Enabled = m_BtnPageDown.Enabled = m_PnlSelectSet.VerticalScroll.Visible;
        }
        #endregion

        #region Event Control
        private void BtnPageUp_Click(object sender, EventArgs e)
        {
            CommonMethods.Instance.ScrollUp(m_PnlSelectSet.Handle);
        }

        private void BtnPageDown_Click(object sender, EventArgs e)
        {
            CommonMethods.Instance.ScrollDown(m_PnlSelectSet.Handle);
        }

        private void BtnProtocol_Click(object sender, EventArgs e)
        {
            MiniButton btn = sender as MiniButton;
            if (btn == null)
            {
                return;
            }
            if (OnSelectProtocol != null)
            {
                // The Tag is the NameDescription or Views item the button was built from,
                // depending on which list was loaded.
                OnSelectProtocol(btn.Tag);
            }
        }
        private void BtnRISCodeMapping_Click(object sender, EventArgs e)
        {
            // Uses the work stored by SetRisCodeMappingStatus.
            FrmRISCodeMapping childForm = new FrmRISCodeMapping(_work);
            // Subscribers are told only when the dialog closes with OK.
            if (childForm.ShowDialog(this) == DialogResult.OK && RisCodeMappingCompleted != null)
            {
                RisCodeMappingCompleted();
            }
        }
        #endregion
    }
}
