<?xml version="1.0" encoding="utf-8"?>
<!-- A statistic (a list of rows of values) as an HTML table: a column for each value of the first row. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-8" />
  <xsl:template match="/*">
    <html>
      <body>
        <table border="1">
          <tr>
            <xsl:for-each select="*[1]/*">
              <th><xsl:value-of select="local-name()" /></th>
            </xsl:for-each>
          </tr>
          <xsl:text>&#10;</xsl:text>
          <xsl:for-each select="*">
            <xsl:variable name="row" select="." />
            <tr>
              <xsl:for-each select="/*/*[1]/*">
                <xsl:variable name="name" select="local-name()" />
                <td><xsl:value-of select="$row/*[local-name() = $name]" /></td>
              </xsl:for-each>
            </tr>
            <xsl:text>&#10;</xsl:text>
          </xsl:for-each>
        </table>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
