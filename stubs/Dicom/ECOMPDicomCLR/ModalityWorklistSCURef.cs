// Stand-in for the ECOMP DICOM toolkit (ECOMPDicomCLR): the modality worklist C-FIND SCU. Not the
// vendor's code. The RIS is the file worklist.xml in the folder of the called node:
//   <Worklist>
//     <Item>
//       <PatientID>P001</PatientID><PatientName>DOE^JOHN</PatientName> ... (any text property)
//       <ScheduledProtocolCodeSequence>
//         <Code CodeValue="..." CodingSchemeDesignator="..." CodeMeaning="..." />
//       </ScheduledProtocolCodeSequence>
//     </Item>
//   </Worklist>
// The non-empty text keys of the query filter the items with DICOM matching.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using BELROREL.PPACS;

namespace ECOMPDicomCLR
{
    public class ModalityWorklistSCURef
    {
        private static readonly PropertyInfo[] s_Properties = typeof(ModalityWorklistItemRef).GetProperties();

        private string m_Host;
        private string m_Port;
        private string m_CallingAETitle;
        private string m_CalledAETitle;

        public int SetDestination(string strHostIP, string strHostPort, string strCallingAETitle, string strCalledAETitle)
        {
            m_Host = strHostIP;
            m_Port = strHostPort;
            m_CallingAETitle = strCallingAETitle;
            m_CalledAETitle = strCalledAETitle;
            return new DICOMEchoRef().Send(strHostIP, strHostPort, strCallingAETitle, strCalledAETitle);
        }

        /// <summary>
        /// Adds the worklist items that match the query to items. Fails when the RIS node can't be
        /// reached or its worklist file can't be read.
        /// </summary>
        public int DoQuery(ModalityWorklistItemRef query, List<ModalityWorklistItemRef> items)
        {
            string folder = GlobalData.GetNodeFolder(m_Host, m_CalledAETitle);
            if (folder == null || !Directory.Exists(folder))
            {
                DicomLog.Write(DicomLog.QueryLog, "MWL C-FIND {0} -> {1}@{2}:{3}: node not reachable", m_CallingAETitle, m_CalledAETitle, m_Host, m_Port);
                return DicomStatus.Failed;
            }

            List<ModalityWorklistItemRef> all;
            try
            {
                all = Load(Path.Combine(folder, "worklist.xml"));
            }
            catch (Exception e)
            {
                DicomLog.Write(DicomLog.QueryLog, "MWL C-FIND {0}: worklist unreadable: {1}", m_CalledAETitle, e.Message);
                return DicomStatus.Failed;
            }

            List<ModalityWorklistItemRef> found = all.Where(i => IsMatch(query, i)).ToList();
            items.AddRange(found);
            DicomLog.Write(DicomLog.QueryLog, "MWL C-FIND {0} -> {1}: {2} of {3} items", m_CallingAETitle, m_CalledAETitle, found.Count, all.Count);
            return DicomStatus.Success;
        }

        private static bool IsMatch(ModalityWorklistItemRef query, ModalityWorklistItemRef item)
        {
            if (query == null)
                return true;
            foreach (PropertyInfo p in s_Properties.Where(p => p.PropertyType == typeof(string)))
            {
                bool isDate = p.Name.EndsWith("Date", StringComparison.Ordinal);
                bool isName = p.Name.EndsWith("Name", StringComparison.Ordinal) || p.Name.EndsWith("Names", StringComparison.Ordinal)
                    || p.Name.EndsWith("Physician", StringComparison.Ordinal);
                if (!NodeFolder.Matches((string)p.GetValue(query, null), (string)p.GetValue(item, null), isDate, isName))
                    return false;
            }
            return true;
        }

        private static List<ModalityWorklistItemRef> Load(string fileName)
        {
            var result = new List<ModalityWorklistItemRef>();
            if (!File.Exists(fileName))
                return result;
            XDocument doc = XDocument.Load(fileName);
            foreach (XElement element in doc.Root.Elements("Item"))
            {
                var item = new ModalityWorklistItemRef();
                foreach (XElement field in element.Elements())
                {
                    PropertyInfo p = s_Properties.FirstOrDefault(x => x.Name == field.Name.LocalName);
                    if (p == null)
                        continue;
                    if (p.PropertyType == typeof(string))
                    {
                        p.SetValue(item, field.Value.Trim(), null);
                    }
                    else
                    {
                        p.SetValue(item, field.Elements("Code").Select(c => new CodeSequenceMacroRef
                        {
                            CodeValue = (string)c.Attribute("CodeValue"),
                            CodingSchemeDesignator = (string)c.Attribute("CodingSchemeDesignator"),
                            CodeMeaning = (string)c.Attribute("CodeMeaning")
                        }).ToList(), null);
                    }
                }
                result.Add(item);
            }
            return result;
        }
    }
}
