<?xml version="1.0" encoding="utf-8"?>
<!-- OPML (opml/body/outline) to the RSS subscription document: an outline with an xmlUrl is a feed,
     any other outline is a folder. The createdate parameter stamps every imported item. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" encoding="utf-8" indent="no"/>
  <xsl:param name="createdate"/>

  <xsl:template match="/">
    <rss-subscription version="0">
      <xsl:apply-templates select="opml/body/outline"/>
    </rss-subscription>
  </xsl:template>

  <xsl:template match="outline">
    <xsl:variable name="name">
      <xsl:choose>
        <xsl:when test="string(@text) != ''"><xsl:value-of select="@text"/></xsl:when>
        <xsl:otherwise><xsl:value-of select="@title"/></xsl:otherwise>
      </xsl:choose>
    </xsl:variable>
    <item name="{$name}" url="{@xmlUrl}" createdate="{$createdate}">
      <xsl:attribute name="tooltip">
        <xsl:value-of select="$name"/>
        <xsl:if test="string(@xmlUrl) != ''">
          <xsl:text>&#10;</xsl:text>
          <xsl:value-of select="@xmlUrl"/>
        </xsl:if>
      </xsl:attribute>
      <xsl:apply-templates select="outline"/>
    </item>
  </xsl:template>
</xsl:stylesheet>
