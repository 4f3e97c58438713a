/*
 * Applies an XSLT stylesheet to an XML source file and returns the result as text, optionally
 * writing it to an HTML or Excel-oriented output file. All three public methods go through
 * DoWithStatistics, which loads the source, runs the transform in memory and passes the string and
 * output path to a small callback. The browser and HTML paths use the same stylesheet, while Excel
 * uses its own. A missing source or stylesheet is logged and yields null instead of an exception.
 */
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.XPath;

namespace Belrorel.Library.MVC
{
    public class StatisticAgent
    {
        private const string strLogSource = "DROC.Export";

        private readonly string _sourceDoc;
        private readonly string _xsltDoc;
        private readonly string _excelDoc;

        public StatisticAgent(string sourceDoc, string xsltDoc, string excelDoc)
        {
            _sourceDoc = sourceDoc;
            _xsltDoc = xsltDoc;
            _excelDoc = excelDoc;
        }

        public string ReadWebBrowserContent()
        {
            return DoWithStatistics(Read, _xsltDoc);
        }

        public void WriteHtml(string path)
        {
            DoWithStatistics(WriteHtml, _xsltDoc, path);
        }

        public void WriteExcel(string path)
        {
            DoWithStatistics(WriteExcel, _excelDoc, path);
        }

        /// <summary>
        /// The source file is checked before the stylesheet, and the early return for a missing
        /// stylesheet still runs the finally block. The reader ignores DTDs and has no resolver, so
        /// external references are not resolved.
        /// </summary>
        private T DoWithStatistics<T>(System.Func<string, string, T> process, string infile, string outfile = null)
        {
            Loggers.LogForWorkFlow.error("Do statistic...", strLogSource);
            if (!File.Exists(_sourceDoc))
            {
                Loggers.LogForWorkFlow.error(string.Format("File not exist: {0}", _sourceDoc), strLogSource);
                return default(T);
            }
            XPathDocument xp;
            using (var reader = XmlReader.Create(_sourceDoc, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null }))
                xp = new XPathDocument(reader);
            var xt = new XslCompiledTransform();
            var ms = new MemoryStream();
            // With a null encoding, XmlTextWriter writes UTF-8 into ms.
            var xtw = new XmlTextWriter(ms, null);

            try
            {
                if (!File.Exists(infile))
                {
                    Loggers.LogForWorkFlow.error(string.Format("File not exist: {0}", infile), strLogSource);
                    return default(T);
                }
                xt.Load(infile);
                xt.Transform(xp, null, xtw);
                // The transform leaves the stream position at the end, so it is rewound before the
                // result is read back.
                ms.Seek(0, SeekOrigin.Begin);
                var sr = new StreamReader(ms);
                var result = sr.ReadToEnd();
                return process(result, outfile);
            }
            finally
            {
                ms.Close();
                xtw.Close();
                Loggers.LogForWorkFlow.error("Do statistic done", strLogSource);
            }
        }

        /// <summary>
        /// Identity callback: returns the transform result and ignores outfile.
        /// </summary>
        private static string Read(string content, string outfile)
        {
            return content;
        }

        private static string WriteHtml(string content, string outfile)
        {
            Loggers.LogForWorkFlow.error("Write to html...", strLogSource);
            // Append is false, so an existing file is overwritten; Encoding.UTF8 writes a
            // byte-order mark.
            var outputStream = new StreamWriter(outfile, false, Encoding.UTF8);
            outputStream.Write(content);
            outputStream.Flush();
            outputStream.Close();
            Loggers.LogForWorkFlow.error("Write to html done", strLogSource);
            return content;
        }

        private static string WriteExcel(string content, string outfile)
        {
            Loggers.LogForWorkFlow.error("Write to excel...", strLogSource);
            var outputStream = new StreamWriter(outfile, false, Encoding.UTF8);
            // Only the written text is altered: empty xmlns attributes are removed and escaped
            // angle brackets are restored, so "&lt;b&gt;" becomes "<b>". The unmodified content is
            // returned.
            outputStream.Write(content.Replace("xmlns=\"\"", "").Replace("&lt;", "<").Replace("&gt;", ">"));
            outputStream.Flush();
            outputStream.Close();
            Loggers.LogForWorkFlow.error("Write to excel done", strLogSource);
            return content;
        }
    }
}
