// Stand-in for the client of the local image archive server "PPACS" (BELROREL.PPACS). Not the
// vendor's code: the archive is the folder GlobalData.ImagePath, one SOPInstanceUID.dcm a file,
// and the locked studies are listed in Locks.txt under GlobalData.SystemPath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ECOMPDicomCLR;

namespace BELROREL.PPACS
{
    public class PPacsByBusRef
    {
        private static readonly object s_Lock = new object();

        private static string LockFile
        {
            get { return Path.Combine(GlobalData.SystemPath, "Locks.txt"); }
        }

        /// <summary>Copies a DICOM file into the archive.</summary>
        public void AddFileToArchive(string fileName)
        {
            lock (s_Lock)
            {
                NodeFolder.CopyInto(fileName, GlobalData.ImagePath);
            }
        }

        /// <summary>Moves a DICOM file into the archive.</summary>
        public void MoveFileToArchive(string fileName)
        {
            lock (s_Lock)
            {
                string target = NodeFolder.CopyInto(fileName, GlobalData.ImagePath);
                if (!string.Equals(Path.GetFullPath(fileName), Path.GetFullPath(target), StringComparison.Ordinal))
                    File.Delete(fileName);
            }
        }

        /// <summary>Deletes the archived image with this SOP Instance UID.</summary>
        public void DeleteImage(string sopInstanceUID)
        {
            lock (s_Lock)
            {
                // Only the archive's SOPInstanceUID.dcm: the console keeps its rejected copy
                // (.rej) of the image in the same folder.
                foreach (var entry in NodeFolder.ReadHeaders(GlobalData.ImagePath)
                    .Where(h => h.Value.GetString(DcmTag.SOPInstanceUID) == sopInstanceUID
                        && string.Equals(Path.GetExtension(h.Key), ".dcm", StringComparison.OrdinalIgnoreCase)))
                {
                    CheckNotLocked(entry.Value.GetString(DcmTag.StudyInstanceUID));
                    File.Delete(entry.Key);
                }
            }
        }

        /// <summary>Deletes every archived image of the study; a locked study is refused.</summary>
        public void DeleteStudy(string studyInstanceUID)
        {
            lock (s_Lock)
            {
                CheckNotLocked(studyInstanceUID);
                foreach (var entry in NodeFolder.ReadHeaders(GlobalData.ImagePath)
                    .Where(h => h.Value.GetString(DcmTag.StudyInstanceUID) == studyInstanceUID))
                {
                    File.Delete(entry.Key);
                }
                LockStudy(studyInstanceUID, false);
            }
        }

        /// <summary>Locks or unlocks a study against deletion.</summary>
        public void LockStudy(string studyInstanceUID, bool bLock)
        {
            if (string.IsNullOrEmpty(studyInstanceUID))
                throw new ArgumentException("No study instance UID.");
            lock (s_Lock)
            {
                List<string> locked = ReadLocks();
                locked.Remove(studyInstanceUID);
                if (bLock)
                    locked.Add(studyInstanceUID);
                File.WriteAllLines(LockFile, locked.ToArray());
            }
        }

        internal static bool IsLocked(string studyInstanceUID)
        {
            lock (s_Lock)
            {
                return ReadLocks().Contains(studyInstanceUID);
            }
        }

        private static void CheckNotLocked(string studyInstanceUID)
        {
            if (ReadLocks().Contains(studyInstanceUID))
                throw new InvalidOperationException(string.Format("Study {0} is locked.", studyInstanceUID));
        }

        private static List<string> ReadLocks()
        {
            return File.Exists(LockFile)
                ? File.ReadAllLines(LockFile).Select(l => l.Trim()).Where(l => l.Length > 0).ToList()
                : new List<string>();
        }
    }
}
