// Stand-in for the ECOMP DICOM toolkit (ECOMPDicomCLR): the MPPS N-CREATE/N-SET SCU. Not the
// vendor's code: each performed procedure step is recorded as MPPS/<SOPInstanceUID>.xml in the
// folder of the called node, with the rules of the MPPS SCP (create once, IN PROGRESS; set only
// while IN PROGRESS).
using System;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using BELROREL.PPACS;

namespace ECOMPDicomCLR
{
    public class MPPSSCURef
    {
        private static readonly object s_Lock = new object();
        private static readonly XmlSerializer s_Serializer = new XmlSerializer(typeof(MPPSItemRef));

        private string m_Host;
        private string m_Port;
        private string m_CallingAETitle;
        private string m_CalledAETitle;

        /// <summary>Sets the MPPS node and echoes it.</summary>
        public int SetDestination(string strHostIP, string strHostPort, string strCallingAETitle, string strCalledAETitle)
        {
            m_Host = strHostIP;
            m_Port = strHostPort;
            m_CallingAETitle = strCallingAETitle;
            m_CalledAETitle = strCalledAETitle;
            return new DICOMEchoRef().Send(strHostIP, strHostPort, strCallingAETitle, strCalledAETitle);
        }

        /// <summary>N-CREATE: a new step, which must be IN PROGRESS and not yet known.</summary>
        public int CreateMPPS(MPPSItemRef item)
        {
            lock (s_Lock)
            {
                string file = RecordFile(item);
                if (file == null || File.Exists(file) || item.PerformedProcedureStepStatus != "IN PROGRESS")
                    return Log("N-CREATE", item, DicomStatus.Failed);
                Save(file, item);
                return Log("N-CREATE", item, DicomStatus.Success);
            }
        }

        /// <summary>N-SET: updates a known step that is still IN PROGRESS with the given values.</summary>
        public int SetMPPS(MPPSItemRef item)
        {
            lock (s_Lock)
            {
                string file = RecordFile(item);
                if (file == null || !File.Exists(file))
                    return Log("N-SET", item, DicomStatus.Failed);
                MPPSItemRef stored;
                using (var stream = File.OpenRead(file))
                {
                    stored = (MPPSItemRef)s_Serializer.Deserialize(stream);
                }
                string status = item.PerformedProcedureStepStatus;
                if (stored.PerformedProcedureStepStatus != "IN PROGRESS"
                    || (status != null && status != "IN PROGRESS" && status != "COMPLETED" && status != "DISCONTINUED"))
                    return Log("N-SET", item, DicomStatus.Failed);
                foreach (PropertyInfo p in typeof(MPPSItemRef).GetProperties())
                {
                    object value = p.GetValue(item, null);
                    if (value != null)
                        p.SetValue(stored, value, null);
                }
                Save(file, stored);
                return Log("N-SET", item, DicomStatus.Success);
            }
        }

        private string RecordFile(MPPSItemRef item)
        {
            string folder = GlobalData.GetNodeFolder(m_Host, m_CalledAETitle);
            if (item == null || folder == null || !Directory.Exists(folder) || string.IsNullOrEmpty(item.SOPInstanceUID)
                || item.SOPInstanceUID.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                return null;
            return Path.Combine(Path.Combine(folder, "MPPS"), item.SOPInstanceUID + ".xml");
        }

        private static void Save(string file, MPPSItemRef item)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            using (var stream = File.Create(file))
            {
                s_Serializer.Serialize(stream, item);
            }
        }

        private int Log(string operation, MPPSItemRef item, int status)
        {
            DicomLog.Write(DicomLog.MppsLog, "{0} {1} -> {2}@{3}:{4}: SOPInstanceUID({5}), Status({6}): {7}", operation,
                m_CallingAETitle, m_CalledAETitle, m_Host, m_Port, item == null ? null : item.SOPInstanceUID,
                item == null ? null : item.PerformedProcedureStepStatus, status == DicomStatus.Success ? "success" : "failed");
            return status;
        }
    }
}
