using System.Windows.Forms;

namespace Belrorel.Library.MiniControl
{
    /// <summary>
    /// User control of the console (e.g. the logo field, whose style gives its background image).
    /// </summary>
    public class MiniUserControl : UserControl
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

        public void UpdateStyle(MiniUserControlStyle style)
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
                MiniStyleLookup.Apply<MiniUserControlStyle>(this);
            }
        }
    }
}
