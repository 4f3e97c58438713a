/*
 * Writes a one-row statistic XML file and an XSLT sheet into a new temporary folder. It then
 * checks that StatisticAgent renders the source through the sheet, both as returned content and as
 * a written HTML file, and that an agent whose source file does not exist returns null.
 */
using System.IO;
using Belrorel.Library.MVC;
using Xunit;

namespace Belrorel.Tests.Statistics
{
    public class StatisticAgentTests
    {
        private const string Source = "<Statistic><Work><BodyPart>CHEST</BodyPart><Count>3</Count></Work></Statistic>";
        private const string Sheet =
            "<xsl:stylesheet version=\"1.0\" xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\">" +
            "<xsl:output method=\"html\"/>" +
            "<xsl:template match=\"/\"><html><body><xsl:for-each select=\"Statistic/Work\">" +
            "<p><xsl:value-of select=\"BodyPart\"/>=<xsl:value-of select=\"Count\"/></p>" +
            "</xsl:for-each></body></html></xsl:template></xsl:stylesheet>";

        [Fact]
        public void ExportsStatisticsThroughTheSheetAndGivesNullForAMissingSource()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            string source = Path.Combine(folder, "statistic.xml");
            string sheet = Path.Combine(folder, "statistic.xslt");
            File.WriteAllText(source, Source);
            File.WriteAllText(sheet, Sheet);

            // The same sheet file is passed as both sheet arguments.
            var agent = new StatisticAgent(source, sheet, sheet);
            Assert.Contains("<p>CHEST=3</p>", agent.ReadWebBrowserContent());

            string html = Path.Combine(folder, "statistic.html");
            agent.WriteHtml(html);
            Assert.Contains("<p>CHEST=3</p>", File.ReadAllText(html));

            // The source path names a file that was never written.
            var missing = new StatisticAgent(Path.Combine(folder, "none.xml"), sheet, sheet);
            Assert.Null(missing.ReadWebBrowserContent());
            Directory.Delete(folder, true);
        }
    }
}
