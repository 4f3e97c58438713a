/*
 * A WinForms control that lists image viewers, one per view of a chosen protocol, in a scrolling
 * flow panel with page, delete and clear buttons beside it. LoadProtocol turns a procedure into
 * one viewer per configured view, or a single view into one viewer. Before adding a procedure it
 * checks which procedure types may be mixed with those already shown or with the current work's
 * Reserve1 type. GetProtocolList reads back the BELROREL_PROTOCOL_INFO tagged on each viewer and
 * then empties the panel. The panel's count-changed event updates the buttons' enabled state and
 * raises OnResultSetChanged.
 */
extern alias MiniService;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using MiniService::Belrorel.Library.CommonLib.UIControl;
using Belrorel.Library.DataModel.XmlEntity;
using Protocol = Belrorel.Library.DataModel.XmlEntity.Protocol;
using Belrorel.Library.MiniControl;

namespace Belrorel.Library.MVC.UI.Standard
{
	public class MiniResultSet : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Raised from the panel's count-changed handler, carrying the number of viewers now in the
		/// panel.
		/// </summary>
		public event System.Action<int> OnResultSetChanged;

		private System.ComponentModel.IContainer components;
		private MiniTableLayoutPanel m_TlpResultSet;
		private MiniButton m_BtnPageUp;
		private MiniButton m_BtnPageDown;
		private MiniButton m_BtnDelete;
		private MiniButton m_BtnClear;
		/// <summary>
		/// Every child is cast to ImageViewerGeneral, and its Tag is read as BELROREL_PROTOCOL_INFO
		/// by LoadProtocol, GetProtocolList and ExistProtocol.
		/// </summary>
		private ImageViewerFlowLayoutPanel m_IvpViewResult;

		private readonly MiniToolTip m_ToolTip = new MiniToolTip();

		public MiniResultSet()
		{
			// Must run first so the buttons and panel exist before tooltips and enabled states are
			// set on them.
			InitializeComponent();

			LoadResource();
			// Sets the starting button states, since no count-changed event has fired yet for the
			// empty panel.
			SetRemoveProtocolStatus();
			SetRsScrollStatus();
		}

		void LoadResource()
		{
			m_ToolTip.SetToolTip(m_BtnPageUp, ConfigManager.DROCUMResource["Common_Btn_PageUp"]);
			m_ToolTip.SetToolTip(m_BtnPageDown, ConfigManager.DROCUMResource["Common_Btn_PageDown"]);
			m_ToolTip.SetToolTip(m_BtnDelete, ConfigManager.DROCUMResource["VirtualMan_Btn_Delete"]);
			m_ToolTip.SetToolTip(m_BtnClear, ConfigManager.DROCUMResource["VirtualMan_Btn_Clear"]);
		}

		#region ----触发事件

