using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Belrorel.Library.MiniControl;

namespace Belrorel.Library.MVC.UI
{
    partial class FrmWait
    {
        private IContainer components;
        private MiniLabel m_LblComment;
        private MiniTableLayoutPanel m_TlpMain;
        private MiniProcessBar m_PbImageOperation;

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmWait));
            m_TlpMain = new MiniTableLayoutPanel();
            m_LblComment = new MiniLabel();
            m_PbImageOperation = new MiniProcessBar();
            m_TlpMain.SuspendLayout();
            SuspendLayout();
            // 
            // m_TlpMain
            // 
            m_TlpMain.AutoConfig = true;
            m_TlpMain.BackColor = Color.FromArgb(138, 175, 155);
            m_TlpMain.BackgroundImage = (Image)resources.GetObject("m_TlpMain.BackgroundImage");
            m_TlpMain.BackgroundImageLayout = ImageLayout.Stretch;
            m_TlpMain.ColumnCount = 3;
            m_TlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10F));
            m_TlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            m_TlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10F));
            m_TlpMain.Controls.Add(m_LblComment, 1, 1);
            m_TlpMain.Controls.Add(m_PbImageOperation, 1, 2);
            m_TlpMain.Dock = DockStyle.Fill;
            m_TlpMain.Location = new Point(0, 0);
            m_TlpMain.Margin = new Padding(0);
            m_TlpMain.Name = "m_TlpMain";
            m_TlpMain.RowCount = 4;
            m_TlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
            m_TlpMain.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            m_TlpMain.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            m_TlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
            m_TlpMain.Size = new Size(800, 87);
            m_TlpMain.TabIndex = 1;
            m_TlpMain.UseWaitCursor = true;
            // 
            // m_LblComment
            // 
            m_LblComment.AutoConfig = true;
            m_LblComment.AutoSize = true;
            m_LblComment.BackColor = Color.FromArgb(0, 0, 0, 0);
            m_LblComment.Dock = DockStyle.Fill;
            m_LblComment.Font = new Font("Arial", 12F);
            m_LblComment.ForeColor = Color.FromArgb(0, 0, 0);
            m_LblComment.Location = new Point(13, 10);
            m_LblComment.Name = "m_LblComment";
            m_LblComment.Size = new Size(774, 36);
            m_LblComment.TabIndex = 0;
            m_LblComment.Text = "Comment";
            m_LblComment.TextAlign = ContentAlignment.MiddleCenter;
            m_LblComment.UseWaitCursor = true;
            // 
            // m_PbImageOperation
            // 
            m_PbImageOperation.BackColor = Color.FromArgb(235, 235, 235);
            m_PbImageOperation.BarColor = Color.Blue;
            m_PbImageOperation.BorderStyle = BorderStyle.Fixed3D;
            m_PbImageOperation.Dock = DockStyle.Fill;
            m_PbImageOperation.Location = new Point(13, 49);
            m_PbImageOperation.Maximum = 100;
            m_PbImageOperation.Minimum = 0;
            m_PbImageOperation.Name = "m_PbImageOperation";
            m_PbImageOperation.Size = new Size(774, 30);
            m_PbImageOperation.TabIndex = 1;
            m_PbImageOperation.UseWaitCursor = true;
            m_PbImageOperation.Value = 0;
            // 
            // FrmWait
            // 
            AutoScaleMode = AutoScaleMode.None;
            ClientSize = new Size(800, 87);
            Controls.Add(m_TlpMain);
            FormBorderStyle = FormBorderStyle.None;
            Icon = (Icon)resources.GetObject("$this.Icon");
            Name = "FrmWait";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Wait";
            UseWaitCursor = true;
            m_TlpMain.ResumeLayout(false);
            m_TlpMain.PerformLayout();
            ResumeLayout(false);
        }
    }
}
