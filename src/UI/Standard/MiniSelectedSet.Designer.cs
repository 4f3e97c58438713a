namespace Belrorel.Library.MVC.UI.Standard
{
    partial class MiniSelectedSet
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            if (_toolTip != null)
            {
                _toolTip.Dispose();
            }
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.m_TlpSelectSet = new Belrorel.Library.MiniControl.MiniTableLayoutPanel();
            this.m_PnlSelectSet = new Belrorel.Library.MiniControl.MiniPanel();
            this.m_BtnPageUp = new Belrorel.Library.MiniControl.MiniButton();
            this.m_BtnPageDown = new Belrorel.Library.MiniControl.MiniButton();
            this.m_BtnRISCodeMapping = new Belrorel.Library.MiniControl.MiniButton();
            this.m_TlpSelectSet.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_TlpSelectSet
            // 
            this.m_TlpSelectSet.AutoConfig = true;
            this.m_TlpSelectSet.ColumnCount = 2;
            this.m_TlpSelectSet.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_TlpSelectSet.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.m_TlpSelectSet.Controls.Add(this.m_PnlSelectSet, 0, 0);
            this.m_TlpSelectSet.Controls.Add(this.m_BtnPageUp, 1, 0);
            this.m_TlpSelectSet.Controls.Add(this.m_BtnPageDown, 1, 4);
            this.m_TlpSelectSet.Controls.Add(this.m_BtnRISCodeMapping, 1, 2);
            this.m_TlpSelectSet.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_TlpSelectSet.Location = new System.Drawing.Point(0, 0);
            this.m_TlpSelectSet.Name = "m_TlpSelectSet";
            this.m_TlpSelectSet.RowCount = 5;
            this.m_TlpSelectSet.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.m_TlpSelectSet.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.m_TlpSelectSet.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.m_TlpSelectSet.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.m_TlpSelectSet.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.m_TlpSelectSet.Size = new System.Drawing.Size(950, 445);
            this.m_TlpSelectSet.TabIndex = 0;
            // 
            // m_PnlSelectSet
            // 
            this.m_PnlSelectSet.AutoConfig = true;
            this.m_PnlSelectSet.AutoScroll = true;
            this.m_PnlSelectSet.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_PnlSelectSet.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_PnlSelectSet.Location = new System.Drawing.Point(3, 3);
            this.m_PnlSelectSet.Name = "m_PnlSelectSet";
            this.m_TlpSelectSet.SetRowSpan(this.m_PnlSelectSet, 5);
            this.m_PnlSelectSet.Size = new System.Drawing.Size(864, 439);
            this.m_PnlSelectSet.TabIndex = 0;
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
            this.m_BtnPageUp.Location = new System.Drawing.Point(883, 6);
            this.m_BtnPageUp.LockHot = true;
            this.m_BtnPageUp.Margin = new System.Windows.Forms.Padding(6);
            this.m_BtnPageUp.MaxTimerInterval = 200;
            this.m_BtnPageUp.MinTimerInterval = 50;
            this.m_BtnPageUp.Name = "m_BtnPageUp";
            this.m_BtnPageUp.Size = new System.Drawing.Size(54, 43);
            this.m_BtnPageUp.TabIndex = 1;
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
            this.m_BtnPageDown.Location = new System.Drawing.Point(883, 396);
            this.m_BtnPageDown.LockHot = true;
            this.m_BtnPageDown.Margin = new System.Windows.Forms.Padding(6);
            this.m_BtnPageDown.MaxTimerInterval = 200;
            this.m_BtnPageDown.MinTimerInterval = 50;
            this.m_BtnPageDown.Name = "m_BtnPageDown";
            this.m_BtnPageDown.Size = new System.Drawing.Size(54, 43);
            this.m_BtnPageDown.TabIndex = 2;
            this.m_BtnPageDown.Text = "Down";
            this.m_BtnPageDown.UseVisualStyleBackColor = true;
            this.m_BtnPageDown.Click += new System.EventHandler(this.BtnPageDown_Click);
            // 
            // m_BtnRISCodeMapping
            // 
            this.m_BtnRISCodeMapping.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_BtnRISCodeMapping.AutoConfig = true;
            this.m_BtnRISCodeMapping.EnableTimer = false;
            this.m_BtnRISCodeMapping.FlatAppearance.BorderSize = 0;
            this.m_BtnRISCodeMapping.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.m_BtnRISCodeMapping.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnRISCodeMapping.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnRISCodeMapping.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnRISCodeMapping.Hot = false;
            this.m_BtnRISCodeMapping.Location = new System.Drawing.Point(883, 200);
            this.m_BtnRISCodeMapping.LockHot = true;
            this.m_BtnRISCodeMapping.Margin = new System.Windows.Forms.Padding(6);
            this.m_BtnRISCodeMapping.MaxTimerInterval = 200;
            this.m_BtnRISCodeMapping.MinTimerInterval = 50;
            this.m_BtnRISCodeMapping.Name = "m_BtnRISCodeMapping";
            this.m_BtnRISCodeMapping.Size = new System.Drawing.Size(54, 43);
            this.m_BtnRISCodeMapping.TabIndex = 1;
            this.m_BtnRISCodeMapping.Text = "Mapping";
            this.m_BtnRISCodeMapping.UseVisualStyleBackColor = true;
            this.m_BtnRISCodeMapping.Visible = false;
            this.m_BtnRISCodeMapping.Click += new System.EventHandler(this.BtnRISCodeMapping_Click);
            // 
            // MiniSelectedSet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_TlpSelectSet);
            this.Name = "MiniSelectedSet";
            this.Size = new System.Drawing.Size(950, 445);
            this.m_TlpSelectSet.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private Belrorel.Library.MiniControl.MiniTableLayoutPanel m_TlpSelectSet;
        private Belrorel.Library.MiniControl.MiniPanel m_PnlSelectSet;
        private Belrorel.Library.MiniControl.MiniButton m_BtnPageUp;
        private Belrorel.Library.MiniControl.MiniButton m_BtnPageDown;
        private Belrorel.Library.MiniControl.MiniButton m_BtnRISCodeMapping;
    }
}