		public void LoadProtocol(object protocol)
		{
			// This snapshot is taken before any clear below, and is emptied again if the panel is
			// cleared before the stitch duplicate check.
			var currentProtocols = m_IvpViewResult.Controls.Cast<ImageViewerGeneral>()
							.Select(imgViewer => imgViewer.Tag)
							.OfType<BELROREL_PROTOCOL_INFO>()
							.Select(tagProtocolInfo => new { tagProtocolInfo, ResolutionAngle = tagProtocolInfo.ViewInfo })
							.Where(a => a.ResolutionAngle != null)
							.Select(a => a.tagProtocolInfo).ToList();

			if (protocol is Protocol.NameDescription)
			{
				var mutiResource = ConfigManager.DROCUMResource;
				var selectionProtocol = protocol as Protocol.NameDescription;

				// When the current work has a Reserve1 type, only procedures of that same type
				// (compared case-insensitively) may be added; otherwise a message is shown and
				// nothing changes.
				if (ExamAgent.Instance.CurrentWork != null
					&& !string.IsNullOrEmpty(ExamAgent.Instance.CurrentWork.Reserve1)
					&& ExamAgent.Instance.CurrentWork.Reserve1.ToUpperInvariant() != selectionProtocol.strProcedureType.ToUpperInvariant())
				{
					MsgBox.ShowOk(this, string.Format(mutiResource["NewPatient_MsgBox_AddProtocolOnlyCanAddSameProcedure"], ExamAgent.Instance.CurrentWork.Reserve1), "", mutiResource["MsgBox_Ok"]);
					return;
				}

				// QC and dual energy procedures must stand alone: any protocol already present
				// triggers the prompt, Cancel leaves the set untouched, and Ok clears it first.
				if (IsQCProtocol(protocol) || IsDualEnergyProtocol(protocol))
				{
					if (IsExistQCProtocol() || IsExistDualEnergyProtocol() || IsExistStitchProtocol() || IsExistNormalProtocol())
					{
						if (!MsgBox.ShowOkOrCancel(this, mutiResource["NewPatient_MsgBox_AddProtocolConstrait"], "", mutiResource["MsgBox_Ok"], mutiResource["MsgBox_Cancel"]))
							return;

						ClearProtocol();
					}
				}
				else if (IsNormalProtocol(protocol))
				{
					// Normal procedures may join other normal ones but not QC, stitch or dual
					// energy.
					if (IsExistQCProtocol() || IsExistStitchProtocol() || IsExistDualEnergyProtocol())
					{
						if (!MsgBox.ShowOkOrCancel(this, mutiResource["NewPatient_MsgBox_AddProtocolConstrait"], "", mutiResource["MsgBox_Ok"], mutiResource["MsgBox_Cancel"]))
							return;

						ClearProtocol();
					}
				}
				else if (IsExistQCProtocol() || IsExistNormalProtocol() || IsExistDualEnergyProtocol())
				{
					if (IsStitchProtocol(protocol))
					{
						if (!MsgBox.ShowOkOrCancel(this, mutiResource["NewPatient_MsgBox_AddProtocolConstrait"], "", mutiResource["MsgBox_Ok"], mutiResource["MsgBox_Cancel"]))
							return;

						ClearProtocol();
					}
				}
				else if (!IsExistQCProtocol() && !IsExistNormalProtocol() && !IsExistDualEnergyProtocol() &&
					IsStitchProtocol(protocol) && !ConfigManager.WorkFlowConfig["Exam_ImageViewerGroup_Visiable"].Ex_IsYes())
				{
					if (!MsgBox.ShowOkOrCancel(this, mutiResource["NewPatient_MsgBox_AddProtocolConstrait"], "", mutiResource["MsgBox_Ok"], mutiResource["MsgBox_Cancel"]))
						return;

					ClearProtocol();
				}
				var protocolInfo = protocol as Protocol.NameDescription;
				var viewIdArr = ConfigManager.Procedure.GetViewIDArrayByCode(protocolInfo.strProcedureCode);

				// A procedure code with no views adds nothing; a clear already accepted above is
				// not undone.
				if (viewIdArr == null || viewIdArr.Count == 0)
					return;

				var views = ConfigManager.View.GetViewsByViewIDArray(viewIdArr.ToArray());

				// If a clear emptied the panel, the snapshot no longer matches what is shown, so
				// it is dropped to keep the stitch check from skipping views.
				if (m_IvpViewResult.Controls.Count == 0)
					currentProtocols.Clear();

				//定义一个唯一的guid
				string strGuid = ProtocolOperation.GetGuidOfProtocol();

				foreach (var view in views)
				{
					ImageViewerGeneral imgViewer = CommonMethods.GenerateImageViewer(new BELROREL_PROTOCOL_INFO
					{
						ProcedureInfo = protocolInfo,
						ViewInfo = view,
						Guid = strGuid
					});
					if (imgViewer != null)
					{
						//若为拼接，并且列表不为空，则需要区分图像
						if (IsStitchProtocol(protocol) && currentProtocols.Count > 0)
						{
							// For a stitch added to a non-empty set, views whose ViewID is already
							// in the snapshot are skipped; with ViewIDs 3 and 5 present and views
							// 3, 5, 7 requested, only 7 is added.
							bool bFlag = false;
							foreach (BELROREL_PROTOCOL_INFO rpi in currentProtocols)
							{
								if (rpi.ViewInfo.ViewID == view.ViewID)
								{ bFlag = true; break; }
							}
							if (!bFlag)
								m_IvpViewResult.AddImage(imgViewer);
						}
						else
						{
							m_IvpViewResult.AddImage(imgViewer);
						}
					}
				}
				// The last viewer in the panel becomes the active one.
				if (m_IvpViewResult.Controls.Count > 0)
					m_IvpViewResult.ActiveImageViewer = (m_IvpViewResult.Controls[m_IvpViewResult.Controls.Count - 1] as ImageViewerGeneral);

				return;
			}

			if (protocol is Protocol.Views)
			{
				// A lone view carries no ProcedureInfo, so it passes no type checks and
				// ExistProtocol ignores it.
				var viewInfo = protocol as Protocol.Views;
				//定义一个唯一的guid
				string strGuid = ProtocolOperation.GetGuidOfProtocol();

				ImageViewerGeneral imgViewer = CommonMethods.GenerateImageViewer(new BELROREL_PROTOCOL_INFO()
				{
					ProcedureInfo = null,
					ViewInfo = viewInfo,
					Guid = strGuid
				});
				if (imgViewer != null)
					m_IvpViewResult.AddImage(imgViewer);
				if (m_IvpViewResult.Controls.Count > 0)
					m_IvpViewResult.ActiveImageViewer = (m_IvpViewResult.Controls[m_IvpViewResult.Controls.Count - 1] as ImageViewerGeneral);
			}
		}

