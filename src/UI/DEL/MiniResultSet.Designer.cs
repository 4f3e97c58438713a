namespace Belrorel.Library.MVC.UI.DEL
{
    partial class MiniResultSet
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.m_TlpResultSet = new Belrorel.Library.MiniControl.MiniTableLayoutPanel();
            this.m_BtnPageUp = new Belrorel.Library.MiniControl.MiniButton();
            this.m_BtnPageDown = new Belrorel.Library.MiniControl.MiniButton();
            this.m_BtnDelete = new Belrorel.Library.MiniControl.MiniButton();
            this.m_BtnClear = new Belrorel.Library.MiniControl.MiniButton();
            this.m_IvpViewResult = new Belrorel.Library.CommonLib.UIControl.ImageViewerFlowLayoutPanel();
            this.m_TlpResultSet.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_TlpResultSet
            // 
            this.m_TlpResultSet.AutoConfig = true;
            this.m_TlpResultSet.ColumnCount = 2;
            this.m_TlpResultSet.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_TlpResultSet.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.m_TlpResultSet.Controls.Add(this.m_BtnPageUp, 1, 0);
            this.m_TlpResultSet.Controls.Add(this.m_BtnPageDown, 1, 6);
            this.m_TlpResultSet.Controls.Add(this.m_BtnDelete, 1, 2);
            this.m_TlpResultSet.Controls.Add(this.m_BtnClear, 1, 4);
            this.m_TlpResultSet.Controls.Add(this.m_IvpViewResult, 0, 0);
            this.m_TlpResultSet.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_TlpResultSet.Location = new System.Drawing.Point(0, 0);
            this.m_TlpResultSet.Name = "m_TlpResultSet";
            this.m_TlpResultSet.RowCount = 7;
            this.m_TlpResultSet.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.m_TlpResultSet.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.m_TlpResultSet.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.m_TlpResultSet.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.m_TlpResultSet.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.m_TlpResultSet.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.m_TlpResultSet.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.m_TlpResultSet.Size = new System.Drawing.Size(950, 445);
            this.m_TlpResultSet.TabIndex = 0;
            // 
            // m_BtnPageUp
            // 
            this.m_BtnPageUp.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.m_BtnPageUp.AutoConfig = true;
            this.m_BtnPageUp.EnableTimer = false;
            this.m_BtnPageUp.FlatAppearance.BorderSize = 0;
            this.m_BtnPageUp.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.m_BtnPageUp.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnPageUp.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnPageUp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnPageUp.Hot = false;
            this.m_BtnPageUp.Location = new System.Drawing.Point(876, 6);
            this.m_BtnPageUp.LockHot = true;
            this.m_BtnPageUp.Margin = new System.Windows.Forms.Padding(6);
            this.m_BtnPageUp.MaxTimerInterval = 200;
            this.m_BtnPageUp.MinTimerInterval = 50;
            this.m_BtnPageUp.Name = "m_BtnPageUp";
            this.m_BtnPageUp.Size = new System.Drawing.Size(68, 68);
            this.m_BtnPageUp.TabIndex = 0;
            this.m_BtnPageUp.Text = "Up";
            this.m_BtnPageUp.UseVisualStyleBackColor = true;
            this.m_BtnPageUp.Click += new System.EventHandler(this.BtnPageUp_Click);
            // 
            // m_BtnPageDown
            // 
            this.m_BtnPageDown.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.m_BtnPageDown.AutoConfig = true;
            this.m_BtnPageDown.EnableTimer = false;
            this.m_BtnPageDown.FlatAppearance.BorderSize = 0;
            this.m_BtnPageDown.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.m_BtnPageDown.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnPageDown.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnPageDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnPageDown.Hot = false;
            this.m_BtnPageDown.Location = new System.Drawing.Point(876, 396);
            this.m_BtnPageDown.LockHot = true;
            this.m_BtnPageDown.Margin = new System.Windows.Forms.Padding(6);
            this.m_BtnPageDown.MaxTimerInterval = 200;
            this.m_BtnPageDown.MinTimerInterval = 50;
            this.m_BtnPageDown.Name = "m_BtnPageDown";
            this.m_BtnPageDown.Size = new System.Drawing.Size(68, 43);
            this.m_BtnPageDown.TabIndex = 1;
            this.m_BtnPageDown.Text = "Down";
            this.m_BtnPageDown.UseVisualStyleBackColor = true;
            this.m_BtnPageDown.Click += new System.EventHandler(this.BtnPageDown_Click);
            // 
            // m_BtnDelete
            // 
            this.m_BtnDelete.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_BtnDelete.AutoConfig = true;
            this.m_BtnDelete.EnableTimer = false;
            this.m_BtnDelete.FlatAppearance.BorderSize = 0;
            this.m_BtnDelete.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.m_BtnDelete.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnDelete.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnDelete.Hot = false;
            this.m_BtnDelete.Location = new System.Drawing.Point(873, 148);
            this.m_BtnDelete.LockHot = true;
            this.m_BtnDelete.MaxTimerInterval = 200;
            this.m_BtnDelete.MinTimerInterval = 50;
            this.m_BtnDelete.Name = "m_BtnDelete";
            this.m_BtnDelete.Size = new System.Drawing.Size(74, 43);
            this.m_BtnDelete.TabIndex = 2;
            this.m_BtnDelete.Text = "Delete";
            this.m_BtnDelete.UseVisualStyleBackColor = true;
            this.m_BtnDelete.Click += new System.EventHandler(this.BtnDelete_Click);
            // 
            // m_BtnClear
            // 
            this.m_BtnClear.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_BtnClear.AutoConfig = true;
            this.m_BtnClear.EnableTimer = false;
            this.m_BtnClear.FlatAppearance.BorderSize = 0;
            this.m_BtnClear.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.m_BtnClear.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnClear.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnClear.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnClear.Hot = false;
            this.m_BtnClear.Location = new System.Drawing.Point(873, 253);
            this.m_BtnClear.LockHot = true;
            this.m_BtnClear.MaxTimerInterval = 200;
            this.m_BtnClear.MinTimerInterval = 50;
            this.m_BtnClear.Name = "m_BtnClear";
            this.m_BtnClear.Size = new System.Drawing.Size(74, 43);
            this.m_BtnClear.TabIndex = 3;
            this.m_BtnClear.Text = "Clear";
            this.m_BtnClear.UseVisualStyleBackColor = true;
            this.m_BtnClear.Click += new System.EventHandler(this.BtnClear_Click);
            // 
            // m_IvpViewResult
            // 
            this.m_IvpViewResult.ActiveImageViewer = null;
            this.m_IvpViewResult.AutoScroll = true;
            this.m_IvpViewResult.BackColor = System.Drawing.Color.Black;
            this.m_IvpViewResult.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_IvpViewResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_IvpViewResult.Location = new System.Drawing.Point(0, 0);
            this.m_IvpViewResult.Margin = new System.Windows.Forms.Padding(0);
            this.m_IvpViewResult.Name = "m_IvpViewResult";
            this.m_TlpResultSet.SetRowSpan(this.m_IvpViewResult, 7);
            this.m_IvpViewResult.Size = new System.Drawing.Size(870, 445);
            this.m_IvpViewResult.TabIndex = 4;
            this.m_IvpViewResult.OnControlsCountChanged += new Belrorel.Library.CommonLib.UIControl.ImageViewerFlowLayoutPanel.ControlsCountChangedHandler(this.IvpResultSet_OnControlsCountChanged);
            // 
            // MiniResultSet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_TlpResultSet);
            this.Name = "MiniResultSet";
            this.Size = new System.Drawing.Size(950, 445);
            this.m_TlpResultSet.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Belrorel.Library.MiniControl.MiniTableLayoutPanel m_TlpResultSet;
        private Belrorel.Library.MiniControl.MiniButton m_BtnPageUp;
        private Belrorel.Library.MiniControl.MiniButton m_BtnPageDown;
        private Belrorel.Library.MiniControl.MiniButton m_BtnDelete;
        private Belrorel.Library.MiniControl.MiniButton m_BtnClear;
        private Belrorel.Library.CommonLib.UIControl.ImageViewerFlowLayoutPanel m_IvpViewResult;
    }
}
