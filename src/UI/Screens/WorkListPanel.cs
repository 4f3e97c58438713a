using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Belrorel.Library.DataModel;
using Belrorel.Library.MiniControl;

namespace Belrorel.Library.MVC.UI.Screens
{
    /// <summary>
    /// The query fields, the works in the configured columns (WorkAgent.CreateListViewItem) and
    /// the job buttons of the Worklist and Remote screens.
    /// </summary>
    public class WorkListPanel : UserControl
    {
        #region Fields

        private readonly WorkAgent m_WorkAgent;
        private readonly List<BELROREL_WORK> m_Works = new List<BELROREL_WORK>();
        private readonly FlowLayoutPanel m_PnlQuery = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, Padding = new Padding(6) };
        private readonly FlowLayoutPanel m_PnlButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 56, Padding = new Padding(6) };
        private readonly MiniTextBox m_TxtPatientID = new MiniTextBox { Name = "m_TxtPatientID", Width = 110 };
        private readonly MiniTextBox m_TxtPatientName = new MiniTextBox { Name = "m_TxtPatientName", Width = 150 };
        private readonly MiniTextBox m_TxtAccessionNum = new MiniTextBox { Name = "m_TxtAccessionNum", Width = 110 };
        private readonly DateTimePicker m_DtpDate = new DateTimePicker { Name = "m_DtpDate", Width = 130, Format = DateTimePickerFormat.Short, ShowCheckBox = true, Checked = false };
        private readonly MiniListView m_LsvWorks = new MiniListView { Name = "m_LsvWorks", Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false, ForeColor = Color.Black };

        #endregion

        public WorkListPanel(WorkAgent workAgent, string dateText)
        {
            m_WorkAgent = workAgent;
            AddField("Patient ID", m_TxtPatientID);
            AddField("Patient name", m_TxtPatientName);
            AddField("Accession no.", m_TxtAccessionNum);
            AddField(dateText, m_DtpDate);

            // The first column holds the item's own text, which CreateListViewItem leaves empty.
            m_LsvWorks.Columns.Add(string.Empty, 0);
            foreach (var header in m_WorkAgent.m_ColumnHeaderInfoList)
            {
                m_LsvWorks.Columns.Add(header.Name, 120);
            }
            m_LsvWorks.ItemActivate += (s, e) => OnWorkActivated();

            Controls.Add(m_LsvWorks);
            Controls.Add(m_PnlQuery);
            Controls.Add(m_PnlButtons);
        }

        #region Public

        /// <summary>
        /// Raised when a listed work is double-clicked, with that work.
        /// </summary>
        public event Action<BELROREL_WORK> WorkActivated;

        /// <summary>
        /// Every listed work.
        /// </summary>
        public List<BELROREL_WORK> Works
        {
            get { return m_Works; }
        }

        public List<BELROREL_WORK> SelectedWorks
        {
            get { return m_LsvWorks.SelectedItems.Cast<ListViewItem>().Select(i => (BELROREL_WORK)i.Tag).ToList(); }
        }

        /// <summary>
        /// The criteria of the query fields: wildcard matching; a ticked date is the one day.
        /// </summary>
        public BELROREL_WORKLIST_QUERY_CRITERIA GetCriteria()
        {
            var criteria = new BELROREL_WORKLIST_QUERY_CRITERIA
            {
                PatientID = m_TxtPatientID.Text.Trim(),
                PatientName = m_TxtPatientName.Text.Trim(),
                AccessionNum = m_TxtAccessionNum.Text.Trim()
            };
            if (m_DtpDate.Checked)
            {
                criteria.AdmittingTimeStart = criteria.AdmittingTimeEnd = m_DtpDate.Value.Date;
            }
            return criteria;
        }

        /// <summary>
        /// A button in the query bar (inQueryBar) or in the bottom bar that runs the handler.
        /// </summary>
        public MiniButton AddButton(string name, string text, bool inQueryBar, EventHandler handler)
        {
            var button = new MiniButton { Name = name, Text = text, Width = 110, Height = inQueryBar ? 26 : 40, FlatStyle = FlatStyle.Flat };
            button.Click += handler;
            (inQueryBar ? m_PnlQuery : m_PnlButtons).Controls.Add(button);
            return button;
        }

        /// <summary>
        /// Lists the works; null lists none.
        /// </summary>
        public void ShowWorks(IEnumerable<BELROREL_WORK> works)
        {
            m_Works.Clear();
            m_LsvWorks.BeginUpdate();
            m_LsvWorks.Items.Clear();
            if (works != null)
            {
                foreach (BELROREL_WORK work in works)
                {
                    // The agent gives null for a work it can't show; such a work is left out.
                    ListViewItem item = m_WorkAgent.CreateListViewItem(work);
                    if (item != null)
                    {
                        m_Works.Add(work);
                        m_LsvWorks.Items.Add(item);
                    }
                }
            }
            m_LsvWorks.EndUpdate();
        }

        /// <summary>
        /// Takes the given works out of the list.
        /// </summary>
        public void RemoveWorks(IList<BELROREL_WORK> works)
        {
            ShowWorks(m_Works.Except(works).ToList());
        }

        #endregion

        #region Private

        private void AddField(string text, Control field)
        {
            m_PnlQuery.Controls.Add(new MiniLabel { Text = text, AutoSize = true, Margin = new Padding(6, 6, 3, 0) });
            m_PnlQuery.Controls.Add(field);
        }

        private void OnWorkActivated()
        {
            if (WorkActivated != null && m_LsvWorks.SelectedItems.Count == 1)
            {
                WorkActivated((BELROREL_WORK)m_LsvWorks.SelectedItems[0].Tag);
            }
        }

        #endregion
    }
}
