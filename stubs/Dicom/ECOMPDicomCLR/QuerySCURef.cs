// Stand-in for the ECOMP DICOM toolkit (ECOMPDicomCLR): the query/retrieve SCU. Not the vendor's
// code: C-FIND reads the DICOM files in the folder of the destination node (the local archive for
// the local AE title) and C-MOVE copies them into the folder of the move destination.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using BELROREL.PPACS;

namespace ECOMPDicomCLR
{
    public class QuerySCURef
    {
        /// <summary>The file tag each answer field comes from.</summary>
        private static readonly Dictionary<string, uint> s_Tags = new Dictionary<string, uint>
        {
            { "SpecificCharacterSet", DcmTag.SpecificCharacterSet },
            { "PatientID", DcmTag.PatientID }, { "PatientName", DcmTag.PatientName },
            { "PatientBirthDate", DcmTag.PatientBirthDate }, { "PatientSex", DcmTag.PatientSex },
            { "PatientAge", DcmTag.PatientAge }, { "StudyInstanceUID", DcmTag.StudyInstanceUID },
            { "StudyID", DcmTag.StudyID }, { "StudyDate", DcmTag.StudyDate }, { "StudyTime", DcmTag.StudyTime },
            { "StudyDescription", DcmTag.StudyDescription }, { "StudyStatusID", DcmTag.StudyStatusID },
            { "AccessionNumber", DcmTag.AccessionNumber }, { "Modality", DcmTag.Modality },
            { "SeriesInstanceUID", DcmTag.SeriesInstanceUID }, { "SeriesNumber", DcmTag.SeriesNumber },
            { "SeriesDate", DcmTag.SeriesDate }, { "SeriesTime", DcmTag.SeriesTime },
            { "SOPInstanceUID", DcmTag.SOPInstanceUID }, { "ImageNumber", DcmTag.InstanceNumber },
            { "ImageDate", DcmTag.ContentDate }, { "ImageTime", DcmTag.ContentTime },
            { "ImageComments", DcmTag.ImageComments }
        };

        private static readonly string[] s_StudyFields =
        {
            "SpecificCharacterSet", "PatientID", "PatientName", "PatientBirthDate", "PatientSex", "PatientAge",
            "StudyInstanceUID", "StudyID", "StudyDate", "StudyTime", "StudyDescription", "StudyStatusID",
            "AccessionNumber", "Modality"
        };

        private ModalityRef m_Destination;
        private ModalityRef m_MoveDestination;

        public int SetDestination(ModalityRef node)
        {
            m_Destination = node;
            return Echo(node);
        }

        public int SetMoveDestination(ModalityRef node)
        {
            m_MoveDestination = node;
            return Echo(node);
        }

        /// <summary>Study-level C-FIND: one answer per study whose first image matches the keys.</summary>
        public int DoQueryStudy(QueryItemRef keys, List<QueryItemRef> items)
        {
            string folder;
            if (!TryGetFolder(m_Destination, out folder))
                return DicomStatus.Failed;
            List<QueryItemRef> found = NodeFolder.ReadHeaders(folder)
                .GroupBy(h => h.Value.GetString(DcmTag.StudyInstanceUID))
                .Where(g => g.Key.Length > 0)
                .Select(g => ToItem(g.First().Value, s_StudyFields, folder))
                .Where(i => IsMatch(keys, i, s_StudyFields))
                .ToList();
            items.AddRange(found);
            DicomLog.Write(DicomLog.QueryLog, "C-FIND STUDY {0}: {1} studies", m_Destination.ACRNema, found.Count);
            return DicomStatus.Success;
        }

        /// <summary>Image-level C-FIND: one answer per image that matches the keys.</summary>
        public int DoQueryImage(QueryItemRef keys, List<QueryItemRef> items)
        {
            string folder;
            if (!TryGetFolder(m_Destination, out folder))
                return DicomStatus.Failed;
            string[] fields = s_Tags.Keys.ToArray();
            List<QueryItemRef> found = NodeFolder.ReadHeaders(folder)
                .Select(h => ToItem(h.Value, fields, folder))
                .Where(i => IsMatch(keys, i, fields))
                .ToList();
            items.AddRange(found);
            DicomLog.Write(DicomLog.QueryLog, "C-FIND IMAGE {0}: {1} images", m_Destination.ACRNema, found.Count);
            return DicomStatus.Success;
        }

        /// <summary>C-MOVE of one study from the destination node to the move destination.</summary>
        public int LoadImagebyStudyUID(string studyInstanceUID)
        {
            string source;
            string target;
            // In DICOM a C-MOVE SCU contacts only the source node and names the move destination
            // by AE title alone; this stub needs the folders of both nodes on this machine and
            // answers Failed if either folder is missing or the study UID is empty.
            if (string.IsNullOrEmpty(studyInstanceUID) || !TryGetFolder(m_Destination, out source) || !TryGetFolder(m_MoveDestination, out target))
                return DicomStatus.Failed;
            int count = 0;
            foreach (var header in NodeFolder.ReadHeaders(source)
                .Where(h => h.Value.GetString(DcmTag.StudyInstanceUID) == studyInstanceUID))
            {
                NodeFolder.CopyInto(header.Key, target);
                count++;
            }
            DicomLog.Write(DicomLog.QueryLog, "C-MOVE {0} -> {1}: study {2}, {3} images", m_Destination.ACRNema, m_MoveDestination.ACRNema, studyInstanceUID, count);
            return DicomStatus.Success;
        }

        private static int Echo(ModalityRef node)
        {
            return node == null ? DicomStatus.Failed : new DICOMEchoRef().Send(node.HostName, node.HostPort, node.ACRNema, node.ACRNema);
        }

        private static bool TryGetFolder(ModalityRef node, out string folder)
        {
            folder = node == null ? null : GlobalData.GetNodeFolder(node.HostName, node.ACRNema);
            if (folder != null && Directory.Exists(folder))
                return true;
            DicomLog.Write(DicomLog.QueryLog, "Query node not reachable: {0}", node == null ? null : node.ACRNema);
            return false;
        }

        private static QueryItemRef ToItem(DcmDataSet header, string[] fields, string folder)
        {
            var item = new QueryItemRef();
            foreach (string field in fields)
            {
                string value = header.GetString(s_Tags[field]);
                if (field.EndsWith("Time", StringComparison.Ordinal) && value.Length > 0 && value.Length < 6)
                    value = value.PadRight(6, '0');
                typeof(QueryItemRef).GetProperty(field).SetValue(item, value.Length == 0 ? null : value, null);
            }
            if (string.Equals(Path.GetFullPath(folder), Path.GetFullPath(GlobalData.ImagePath), StringComparison.Ordinal))
                item.LockFlag = PPacsByBusRef.IsLocked(item.StudyInstanceUID) ? "LOCKED" : "UNLOCKED";
            return item;
        }

        private static bool IsMatch(QueryItemRef keys, QueryItemRef item, string[] fields)
        {
            if (keys == null)
                return true;
            foreach (string field in fields)
            {
                PropertyInfo p = typeof(QueryItemRef).GetProperty(field);
                bool isDate = field.EndsWith("Date", StringComparison.Ordinal);
                bool isName = field == "PatientName";
                if (!NodeFolder.Matches((string)p.GetValue(keys, null), (string)p.GetValue(item, null), isDate, isName))
                    return false;
            }
            return true;
        }
    }
}
