using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Belrorel.Library.MiniControl;

namespace Belrorel.Library.MVC.UI {
  partial class PrintNodesSelector {
    private IContainer components;
    private MiniTableLayoutPanel m_TlpArchiveNode;
    private MiniPanel m_PnlDicomNodes;
    private MiniButton m_BtnDicomNodePageUp;
    private MiniButton m_BtnDicomNodePageDown;
    private MiniLabel m_LblDicomNodes;

    protected override void Dispose(bool disposing) {
      if (disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      m_TlpArchiveNode = new MiniTableLayoutPanel();
      m_BtnDicomNodePageUp = new MiniButton();
      m_BtnDicomNodePageDown = new MiniButton();
      m_PnlDicomNodes = new MiniPanel();
      m_LblDicomNodes = new MiniLabel();
      m_TlpArchiveNode.SuspendLayout();
      SuspendLayout();
      // 
      // m_TlpArchiveNode
      // 
      m_TlpArchiveNode.AutoConfig = true;
      m_TlpArchiveNode.BackColor = Color.FromArgb(0, 0, 0, 0);
      m_TlpArchiveNode.BackgroundImageLayout = ImageLayout.Stretch;
      m_TlpArchiveNode.ColumnCount = 2;
      m_TlpArchiveNode.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
      m_TlpArchiveNode.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 56F));
      m_TlpArchiveNode.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
      m_TlpArchiveNode.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
      m_TlpArchiveNode.Controls.Add(m_BtnDicomNodePageUp, 1, 1);
      m_TlpArchiveNode.Controls.Add(m_BtnDicomNodePageDown, 1, 3);
      m_TlpArchiveNode.Controls.Add(m_PnlDicomNodes, 0, 1);
      m_TlpArchiveNode.Controls.Add(m_LblDicomNodes, 0, 0);
      m_TlpArchiveNode.Dock = DockStyle.Fill;
      m_TlpArchiveNode.Location = new Point(0, 0);
      m_TlpArchiveNode.Margin = new Padding(0);
      m_TlpArchiveNode.Name = "m_TlpArchiveNode";
      m_TlpArchiveNode.RowCount = 4;
      m_TlpArchiveNode.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
      m_TlpArchiveNode.RowStyles.Add(new RowStyle(SizeType.Absolute, 56F));
      m_TlpArchiveNode.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
      m_TlpArchiveNode.RowStyles.Add(new RowStyle(SizeType.Absolute, 56F));
      m_TlpArchiveNode.Size = new Size(269, 336);
      m_TlpArchiveNode.TabIndex = 31;
      // 
      // m_BtnDicomNodePageUp
      // 
      m_BtnDicomNodePageUp.Anchor = AnchorStyles.Top;
      m_BtnDicomNodePageUp.AutoConfig = true;
      m_BtnDicomNodePageUp.EnableTimer = false;
      m_BtnDicomNodePageUp.FlatAppearance.BorderSize = 0;
      m_BtnDicomNodePageUp.FlatAppearance.MouseDownBackColor = Color.Transparent;
      m_BtnDicomNodePageUp.FlatAppearance.MouseOverBackColor = Color.Transparent;
      m_BtnDicomNodePageUp.FlatStyle = FlatStyle.Flat;
      m_BtnDicomNodePageUp.Hot = false;
      m_BtnDicomNodePageUp.Location = new Point(216, 30);
      m_BtnDicomNodePageUp.LockHot = true;
      m_BtnDicomNodePageUp.Margin = new Padding(3, 0, 3, 3);
      m_BtnDicomNodePageUp.MaxTimerInterval = 200;
      m_BtnDicomNodePageUp.MinTimerInterval = 50;
      m_BtnDicomNodePageUp.Name = "m_BtnDicomNodePageUp";
      m_BtnDicomNodePageUp.Size = new Size(50, 47);
      m_BtnDicomNodePageUp.TabIndex = 22;
      m_BtnDicomNodePageUp.Text = "Page Up";
      m_BtnDicomNodePageUp.UseVisualStyleBackColor = true;
      m_BtnDicomNodePageUp.Click += BtnDicomNodePageUp_Click;
      // 
      // m_BtnDicomNodePageDown
      // 
      m_BtnDicomNodePageDown.Anchor = AnchorStyles.Bottom;
      m_BtnDicomNodePageDown.AutoConfig = true;
      m_BtnDicomNodePageDown.EnableTimer = false;
      m_BtnDicomNodePageDown.FlatAppearance.BorderSize = 0;
      m_BtnDicomNodePageDown.FlatAppearance.MouseDownBackColor = Color.Transparent;
      m_BtnDicomNodePageDown.FlatAppearance.MouseOverBackColor = Color.Transparent;
      m_BtnDicomNodePageDown.FlatStyle = FlatStyle.Flat;
      m_BtnDicomNodePageDown.Hot = false;
      m_BtnDicomNodePageDown.Location = new Point(216, 289);
      m_BtnDicomNodePageDown.LockHot = true;
      m_BtnDicomNodePageDown.Margin = new Padding(3, 3, 3, 0);
      m_BtnDicomNodePageDown.MaxTimerInterval = 200;
      m_BtnDicomNodePageDown.MinTimerInterval = 50;
      m_BtnDicomNodePageDown.Name = "m_BtnDicomNodePageDown";
      m_BtnDicomNodePageDown.Size = new Size(50, 47);
      m_BtnDicomNodePageDown.TabIndex = 22;
      m_BtnDicomNodePageDown.Text = "Page Down";
      m_BtnDicomNodePageDown.UseVisualStyleBackColor = true;
      m_BtnDicomNodePageDown.Click += BtnDicomNodePageDown_Click;
      // 
      // m_PnlDicomNodes
      // 
      m_PnlDicomNodes.AutoConfig = true;
      m_PnlDicomNodes.AutoScroll = true;
      m_PnlDicomNodes.BackColor = Color.FromArgb(197, 198, 200);
      m_PnlDicomNodes.BackgroundImageLayout = ImageLayout.Stretch;
      m_PnlDicomNodes.BorderStyle = BorderStyle.Fixed3D;
      m_PnlDicomNodes.Dock = DockStyle.Fill;
      m_PnlDicomNodes.Location = new Point(0, 30);
      m_PnlDicomNodes.Margin = new Padding(0);
      m_PnlDicomNodes.Name = "m_PnlDicomNodes";
      m_PnlDicomNodes.Padding = new Padding(6);
      m_TlpArchiveNode.SetRowSpan(m_PnlDicomNodes, 3);
      m_PnlDicomNodes.Size = new Size(213, 306);
      m_PnlDicomNodes.TabIndex = 29;
      // 
      // m_LblDicomNodes
      // 
      m_LblDicomNodes.Anchor = AnchorStyles.Left;
      m_LblDicomNodes.AutoConfig = true;
      m_LblDicomNodes.AutoSize = true;
      m_LblDicomNodes.Location = new Point(3, 8);
      m_LblDicomNodes.Name = "m_LblDicomNodes";
      m_LblDicomNodes.Size = new Size(71, 13);
      m_LblDicomNodes.TabIndex = 30;
      m_LblDicomNodes.Text = "Dicom Nodes";
      m_LblDicomNodes.TextAlign = ContentAlignment.MiddleCenter;
      // 
      // PrintNodesSelector
      // 
      AutoScaleDimensions = new SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.Font;
      Controls.Add(m_TlpArchiveNode);
      Name = "DicomNodesSelector";
      Size = new Size(269, 336);
      m_TlpArchiveNode.ResumeLayout(false);
      m_TlpArchiveNode.PerformLayout();
      ResumeLayout(false);
    }
  }
}
