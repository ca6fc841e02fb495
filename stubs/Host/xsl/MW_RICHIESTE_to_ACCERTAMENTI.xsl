<?xml version="1.0" encoding="UTF-8"?>
<!-- Stand-in for the host's XSL resource MW_RICHIESTE_to_ACCERTAMENTI.xsl: passes the Publ_Impegnativa through unchanged. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:template match="@*|node()">
    <xsl:copy><xsl:apply-templates select="@*|node()"/></xsl:copy>
  </xsl:template>
</xsl:stylesheet>
