<?xml version="1.0" encoding="utf-8"?>
<!-- A feed (RSS 2.0, RSS 1.0 or Atom) shown as a page: its title, description and entries.
     When the feed was discovered on a page (discover = true), the page offers to subscribe to it
     through the window's AddRssFeed. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
    xmlns:atom="http://www.w3.org/2005/Atom"
    xmlns:rdf="http://www.w3.org/1999/02/22-rdf-syntax-ns#"
    xmlns:rss1="http://purl.org/rss/1.0/"
    exclude-result-prefixes="atom rdf rss1">
  <xsl:output method="html" encoding="utf-8"/>
  <xsl:param name="discover" select="false()"/>

  <xsl:variable name="channel" select="rss/channel | rdf:RDF/rss1:channel | atom:feed"/>

  <xsl:template match="/">
    <html>
      <head>
        <title><xsl:value-of select="$channel/title | $channel/rss1:title | $channel/atom:title"/></title>
      </head>
      <body>
        <h1>
          <a href="{$channel/link | $channel/rss1:link | $channel/atom:link[not(@rel) or @rel='alternate']/@href}">
            <xsl:value-of select="$channel/title | $channel/rss1:title | $channel/atom:title"/>
          </a>
        </h1>
        <xsl:if test="$discover">
          <p><a href="javascript:window.external.AddRssFeed()">订阅该 Feed</a></p>
        </xsl:if>
        <p><xsl:value-of select="$channel/description | $channel/rss1:description | $channel/atom:subtitle"/></p>
        <xsl:apply-templates select="rss/channel/item | rdf:RDF/rss1:item | atom:feed/atom:entry"/>
      </body>
    </html>
  </xsl:template>

  <xsl:template match="item | rss1:item">
    <div>
      <h3><a href="{link | rss1:link}"><xsl:value-of select="title | rss1:title"/></a></h3>
      <p><xsl:value-of select="pubDate"/></p>
      <div><xsl:value-of select="description | rss1:description" disable-output-escaping="yes"/></div>
    </div>
  </xsl:template>

  <xsl:template match="atom:entry">
    <div>
      <h3><a href="{atom:link[not(@rel) or @rel='alternate']/@href}"><xsl:value-of select="atom:title"/></a></h3>
      <p><xsl:value-of select="atom:updated"/></p>
      <div><xsl:value-of select="atom:summary | atom:content" disable-output-escaping="yes"/></div>
    </div>
  </xsl:template>
</xsl:stylesheet>
