using System;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Belrorel.Library.MiniControl;
using Belrorel.Library.DataModel.XmlEntity;
using Belrorel.Library.MVC.UI;

namespace Belrorel.Library.MVC.UI
{
	public partial class FrmDicomInformation : MiniForm {
		private WebBrowser wb;

		public FrmDicomInformation(string strDicomXmlFile) {
			InitializeComponent();

			// The path is kept in Tag until Load. Anything other than a string there reaches
			// LoadDicomXml as null.
			Tag = strDicomXmlFile;
		}

		private void FrmDicomInformation_Load(object sender, EventArgs e) {
			this.LoadResource();

			wb = new WebBrowser() {
				Parent = m_TlpMain,
				Margin = new Padding(0, 0, 0, 0),
				Dock = DockStyle.Fill
			};
			// Row 2 and column 1 are the percent cells between the 3-pixel spacers, so the browser
			// gets 794 by 474 at the designed 800 by 600.
			m_TlpMain.Controls.Add(wb, 1, 2);

			string html = ViewAgent.Instance.LoadDicomXml(Tag as string);
			wb.DocumentText = html;
			// Mono's WebBrowser has no HTML engine here and stays blank: the same HTML is shown as
			// text in its place, a table row a line.
			if (Type.GetType("Mono.Runtime") != null) {
				m_TlpMain.Controls.Remove(wb);
				string text = Regex.Replace(Regex.Replace(Regex.Replace(html, @"\s+", " "), @"\s*</t[dh]>\s*", "\t"), @"\s*</tr>\s*", Environment.NewLine);
				m_TlpMain.Controls.Add(new TextBox { Name = "m_TxtDicomInformation", Multiline = true, ReadOnly = true, WordWrap = false, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, Text = WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", "")).Trim() }, 1, 2);
			}

			wb.PreviewKeyDown += new PreviewKeyDownEventHandler(wb_PreviewKeyDown);
		}

		private void wb_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e) {
			if (e.KeyData == Keys.F5) {
				e.IsInputKey = true; // its an input key and when the event occurs f5 data  won't lost
			}
		}

		#region Load Resource
		private void LoadResource()
		{
			AppSettingClass cfg = ConfigManager.DROCUMResource;

			// 设置窗口标题
			this.m_LblTitle.Text = cfg["DicomInformation_Dlg_Title"];

			// 设置按钮、标签
			this.m_BtnClose.Text = cfg["DicomInformation_Btn_Close"];
		}
		#endregion

		private void m_BtnClose_Click(object sender, EventArgs e) {
			this.Close();
		}
	}
}
