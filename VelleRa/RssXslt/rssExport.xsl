<?xml version="1.0" encoding="utf-8"?>
<!-- The RSS subscription document (rss-subscription/item), or one of its items, to OPML: a feed is an
     outline with type="rss" and its xmlUrl, a folder an outline holding its items. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" encoding="utf-8" indent="yes"/>

  <xsl:template match="/">
    <opml version="1.0">
      <head>
        <title>
          <xsl:choose>
            <xsl:when test="item"><xsl:value-of select="item/@name"/></xsl:when>
            <xsl:otherwise>RssSubscribe</xsl:otherwise>
          </xsl:choose>
        </title>
      </head>
      <body>
        <xsl:apply-templates select="item | rss-subscription/item"/>
      </body>
    </opml>
  </xsl:template>

  <xsl:template match="item[string(@url) != '']">
    <outline text="{@name}" title="{@name}" type="rss" xmlUrl="{@url}"/>
  </xsl:template>

  <xsl:template match="item">
    <outline text="{@name}" title="{@name}">
      <xsl:apply-templates select="item"/>
    </outline>
  </xsl:template>
</xsl:stylesheet>
