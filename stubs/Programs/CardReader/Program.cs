// Stand-in for the ID-card reader program (CardReader.exe) that the console starts from
// <exe folder>/CardReader. It is a stand-in, not the reader's own program: instead of reading a
// card from the device it takes the person from its arguments (name, card ID, birth date,
// sex code 1 male / 2 female) or from a file of those four lines named by its one argument, and
// sends them as a string[4] on the queue .\Private$\DROC.CARDREADER, where Card2Proxy listens.
// Without a person (as the console starts it) it sends nothing.
using System;
using System.IO;
using Belrorel.Library.CommonLib;

namespace CardReader
{
    public static class Program
    {
        private const string QueuePath = @".\Private$\DROC.CARDREADER";

        public static int Main(string[] args)
        {
            string[] person = args;
            if (args.Length == 1 && File.Exists(args[0]))
            {
                person = File.ReadAllLines(args[0]);
            }
            if (person.Length < 4)
            {
                Console.WriteLine("A card holds name, card ID, birth date and sex code");
                return 1;
            }

            string[] body = { person[0].Trim(), person[1].Trim(), person[2].Trim(), person[3].Trim() };
            MSMQSender.Send(QueuePath, "CARD2_PERSONMSG", body);
            Console.WriteLine("Sent {0} ({1})", body[0], body[1]);
            return 0;
        }
    }
}
