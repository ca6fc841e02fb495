<?xml version="1.0" encoding="UTF-8"?>
<!-- Stand-in for the host's XSL resource MW_PUBL_IMPEGNATIVA_to_CDA2_lanvedor.xsl: the Publ_Impegnativa as an HL7 v3
     ClinicalDocument, the doctor as #...# markers that CreaCDA fills, one entry a prescribed item. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns="urn:hl7-org:v3">
  <xsl:output method="xml" indent="yes"/>
  <xsl:template match="/Publ_Impegnativa">
    <ClinicalDocument>
      <typeId root="2.16.840.1.113883.1.3" extension="POCD_HD000040"/>
      <templateId root="2.16.840.1.113883.2.9.10.1.2"/>
      <id root="2.16.840.1.113883.2.9.2.170.4.4" extension="{numero_impegnativa}"/>
      <setId root="2.16.840.1.113883.2.9.2.170.4.4" extension="{numero_impegnativa}"/>
      <author>
        <assignedAuthor>
          <id root="2.16.840.1.113883.2.9.4.3.2" extension="#CODICE_FISCALE_MEDICO#"/>
          <id root="#CODICE_REGIONALE_MEDICO#"/>
          <assignedPerson><name><family>#COGNOME_MEDICO#</family><given>#NOME_MEDICO#</given></name></assignedPerson>
          <representedOrganization>
            <id root="2.16.840.1.113883.2.9.4.1.1" extension="#CODICE_ASL#"/>
            <addr><state>#CODICE_REGIONE#</state></addr>
          </representedOrganization>
        </assignedAuthor>
      </author>
      <component><structuredBody><component><section>
        <xsl:for-each select="Elenco_prescrizioni_farmaci/PRESCRIZIONE_FARMACO|Elenco_prescrizioni_accertamenti/PRESCRIZIONE_ACCERTAMENTO|Elenco_prescrizioni_varie/PRESCRIZIONE_VARIA">
          <entry><act classCode="ACT" moodCode="RQO"><code code="{codice_minsan}" displayName="{nome_prescrizione}"/></act></entry>
        </xsl:for-each>
      </section></component></structuredBody></component>
    </ClinicalDocument>
  </xsl:template>
</xsl:stylesheet>
