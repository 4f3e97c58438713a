using System;
using System.Windows.Forms;

namespace Belrorel.Library.MiniControl
{
    /// <summary>
    /// Text box of the console. With IsSelectAll the whole text is selected when the box is
    /// entered and on the first click after that; SelectAlled tells whether that click has come.
    /// </summary>
    public class MiniTextBox : TextBox
    {
        private bool m_AutoConfig = true;
        private bool m_Configured;

        public bool AutoConfig
        {
            get { return m_AutoConfig; }
            set { m_AutoConfig = value; }
        }

        public bool IsSelectAll { get; set; }

        public bool SelectAlled { get; set; }

        public void UpdateStyle(MiniTextBoxStyle style)
        {
            if (style != null)
            {
                style.Apply(this);
            }
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (m_AutoConfig && m_Configured == false)
            {
                m_Configured = true;
                UpdateStyle(MiniStyleLookup.Find<MiniTextBoxStyle>(this));
            }
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            if (IsSelectAll)
            {
                SelectAll();
            }
        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            base.OnMouseUp(mevent);
            if (IsSelectAll && SelectAlled == false)
            {
                SelectAll();
                SelectAlled = true;
            }
        }

        protected override void OnLeave(EventArgs e)
        {
            SelectAlled = false;
            base.OnLeave(e);
        }
    }
}
