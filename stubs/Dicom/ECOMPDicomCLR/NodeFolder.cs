// Stand-in for the ECOMP DICOM toolkit (ECOMPDicomCLR): helpers shared by its network-service
// stand-ins, which work on folders of this machine instead of DICOM associations. Not the vendor's
// code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace ECOMPDicomCLR
{
    internal static class NodeFolder
    {
        /// <summary>
        /// Reads the header of every DICOM file in a folder; files that are not DICOM are skipped.
        /// </summary>
        public static List<KeyValuePair<string, DcmDataSet>> ReadHeaders(string folder)
        {
            var result = new List<KeyValuePair<string, DcmDataSet>>();
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
                return result;
            foreach (string file in Directory.GetFiles(folder))
            {
                try
                {
                    DcmDataSet header = DicomPart10File.Load(file, true).DataSet;
                    result.Add(new KeyValuePair<string, DcmDataSet>(file, header));
                }
                catch (Exception)
                {
                    // Not a DICOM file of the supported kind: not part of the archive.
                }
            }
            return result;
        }

        /// <summary>
        /// DICOM matching of one key: an empty key or "*" matches all; "*" and "?" are wildcards;
        /// a key "a-b" on a date matches the range (either end may be open); otherwise the values
        /// must be equal. Person names compare without regard to case.
        /// </summary>
        public static bool Matches(string key, string value, bool isDate, bool ignoreCase)
        {
            if (string.IsNullOrEmpty(key) || key == "*")
                return true;
            value = value ?? string.Empty;
            if (isDate && key.Contains("-"))
            {
                string[] range = key.Split('-');
                string from = range[0].Trim();
                string to = range[1].Trim();
                if (value.Length == 0)
                    return false;
                return (from.Length == 0 || string.CompareOrdinal(value, from) >= 0)
                    && (to.Length == 0 || string.CompareOrdinal(value, to) <= 0);
            }
            if (key.IndexOf('*') < 0 && key.IndexOf('?') < 0)
                return string.Equals(key, value, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
            var pattern = new StringBuilder("^");
            foreach (char c in key)
            {
                if (c == '*')
                    pattern.Append(".*");
                else if (c == '?')
                    pattern.Append('.');
                else
                    pattern.Append(Regex.Escape(c.ToString()));
            }
            pattern.Append('$');
            return Regex.IsMatch(value, pattern.ToString(), (ignoreCase ? RegexOptions.IgnoreCase : RegexOptions.None) | RegexOptions.Singleline);
        }

        /// <summary>
        /// Copies a file into a node folder, a DICOM file as SOPInstanceUID.dcm, any other file under
        /// its own name; returns the new path.
        /// </summary>
        public static string CopyInto(string fileName, string folder)
        {
            string name = Path.GetFileName(fileName);
            try
            {
                string sop = DicomPart10File.Load(fileName, true).DataSet.GetString(DcmTag.SOPInstanceUID);
                if (sop.Length > 0)
                    name = sop + ".dcm";
            }
            catch (Exception)
            {
                // Not a DICOM file that can be read here: it keeps its name.
            }
            string target = Path.Combine(folder, name);
            if (!string.Equals(Path.GetFullPath(fileName), Path.GetFullPath(target), StringComparison.Ordinal))
                File.Copy(fileName, target, true);
            return target;
        }
    }
}
