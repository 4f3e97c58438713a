// System.Messaging (MSMQ) needs the Windows Message Queuing service, which isn't here. Each private
// queue path is kept as a folder under the temp folder, one file a message with its label and
// body, so that a sender and a listener on this machine meet (see MessageQueueFolder).
using System.Messaging;

namespace Belrorel.Library.CommonLib
{
    /// <summary>
    /// Puts one message into a private queue, e.g. Send(@".\Private$\DROC.MAIN", "DROC_MAIN_REFRESHEXAM").
    /// </summary>
    public static class MSMQSender
    {
        /// <summary>
        /// The body goes into the message as XML (XmlSerializer of its own type), so the listener
        /// gets back an object of the same type. A body that XmlSerializer can't write throws.
        /// </summary>
        /// <param name="formatter">The folder queue always writes the XML form that an
        /// XmlMessageFormatter writes, so the formatter does not change the message.</param>
        public static void Send(string path, string label, object body = null, IMessageFormatter formatter = null)
        {
            new MessageQueueFolder(path).Write(label, body);
        }
    }
}