		/// <summary>
		/// Returns null, not an empty list, when the panel is empty; otherwise it returns the
		/// tagged infos with a ViewInfo and clears the panel, so a second call returns null.
		/// </summary>
		public List<BELROREL_PROTOCOL_INFO> GetProtocolList()
		{
			if (m_IvpViewResult.Controls.Count == 0)
				return null;

			var result = m_IvpViewResult.Controls.Cast<ImageViewerGeneral>()
							.Select(imgViewer => imgViewer.Tag)
							.OfType<BELROREL_PROTOCOL_INFO>()
							.Select(tagProtocolInfo => new { tagProtocolInfo, ResolutionAngle = tagProtocolInfo.ViewInfo })
							.Where(a => a.ResolutionAngle != null)
							.Select(a => a.tagProtocolInfo).ToList();

			m_IvpViewResult.ClearAll();

			return result;
		}

		public void ClearProtocol()
		{
			m_IvpViewResult.ClearAll();
		}

		public bool IsStitchProtocol(object obj)
		{
			var protocol = obj as Protocol.NameDescription;

			if (protocol == null)
				return false;

			return (protocol.strProcedureType.ToUpperInvariant().Trim() == "STITCH");
		}

		public bool IsQCProtocol(object obj)
		{
			var protocol = obj as Protocol.NameDescription;

			if (protocol == null)
				return false;
			return (protocol.strProcedureType.ToUpperInvariant().Trim() == "QC");
		}

		public bool IsExistStitchProtocol()
		{
			return ExistProtocol("STITCH");
		}

		public bool IsDualEnergyProtocol(object obj)
		{
			var protocol = obj as Protocol.NameDescription;

			if (protocol == null)
				return false;

			return (protocol.strProcedureType.ToUpperInvariant().Trim() == "DUAL ENERGY");
		}

		public bool IsNormalProtocol(object obj)
		{
			var protocol = obj as Protocol.NameDescription;

			if (protocol == null)
				return false;

			return (protocol.strProcedureType.ToUpperInvariant().Trim() == "NORMAL");
		}

		public bool IsExistNormalProtocol()
		{
			return ExistProtocol("NORMAL");
		}

		public bool IsExistQCProtocol()
		{
			return ExistProtocol("QC");
		}

		public bool IsExistDualEnergyProtocol()
		{
			return ExistProtocol("DUAL ENERGY");
		}

