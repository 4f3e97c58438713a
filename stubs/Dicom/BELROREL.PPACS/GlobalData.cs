// Stand-in for the settings class of the local image archive server "PPACS" (BELROREL.PPACS).
// It is not the vendor's code: the archive here is a folder tree on this machine.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace BELROREL.PPACS
{
    /// <summary>
    /// Where the archive lives. The root is the folder named by the PPACS_ROOT environment variable,
    /// or "PPACS" beside the program. Under it:
    /// Config/PPACS.Config.DICOM.Local.xml (AETitle, optional ImagePath and NodesPath),
    /// Images/ (the local archive, one SOPInstanceUID.dcm a file), Nodes/&lt;AE title&gt;/ (the folder
    /// that stands for each other DICOM node), Queue/ (send and print jobs), Locks.txt.
    /// </summary>
    public static class GlobalData
    {
        private static readonly object s_Lock = new object();
        private static bool s_Loaded;
        private static string s_SystemPath;
        private static string s_ImagePath;
        private static string s_NodesPath;
        private static string s_LocalAETitle;

        public static string SystemPath
        {
            get { EnsureLoaded(); return s_SystemPath; }
        }

        public static string ImagePath
        {
            get { EnsureLoaded(); return s_ImagePath; }
        }

        internal static string NodesPath
        {
            get { EnsureLoaded(); return s_NodesPath; }
        }

        internal static string LocalAETitle
        {
            get { EnsureLoaded(); return s_LocalAETitle; }
        }

        internal static string QueuePath
        {
            get { return Path.Combine(SystemPath, "Queue"); }
        }

        /// <summary>
        /// Reads the archive settings again and creates the archive folders.
        /// </summary>
        public static void LoadConfig()
        {
            lock (s_Lock)
            {
                string root = Environment.GetEnvironmentVariable("PPACS_ROOT");
                if (string.IsNullOrEmpty(root))
                    root = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PPACS");
                root = Path.GetFullPath(root);

                string imagePath = Path.Combine(root, "Images");
                string nodesPath = Path.Combine(root, "Nodes");
                string localAETitle = string.Empty;

                string localConfig = Path.Combine(Path.Combine(root, "Config"), "PPACS.Config.DICOM.Local.xml");
                if (File.Exists(localConfig))
                {
                    XDocument doc = XDocument.Load(localConfig);
                    localAETitle = ElementValue(doc, "AETitle") ?? string.Empty;
                    string configured = ElementValue(doc, "ImagePath");
                    if (!string.IsNullOrEmpty(configured))
                        imagePath = Path.Combine(root, configured);
                    configured = ElementValue(doc, "NodesPath");
                    if (!string.IsNullOrEmpty(configured))
                        nodesPath = Path.Combine(root, configured);
                }

                Directory.CreateDirectory(imagePath);
                Directory.CreateDirectory(nodesPath);

                s_SystemPath = root;
                s_ImagePath = imagePath;
                s_NodesPath = nodesPath;
                s_LocalAETitle = localAETitle.Trim();
                s_Loaded = true;
            }
        }

        /// <summary>
        /// The folder that stands for a DICOM node: the local archive for the local AE title,
        /// otherwise Nodes/&lt;AE title&gt;. Null when the host is not this machine, since only
        /// nodes on this machine can be reached.
        /// </summary>
        internal static string GetNodeFolder(string host, string aeTitle)
        {
            if (!IsThisMachine(host) || string.IsNullOrEmpty(aeTitle) || aeTitle.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                return null;
            string ae = aeTitle.Trim();
            if (ae.Length == 0)
                return null;
            if (string.Equals(ae, LocalAETitle, StringComparison.Ordinal))
                return ImagePath;
            return Path.Combine(NodesPath, ae);
        }

        internal static bool IsThisMachine(string host)
        {
            if (string.IsNullOrEmpty(host))
                return false;
            string name = host.Trim();
            if (name == "." || string.Equals(name, "localhost", StringComparison.OrdinalIgnoreCase)
                || string.Equals(name, Environment.MachineName, StringComparison.OrdinalIgnoreCase))
                return true;
            IPAddress address;
            if (IPAddress.TryParse(name, out address))
            {
                if (IPAddress.IsLoopback(address))
                    return true;
                try
                {
                    return Dns.GetHostAddresses(Dns.GetHostName()).Any(a => a.Equals(address));
                }
                catch (Exception)
                {
                    return false;
                }
            }
            try
            {
                return string.Equals(name, Dns.GetHostName(), StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static void EnsureLoaded()
        {
            if (!s_Loaded)
                LoadConfig();
        }

        private static string ElementValue(XDocument doc, string name)
        {
            XElement element = doc.Root == null ? null : doc.Root.Descendants(name).FirstOrDefault();
            return element == null ? null : element.Value.Trim();
        }
    }
}
