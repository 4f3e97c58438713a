using System;
using System.Collections.Generic;

namespace Belrorel.Library.CommonLib.Framework.Settings
{
    /// <summary>
    /// The framework's settings by key (e.g. "DesignMode"), filled by the program start. Keys are
    /// case-insensitive; a key that was never set reads as an empty string.
    /// </summary>
    public class SettingContext
    {
        private static readonly SettingContext m_Instance = new SettingContext();
        private readonly Dictionary<string, string> m_Settings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly object m_Lock = new object();

        private SettingContext()
        {
        }

        public static SettingContext Instance
        {
            get { return m_Instance; }
        }

        public string this[string key]
        {
            get
            {
                lock (m_Lock)
                {
                    string value;
                    return m_Settings.TryGetValue(key, out value) && value != null ? value : string.Empty;
                }
            }
            set
            {
                lock (m_Lock)
                {
                    m_Settings[key] = value;
                }
            }
        }
    }
}
