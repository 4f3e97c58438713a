/*
 * A WinForms user control that fills a scrolling panel with one button per protocol entry for a
 * chosen body part, listing either procedures or views depending on the current mode. LoadProtocol
 * clears the panel, stores the mode and body part, fetches the list from ConfigManager, places the
 * buttons in a three-column grid through CalculateLocation, then updates the paging buttons. Each
 * generated button carries its list item in Tag, and clicking it raises OnSelectProtocol with that
 * item. The two mode buttons reload the stored body part in the other mode, so clicking them
 * before any successful load does nothing because that body part is still null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Belrorel.Library.MiniControl;
using Belrorel.Library.DataModel.XmlEntity.Protocol;

namespace Belrorel.Library.MVC.UI.DEL
{
    /// <summary>
    /// 系统首页 - 协议选择区域
    /// </summary>
    public class MiniSelectedSet : UserControl
    {
        #region 成员变量
        /// <summary>
        /// 用于工具提示
        /// </summary>
        private readonly MiniToolTip m_ToolTip = new MiniToolTip();
        #endregion

        #region 自定义事件
        /// <summary>
        /// 选择按钮
        /// </summary>
        public event Action<object> OnSelectProtocol;

        #endregion

        #region 成员变量
        /// <summary>
        /// 协议模式：PROCEDURE为按照检查过程加载，VIEW为按照检查部位加载
        /// </summary>
        private string m_ProtocolMode = "PROCEDURE";
        /// <summary>
        /// 身体部位
        /// </summary>
        private BodyDescription m_BodyPart;
        #endregion

        #region 构造函数
        public MiniSelectedSet()
        {
            InitializeComponent();

            if (!DesignMode)
            {
                // Only the page buttons get tooltips, with their text looked up by key in the
                // resource table.
                LoadResource();
            }
        }

        private void LoadResource()
        {
            m_ToolTip.SetToolTip(this.m_BtnPageUp, ConfigManager.DROCUMResource["Common_Btn_PageUp"]);
            m_ToolTip.SetToolTip(this.m_BtnPageDown, ConfigManager.DROCUMResource["Common_Btn_PageDown"]);
        }
        #endregion

        #region 公开方法 - 协议选择区域
        /// <summary>
        /// 加载协议
        /// </summary>
        /// <param name="protocolMode">PROCEDURE为按照检查过程加载，VIEW为按照检查部位加载</param>
        /// <param name="bd">身体部位</param>
        public void LoadProtocol(string protocolMode, BodyDescription bd)
        {
            // A null body part leaves the existing buttons, the mode and the stored body part
            // unchanged.
            if (bd == null)
            {
                return;
            }

            // Old buttons are disposed before any list is fetched, so an empty result further down
            // leaves the panel blank rather than showing the previous set.
            m_PnlSelectSet.Controls.Ex_ClearAndDispose();

            // A null or empty mode keeps the previous one, which starts as PROCEDURE.
            if (!string.IsNullOrEmpty(protocolMode))
            {
                m_ProtocolMode = protocolMode; // 更新协议模式
            }

            m_BodyPart = bd; // 更加部位加载

            // An unrecognised mode string is still stored, matches neither case, and yields no
            // buttons, though the scroll status is refreshed.
            switch (m_ProtocolMode)
            {
                case "PROCEDURE": // 按照检查过程加载                    
                    m_BtnProcedureMode.Hot = true;
                    m_BtnViewMode.Hot = false;

                    List<NameDescription> pds;
                    // "Often Used" and "STITCH" select special lists; any other name is looked up
                    // as a body part.
                    switch (bd.strName)
                    {
                        case "Often Used": // 常用的检查过程
                            pds = ConfigManager.Procedure.GetOftenUsedProcedures();
                            break;
                        case "STITCH": // 拼接                
                            pds = ConfigManager.Procedure.GetStitchProcedures();
                            break;
                        default: // 其它                    
                            pds = ConfigManager.Procedure.GetProcedureByBodyPart(bd.strName);
                            break;
                    }

                    // Returning here skips SetPsScrollStatus, so the page buttons keep whatever
                    // enabled state they had before.
                    if (pds == null || pds.Count == 0)
                    {
                        return;
                    }

                    for (int i = 0; i < pds.Count; i++)
                    {
                        // If the factory returns null that slot is skipped, but i still advances,
                        // so the grid keeps a gap where the button would have been.
                        MiniButton btn = CommonMethods.Instance.GenerateDefaultButton();
                        if (btn != null)
                        {
                            btn.Text = pds[i].strDescription;
                            btn.Tag = pds[i];
                            CalculateLocation(btn, i);
                            btn.Click += new EventHandler(BtnProtocol_Click);
                            m_PnlSelectSet.Controls.Add(btn);
                        }
                    }
                    break;
                case "VIEW": // 按照检查部位加载	                
                    m_BtnProcedureMode.Hot = false;
                    m_BtnViewMode.Hot = true;

                    List<Views> vds;
                    // In view mode only "Often Used" is special; "STITCH" goes through the
                    // body-part lookup like any other name.
                    if (bd.strName == "Often Used")
                    {
                        vds = ConfigManager.View.GetOftenUsedViews();
                    }
                    else
                    {
                        vds = ConfigManager.View.GetViewsByBodyPart(bd.strName);
                    }

                    if (vds == null || vds.Count == 0)
                    {
                        return;
                    }

                    for (int i = 0; i < vds.Count; i++)
                    {
                        MiniButton btn = CommonMethods.Instance.GenerateDefaultButton();
                        if (btn != null)
                        {
                            btn.Text = vds[i].ViewDescription;
                            btn.Tag = vds[i];
                            CalculateLocation(btn, i);
                            btn.Click += new EventHandler(BtnProtocol_Click);
                            m_PnlSelectSet.Controls.Add(btn);
                        }
                    }
                    break;
                default:
                    break;
            }

            SetPsScrollStatus();
        }

        /// <summary>
        /// 隐藏协议的选择功能
        /// </summary>
        public void HideProtocolSelection()
        {
            m_BtnProcedureMode.Visible = false;
            m_BtnViewMode.Visible = false;
        }

        /// <summary>
        /// 计算按钮的位置
        /// </summary>
        /// <param name="nIndex">当前的按钮顺序值</param>
        private void CalculateLocation(MiniButton btn, int nIndex)
        {
            // Index 7 gives row 2, column 1, so buttons fill left to right and then top to bottom.
            int nRow = nIndex / 3;
            int nCol = nIndex % 3;

            // With the designer panel width of 864 this gives (864 - 6 - 24 - 18) / 3 = 272 pixels
            // per button; column 1 then starts at 6 + (272 + 6) * 1 = 284.
            btn.Size = new System.Drawing.Size((m_PnlSelectSet.Width - 3 * 2 - 24 - 18 * 1) / 3, btn.Height);
            btn.Location = new System.Drawing.Point(6 + (btn.Width + 6) * nCol, 6 + (btn.Height + 6) * nRow);
        }

        /// <summary>
        /// 设置上下移动按钮状态
        /// </summary>
        private void SetPsScrollStatus()
        {
            // Both page buttons are enabled only while the panel shows a vertical scrollbar, that
            // is, when the grid is taller than the panel.
            this.m_BtnPageUp.Enabled = this.m_BtnPageDown.Enabled = this.m_PnlSelectSet.VerticalScroll.Visible;

            // The mode buttons are hidden again after each load, and nothing in this class makes
            // them visible again.
            if (ProtocolOperation.IsEditViewFun == true)
            {
                HideProtocolSelection();
            }
        }
        #endregion

        #region 事件 - 上移
        /// <summary>
        /// 上移
        /// </summary>
        private void BtnPageUp_Click(object sender, EventArgs e)
        {
            // Scrolling acts on the panel through its window handle, not through
            // AutoScrollPosition.
            CommonMethods.Instance.ScrollUp(m_PnlSelectSet.Handle);
        }
        #endregion

        #region 事件 - 下移
        /// <summary>
        /// 下移
        /// </summary>
        private void BtnPageDown_Click(object sender, EventArgs e)
        {
            CommonMethods.Instance.ScrollDown(m_PnlSelectSet.Handle);
        }
        #endregion

        #region BtnProtocol_Click(选择协议，传递给上级容器)
        private void BtnProtocol_Click(object sender, EventArgs e)
        {
            MiniButton btn = sender as MiniButton;
            if (btn == null)
            {
                return;
            }

            // The payload is a NameDescription in procedure mode and a Views in view mode, so
            // subscribers must handle both types.
            if (OnSelectProtocol != null)
            {
                OnSelectProtocol(btn.Tag);
            }
        }
        #endregion

        #region 事件 - 按照检查过程筛选
        private void BtnProcedureMode_Click(object sender, EventArgs e)
        {
            // This reuses the last stored body part, so it only switches the listing mode.
            LoadProtocol("PROCEDURE", m_BodyPart);
        }
        #endregion

        #region 事件 - 按照检查部位筛选
        private void BtnViewMode_Click(object sender, EventArgs e)
        {
            LoadProtocol("VIEW", m_BodyPart);
        }
        #endregion

        #region 资源释放
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);

            // The tooltip is disposed whatever the value of disposing, after the base control has
            // released its children.
            if (m_ToolTip != null)
            {
                m_ToolTip.Dispose();
            }
        }

        #region Component Designer generated code

        #region 部件声明
        private IContainer components = null;
        /// <summary>
        /// The layout's first column holds the panel, which spans all seven rows; the 80-pixel
        /// right column has Up in row 0, Procedure in row 2, View in row 4 and Down in row 6.
        /// </summary>
        private MiniTableLayoutPanel m_TlpSelectSet;
        private MiniPanel m_PnlSelectSet;
        private MiniButton m_BtnPageUp;
        private MiniButton m_BtnPageDown;
        private MiniButton m_BtnProcedureMode;
        private MiniButton m_BtnViewMode;
        #endregion

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            m_TlpSelectSet = new MiniTableLayoutPanel();
            m_PnlSelectSet = new MiniPanel();
            m_BtnPageUp = new MiniButton();
            m_BtnPageDown = new MiniButton();
            m_BtnProcedureMode = new MiniButton();
            m_BtnViewMode = new MiniButton();
            m_TlpSelectSet.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_TlpSelectSet
            // 
            m_TlpSelectSet.AutoConfig = true;
            m_TlpSelectSet.ColumnCount = 2;
            m_TlpSelectSet.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            m_TlpSelectSet.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            m_TlpSelectSet.Controls.Add(m_PnlSelectSet, 0, 0);
            m_TlpSelectSet.Controls.Add(m_BtnPageUp, 1, 0);
            m_TlpSelectSet.Controls.Add(m_BtnPageDown, 1, 6);
            m_TlpSelectSet.Controls.Add(m_BtnProcedureMode, 1, 2);
            m_TlpSelectSet.Controls.Add(m_BtnViewMode, 1, 4);
            m_TlpSelectSet.Dock = DockStyle.Fill;
            m_TlpSelectSet.Location = new System.Drawing.Point(0, 0);
            m_TlpSelectSet.Name = "m_TlpSelectSet";
            m_TlpSelectSet.RowCount = 7;
            m_TlpSelectSet.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            m_TlpSelectSet.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Percent, 40F));
            m_TlpSelectSet.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            m_TlpSelectSet.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            m_TlpSelectSet.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            m_TlpSelectSet.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Percent, 40F));
            m_TlpSelectSet.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            m_TlpSelectSet.Size = new System.Drawing.Size(950, 445);
            m_TlpSelectSet.TabIndex = 0;
            // 
            // m_PnlSelectSet
            // 
            m_PnlSelectSet.AutoConfig = true;
            m_PnlSelectSet.AutoScroll = true;
            m_PnlSelectSet.BorderStyle = BorderStyle.Fixed3D;
            m_PnlSelectSet.Dock = DockStyle.Fill;
            m_PnlSelectSet.Location = new System.Drawing.Point(3, 3);
            m_PnlSelectSet.Name = "m_PnlSelectSet";
            m_TlpSelectSet.SetRowSpan(m_PnlSelectSet, 7);
            m_PnlSelectSet.Size = new System.Drawing.Size(864, 439);
            m_PnlSelectSet.TabIndex = 0;
            // 
            // m_BtnPageUp
            // 
            m_BtnPageUp.Anchor = AnchorStyles.Top;
            m_BtnPageUp.AutoConfig = true;
            m_BtnPageUp.EnableTimer = false;
            m_BtnPageUp.FlatAppearance.BorderSize = 0;
            m_BtnPageUp.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            m_BtnPageUp.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            m_BtnPageUp.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            m_BtnPageUp.FlatStyle = FlatStyle.Flat;
            m_BtnPageUp.Hot = false;
            m_BtnPageUp.Location = new System.Drawing.Point(883, 6);
            m_BtnPageUp.LockHot = true;
            m_BtnPageUp.Margin = new Padding(6);
            m_BtnPageUp.MaxTimerInterval = 200;
            m_BtnPageUp.MinTimerInterval = 50;
            m_BtnPageUp.Name = "m_BtnPageUp";
            m_BtnPageUp.Size = new System.Drawing.Size(54, 43);
            m_BtnPageUp.TabIndex = 1;
            m_BtnPageUp.Text = "Up";
            m_BtnPageUp.UseVisualStyleBackColor = true;
            m_BtnPageUp.Click += new EventHandler(this.BtnPageUp_Click);
            // 
            // m_BtnPageDown
            // 
            m_BtnPageDown.Anchor = AnchorStyles.Bottom;
            m_BtnPageDown.AutoConfig = true;
            m_BtnPageDown.EnableTimer = false;
            m_BtnPageDown.FlatAppearance.BorderSize = 0;
            m_BtnPageDown.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            m_BtnPageDown.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            m_BtnPageDown.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            m_BtnPageDown.FlatStyle = FlatStyle.Flat;
            m_BtnPageDown.Hot = false;
            m_BtnPageDown.Location = new System.Drawing.Point(883, 396);
            m_BtnPageDown.LockHot = true;
            m_BtnPageDown.Margin = new Padding(6);
            m_BtnPageDown.MaxTimerInterval = 200;
            m_BtnPageDown.MinTimerInterval = 50;
            m_BtnPageDown.Name = "m_BtnPageDown";
            m_BtnPageDown.Size = new System.Drawing.Size(54, 43);
            m_BtnPageDown.TabIndex = 2;
            m_BtnPageDown.Text = "Down";
            m_BtnPageDown.UseVisualStyleBackColor = true;
            m_BtnPageDown.Click += new EventHandler(this.BtnPageDown_Click);
            // 
            // m_BtnProcedureMode
            // 
            m_BtnProcedureMode.Anchor = AnchorStyles.None;
            m_BtnProcedureMode.AutoConfig = true;
            m_BtnProcedureMode.EnableTimer = false;
            m_BtnProcedureMode.FlatAppearance.BorderSize = 0;
            m_BtnProcedureMode.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            m_BtnProcedureMode.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            m_BtnProcedureMode.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            m_BtnProcedureMode.FlatStyle = FlatStyle.Flat;
            m_BtnProcedureMode.Hot = false;
            m_BtnProcedureMode.Location = new System.Drawing.Point(883, 148);
            m_BtnProcedureMode.LockHot = true;
            m_BtnProcedureMode.Margin = new Padding(6);
            m_BtnProcedureMode.MaxTimerInterval = 200;
            m_BtnProcedureMode.MinTimerInterval = 50;
            m_BtnProcedureMode.Name = "m_BtnProcedureMode";
            m_BtnProcedureMode.Size = new System.Drawing.Size(54, 43);
            m_BtnProcedureMode.TabIndex = 1;
            m_BtnProcedureMode.Text = "Procedure";
            m_BtnProcedureMode.UseVisualStyleBackColor = true;
            m_BtnProcedureMode.Click += new EventHandler(this.BtnProcedureMode_Click);
            // 
            // m_BtnViewMode
            // 
            m_BtnViewMode.Anchor = AnchorStyles.None;
            m_BtnViewMode.AutoConfig = true;
            m_BtnViewMode.EnableTimer = false;
            m_BtnViewMode.FlatAppearance.BorderSize = 0;
            m_BtnViewMode.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            m_BtnViewMode.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            m_BtnViewMode.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            m_BtnViewMode.FlatStyle = FlatStyle.Flat;
            m_BtnViewMode.Hot = false;
            m_BtnViewMode.Location = new System.Drawing.Point(883, 253);
            m_BtnViewMode.LockHot = true;
            m_BtnViewMode.Margin = new Padding(6);
            m_BtnViewMode.MaxTimerInterval = 200;
            m_BtnViewMode.MinTimerInterval = 50;
            m_BtnViewMode.Name = "m_BtnViewMode";
            m_BtnViewMode.Size = new System.Drawing.Size(54, 43);
            m_BtnViewMode.TabIndex = 1;
            m_BtnViewMode.Text = "View";
            m_BtnViewMode.UseVisualStyleBackColor = true;
            m_BtnViewMode.Click += new EventHandler(this.BtnViewMode_Click);
            // 
            // MiniSelectedSet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(m_TlpSelectSet);
            this.Name = "MiniSelectedSet";
            this.Size = new System.Drawing.Size(950, 445);
            m_TlpSelectSet.ResumeLayout(false);
            this.ResumeLayout(false);


        }

        #endregion
        #endregion

    }
}
