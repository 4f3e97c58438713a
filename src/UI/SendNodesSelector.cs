/*
 * Shows one toggle button per DICOM node in a scrolling panel. The selection is the set of buttons
 * that are both Hot and Enabled; each button's Tag carries its DicomNode. Initialize builds the
 * buttons and pre-selects nodes flagged Default. Initialize and every button click publish the
 * selection to WorkFlow.Instance.DestinationArchiveNodes. The page buttons scroll the panel
 * through its window handle.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Belrorel.Library.DataModel.XmlEntity.NetWork;
using Belrorel.Library.MiniControl;
namespace Belrorel.Library.MVC.UI
{

	/// <summary>
	/// DICOM阅片节点选择器
	/// </summary>
	public class SendNodesSelector : UserControl
	{
		private System.ComponentModel.IContainer components;

		private MiniTableLayoutPanel m_TlpArchiveNode;
		private MiniPanel m_PnlDicomNodes;
		private MiniButton m_BtnDicomNodePageUp;
		private MiniButton m_BtnDicomNodePageDown;
		private MiniLabel m_LblDicomNodes;

		public SendNodesSelector()
		{
			InitializeComponent();
		}

		/// <summary>
		/// 初始化
		/// </summary>
		/// <param name="dicomNodes">节点集合</param>
		public void Initialize(IEnumerable<DicomNode> dicomNodes)
		{
			// Rebuilding starts from an empty panel, so calling Initialize again replaces the old
			// buttons instead of appending to them.
			m_PnlDicomNodes.Controls.Clear();
			if (dicomNodes != null && dicomNodes.Any())
			{
				m_PnlDicomNodes.Controls.AddRange(ConvertDicomNodesToButtons(dicomNodes.ToList(), DicomNodeButtonClickHandler).Cast<Control>().ToArray());
			}
			// The scrollbar is read right after the buttons are added, so paging is enabled only
			// when the new buttons overflow the panel.
			m_BtnDicomNodePageUp.Enabled
					= m_BtnDicomNodePageDown.Enabled
					= m_PnlDicomNodes.VerticalScroll.Visible;
			if (m_PnlDicomNodes.Controls.Count > 0)
			{
				// Buttons were added in list order, so node i corresponds to panel control i.
				for (int i = 0; i < dicomNodes.ToList().Count; i++)
				{
					if (dicomNodes.ToList()[i].Default.Ex_IsTrue()
							&& m_PnlDicomNodes.Controls[i].Enabled)
					{
						((MiniButton)m_PnlDicomNodes.Controls[i]).Hot = true;
					}
				}
			}
			// Publishes the Default pre-selection before any click happens.
			WorkFlow.Instance.DestinationArchiveNodes = GetSelectedDicomNodes();
		}

		/// <summary>
		/// 设置DICOM阅片节点选择器标题
		/// </summary>
		/// <param name="content">标题</param>
		public void SetHeaderLabelText(string content)
		{
			m_LblDicomNodes.Text = content;
		}

		/// <summary>
		/// 获取所有选中的DICOM阅片节点
		/// </summary>
		/// <returns>返回选中的DICOM阅片节点集合</returns>
		public List<DicomNode> GetSelectedDicomNodes()
		{
			// Results follow panel order, and any button whose Tag is not a DicomNode is dropped.
			return m_PnlDicomNodes.Controls.Cast<MiniButton>()
					.Where(b => b.Hot && b.Enabled)
					.Select(c => c.Tag as DicomNode)
					.Where(d => d != null).ToList();
		}

		/// <summary>
		/// Clears every Hot flag, then marks the first button whose node's ToString equals name; an
		/// unmatched name leaves nothing selected.
		/// </summary>
		public void SetCurrentNode(string name)
		{
			m_PnlDicomNodes.Controls.Cast<MiniButton>().ToList().ForEach(b => { b.Hot = false; });
			MiniButton targetButton = m_PnlDicomNodes.Controls.OfType<MiniButton>()
				.Select(btn => new { btn, dn = btn.Tag as DicomNode })
				.Where(a => a.dn != null).Where(a => a.dn.ToString() == name).Select(a => a.btn).FirstOrDefault();
			if (targetButton != null) { targetButton.Hot = true; }
		}

		/// <summary>
		/// DICOM阅片节点选择器上一页按钮事件
		/// </summary>
		private void BtnDicomNodePageUp_Click(object sender, EventArgs e)
		{
			CommonMethods.Instance.ScrollUp(m_PnlDicomNodes.Handle);
		}

		/// <summary>
		/// DICOM阅片节点选择器下一页按钮事件
		/// </summary>
		private void BtnDicomNodePageDown_Click(object sender, EventArgs e)
		{
			CommonMethods.Instance.ScrollDown(m_PnlDicomNodes.Handle);
		}

		/// <summary>
		/// 根据DICOM节点集合生成节点按钮
		/// </summary>
		/// <param name="dicomNodes">DICOM节点集合</param>
		/// <returns>返回生成的节点按钮集合</returns>
		private IEnumerable<MiniButton> ConvertDicomNodesToButtons(IList<DicomNode> dicomNodes, EventHandler handler)
		{
			List<MiniButton> results = new List<MiniButton>();
			for (int i = 0; i < dicomNodes.Count(); i++)
			{
				DicomNode dicomNode = dicomNodes[i];
				MiniButton button = CommonMethods.Instance.GeneratorDicomNodeButton();
				button.Tag = dicomNode;
				button.Text = dicomNode.ToString();
				if (handler != null)
				{
					button.Click += handler;
				}
				// The width leaves a 6 px inset on the left and 24 px at the right for the
				// scrollbar: a 213 px panel gives 213 - 6 - 24 = 183 px.
				button.Size = new Size(m_PnlDicomNodes.Width - 3 * 2 - 24, button.Height);
				// Buttons stack with a 3 px gap, so a 40 px button at i = 2 sits at y = 43 * 2 + 3
				// = 89.
				button.Location = new Point(3 * 2, (button.Height + 3) * i + 3);
				results.Add(button);
			}
			return results;
		}

		private void DicomNodeButtonClickHandler(object sender, EventArgs e)
		{
			MiniButton button = (MiniButton)sender;
			if (button != null)
			{
				// Each click flips the selection for that node and then republishes the whole
				// list.
				button.Hot = !button.Hot;
			}
			WorkFlow.Instance.DestinationArchiveNodes = GetSelectedDicomNodes();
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
		/// The node panel spans rows 1 to 3 of column 0, and the page buttons sit in rows 1 and 3
		/// of column 1.
		/// </summary>
		private void InitializeComponent()
		{
      this.m_TlpArchiveNode = new Belrorel.Library.MiniControl.MiniTableLayoutPanel();
      this.m_BtnDicomNodePageUp = new Belrorel.Library.MiniControl.MiniButton();
      this.m_BtnDicomNodePageDown = new Belrorel.Library.MiniControl.MiniButton();
      this.m_PnlDicomNodes = new Belrorel.Library.MiniControl.MiniPanel();
      this.m_LblDicomNodes = new Belrorel.Library.MiniControl.MiniLabel();
      this.m_TlpArchiveNode.SuspendLayout();
      this.SuspendLayout();
      // 
      // m_TlpArchiveNode
      // 
      this.m_TlpArchiveNode.AutoConfig = true;
      this.m_TlpArchiveNode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
      this.m_TlpArchiveNode.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.m_TlpArchiveNode.ColumnCount = 2;
      this.m_TlpArchiveNode.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.m_TlpArchiveNode.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 56F));
      this.m_TlpArchiveNode.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
      this.m_TlpArchiveNode.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
      this.m_TlpArchiveNode.Controls.Add(this.m_BtnDicomNodePageUp, 1, 1);
      this.m_TlpArchiveNode.Controls.Add(this.m_BtnDicomNodePageDown, 1, 3);
      this.m_TlpArchiveNode.Controls.Add(this.m_PnlDicomNodes, 0, 1);
      this.m_TlpArchiveNode.Controls.Add(this.m_LblDicomNodes, 0, 0);
      this.m_TlpArchiveNode.Dock = System.Windows.Forms.DockStyle.Fill;
      this.m_TlpArchiveNode.Location = new System.Drawing.Point(0, 0);
      this.m_TlpArchiveNode.Margin = new System.Windows.Forms.Padding(0);
      this.m_TlpArchiveNode.Name = "m_TlpArchiveNode";
      this.m_TlpArchiveNode.RowCount = 4;
      this.m_TlpArchiveNode.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
      this.m_TlpArchiveNode.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 56F));
      this.m_TlpArchiveNode.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.m_TlpArchiveNode.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 56F));
      this.m_TlpArchiveNode.Size = new System.Drawing.Size(269, 336);
      this.m_TlpArchiveNode.TabIndex = 31;
      // 
      // m_BtnDicomNodePageUp
      // 
      this.m_BtnDicomNodePageUp.Anchor = System.Windows.Forms.AnchorStyles.Top;
      this.m_BtnDicomNodePageUp.AutoConfig = true;
      this.m_BtnDicomNodePageUp.EnableTimer = false;
      this.m_BtnDicomNodePageUp.FlatAppearance.BorderSize = 0;
      this.m_BtnDicomNodePageUp.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
      this.m_BtnDicomNodePageUp.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
      this.m_BtnDicomNodePageUp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.m_BtnDicomNodePageUp.Hot = false;
      this.m_BtnDicomNodePageUp.Location = new System.Drawing.Point(216, 30);
      this.m_BtnDicomNodePageUp.LockHot = true;
      this.m_BtnDicomNodePageUp.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
      this.m_BtnDicomNodePageUp.MaxTimerInterval = 200;
      this.m_BtnDicomNodePageUp.MinTimerInterval = 50;
      this.m_BtnDicomNodePageUp.Name = "m_BtnDicomNodePageUp";
      this.m_BtnDicomNodePageUp.Size = new System.Drawing.Size(50, 47);
      this.m_BtnDicomNodePageUp.TabIndex = 22;
      this.m_BtnDicomNodePageUp.Text = "Page Up";
      this.m_BtnDicomNodePageUp.UseVisualStyleBackColor = true;
      this.m_BtnDicomNodePageUp.Click += new System.EventHandler(this.BtnDicomNodePageUp_Click);
      // 
      // m_BtnDicomNodePageDown
      // 
      this.m_BtnDicomNodePageDown.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
      this.m_BtnDicomNodePageDown.AutoConfig = true;
      this.m_BtnDicomNodePageDown.EnableTimer = false;
      this.m_BtnDicomNodePageDown.FlatAppearance.BorderSize = 0;
      this.m_BtnDicomNodePageDown.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
      this.m_BtnDicomNodePageDown.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
      this.m_BtnDicomNodePageDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.m_BtnDicomNodePageDown.Hot = false;
      this.m_BtnDicomNodePageDown.Location = new System.Drawing.Point(216, 289);
      this.m_BtnDicomNodePageDown.LockHot = true;
      this.m_BtnDicomNodePageDown.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
      this.m_BtnDicomNodePageDown.MaxTimerInterval = 200;
      this.m_BtnDicomNodePageDown.MinTimerInterval = 50;
      this.m_BtnDicomNodePageDown.Name = "m_BtnDicomNodePageDown";
      this.m_BtnDicomNodePageDown.Size = new System.Drawing.Size(50, 47);
      this.m_BtnDicomNodePageDown.TabIndex = 22;
      this.m_BtnDicomNodePageDown.Text = "Page Down";
      this.m_BtnDicomNodePageDown.UseVisualStyleBackColor = true;
      this.m_BtnDicomNodePageDown.Click += new System.EventHandler(this.BtnDicomNodePageDown_Click);
      // 
      // m_PnlDicomNodes
      // 
      this.m_PnlDicomNodes.AutoConfig = true;
      this.m_PnlDicomNodes.AutoScroll = true;
      this.m_PnlDicomNodes.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(198)))), ((int)(((byte)(200)))));
      this.m_PnlDicomNodes.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.m_PnlDicomNodes.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.m_PnlDicomNodes.Dock = System.Windows.Forms.DockStyle.Fill;
      this.m_PnlDicomNodes.Location = new System.Drawing.Point(0, 30);
      this.m_PnlDicomNodes.Margin = new System.Windows.Forms.Padding(0);
      this.m_PnlDicomNodes.Name = "m_PnlDicomNodes";
      this.m_PnlDicomNodes.Padding = new System.Windows.Forms.Padding(6);
      this.m_TlpArchiveNode.SetRowSpan(this.m_PnlDicomNodes, 3);
      this.m_PnlDicomNodes.Size = new System.Drawing.Size(213, 306);
      this.m_PnlDicomNodes.TabIndex = 29;
      // 
      // m_LblDicomNodes
      // 
      this.m_LblDicomNodes.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.m_LblDicomNodes.AutoConfig = true;
      this.m_LblDicomNodes.AutoSize = true;
      this.m_LblDicomNodes.Location = new System.Drawing.Point(3, 8);
      this.m_LblDicomNodes.Name = "m_LblDicomNodes";
      this.m_LblDicomNodes.Size = new System.Drawing.Size(71, 13);
      this.m_LblDicomNodes.TabIndex = 30;
      this.m_LblDicomNodes.Text = "Dicom Nodes";
      this.m_LblDicomNodes.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // SendNodesSelector
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.m_TlpArchiveNode);
      this.Name = "DicomNodesSelector";
      this.Size = new System.Drawing.Size(269, 336);
      this.m_TlpArchiveNode.ResumeLayout(false);
      this.m_TlpArchiveNode.PerformLayout();
      this.ResumeLayout(false);

		}
	}
}
