/*
 * Holds DICOM print parameters as strings and turns them into an XML DataSet that the film compose
 * control accepts through SetPrinterParameterDDSXML. Field initializers supply defaults,
 * DicomPrint overwrites the host, port and AE title, and each instance gets a new GUID as its job
 * id. ReturnPrintXmlDDS writes one DICOMIOD element per field, giving its group, element, VR,
 * description and value.
 */
using System;
using System.Xml.Linq;

namespace Belrorel.Library.MVC
{
    /// <summary>
    /// 打印XML参数
    /// </summary>
    public class PrintXmlDDS
    {
        /// <summary>
        /// 打印数
        /// </summary>
        public string NumberOfCopies = "1";
        /// <summary>
        /// 介质类型
        /// </summary>
        public string MediumType = ConfigManager.PrintConf["MediumType"].ToString();
        /// <summary>
        /// 打印目的地
        /// </summary>
        public string FilmDestination = "MAGAZINE";
        /// <summary>
        /// 胶片清单标签
        /// </summary>
        public string FilmSessionLabel = "";
        /// <summary>
        /// 最小亮度
        /// </summary>
        public string MinDensity = "0";
        /// <summary>
        /// 最大亮度
        /// </summary>
        public string MaxDensity = "350";
        /// <summary>
        /// 影像插值模式
        /// </summary>
        public string MagnificationType = "CUBIC";
        /// <summary>
        /// 平滑模版
        /// </summary>
        public string SmoothingType = "";
        /// <summary>
        /// 边框颜色
        /// </summary>
        public string BorderDensity = "BLACK";
        /// <summary>
        /// 空白影像颜色
        /// </summary>
        public string EmptyImageDensity = "BLACK";
        /// <summary>
        /// 打印优先级
        /// </summary>
        public string PrintPriority = "MED";
        /// <summary>
        /// 远端AE标题
        /// </summary>
        public string RemoteAETitle = "";
        /// <summary>
        /// 主机名
        /// </summary>
        public string HostName = "";
        /// <summary>
        /// 主机端口
        /// </summary>
        public string HostPort = "";
        /// <summary>
        /// 胶片尺寸ID
        /// </summary>
        public string FilmSizeID = "";
        
        /// <summary>
        /// A new GUID per instance, sent under the description UserID. Reusing one instance for two
        /// jobs sends the same id twice.
        /// </summary>
        public string Jobid;

        public PrintXmlDDS()
        {
            Jobid = Guid.NewGuid().ToString();
        }
    }

    internal class PrintXmlDDSHelp
    {
        public static string ReturnPrintXmlDDS(PrintXmlDDS dds)
        {
            // The root DataSet is created together with the document, so the lookup below finds
            // it.
            XDocument doc = new XDocument(new XDeclaration("1.0", "utf-8", "yes"), new XElement("DataSet"));

            XElement element = doc.Element("DataSet");
            if (element != null)
            {
                // Group 0x0007 entries carry connection data. The 0x2000 and 0x2010 entries follow
                // the DICOM Film Session and Film Box tags, listed in ascending tag order.
                element.Add(GetDICOMIOD("0x0007", "0x0009", "", "SH", "HostName", dds.HostName));
                element.Add(GetDICOMIOD("0x0007", "0x0011", "", "SH", "HostPort", dds.HostPort));
                element.Add(GetDICOMIOD("0x0007", "0x0015", "", "AE", "RemoteAETitle", dds.RemoteAETitle));
                element.Add(GetDICOMIOD("0x0007", "0x0017", "", "LO", "UserID", dds.Jobid));
                element.Add(GetDICOMIOD("0x2000", "0x0010", "", "IS", "NumberofCopies", dds.NumberOfCopies));
                element.Add(GetDICOMIOD("0x2000", "0x0020", "", "CS", "PrintPriority", dds.PrintPriority));
                element.Add(GetDICOMIOD("0x2000", "0x0030", "", "CS", "MediumType", dds.MediumType));
                element.Add(GetDICOMIOD("0x2000", "0x0040", "", "CS", "FilmDestination", dds.FilmDestination));
                element.Add(GetDICOMIOD("0x2000", "0x0050", "", "LO", "FilmSessionLabel", dds.FilmSessionLabel));
                element.Add(GetDICOMIOD("0x2010", "0x0050", "", "CS", "FilmSizeID", dds.FilmSizeID));
                element.Add(GetDICOMIOD("0x2010", "0x0060", "", "CS", "MagnificationType", dds.MagnificationType));
                element.Add(GetDICOMIOD("0x2010", "0x0080", "", "CS", "SmoothingType", dds.SmoothingType));
                element.Add(GetDICOMIOD("0x2010", "0x0100", "", "CS", "BorderDensity", dds.BorderDensity));
                element.Add(GetDICOMIOD("0x2010", "0x0110", "", "CS", "EmptyImageDensity", dds.EmptyImageDensity));
                element.Add(GetDICOMIOD("0x2010", "0x0120", "", "US", "MinDensity", dds.MinDensity));
                element.Add(GetDICOMIOD("0x2010", "0x0130", "", "US", "MaxDensity", dds.MaxDensity));
            }
            // XDocument.ToString returns the elements without the XML declaration.
            return doc.ToString();
        }

        /// <summary>
        /// Each value is written as element text, and XElement escapes characters such as &lt; and
        /// &amp;. Every caller passes an empty Length.
        /// </summary>
        private static XElement GetDICOMIOD(string group, string element, string length, string vr, string description, string value)
        {
            return new XElement("DICOMIOD",
                new XElement("Group", group),
                new XElement("Element", element),
                new XElement("Length", length),
                new XElement("VR", vr),
                new XElement("Description", description),
                new XElement("Value", value));
        }
    }
}
