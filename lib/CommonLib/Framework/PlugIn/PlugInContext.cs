using System;
using System.Collections.Generic;

namespace Belrorel.Library.CommonLib.Framework.PlugIn
{
    /// <summary>
    /// The registered plug-in executors by id; the program start registers them.
    /// </summary>
    public class PlugInContext
    {
        private static readonly PlugInContext m_Instance = new PlugInContext();
        private readonly Dictionary<string, IPlugExecutor> m_Executors = new Dictionary<string, IPlugExecutor>(StringComparer.OrdinalIgnoreCase);
        private readonly object m_Lock = new object();

        private PlugInContext()
        {
        }

        public static PlugInContext Instance
        {
            get { return m_Instance; }
        }

        /// <summary>
        /// Registers executor under id, replacing one registered before under that id.
        /// </summary>
        public void Register(string id, IPlugExecutor executor)
        {
            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentException("Plug-in id is empty", "id");
            }
            lock (m_Lock)
            {
                m_Executors[id] = executor;
            }
        }

        /// <summary>
        /// The executor registered under id (case-insensitive), or null.
        /// </summary>
        public IPlugExecutor this[string id]
        {
            get
            {
                if (id == null)
                {
                    return null;
                }
                lock (m_Lock)
                {
                    IPlugExecutor executor;
                    return m_Executors.TryGetValue(id, out executor) ? executor : null;
                }
            }
        }
    }
}
