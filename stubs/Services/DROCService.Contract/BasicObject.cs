// Stand-in for DROCService.Contract, the client side of the console's room-display server. The
// server is a folder on this machine (DROCService under the temp folder), no network: a
// subscription is a file in its "subscribers" folder, and a sent parameter is written as one XML
// message file into the inbox folder of every module subscribed under the target module type,
// where that display picks it up. It is a stand-in, not the server's code.
using System;
using System.IO;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace DROCService.Contract
{
    public class BasicObject
    {
        private static readonly string ServerFolder = Path.Combine(Path.GetTempPath(), "DROCService");
        private static readonly string SubscriberFolder = Path.Combine(ServerFolder, "subscribers");
        private static readonly string InboxFolder = Path.Combine(ServerFolder, "inbox");
        private static readonly XmlSerializer SubscriptionSerializer = new XmlSerializer(typeof(SubscribeModule));

        public void Subscribe(SubscribeModule module)
        {
            Directory.CreateDirectory(SubscriberFolder);
            string path = SubscriptionFile(module);
            using (FileStream stream = File.Create(path))
            {
                SubscriptionSerializer.Serialize(stream, module);
            }
        }

        public void Unsubscribe(SubscribeModule module)
        {
            string path = SubscriptionFile(module);
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// Delivers the parameter (XML-serialised; none for a keep-alive) to every module
        /// subscribed as moduleType. With no such subscriber nothing is delivered.
        /// </summary>
        public void SendParameter(ModuleType moduleType, MessageType messageType, object parameter)
        {
            if (!Directory.Exists(SubscriberFolder))
            {
                return;
            }
            XElement body = null;
            if (parameter != null)
            {
                XDocument document = new XDocument();
                using (System.Xml.XmlWriter writer = document.CreateWriter())
                {
                    new XmlSerializer(parameter.GetType()).Serialize(writer, parameter);
                }
                body = document.Root;
            }
            XDocument message = new XDocument(new XElement("DROCMessage",
                new XAttribute("ModuleType", moduleType),
                new XAttribute("MessageType", messageType),
                new XAttribute("SendDateTime", DateTime.Now.ToString("o")),
                body));
            foreach (string file in Directory.GetFiles(SubscriberFolder, "*.xml"))
            {
                SubscribeModule subscriber;
                using (FileStream stream = File.OpenRead(file))
                {
                    subscriber = (SubscribeModule)SubscriptionSerializer.Deserialize(stream);
                }
                if (subscriber.ModuleType != moduleType)
                {
                    continue;
                }
                string inbox = Path.Combine(InboxFolder, subscriber.ModuleID);
                Directory.CreateDirectory(inbox);
                string name = DateTime.Now.ToString("yyyyMMddHHmmssfff") + "_" + Guid.NewGuid().ToString("N");
                string temp = Path.Combine(inbox, name + ".tmp");
                message.Save(temp);
                // Renamed when complete, so a reader never sees half a message.
                File.Move(temp, Path.Combine(inbox, name + ".xml"));
            }
        }

        private static string SubscriptionFile(SubscribeModule module)
        {
            return Path.Combine(SubscriberFolder, module.ModuleID + ".xml");
        }
    }
}
