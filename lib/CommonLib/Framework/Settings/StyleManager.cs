using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Belrorel.Library.CommonLib.Framework.Settings
{
    /// <summary>
    /// Named control styles read from a style file that the program start loads. The file holds
    /// one element per style, named after the style class and carrying the style name:
    /// <code>
    /// &lt;Styles&gt;
    ///   &lt;MiniButtonStyle Name="DefaultStyle"&gt;...the style's properties...&lt;/MiniButtonStyle&gt;
    /// &lt;/Styles&gt;
    /// </code>
    /// GetStyle&lt;MiniButtonStyle&gt;("DefaultStyle") reads that element with XmlSerializer.
    /// </summary>
    public static class StyleManager
    {
        private static readonly object m_Lock = new object();
        private static XElement m_Styles;
        private static readonly Dictionary<string, object> m_Cache = new Dictionary<string, object>();

        /// <summary>
        /// Loads (or reloads) the style file; styles read before are dropped.
        /// </summary>
        public static void Load(string path)
        {
            XElement styles = XDocument.Load(path).Root;
            lock (m_Lock)
            {
                m_Styles = styles;
                m_Cache.Clear();
            }
        }

        /// <summary>
        /// The style of type T with this name, or null when no such style is loaded (callers log
        /// the miss and fall back to "DefaultStyle"). Each call after the first returns the same
        /// instance.
        /// </summary>
        public static T GetStyle<T>(string name) where T : class
        {
            string cacheKey = typeof(T).FullName + "|" + name;
            lock (m_Lock)
            {
                object style;
                if (m_Cache.TryGetValue(cacheKey, out style))
                {
                    return style as T;
                }
                if (m_Styles == null)
                {
                    return null;
                }

                // The element name is the one XmlSerializer expects as the root for T.
                XmlRootAttribute root = (XmlRootAttribute)Attribute.GetCustomAttribute(typeof(T), typeof(XmlRootAttribute));
                string elementName = root != null && !string.IsNullOrEmpty(root.ElementName) ? root.ElementName : typeof(T).Name;
                XElement element = m_Styles.Elements(elementName)
                    .FirstOrDefault(e => string.Equals((string)e.Attribute("Name"), name, StringComparison.Ordinal));
                if (element == null)
                {
                    return null;
                }

                using (XmlReader reader = element.CreateReader())
                {
                    style = new XmlSerializer(typeof(T)).Deserialize(reader);
                }
                m_Cache[cacheKey] = style;
                return (T)style;
            }
        }
    }
}
