using System.Collections.Generic;

namespace Belrorel.Library.CommonLib
{
    /// <summary>
    /// A thread-safe cache of object references by string key. Reading a key that is not held
    /// gives default(T), so a miss can be told from a hit by a null check.
    /// </summary>
    public class ReferenceCache<T>
    {
        private readonly Dictionary<string, T> m_Items = new Dictionary<string, T>();
        private readonly object m_Lock = new object();

        public T this[string key]
        {
            get
            {
                lock (m_Lock)
                {
                    T value;
                    return m_Items.TryGetValue(key, out value) ? value : default(T);
                }
            }
            set
            {
                lock (m_Lock)
                {
                    m_Items[key] = value;
                }
            }
        }

        /// <summary>
        /// Drops the key; a key that is not held is ignored.
        /// </summary>
        public void Remove(string key)
        {
            lock (m_Lock)
            {
                m_Items.Remove(key);
            }
        }
    }
}
