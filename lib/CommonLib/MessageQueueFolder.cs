// System.Messaging (MSMQ) needs the Windows Message Queuing service, which isn't here. A private
// queue is therefore kept as a folder under the temp folder (<temp>/MSMQ/private$/<name>), one
// file a message holding its label and its body as XML, so that a sender and a listener on this
// machine meet. MSMQSender writes these files and MSMQListener reads them.
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Belrorel.Library.CommonLib
{
    /// <summary>
    /// One private queue as a folder of message files. File names sort in sending order.
    /// </summary>
    internal class MessageQueueFolder
    {
        private const string MessageExtension = ".msg";
        private static int m_Sequence;

        private readonly string m_Folder;

        /// <summary>
        /// Queue names are case-insensitive, as in MSMQ: ".\Private$\DROC.MAIN" and
        /// ".\private$\droc.main" are the same queue. The machine part is dropped, because every
        /// queue is on this machine.
        /// </summary>
        public MessageQueueFolder(string queuePath)
        {
            if (string.IsNullOrEmpty(queuePath))
            {
                throw new ArgumentException("Queue path is empty", "queuePath");
            }

            string[] parts = queuePath.Trim().ToLowerInvariant()
                .Split(new[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length > 1 && parts[1] == "private$")
            {
                parts = parts.Skip(1).ToArray();
            }

            string folder = Path.Combine(Path.GetTempPath(), "MSMQ");
            foreach (string part in parts)
            {
                folder = Path.Combine(folder, part);
            }
            m_Folder = folder;
        }

        public string Folder
        {
            get { return m_Folder; }
        }

        #region Send

        /// <summary>
        /// Writes the message under a temporary name and then renames it, so a listener never
        /// reads a half-written file.
        /// </summary>
        public void Write(string label, object body)
        {
            Directory.CreateDirectory(m_Folder);

            XElement message = new XElement("Message", new XAttribute("Label", label ?? string.Empty));
            if (body != null)
            {
                Type type = body.GetType();
                XDocument bodyXml = new XDocument();
                using (XmlWriter writer = bodyXml.CreateWriter())
                {
                    new XmlSerializer(type).Serialize(writer, body);
                }
                message.Add(new XAttribute("BodyType", type.AssemblyQualifiedName),
                    new XAttribute("BodyTypeName", type.FullName),
                    new XElement("Body", bodyXml.Root));
            }

            string name = string.Format("{0:D19}_{1:D10}_{2:N}", DateTime.UtcNow.Ticks,
                (uint)Interlocked.Increment(ref m_Sequence), Guid.NewGuid());
            string tempFile = Path.Combine(m_Folder, name + ".tmp");
            new XDocument(message).Save(tempFile);
            File.Move(tempFile, Path.Combine(m_Folder, name + MessageExtension));
        }

        #endregion

        #region Receive

        /// <summary>
        /// The waiting message files, oldest first.
        /// </summary>
        public string[] GetMessageFiles()
        {
            if (!Directory.Exists(m_Folder))
            {
                return new string[0];
            }
            string[] files = Directory.GetFiles(m_Folder, "*" + MessageExtension);
            Array.Sort(files, StringComparer.Ordinal);
            return files;
        }

        /// <summary>
        /// Takes the message out of the queue. Returns false when another listener took it first.
        /// A body whose type can't be found here throws, and the message is gone.
        /// </summary>
        public bool TryReceive(string file, out string label, out object body)
        {
            label = null;
            body = null;

            // The rename makes the message this reader's own; a second reader's rename fails.
            string taken = file + ".rcv";
            try
            {
                File.Move(file, taken);
            }
            catch (IOException)
            {
                return false;
            }

            try
            {
                XElement message = XDocument.Load(taken).Root;
                label = (string)message.Attribute("Label") ?? string.Empty;
                XElement bodyElement = message.Element("Body");
                if (bodyElement != null && bodyElement.HasElements)
                {
                    Type type = ResolveType((string)message.Attribute("BodyType"),
                        (string)message.Attribute("BodyTypeName"));
                    using (XmlReader reader = bodyElement.Elements().First().CreateReader())
                    {
                        body = new XmlSerializer(type).Deserialize(reader);
                    }
                }
                return true;
            }
            finally
            {
                File.Delete(taken);
            }
        }

        /// <summary>
        /// Finds the body type by its assembly-qualified name, else among the loaded assemblies
        /// by its full name (a sender may carry another version of the assembly).
        /// </summary>
        private static Type ResolveType(string assemblyQualifiedName, string fullName)
        {
            Type type = Type.GetType(assemblyQualifiedName, false);
            if (type == null)
            {
                type = AppDomain.CurrentDomain.GetAssemblies()
                    .Select(a => a.GetType(fullName, false))
                    .FirstOrDefault(t => t != null);
            }
            if (type == null)
            {
                throw new TypeLoadException(string.Format("Message body type not found: {0}", assemblyQualifiedName));
            }
            return type;
        }

        #endregion
    }
}
