<?xml version="1.0" encoding="utf-8"?>
<!-- Stampa del preventivo: dal .p23 (P23_BRINELIO scritto da Xml_Mec_Brinelio) a XSL-FO con testata,
     distinta base, riepilogo del ciclo e prezzo. Le etichette sono quelle del vocabolario del file. -->
<xsl:stylesheet version="1.0"
    xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
    xmlns:fo="http://www.w3.org/1999/XSL/Format"
    xmlns:cac="urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-2"
    xmlns:cbc="urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2"
    xmlns:bralarex="urn:bralarex"
    xmlns:bralarexvoc="urn:bralarex:vocabolary"
    exclude-result-prefixes="cac cbc bralarex bralarexvoc">
  <xsl:output method="xml" indent="yes" />

  <xsl:variable name="voc" select="/*/bralarexvoc:Vocabolary" />

  <xsl:template match="/*">
    <fo:root>
      <fo:layout-master-set>
        <fo:simple-page-master master-name="A4" page-height="29.7cm" page-width="21cm" margin="1.5cm">
          <fo:region-body />
        </fo:simple-page-master>
      </fo:layout-master-set>
      <fo:page-sequence master-reference="A4">
        <fo:flow flow-name="xsl-region-body" font-family="Helvetica" font-size="10pt">
          <!-- testata -->
          <fo:block font-size="16pt" font-weight="bold" space-after="6pt">
            <xsl:value-of select="$voc/bralarexvoc:DocumentName" />
            <xsl:text> </xsl:text>
            <xsl:choose>
              <xsl:when test="normalize-space(bralarexvoc:VocabolaryBrinelio/bralarexvoc:TypeQuotationBrinelio)">
                <xsl:value-of select="bralarexvoc:VocabolaryBrinelio/bralarexvoc:TypeQuotationBrinelio" />
              </xsl:when>
              <xsl:otherwise><xsl:value-of select="bralarex:Brinelio/bralarex:TypeQuotationBrinelio" /></xsl:otherwise>
            </xsl:choose>
          </fo:block>
          <fo:block><xsl:value-of select="cbc:IssueDate" /></fo:block>
          <fo:block>
            <xsl:value-of select="$voc/bralarexvoc:Item" />: <xsl:value-of select="cac:Item/cbc:Name" />
            <xsl:text> - </xsl:text>
            <xsl:value-of select="cac:Item/cbc:Description" />
          </fo:block>
          <fo:block>
            <xsl:value-of select="$voc/bralarexvoc:Quantity" />: <xsl:value-of select="cac:Item/cbc:PackQuantityType" />
          </fo:block>
          <xsl:if test="bralarex:BillOfMaterial/bralarex:MaterialFirst">
            <fo:block>
              <xsl:value-of select="$voc/bralarexvoc:Material" />: <xsl:value-of select="bralarex:BillOfMaterial/bralarex:MaterialFirst/cac:Item/cbc:Description" />
            </fo:block>
          </xsl:if>

          <!-- distinta base -->
          <fo:block font-weight="bold" space-before="10pt"><xsl:value-of select="$voc/bralarexvoc:BillOfMaterial" /></fo:block>
          <xsl:if test="bralarex:BillOfMaterial/bralarex:List/bralarex:Component_P22">
          <fo:table table-layout="fixed" width="100%">
            <fo:table-column column-width="proportional-column-width(4)" />
            <fo:table-column column-width="proportional-column-width(1)" number-columns-repeated="6" />
            <fo:table-header>
              <fo:table-row font-weight="bold">
                <fo:table-cell><fo:block><xsl:value-of select="$voc/bralarexvoc:Material" /></fo:block></fo:table-cell>
                <fo:table-cell><fo:block><xsl:value-of select="$voc/bralarexvoc:Quantity" /></fo:block></fo:table-cell>
                <fo:table-cell><fo:block><xsl:value-of select="$voc/bralarexvoc:Height" /></fo:block></fo:table-cell>
                <fo:table-cell><fo:block><xsl:value-of select="$voc/bralarexvoc:Width" /></fo:block></fo:table-cell>
                <fo:table-cell><fo:block><xsl:value-of select="$voc/bralarexvoc:Thickness" /></fo:block></fo:table-cell>
                <fo:table-cell><fo:block><xsl:value-of select="$voc/bralarexvoc:Weight" /></fo:block></fo:table-cell>
                <fo:table-cell><fo:block><xsl:value-of select="$voc/bralarexvoc:Cost" /></fo:block></fo:table-cell>
              </fo:table-row>
            </fo:table-header>
            <fo:table-body>
              <xsl:for-each select="bralarex:BillOfMaterial/bralarex:List/bralarex:Component_P22">
                <fo:table-row>
                  <fo:table-cell><fo:block><xsl:value-of select="cac:Item/cbc:Description" /></fo:block></fo:table-cell>
                  <fo:table-cell><fo:block><xsl:value-of select="bralarex:Qty" /></fo:block></fo:table-cell>
                  <fo:table-cell><fo:block><xsl:value-of select="bralarex:Height" /></fo:block></fo:table-cell>
                  <fo:table-cell><fo:block><xsl:value-of select="bralarex:Width" /></fo:block></fo:table-cell>
                  <fo:table-cell><fo:block><xsl:value-of select="bralarex:Thickness" /></fo:block></fo:table-cell>
                  <fo:table-cell><fo:block><xsl:value-of select="bralarex:Weight" /></fo:block></fo:table-cell>
                  <fo:table-cell><fo:block><xsl:value-of select="bralarex:CostWeight" /></fo:block></fo:table-cell>
                </fo:table-row>
              </xsl:for-each>
            </fo:table-body>
          </fo:table>
          </xsl:if>

          <!-- riepilogo ciclo -->
          <fo:block font-weight="bold" space-before="10pt"><xsl:value-of select="$voc/bralarexvoc:ProductionCycle" /></fo:block>
          <xsl:if test="bralarex:TotalProductionCosts/bralarex:Fase_P22_Riepilogo">
          <fo:table table-layout="fixed" width="100%">
            <fo:table-column column-width="proportional-column-width(4)" />
            <fo:table-column column-width="proportional-column-width(1)" number-columns-repeated="2" />
            <fo:table-body>
              <xsl:for-each select="bralarex:TotalProductionCosts/bralarex:Fase_P22_Riepilogo">
                <fo:table-row>
                  <fo:table-cell><fo:block><xsl:value-of select="bralarex:DescriptionOnLanguage" /></fo:block></fo:table-cell>
                  <fo:table-cell><fo:block><xsl:value-of select="bralarex:Costo" /></fo:block></fo:table-cell>
                  <fo:table-cell><fo:block><xsl:if test="bralarex:IncidenzaCosto"><xsl:value-of select="bralarex:IncidenzaCosto" /> %</xsl:if></fo:block></fo:table-cell>
                </fo:table-row>
              </xsl:for-each>
            </fo:table-body>
          </fo:table>
          </xsl:if>

          <!-- ricariche e prezzo -->
          <xsl:for-each select="bralarex:Markups/bralarex:DiscountSurcharge">
            <fo:block space-before="4pt">
              <xsl:value-of select="bralarex:Type" />
              <xsl:value-of select="bralarex:id" />: <xsl:value-of select="bralarex:Percentage" /> % = <xsl:value-of select="bralarex:Result" />
            </fo:block>
          </xsl:for-each>
          <fo:block font-size="12pt" font-weight="bold" space-before="10pt">
            <xsl:value-of select="$voc/bralarexvoc:Price" />: <xsl:value-of select="cac:QuotationLine/cac:LineItem/cac:Price/cbc:PriceAmount" />
            <xsl:text> </xsl:text>
            <xsl:value-of select="cbc:DocumentCurrencyCode" />
          </fo:block>
          <xsl:if test="normalize-space(cac:QuotationLine/cbc:Note)">
            <fo:block space-before="6pt">
              <xsl:value-of select="$voc/bralarexvoc:Comments" />: <xsl:value-of select="cac:QuotationLine/cbc:Note" />
            </fo:block>
          </xsl:if>
        </fo:flow>
      </fo:page-sequence>
    </fo:root>
  </xsl:template>
</xsl:stylesheet>
