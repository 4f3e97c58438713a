<?xml version="1.0" encoding="utf-8"?>
<!-- A statistic (a list of rows of values) as an HTML table: a column for each field of its rows. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-8" />
  <xsl:key name="field" match="/*/*/*" use="local-name()" />
  <xsl:template match="/*">
    <xsl:variable name="fields" select="*/*[generate-id() = generate-id(key('field', local-name())[1])]" />
    <html>
      <body>
        <table border="1">
          <tr>
            <xsl:for-each select="$fields">
              <th><xsl:value-of select="local-name()" /></th>
            </xsl:for-each>
          </tr>
          <xsl:text>&#10;</xsl:text>
          <xsl:for-each select="*">
            <xsl:variable name="row" select="." />
            <tr>
              <xsl:for-each select="$fields">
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
