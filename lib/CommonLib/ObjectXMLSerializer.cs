using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace Belrorel.Library.CommonLib
{
    /// <summary>
    /// Reads and writes one object of type T as an XML file with XmlSerializer.
    /// </summary>
    public static class ObjectXMLSerializer<T> where T : class
    {
        private static readonly XmlSerializer m_Serializer = new XmlSerializer(typeof(T));

        /// <summary>
        /// Reads the file; a missing file or XML that is not a T throws.
        /// </summary>
        public static T Load(string path)
        {
            using (FileStream fs = File.OpenRead(path))
            {
                return (T)m_Serializer.Deserialize(fs);
            }
        }

        /// <summary>
        /// Writes obj to the file as UTF-8 XML, replacing what the file held.
        /// </summary>
        public static void Save(T obj, string path)
        {
            using (StreamWriter sw = new StreamWriter(path, false, new UTF8Encoding(false)))
            {
                m_Serializer.Serialize(sw, obj);
            }
        }
    }
}
