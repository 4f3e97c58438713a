using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Belrorel.Library.CommonLib.Framework.PlugIn
{
    /// <summary>
    /// The screen layout: which screen id is filled by which control. Registered by the program
    /// start, one by one or from a layout file:
    /// <code>
    /// &lt;ScreenLayouts&gt;
    ///   &lt;Screen Id="exam" Control="Belrorel.Library.MVC.UI.ExamScreen" /&gt;
    /// &lt;/ScreenLayouts&gt;
    /// </code>
    /// </summary>
    public class PlugInScreenLayoutContext
    {
        private static readonly PlugInScreenLayoutContext m_Instance = new PlugInScreenLayoutContext();
        private static readonly XmlSerializer m_Serializer = new XmlSerializer(typeof(ScreenInfo[]), new XmlRootAttribute("ScreenLayouts"));
        private readonly Dictionary<string, ScreenInfo> m_Screens = new Dictionary<string, ScreenInfo>(StringComparer.OrdinalIgnoreCase);
        private readonly object m_Lock = new object();

        private PlugInScreenLayoutContext()
        {
        }

        public static PlugInScreenLayoutContext Instance
        {
            get { return m_Instance; }
        }

        /// <summary>
        /// Registers the screen under its id (trimmed), replacing one registered before.
        /// </summary>
        public void Register(ScreenInfo info)
        {
            if (info == null || string.IsNullOrEmpty(info.ScreenId))
            {
                throw new ArgumentException("Screen id is empty", "info");
            }
            lock (m_Lock)
            {
                m_Screens[info.ScreenId.Trim()] = info;
            }
        }

        /// <summary>
        /// Registers every screen of the layout file.
        /// </summary>
        public void Load(string path)
        {
            ScreenInfo[] screens;
            using (FileStream fs = File.OpenRead(path))
            {
                screens = (ScreenInfo[])m_Serializer.Deserialize(fs);
            }
            foreach (ScreenInfo info in screens)
            {
                Register(info);
            }
        }

        /// <summary>
        /// The screen with this id (trimmed, case-insensitive), or null when none is registered.
        /// </summary>
        public ScreenInfo this[string screenId]
        {
            get
            {
                if (screenId == null)
                {
                    return null;
                }
                lock (m_Lock)
                {
                    ScreenInfo info;
                    return m_Screens.TryGetValue(screenId.Trim(), out info) ? info : null;
                }
            }
        }
    }
}
