/*
 * Reads named values out of an XML data set and hands DICOM file reading to a native wrapper. Each
 * Get method passes a fixed description to GetDsValue. GetDsValue reparses the whole body on every
 * call and returns the Value of the first DICOMIOD entry whose Description matches, or an empty
 * string. ReadFile replaces null arguments with new model objects before passing all of them to
 * ClrDicomFile.
 */
using System;
using System.Xml.Linq;
using System.Linq;
using Belrorel.Library.DataModel;

namespace Belrorel.Library.MVC
{
    public class DicomDataSet
    {
        public static string GetPatientName(object body)
        {
            return DicomDataSet.GetDsValue(body, "PatientName");
        }

        public static string GetStudyInstanceUid(object body)
        {
            return DicomDataSet.GetDsValue(body, "StudyInstanceUID");
        }

        public static string GetSopInstanceUid(object body)
        {
            return DicomDataSet.GetDsValue(body, "SopInstanceUID");
        }

        public static string GetQueueStatus(object body)
        {
            return DicomDataSet.GetDsValue(body, "QueueStatus");
        }

        public static string GetUserId(object body)
        {
            return DicomDataSet.GetDsValue(body, "UserID");
        }

        public static string GetWindowWidth(object body)
        {
            return DicomDataSet.GetDsValue(body, "WindowWidth");
        }

        public static string GetWindowCenter(object body)
        {
            return DicomDataSet.GetDsValue(body, "WindowCenter");
        }
        private static string GetDsValue(object body, string desp)
        {
            try
            {
                var xmlString = body.ToString();
                var doc = XDocument.Parse(xmlString);
                // Only DICOMIOD elements that sit directly under a DataSet element, anywhere in
                // the document, are searched.
                var dicomioDfElements = from m in doc.Descendants("DataSet").Elements("DICOMIOD")
                                        select m;
                foreach (var el in dicomioDfElements)
                {
                    var elDescription = el.Element("Description");
                    // Both sides are trimmed and upper-cased, so a Description of " patientname "
                    // matches "PatientName". An entry with a matching Description but no Value
                    // element is skipped and the search goes on.
                    if (elDescription != null && elDescription.Value.ToUpperInvariant().Trim() == desp.ToUpperInvariant().Trim())
                    {
                        var elValue = el.Element("Value");
                        if (elValue != null)
                        {
                            return elValue.Value;
                        }
                    }
                }

                return "";
            }
            catch (Exception ex)
            {
                // Any failure, including a null body or text that is not well-formed XML, is
                // logged and reported the same way as no match: an empty string.
                Loggers.LogForException.error(ex.ToString(), "DicomDataSet");
                return "";
            }
        }

        /// <summary>
        /// 读取文件数据
        /// </summary>
        /// <param name="fileName">文件路径</param>
        public static void ReadFile(string fileName, BELROREL_WORK work = null,
            BELROREL_WORKREF workRef = null, BELROREL_VIEW view = null,
            BELROREL_LOCAL_IMAGE localImage = null)
        {
            // Each null argument gets a fresh empty object, so the native reader always receives
            // four instances.
            if (work == null)
            {
                work = new BELROREL_WORK();
            }
            if (workRef == null)
            {
                workRef = new BELROREL_WORKREF();
            }
            if (view == null)
            {
                view = new BELROREL_VIEW();
            }
            if (localImage == null)
            {
                localImage = new BELROREL_LOCAL_IMAGE();
            }
            DCMFileCLRDll.ClrDicomFile ck = new DCMFileCLRDll.ClrDicomFile();
            Loggers.LogForWorkFlow.debug("ReadFile -> ClrDicomFile", "DicomDataSet");
            ck.ReadFile(fileName, work, workRef, view, localImage);
        }
    }
}
