using System;
using System.Windows.Forms;
using Belrorel.Library.CommonLib;
using Belrorel.Library.CommonLib.Framework.Settings;

namespace Belrorel.Library.MiniControl
{
    /// <summary>
    /// Operation log of the controls: which form a control sits on, the window messages the
    /// message filter watches, and the log that records the user's clicks and keys.
    /// </summary>
    public class Utils
    {
        public const int WM_KEYDOWN = 0x0100;
        public const int WM_SYSKEYDOWN = 0x0104;
        public const int WM_LBUTTONDOWN = 0x0201;
        public const int WM_LBUTTONDBLCLK = 0x0203;

        private static readonly Utils m_Instance = new Utils();
        private readonly ILogger m_LogForOperation = CLoggerFactory.getLogger("Operation.log");

        private Utils()
        {
        }

        public static Utils Instance
        {
            get { return m_Instance; }
        }

        /// <summary>
        /// True when the setting "LogOperation" is "true" (or "1"): the user's operations are then
        /// written to the operation log.
        /// </summary>
        public bool LogOperation
        {
            get
            {
                string value = SettingContext.Instance["LogOperation"];
                if (value == null)
                {
                    return false;
                }
                value = value.Trim();
                return value == "1" || value.Equals("true", StringComparison.OrdinalIgnoreCase);
            }
        }

        public ILogger LogForOperation
        {
            get { return m_LogForOperation; }
        }

        /// <summary>
        /// Name of the form that holds the control (the control itself when it is a form), or an
        /// empty string when it sits on none.
        /// </summary>
        public string GetParentFormName(Control control)
        {
            if (control == null)
            {
                return string.Empty;
            }
            Form form = control as Form ?? control.FindForm();
            return form == null ? string.Empty : form.Name;
        }

        /// <summary>
        /// Name of the MDI child form (the screen) that holds the control, or an empty string when
        /// the control is not on a child form.
        /// </summary>
        public string GetParentChildFormName(Control control)
        {
            for (Control current = control; current != null; current = current.Parent)
            {
                Form form = current as Form;
                if (form != null && form.MdiParent != null)
                {
                    return form.Name;
                }
            }
            return string.Empty;
        }
    }
}
