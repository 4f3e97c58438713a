<?xml version="1.0" encoding="utf-8"?>
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-8" />
  <xsl:template match="/">
    <html>
      <body style="background-color:#202020;color:#e0e0e0;font-family:Arial;font-size:12px">
        <table cellspacing="0" cellpadding="2" border="1" style="border-collapse:collapse;border-color:#505050">
          <tr><th>Tag</th><th>VR</th><th>Length</th><th>Description</th><th>Value</th></tr>
          <xsl:for-each select="DataSet/DICOMIOD">
            <tr>
              <td>(<xsl:value-of select="Group" />,<xsl:value-of select="Element" />)</td>
              <td><xsl:value-of select="VR" /></td>
              <td><xsl:value-of select="Length" /></td>
              <td><xsl:value-of select="Description" /></td>
              <td><xsl:value-of select="Value" /></td>
            </tr>
          </xsl:for-each>
        </table>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