		/// <summary>
		/// pProtocol must be upper case; Reserve1 is upper-cased with ToUpper and not trimmed,
		/// while viewer types use ToUpperInvariant and Trim. A matching Reserve1 gives true even
		/// with an empty panel.
		/// </summary>
		private bool ExistProtocol(string pProtocol)
		{
			if (ExamAgent.Instance.CurrentWork != null && ExamAgent.Instance.CurrentWork.Reserve1 != null && ExamAgent.Instance.CurrentWork.Reserve1.ToUpper() == pProtocol)
				return true;

			if (m_IvpViewResult.Controls.Count == 0)
				return false;

			var result = m_IvpViewResult.Controls.Cast<ImageViewerGeneral>()
							.Select(imgViewer => imgViewer.Tag)
							.OfType<BELROREL_PROTOCOL_INFO>()
							.Select(tagProtocolInfo => tagProtocolInfo.ProcedureInfo)
							.Where(pi => pi != null)
							.Where(pi => pi.strProcedureType.ToUpperInvariant().Trim() == pProtocol).Any();

			return result;
		}

		#endregion

		#region ----按钮事件

		private void BtnPageUp_Click(object sender, EventArgs e)
		{
			m_IvpViewResult.PageUp();
		}

		private void BtnPageDown_Click(object sender, EventArgs e)
		{
			m_IvpViewResult.PageDown();
		}

		private void BtnDelete_Click(object sender, EventArgs e)
		{
			// Nothing happens unless a viewer is active.
			var imgViewer = m_IvpViewResult.ActiveImageViewer as ImageViewerGeneral;
			if (imgViewer == null)
				return;

			int curPos = m_IvpViewResult.Controls.IndexOf(imgViewer);
			m_IvpViewResult.RemoveImageViewer(imgViewer);

			if (m_IvpViewResult.Controls.Count <= 0)
				return;

			// Selects the neighbour of the removed viewer: with four viewers, removing index 3
			// leaves count 3, equal to curPos, so index 2 is chosen; removing index 1 chooses the
			// new index 1.
			if (curPos == 0)
				m_IvpViewResult.ActiveImageViewer = m_IvpViewResult.Controls[0] as ImageViewerGeneral;
			else if (curPos == m_IvpViewResult.Controls.Count)
				m_IvpViewResult.ActiveImageViewer = m_IvpViewResult.Controls[curPos - 1] as ImageViewerGeneral;
			else
				m_IvpViewResult.ActiveImageViewer = m_IvpViewResult.Controls[curPos] as ImageViewerGeneral;
		}

		private void BtnClear_Click(object sender, EventArgs e)
		{
			ClearProtocol();
		}

		#endregion

		#region ----面板状态设置

		private void SetRemoveProtocolStatus()
		{
			// Delete and Clear are enabled only while at least one viewer is shown.
			m_BtnDelete.Enabled = !(m_IvpViewResult.Controls.Count == 0);
			m_BtnClear.Enabled = !(m_IvpViewResult.Controls.Count == 0);
		}

		private void SetRsScrollStatus()
		{
			// Paging is enabled only while the panel shows its vertical scrollbar.
			m_BtnPageUp.Enabled = m_BtnPageDown.Enabled = m_IvpViewResult.VerticalScroll.Visible;
		}

		#endregion

		#region ----后台处理

		/// <summary>
		/// Wired to the panel in InitializeComponent, so every add, remove or clear refreshes the
		/// buttons before listeners are told the new count.
		/// </summary>
		private void IvpResultSet_OnControlsCountChanged()
		{
			SetRemoveProtocolStatus();
			SetRsScrollStatus();

			if (OnResultSetChanged != null)
				OnResultSetChanged(m_IvpViewResult.Controls.Count);
		}

		#endregion

