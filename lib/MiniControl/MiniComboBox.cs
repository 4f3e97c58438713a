using System.Windows.Forms;

namespace Belrorel.Library.MiniControl
{
    /// <summary>
    /// Combo box of the console.
    /// </summary>
    public class MiniComboBox : ComboBox
    {
        private bool m_AutoConfig = true;
        private bool m_Configured;

        /// <summary>
        /// When true the control takes its style from the style settings once it is created.
        /// </summary>
        public bool AutoConfig
        {
            get { return m_AutoConfig; }
            set { m_AutoConfig = value; }
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (m_AutoConfig && m_Configured == false)
            {
                m_Configured = true;
                MiniStyleLookup.Apply<MiniControlStyle>(this);
            }
        }
    }
}
