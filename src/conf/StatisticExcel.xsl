<?xml version="1.0" encoding="utf-8"?>
<!-- A statistic (a list of rows of values) as an Excel XML workbook: a column for each field of its rows. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns="urn:schemas-microsoft-com:office:spreadsheet" xmlns:ss="urn:schemas-microsoft-com:office:spreadsheet">
  <xsl:output method="xml" encoding="utf-8" />
  <xsl:key name="field" match="/*/*/*" use="local-name()" />
  <xsl:template match="/*">
    <xsl:variable name="fields" select="*/*[generate-id() = generate-id(key('field', local-name())[1])]" />
    <xsl:processing-instruction name="mso-application">progid="Excel.Sheet"</xsl:processing-instruction>
    <Workbook>
      <Worksheet ss:Name="Statistic">
        <Table>
          <Row>
            <xsl:for-each select="$fields">
              <Cell><Data ss:Type="String"><xsl:value-of select="local-name()" /></Data></Cell>
            </xsl:for-each>
          </Row>
          <xsl:for-each select="*">
            <xsl:variable name="row" select="." />
            <Row>
              <xsl:for-each select="$fields">
                <xsl:variable name="name" select="local-name()" />
                <Cell><Data ss:Type="String"><xsl:value-of select="$row/*[local-name() = $name]" /></Data></Cell>
              </xsl:for-each>
            </Row>
          </xsl:for-each>
        </Table>
      </Worksheet>
    </Workbook>
  </xsl:template>
</xsl:stylesheet>