		#region ----组件设计

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);
		}

		/// <summary>
		/// The panel spans all seven rows of the stretching left column; the buttons sit in the
		/// 80-pixel right column at rows 0, 2, 4 and 6, with percentage rows between them taking
		/// the spare height.
		/// </summary>
		private void InitializeComponent()
		{
			m_TlpResultSet = new MiniTableLayoutPanel();
			m_BtnPageUp = new MiniButton();
			m_BtnPageDown = new MiniButton();
			m_BtnDelete = new MiniButton();
			m_BtnClear = new MiniButton();
			m_IvpViewResult = new ImageViewerFlowLayoutPanel();
			m_TlpResultSet.SuspendLayout();
			SuspendLayout();
			// 
			// m_TlpResultSet
			// 
			m_TlpResultSet.AutoConfig = true;
			m_TlpResultSet.ColumnCount = 2;
			m_TlpResultSet.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			m_TlpResultSet.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
			m_TlpResultSet.Controls.Add(m_BtnPageUp, 1, 0);
			m_TlpResultSet.Controls.Add(m_BtnPageDown, 1, 6);
			m_TlpResultSet.Controls.Add(m_BtnDelete, 1, 2);
			m_TlpResultSet.Controls.Add(m_BtnClear, 1, 4);
			m_TlpResultSet.Controls.Add(m_IvpViewResult, 0, 0);
			m_TlpResultSet.Dock = System.Windows.Forms.DockStyle.Fill;
			m_TlpResultSet.Location = new Point(0, 0);
			m_TlpResultSet.Name = "m_TlpResultSet";
			m_TlpResultSet.RowCount = 7;
			m_TlpResultSet.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 80F));
			m_TlpResultSet.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 40F));
			m_TlpResultSet.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 80F));
			m_TlpResultSet.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
			m_TlpResultSet.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 80F));
			m_TlpResultSet.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 40F));
			m_TlpResultSet.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 80F));
			m_TlpResultSet.Size = new Size(950, 445);
			m_TlpResultSet.TabIndex = 0;
			// 
			// m_BtnPageUp
			// 
			m_BtnPageUp.Anchor = System.Windows.Forms.AnchorStyles.Top;
			m_BtnPageUp.AutoConfig = true;
			m_BtnPageUp.EnableTimer = false;
			m_BtnPageUp.FlatAppearance.BorderSize = 0;
			m_BtnPageUp.FlatAppearance.CheckedBackColor = Color.Transparent;
			m_BtnPageUp.FlatAppearance.MouseDownBackColor = Color.Transparent;
			m_BtnPageUp.FlatAppearance.MouseOverBackColor = Color.Transparent;
			m_BtnPageUp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			m_BtnPageUp.Hot = false;
			m_BtnPageUp.Location = new Point(876, 6);
			m_BtnPageUp.LockHot = true;
			m_BtnPageUp.Margin = new System.Windows.Forms.Padding(6);
			m_BtnPageUp.MaxTimerInterval = 200;
			m_BtnPageUp.MinTimerInterval = 50;
			m_BtnPageUp.Name = "m_BtnPageUp";
			m_BtnPageUp.Size = new Size(68, 68);
			m_BtnPageUp.TabIndex = 0;
			m_BtnPageUp.Text = "Up";
			m_BtnPageUp.UseVisualStyleBackColor = true;
			m_BtnPageUp.Click += new EventHandler(BtnPageUp_Click);
			// 
			// m_BtnPageDown
			// 
			m_BtnPageDown.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			m_BtnPageDown.AutoConfig = true;
			m_BtnPageDown.EnableTimer = false;
			m_BtnPageDown.FlatAppearance.BorderSize = 0;
			m_BtnPageDown.FlatAppearance.CheckedBackColor = Color.Transparent;
			m_BtnPageDown.FlatAppearance.MouseDownBackColor = Color.Transparent;
			m_BtnPageDown.FlatAppearance.MouseOverBackColor = Color.Transparent;
			m_BtnPageDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			m_BtnPageDown.Hot = false;
			m_BtnPageDown.Location = new Point(876, 396);
			m_BtnPageDown.LockHot = true;
			m_BtnPageDown.Margin = new System.Windows.Forms.Padding(6);
			m_BtnPageDown.MaxTimerInterval = 200;
			m_BtnPageDown.MinTimerInterval = 50;
			m_BtnPageDown.Name = "m_BtnPageDown";
			m_BtnPageDown.Size = new Size(68, 43);
			m_BtnPageDown.TabIndex = 1;
			m_BtnPageDown.Text = "Down";
			m_BtnPageDown.UseVisualStyleBackColor = true;
			m_BtnPageDown.Click += new EventHandler(BtnPageDown_Click);
			// 
			// m_BtnDelete
			// 
			m_BtnDelete.Anchor = System.Windows.Forms.AnchorStyles.None;
			m_BtnDelete.AutoConfig = true;
			m_BtnDelete.EnableTimer = false;
			m_BtnDelete.FlatAppearance.BorderSize = 0;
			m_BtnDelete.FlatAppearance.CheckedBackColor = Color.Transparent;
			m_BtnDelete.FlatAppearance.MouseDownBackColor = Color.Transparent;
			m_BtnDelete.FlatAppearance.MouseOverBackColor = Color.Transparent;
			m_BtnDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			m_BtnDelete.Hot = false;
			m_BtnDelete.Location = new Point(873, 148);
			m_BtnDelete.LockHot = true;
			m_BtnDelete.MaxTimerInterval = 200;
			m_BtnDelete.MinTimerInterval = 50;
			m_BtnDelete.Name = "m_BtnDelete";
			m_BtnDelete.Size = new Size(74, 43);
			m_BtnDelete.TabIndex = 2;
			m_BtnDelete.Text = "Delete";
			m_BtnDelete.UseVisualStyleBackColor = true;
			m_BtnDelete.Click += new EventHandler(BtnDelete_Click);
			// 
			// m_BtnClear
			// 
			m_BtnClear.Anchor = System.Windows.Forms.AnchorStyles.None;
			m_BtnClear.AutoConfig = true;
			m_BtnClear.EnableTimer = false;
			m_BtnClear.FlatAppearance.BorderSize = 0;
			m_BtnClear.FlatAppearance.CheckedBackColor = Color.Transparent;
			m_BtnClear.FlatAppearance.MouseDownBackColor = Color.Transparent;
			m_BtnClear.FlatAppearance.MouseOverBackColor = Color.Transparent;
			m_BtnClear.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			m_BtnClear.Hot = false;
			m_BtnClear.Location = new Point(873, 253);
			m_BtnClear.LockHot = true;
			m_BtnClear.MaxTimerInterval = 200;
			m_BtnClear.MinTimerInterval = 50;
			m_BtnClear.Name = "m_BtnClear";
			m_BtnClear.Size = new Size(74, 43);
			m_BtnClear.TabIndex = 3;
			m_BtnClear.Text = "Clear";
			m_BtnClear.UseVisualStyleBackColor = true;
			m_BtnClear.Click += new EventHandler(BtnClear_Click);
			// 
			// m_IvpViewResult
			// 
			m_IvpViewResult.ActiveImageViewer = null;
			m_IvpViewResult.AutoScroll = true;
			m_IvpViewResult.BackColor = Color.Black;
			m_IvpViewResult.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			m_IvpViewResult.Dock = System.Windows.Forms.DockStyle.Fill;
			m_IvpViewResult.Location = new Point(0, 0);
			m_IvpViewResult.Margin = new System.Windows.Forms.Padding(0);
			m_IvpViewResult.Name = "m_IvpViewResult";
			m_TlpResultSet.SetRowSpan(m_IvpViewResult, 7);
			m_IvpViewResult.Size = new Size(870, 445);
			m_IvpViewResult.TabIndex = 4;
			m_IvpViewResult.OnControlsCountChanged += new ImageViewerFlowLayoutPanel.ControlsCountChangedHandler(IvpResultSet_OnControlsCountChanged);
			// 
			// MiniResultSet
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			Controls.Add(m_TlpResultSet);
			Name = "MiniResultSet";
			Size = new Size(950, 445);
			m_TlpResultSet.ResumeLayout(false);
			ResumeLayout(false);
		}

		#endregion
	}
}
