namespace Belrorel.Library.MVC.UI
{
    partial class ArchiveNodesSelector
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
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
            // DicomNodesSelector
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

        #endregion

        private Library.MiniControl.MiniTableLayoutPanel m_TlpArchiveNode;
        private Library.MiniControl.MiniPanel m_PnlDicomNodes;
        private Library.MiniControl.MiniButton m_BtnDicomNodePageUp;
        private Library.MiniControl.MiniButton m_BtnDicomNodePageDown;
        private Library.MiniControl.MiniLabel m_LblDicomNodes;
    }
}
