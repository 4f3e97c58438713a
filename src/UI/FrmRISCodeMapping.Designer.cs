using System.Drawing;
using Belrorel.Library.MiniControl;
namespace Belrorel.Library.MVC.UI
{
    partial class FrmRISCodeMapping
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
            this.m_TlpMain = new Belrorel.Library.MiniControl.MiniTableLayoutPanel();
            this.m_LblRISCode = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_LblRISCodeValue = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_LsvProcedure = new Belrorel.Library.MiniControl.MiniListView();
            this.m_LblTitle = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_LblRISDescription = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_LblRISDescriptionValue = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_LblNote = new Belrorel.Library.MiniControl.MiniLabel();
            this.m_BtnOK = new Belrorel.Library.MiniControl.MiniButton();
            this.m_BtnCancel = new Belrorel.Library.MiniControl.MiniButton();
            this.m_TlpMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_TlpMain
            // 
            this.m_TlpMain.AutoConfig = true;
            this.m_TlpMain.ColumnCount = 6;
            this.m_TlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.m_TlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.m_TlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.m_TlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.m_TlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.m_TlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.m_TlpMain.Controls.Add(this.m_LblRISCode, 1, 1);
            this.m_TlpMain.Controls.Add(this.m_LblRISCodeValue, 2, 1);
            this.m_TlpMain.Controls.Add(this.m_LsvProcedure, 1, 2);
            this.m_TlpMain.Controls.Add(this.m_LblTitle, 1, 0);
            this.m_TlpMain.Controls.Add(this.m_LblRISDescription, 3, 1);
            this.m_TlpMain.Controls.Add(this.m_LblRISDescriptionValue, 4, 1);
            this.m_TlpMain.Controls.Add(this.m_LblNote, 1, 3);
            this.m_TlpMain.Controls.Add(this.m_BtnOK, 2, 4);
            this.m_TlpMain.Controls.Add(this.m_BtnCancel, 3, 4);
            this.m_TlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_TlpMain.Location = new System.Drawing.Point(0, 0);
            this.m_TlpMain.Name = "m_TlpMain";
            this.m_TlpMain.RowCount = 6;
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.m_TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 6F));
            this.m_TlpMain.Size = new System.Drawing.Size(800, 600);
            this.m_TlpMain.TabIndex = 0;
            // 
            // m_LblRISCode
            // 
            this.m_LblRISCode.AutoConfig = true;
            this.m_LblRISCode.AutoShrinkFontSize = false;
            this.m_LblRISCode.AutoSize = true;
            this.m_LblRISCode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_LblRISCode.Location = new System.Drawing.Point(11, 45);
            this.m_LblRISCode.Name = "m_LblRISCode";
            this.m_LblRISCode.Size = new System.Drawing.Size(150, 50);
            this.m_LblRISCode.TabIndex = 1;
            this.m_LblRISCode.Text = "RIS Code:";
            this.m_LblRISCode.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_LblRISCodeValue
            // 
            this.m_LblRISCodeValue.AutoConfig = true;
            this.m_LblRISCodeValue.AutoShrinkFontSize = false;
            this.m_LblRISCodeValue.AutoSize = true;
            this.m_LblRISCodeValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_LblRISCodeValue.Location = new System.Drawing.Point(167, 48);
            this.m_LblRISCodeValue.Margin = new System.Windows.Forms.Padding(3);
            this.m_LblRISCodeValue.Name = "m_LblRISCodeValue";
            this.m_LblRISCodeValue.Size = new System.Drawing.Size(190, 44);
            this.m_LblRISCodeValue.TabIndex = 2;
            this.m_LblRISCodeValue.Text = "--";
            this.m_LblRISCodeValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_LsvProcedure
            // 
            this.m_LsvProcedure.AutoConfig = true;
            this.m_TlpMain.SetColumnSpan(this.m_LsvProcedure, 4);
            this.m_LsvProcedure.DefaultCustomDraw = false;
            this.m_LsvProcedure.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_LsvProcedure.DrawFirstColumnText = false;
            this.m_LsvProcedure.FullyCustomHeader = false;
            this.m_LsvProcedure.GridColor = System.Drawing.Color.Silver;
            this.m_LsvProcedure.HeaderBackColor = System.Drawing.Color.FromArgb(0, 100, 50);
            this.m_LsvProcedure.HeaderBackGroundImage = null;
            this.m_LsvProcedure.HeaderBackImage = null;
            this.m_LsvProcedure.HeaderImageList = null;
            this.m_LsvProcedure.HeadTextColor = System.Drawing.Color.Black;
            this.m_LsvProcedure.IncreaseHeaderHeight = ((byte)(10));
            this.m_LsvProcedure.ItemAlternBackColor = System.Drawing.Color.FromArgb(212, 218, 236);
            this.m_LsvProcedure.ItemNormalBackColor = System.Drawing.Color.FromArgb(239, 243, 246);
            this.m_LsvProcedure.Location = new System.Drawing.Point(11, 98);
            this.m_LsvProcedure.MultiSelect = false;
            this.m_LsvProcedure.Name = "m_LsvProcedure";
            this.m_LsvProcedure.OwnerDraw = true;
            this.m_LsvProcedure.RowForeColor = System.Drawing.Color.Empty;
            this.m_LsvProcedure.SelectedRowBackColor = System.Drawing.Color.Empty;
            this.m_LsvProcedure.SelectedRowForeColor = System.Drawing.Color.Empty;
            this.m_LsvProcedure.Size = new System.Drawing.Size(777, 383);
            this.m_LsvProcedure.TabIndex = 12;
            this.m_LsvProcedure.UseCompatibleStateImageBehavior = false;
            this.m_LsvProcedure.View = System.Windows.Forms.View.Details;
            // 
            // m_LblTitle
            // 
            this.m_LblTitle.AutoConfig = true;
            this.m_LblTitle.AutoShrinkFontSize = false;
            this.m_LblTitle.AutoSize = true;
            this.m_TlpMain.SetColumnSpan(this.m_LblTitle, 4);
            this.m_LblTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_LblTitle.Location = new System.Drawing.Point(18, 0);
            this.m_LblTitle.Margin = new System.Windows.Forms.Padding(10, 0, 3, 0);
            this.m_LblTitle.Name = "m_LblTitle";
            this.m_LblTitle.Size = new System.Drawing.Size(770, 45);
            this.m_LblTitle.TabIndex = 1;
            this.m_LblTitle.Text = "RIS Code Mapping";
            this.m_LblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_LblRISDescription
            // 
            this.m_LblRISDescription.AutoConfig = true;
            this.m_LblRISDescription.AutoShrinkFontSize = false;
            this.m_LblRISDescription.AutoSize = true;
            this.m_LblRISDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_LblRISDescription.Location = new System.Drawing.Point(363, 45);
            this.m_LblRISDescription.Name = "m_LblRISDescription";
            this.m_LblRISDescription.Size = new System.Drawing.Size(190, 50);
            this.m_LblRISDescription.TabIndex = 9;
            this.m_LblRISDescription.Text = "RIS Description:";
            this.m_LblRISDescription.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_LblRISDescriptionValue
            // 
            this.m_LblRISDescriptionValue.AutoConfig = true;
            this.m_LblRISDescriptionValue.AutoShrinkFontSize = false;
            this.m_LblRISDescriptionValue.AutoSize = true;
            this.m_LblRISDescriptionValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_LblRISDescriptionValue.Location = new System.Drawing.Point(559, 48);
            this.m_LblRISDescriptionValue.Margin = new System.Windows.Forms.Padding(3);
            this.m_LblRISDescriptionValue.Name = "m_LblRISDescriptionValue";
            this.m_LblRISDescriptionValue.Size = new System.Drawing.Size(229, 44);
            this.m_LblRISDescriptionValue.TabIndex = 10;
            this.m_LblRISDescriptionValue.Text = "--";
            this.m_LblRISDescriptionValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_LblNote
            // 
            this.m_LblNote.AutoConfig = true;
            this.m_LblNote.AutoShrinkFontSize = false;
            this.m_LblNote.AutoSize = true;
            this.m_TlpMain.SetColumnSpan(this.m_LblNote, 4);
            this.m_LblNote.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_LblNote.Location = new System.Drawing.Point(18, 484);
            this.m_LblNote.Margin = new System.Windows.Forms.Padding(10, 0, 3, 0);
            this.m_LblNote.Name = "m_LblNote";
            this.m_LblNote.Size = new System.Drawing.Size(770, 60);
            this.m_LblNote.TabIndex = 1;
            this.m_LblNote.Text = @"Note: After click ""OK"", the DROC protocol code will be replaced by RIS code.";
            this.m_LblNote.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_BtnOK
            // 
            this.m_BtnOK.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_BtnOK.AutoConfig = true;
            this.m_BtnOK.BackColor = System.Drawing.Color.Transparent;
            this.m_BtnOK.EnableTimer = false;
            this.m_BtnOK.FlatAppearance.BorderSize = 0;
            this.m_BtnOK.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnOK.Hot = false;
            this.m_BtnOK.Location = new System.Drawing.Point(167, 552);
            this.m_BtnOK.LockHot = true;
            this.m_BtnOK.Margin = new System.Windows.Forms.Padding(3, 3, 100, 3);
            this.m_BtnOK.MaxTimerInterval = 200;
            this.m_BtnOK.MinTimerInterval = 50;
            this.m_BtnOK.Name = "m_BtnOK";
            this.m_BtnOK.Size = new System.Drawing.Size(93, 33);
            this.m_BtnOK.TabIndex = 3;
            this.m_BtnOK.Text = "OK";
            this.m_BtnOK.UseVisualStyleBackColor = false;
            this.m_BtnOK.Click += new System.EventHandler(this.m_BtnOK_Click);
            // 
            // m_BtnCancel
            // 
            this.m_BtnCancel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_BtnCancel.AutoConfig = true;
            this.m_BtnCancel.BackColor = System.Drawing.Color.Transparent;
            this.m_BtnCancel.EnableTimer = false;
            this.m_BtnCancel.FlatAppearance.BorderSize = 0;
            this.m_BtnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnCancel.Hot = false;
            this.m_BtnCancel.Location = new System.Drawing.Point(460, 552);
            this.m_BtnCancel.LockHot = true;
            this.m_BtnCancel.Margin = new System.Windows.Forms.Padding(100, 3, 3, 3);
            this.m_BtnCancel.MaxTimerInterval = 200;
            this.m_BtnCancel.MinTimerInterval = 50;
            this.m_BtnCancel.Name = "m_BtnCancel";
            this.m_BtnCancel.Size = new System.Drawing.Size(93, 33);
            this.m_BtnCancel.TabIndex = 4;
            this.m_BtnCancel.Text = "Cancel";
            this.m_BtnCancel.UseVisualStyleBackColor = false;
            this.m_BtnCancel.Click += new System.EventHandler(this.m_BtnCancel_Click);
            // 
            // FrmRISCodeMapping
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.m_TlpMain);
            this.Font = new System.Drawing.Font("Arial Narrow", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "FrmRISCodeMapping";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FrmRISCodeMapping";
            this.Load += new System.EventHandler(this.FrmRISCodeMapping_Load);
            this.m_TlpMain.ResumeLayout(false);
            this.m_TlpMain.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Belrorel.Library.MiniControl.MiniTableLayoutPanel m_TlpMain;
        private Belrorel.Library.MiniControl.MiniLabel m_LblRISCode;
        private Belrorel.Library.MiniControl.MiniLabel m_LblRISCodeValue;
        private Belrorel.Library.MiniControl.MiniButton m_BtnOK;
        private Belrorel.Library.MiniControl.MiniButton m_BtnCancel;
        private Belrorel.Library.MiniControl.MiniLabel m_LblRISDescription;
        private Belrorel.Library.MiniControl.MiniLabel m_LblRISDescriptionValue;
        private Belrorel.Library.MiniControl.MiniListView m_LsvProcedure;
        private Belrorel.Library.MiniControl.MiniLabel m_LblTitle;
        private Belrorel.Library.MiniControl.MiniLabel m_LblNote;
    }
}
