// Stand-in for DROC.Report.exe, the report program that ReportAgent starts from Report/ beside the
// console. It is a stand-in, not that program: it reads its texts (DROC_REPORT_RESOURCE) and the
// study to report (DROC_REPORT_LOADINFO, a StudyInstanceUID) from the DROC.REPORT queue, shows the
// study, and its two buttons send "uid,status" (AUDIT or FINAL) on DROC.REPORTSHELL, where the
// console's ReportAgent stores it as the study's report status. One copy runs: a copy started
// while another runs (its lock file held) hands its start arguments over on DROC.REPORT and ends.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Belrorel.Library.CommonLib;
using Belrorel.Library.DataModel.XmlEntity;

namespace DROC.Report
{
    public class ReportForm : Form
    {
        private readonly Label m_LblTitle = new Label { Dock = DockStyle.Top, Height = 40, Font = new Font(FontFamily.GenericSansSerif, 14F, FontStyle.Bold) };
        private readonly Label m_LblStudy = new Label { Dock = DockStyle.Fill, Text = "No study" };
        private readonly FlowLayoutPanel m_PnlButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 44 };
        private readonly Button m_BtnMinimize = new Button { Name = "m_BtnMinimize", Text = "Minimize", Width = 100 };
        private readonly Button m_BtnAudit = new Button { Name = "m_BtnAudit", Text = "Audit", Width = 100, Enabled = false };
        private readonly Button m_BtnFinal = new Button { Name = "m_BtnFinal", Text = "Final", Width = 100, Enabled = false };
        private readonly MSMQListener m_Listener = new MSMQListener(".\\Private$\\DROC.REPORT");
        private string m_Doctor;
        private string m_StudyInstanceUid;

        public ReportForm(string arguments)
        {
            Text = "Report";
            m_LblTitle.Text = Text;
            TakeArguments(arguments);

            m_BtnMinimize.Click += (s, e) => WindowState = FormWindowState.Minimized;
            m_BtnAudit.Click += (s, e) => SendStatus("AUDIT");
            m_BtnFinal.Click += (s, e) => SendStatus("FINAL");
            m_PnlButtons.Controls.AddRange(new Control[] { m_BtnAudit, m_BtnFinal, m_BtnMinimize });
            Controls.Add(m_LblStudy);
            Controls.Add(m_PnlButtons);
            Controls.Add(m_LblTitle);

            m_Listener.OnMessageReceiveCompleted += (label, body) => BeginInvoke(new Action(() => Receive(label, body)));
            Load += (s, e) => m_Listener.Start();
            FormClosed += (s, e) => m_Listener.Stop();
        }

        /// <summary>
        /// The start arguments: owner window, left, top, width, height, style, doctor.
        /// </summary>
        private void TakeArguments(string arguments)
        {
            string[] values = arguments.Split(',');
            int left, top, width, height;
            if (values.Length >= 5 && int.TryParse(values[1], out left) && int.TryParse(values[2], out top)
                && int.TryParse(values[3], out width) && int.TryParse(values[4], out height))
            {
                StartPosition = FormStartPosition.Manual;
                Bounds = new Rectangle(left, top, width, height);
            }
            m_Doctor = values.Length >= 7 ? values[6] : string.Empty;
        }

        private void Receive(string label, object body)
        {
            switch (label)
            {
                case "DROC_REPORT_HANDOVER":
                    WindowState = FormWindowState.Normal;
                    TakeArguments(body as string ?? string.Empty);
                    m_LblStudy.Text = string.Format("Study: {0}\nDoctor: {1}", m_StudyInstanceUid, m_Doctor);
                    Activate();
                    break;
                case "DROC_REPORT_RESOURCE":
                    AppSettingClass resource = body as AppSettingClass;
                    if (resource != null)
                    {
                        Text = m_LblTitle.Text = resource["Report_Lbl_Title"] ?? Text;
                        m_BtnMinimize.Text = resource["Report_Btn_Minimize"] ?? m_BtnMinimize.Text;
                    }
                    break;
                case "DROC_REPORT_LOADINFO":
                    m_StudyInstanceUid = body as string;
                    m_LblStudy.Text = string.Format("Study: {0}\nDoctor: {1}", m_StudyInstanceUid, m_Doctor);
                    m_BtnAudit.Enabled = m_BtnFinal.Enabled = !string.IsNullOrEmpty(m_StudyInstanceUid);
                    WindowState = FormWindowState.Normal;
                    Activate();
                    break;
            }
        }

        private void SendStatus(string status)
        {
            MSMQSender.Send(".\\Private$\\DROC.REPORTSHELL", "DROC_REPORTSHELL_REPORTSTATUS",
                string.Format("{0},{1}", m_StudyInstanceUid, status));
            m_LblStudy.Text = string.Format("Study: {0}\nDoctor: {1}\nReport status: {2}", m_StudyInstanceUid, m_Doctor, status);
        }
    }

    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            string arguments = string.Join(" ", args);
            // The lock (not the file) marks the running copy; it goes with its process.
            using (FileStream running = new FileStream(Path.Combine(Path.GetTempPath(), "DROC.Report.lock"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite))
            {
                try
                {
                    running.Lock(0, 1);
                }
                catch (IOException)
                {
                    MSMQSender.Send(".\\Private$\\DROC.REPORT", "DROC_REPORT_HANDOVER", arguments);
                    return;
                }
                Application.EnableVisualStyles();
                Application.Run(new ReportForm(arguments));
            }
        }
    }
}
