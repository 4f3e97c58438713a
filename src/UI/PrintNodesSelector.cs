/*
 * Builds one button per printer node inside a scrolling panel, storing each node in its button's
 * Tag, and uses each button's Hot flag as the selection. Initialize rebuilds the buttons and
 * pre-selects the first one; clicking a button or calling SetCurrentNode clears the Hot flags and
 * then sets one. GetSelectedDicomNodes reads the selection back from the Hot, enabled buttons, and
 * the page buttons scroll the panel through its window handle.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Belrorel.Library.DataModel.XmlEntity.NetWork;
using Belrorel.Library.MiniControl;

namespace Belrorel.Library.MVC.UI {
  public partial class PrintNodesSelector : UserControl {
    public PrintNodesSelector() {
      InitializeComponent();
    }

    public void Initialize(IEnumerable<PrinterNode> dicomNodes) {
      m_PnlDicomNodes.Controls.Clear();
      if (dicomNodes != null && dicomNodes.Any())
        m_PnlDicomNodes.Controls.AddRange(ConvertDicomNodesToButtons(dicomNodes.ToList(),DicomNodeButtonClickHandler).Cast<Control>().ToArray());
      // Page Up and Page Down are enabled only while the panel shows a vertical scroll bar.
      m_BtnDicomNodePageUp.Enabled = m_BtnDicomNodePageDown.Enabled = m_PnlDicomNodes.VerticalScroll.Visible;
     if (m_PnlDicomNodes.Controls.Count > 0 && m_PnlDicomNodes.Controls[0].Enabled){
        ((MiniButton)m_PnlDicomNodes.Controls[0]).Hot = true;
      }
  }

    public void SetHeaderLabelText(string content) {
      m_LblDicomNodes.Text = content;
    }

    public List<PrinterNode> GetSelectedDicomNodes() {
      // Results follow the panel's child order, which is the order the nodes were passed to
      // Initialize.
      return m_PnlDicomNodes.Controls.Cast<MiniButton>().Where(b => b.Hot && b.Enabled).Select(c => c.Tag as PrinterNode).Where(d=>d!=null).ToList();
    }

    public void SetCurrentNode(string name)
    {
        m_PnlDicomNodes.Controls.Cast<MiniButton>().ToList().ForEach(b => b.Hot = false);
        // Matches on the node's ToString text, the same text used as the button label, and takes
        // only the first match; with no match, nothing stays selected.
        var b1=m_PnlDicomNodes.Controls.OfType<MiniButton>().Select(btn => new { btn, Tag = btn.Tag as PrinterNode }).Where(a => a.Tag != null).Where(a => (a.Tag).ToString() == name).Select(a => a.btn).FirstOrDefault();
        if (b1 != null)
        {
            b1.Hot = true;
        }
    }

    private void BtnDicomNodePageUp_Click(object sender, EventArgs e) {
      CommonMethods.Instance.ScrollUp(m_PnlDicomNodes.Handle);
    }

    private void BtnDicomNodePageDown_Click(object sender, EventArgs e) {
      CommonMethods.Instance.ScrollDown(m_PnlDicomNodes.Handle);
    }

    private IEnumerable<MiniButton> ConvertDicomNodesToButtons(IList<PrinterNode> dicomNodes, EventHandler handler) {
      List<MiniButton> miniButtons = new List<MiniButton>();
      for (int i = 0; i < dicomNodes.Count(); i++) {
        PrinterNode node = dicomNodes[i];
        MiniButton miniButton = CommonMethods.Instance.GeneratorDicomNodeButton();
        miniButton.Tag = node;
        miniButton.Text = node.ToString();
        if (handler != null)
          miniButton.Click += handler;
        // Width is the panel width minus 30, so the designer width of 213 gives 183.
        miniButton.Size = new Size(m_PnlDicomNodes.Width - 6 - 24, miniButton.Height);
        // Buttons stack with a 3 px gap; with a height of 40, button 0 sits at y 3 and button 1 at
        // y 46.
        miniButton.Location = new Point(6, 3 + (miniButton.Height + 3) * i);
        miniButtons.Add(miniButton);
      }
      return miniButtons;
    }

    private void DicomNodeButtonClickHandler(object sender, EventArgs e) {
      MiniButton btn = (MiniButton)sender;
      // Other buttons lose Hot only when the clicked button holds a PrinterNode.
      if (btn.Tag is PrinterNode) {
        m_PnlDicomNodes.Controls.Cast<MiniButton>().ToList().ForEach(b => b.Hot = false);
      }
      btn.Hot = true;
    }
  }
}
