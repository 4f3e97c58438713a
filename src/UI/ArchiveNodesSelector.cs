/*
 * Shows a list of DICOM nodes as a vertical stack of buttons inside a scrolling panel, and tracks
 * which nodes are selected through each button's Hot flag. Initialize must run first. It rebuilds
 * the buttons from the node list, each carrying its node in Tag, and enables the page buttons only
 * when the stack overflows. Clicks and SetCurrentNode keep one node-tagged button hot, and
 * GetSelectedDicomNodes reads the hot, enabled buttons back as nodes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Belrorel.Library.MiniControl;
using System.Drawing;
using Belrorel.Library.DataModel.XmlEntity.NetWork;

namespace Belrorel.Library.MVC.UI
{
    public partial class ArchiveNodesSelector : UserControl
    {
        public ArchiveNodesSelector()
        {
            InitializeComponent();
        }

        public void Initialize(IEnumerable<DicomNode> dicomNodes)
        {
            m_PnlDicomNodes.Controls.Clear();
            m_PnlDicomNodes.Controls.AddRange((from btn in ConvertDicomNodesToButtons(dicomNodes.ToList(), DicomNodeButtonClickHandler)
                                               select (Control)btn).ToArray());
            // This is read after the buttons are added, so it reflects whether the stack is taller
            // than the panel; with no overflow, both page buttons stay disabled.
            m_BtnDicomNodePageUp.Enabled = m_BtnDicomNodePageDown.Enabled = m_PnlDicomNodes.VerticalScroll.Visible;
            // Preselects the first node when it exists and is enabled; an empty list leaves
            // nothing selected.
            if (m_PnlDicomNodes.Controls.Count > 0 &&
                m_PnlDicomNodes.Controls[0].Enabled)
            {
                (m_PnlDicomNodes.Controls[0] as MiniButton).Hot = true;
            }
        }

        public void SetHeaderLabelText(string content)
        {
            m_LblDicomNodes.Text = content;
        }

        public List<DicomNode> GetSelectedDicomNodes()
        {
            // Assumes every panel child is a MiniButton; returns an empty list when nothing is
            // hot.
            return (from selectedBtn in from c in m_PnlDicomNodes.Controls.Cast<MiniButton>()
                                        where c.Hot && c.Enabled
                                        select c
                    let dicomNode = selectedBtn.Tag as DicomNode
                    where null != dicomNode
                    select dicomNode).ToList();
        }

        public void SetCurrentNode(string name)
        {
            (from button in m_PnlDicomNodes.Controls.Cast<MiniButton>() select button).ToList().ForEach(b => { b.Hot = false; });

            // Matches on the node's ToString, the same text shown on its button; if no node
            // matches, every button stays cleared.
            var currentButton = (from a in (from ctl in m_PnlDicomNodes.Controls.OfType<MiniButton>() 
                         select new { btn = ctl, dn = ctl.Tag as DicomNode }) 
                                 where a.dn != null where a.dn.ToString() == name select a.btn).FirstOrDefault();

            if (currentButton != null)
            {
                currentButton.Hot = true;
            }
        }

        private void BtnDicomNodePageUp_Click(object sender, EventArgs e)
        {
            CommonMethods.Instance.ScrollUp(m_PnlDicomNodes.Handle);
        }

        private void BtnDicomNodePageDown_Click(object sender, EventArgs e)
        {
            CommonMethods.Instance.ScrollDown(m_PnlDicomNodes.Handle);
        }

        private IEnumerable<MiniButton> ConvertDicomNodesToButtons(IList<DicomNode> dicomNodes, EventHandler handler)
        {
            List<MiniButton> nodeButtons = new List<MiniButton>();

            for (int i = 0; i < dicomNodes.Count(); i++)
            {
                DicomNode dicomNode = dicomNodes[i];
                MiniButton btn = CommonMethods.Instance.GeneratorDicomNodeButton();
                btn.Tag = dicomNode;
                btn.Text = dicomNode.ToString();
                if (handler != null)
                {
                    btn.Click += handler;
                }

                // Width is the panel width less 30, e.g. 213 − 30 = 183. Rows step by button
                // height plus 3: with a 40-pixel button, row 2 sits at y = 3 + 43 × 2 = 89.
                btn.Size = new Size(m_PnlDicomNodes.Width - 6 - 24, btn.Height);
                btn.Location = new Point(6, 3 + (btn.Height + 3) * i);
                nodeButtons.Add(btn);
            }

            return nodeButtons;
        }

        private void DicomNodeButtonClickHandler(object sender, EventArgs e)
        {
            MiniButton thisBtn = (MiniButton)sender;
            // Only node-tagged buttons clear the others first, which keeps the selection to one
            // node.
            if (thisBtn.Tag is DicomNode)
            {
                (from button in m_PnlDicomNodes.Controls.Cast<MiniButton>() select button).ToList().ForEach(b => { b.Hot = false; });
            }

            thisBtn.Hot = true;
        }
    }
}
