/*
 * Lets the user choose DICOM nodes and hands the choice to the caller. On load, the visible texts
 * come from the resource table and the node selector is filled from the configured nodes. Send
 * reads the selection, stops with a message if it is empty, and otherwise passes it to the
 * SelectedDicomNode callback before setting OK. Close sets Cancel.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Belrorel.Library.DataModel.XmlEntity.NetWork;


namespace Belrorel.Library.MVC.UI
{
    public partial class FrmSelectArchiveNode : Form
    {
        /// <summary>
        /// Optional callback. It runs before DialogResult is set, so the handler runs while the
        /// form is still open.
        /// </summary>
        public Action<List<DicomNode>> SelectedDicomNode;

        public FrmSelectArchiveNode()
        {
            this.InitializeComponent();

            //Set to Screen Center
            this.StartPosition = FormStartPosition.CenterScreen;
        }


        private void FrmSelectArchiveNode_Load(object sender, EventArgs e)
        {
            this.LoadResource();
            this.m_UcSendNodes.SetHeaderLabelText("");
            this.m_UcSendNodes.Initialize(ConfigManager.GetDicomNodes().ToArray());
        }
        
        private void LoadResource()
        {
            this.m_LblTitle.Text = ConfigManager.DROCUMResource["SelectArchiveNode_Title"];
            this.m_BtnSend.Text = ConfigManager.DROCUMResource["SelectArchiveNode_Btn_Send"];
            this.m_BtnClose.Text = ConfigManager.DROCUMResource["SelectArchiveNode_Btn_Cancel"];
        }


        private void m_BtnSend_Click(object sender, EventArgs e)
        {
            List<DicomNode> selectedDicomNode = this.m_UcSendNodes.GetSelectedDicomNodes();

            // With no node selected, no callback runs and the dialog stays open.
            if (selectedDicomNode.Count == 0)
            {
                MsgBox.ShowOk(this, ConfigManager.DROCUMResource["View_MsgBox_NoSendNodeAvailable"], "", ConfigManager.DROCUMResource["MsgBox_Ok"]);
                return;
            }

            this.OnSelectedDicomNode(selectedDicomNode);

            // When the form is shown with ShowDialog, setting DialogResult closes it.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void OnSelectedDicomNode(List<DicomNode> listDicomNode)
        {
            if (this.SelectedDicomNode != null)
            {
                this.SelectedDicomNode(listDicomNode);
            }
        }

        private void m_BtnClose_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }



    }
}
