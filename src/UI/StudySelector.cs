/*
 * Fills a list box with one line per study, built from its StudyID and StudyDescription, and keeps
 * m_Works in the same order as the list items, so that a selected index is also an index into
 * m_Works. SetCurrentNode and a click both change the selected index, and the one handler then
 * raises SelectedItemChanged for a real selection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Belrorel.Library.DataModel;

namespace Belrorel.Library.MVC.UI
{
    /// <summary>
    /// Lists the studies of one accession number under a caption; picking one raises
    /// SelectedItemChanged with its work.
    /// </summary>
    public class StudySelector : UserControl
    {
        private readonly Label m_LblHeader = new Label { Dock = DockStyle.Top, Height = 30, TextAlign = ContentAlignment.MiddleLeft };
        private readonly ListBox m_LstStudies = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
        /// <summary>
        /// Starts empty, so SetCurrentNode before Initialize finds nothing and clears the selection
        /// instead of failing.
        /// </summary>
        private List<BELROREL_WORK> m_Works = new List<BELROREL_WORK>();

        public event Action<BELROREL_WORK> SelectedItemChanged;

        public StudySelector()
        {
            // The header goes in last so that it docks first and takes the top strip; the Fill
            // list then gets the rest.
            Controls.Add(m_LstStudies);
            Controls.Add(m_LblHeader);
            m_LstStudies.SelectedIndexChanged += LstStudies_SelectedIndexChanged;
        }

        public void SetHeaderLabelText(string content)
        {
            m_LblHeader.Text = content;
        }

        public void Initialize(List<BELROREL_WORK> works)
        {
            // A null list is treated as no studies.
            m_Works = works ?? new List<BELROREL_WORK>();
            m_LstStudies.Items.Clear();
            foreach (BELROREL_WORK work in m_Works)
            {
                m_LstStudies.Items.Add(string.Format("{0}  {1}", work.StudyID, work.StudyDescription));
            }
        }

        /// <summary>
        /// Selects the study with the given id; no match leaves the selection empty.
        /// </summary>
        public void SetCurrentNode(string studyId)
        {
            // FindIndex gives -1 when no StudyID matches, and -1 clears the selection. With
            // duplicate ids the first one wins. A match raises SelectedItemChanged through the
            // list's handler.
            m_LstStudies.SelectedIndex = m_Works.FindIndex(w => w.StudyID == studyId);
        }

        private void LstStudies_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = m_LstStudies.SelectedIndex;
            // Index -1 (selection cleared) and having no subscribers both raise nothing.
            if (index >= 0 && SelectedItemChanged != null)
            {
                SelectedItemChanged(m_Works[index]);
            }
        }
    }
}
