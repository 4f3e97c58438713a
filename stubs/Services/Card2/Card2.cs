// Stand-in for the Card2 ID-card reader SDK. The card on the reader is a local text file: its
// path is the appSettings key "Card2.CardFile" of the program's .config, or
// CardReader/card.txt beside the program. No file means no card. The file holds "key=value"
// lines (UTF-8) for name, cardId, birthday (yyyyMMdd) and sexCode (1 male, 2 female). It is a
// stand-in, not the vendor's SDK.
using System;
using System.Configuration;
using System.IO;
using System.Text;

public static class Card2
{
    public struct PERSONINFOW
    {
        public string name;
        public string cardId;
        public string birthday;
        public string sexCode;
    }

    private const int Ok = 0;
    private const int NotOpen = -1;
    private const int NoCard = -2;
    private const int Unreadable = -3;

    private static readonly object LockObj = new object();
    private static bool m_Open;
    private static string m_LastError = "";

    public static int OpenCardReader(int port, int type, int baudRate)
    {
        lock (LockObj)
        {
            m_Open = true;
            return SetResult(Ok, "Reader open");
        }
    }

    public static int CloseCardReader()
    {
        lock (LockObj)
        {
            if (!m_Open)
            {
                return SetResult(NotOpen, "Reader not open");
            }
            m_Open = false;
            return SetResult(Ok, "Reader closed");
        }
    }

    /// <summary>
    /// Reads the card into person; without a readable card person is cleared. bmpPath (where
    /// the photo would go) is not used: the card file holds no photo.
    /// </summary>
    public static int GetPersonMsgW(ref PERSONINFOW person, string bmpPath)
    {
        lock (LockObj)
        {
            person = new PERSONINFOW();
            if (!m_Open)
            {
                return SetResult(NotOpen, "Reader not open");
            }
            string path = CardFile();
            if (!File.Exists(path))
            {
                return SetResult(NoCard, "No card");
            }
            foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
            {
                int split = line.IndexOf('=');
                if (split <= 0)
                {
                    continue;
                }
                string value = line.Substring(split + 1).Trim();
                switch (line.Substring(0, split).Trim())
                {
                    case "name":
                        person.name = value;
                        break;
                    case "cardId":
                        person.cardId = value;
                        break;
                    case "birthday":
                        person.birthday = value;
                        break;
                    case "sexCode":
                        person.sexCode = value;
                        break;
                }
            }
            if (string.IsNullOrEmpty(person.cardId))
            {
                person = new PERSONINFOW();
                return SetResult(Unreadable, "Card unreadable");
            }
            return SetResult(Ok, "Card read");
        }
    }

    /// <summary>The text of the last result, cut to fit size characters with the terminator.</summary>
    public static void GetErrorTextW(StringBuilder buffer, int size)
    {
        lock (LockObj)
        {
            buffer.Clear();
            buffer.Append(m_LastError.Length < size ? m_LastError : m_LastError.Substring(0, Math.Max(0, size - 1)));
        }
    }

    private static int SetResult(int result, string text)
    {
        m_LastError = text;
        return result;
    }

    private static string CardFile()
    {
        string path = ConfigurationManager.AppSettings["Card2.CardFile"];
        return string.IsNullOrEmpty(path) ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CardReader", "card.txt") : path;
    }
}
