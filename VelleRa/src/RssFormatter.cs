/*
 * Converts RSS and OPML XML with XSLT stylesheets kept in an RssXslt folder under the application
 * base directory: an RSS document can be rendered to HTML text, OPML can be turned into an RSS
 * document, and an RSS document can be turned back into OPML. Each call loads and compiles its
 * stylesheet again, so a changed .xsl file takes effect on the next call.
 */
using System;
using System.Text;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.IO;

using VelleRa.Base;

namespace VelleRa
{
    public class RssFormatter
    {
        static string _displayFormatterPath;
        static string _imortFormatterPath;
        static string _exportFormatterPath;

        /// <summary>
        /// The three stylesheet paths are built once per process, using backslash separators.
        /// </summary>
        static RssFormatter()
        {
            string appPath = AppDomain.CurrentDomain.BaseDirectory + "\\RssXslt";

            _displayFormatterPath = appPath + "\\rss.xsl";
            _imortFormatterPath = appPath + "\\rssImport.xsl";
            _exportFormatterPath = appPath + "\\rssExport.xsl";
        }

        public static string FormatRssToHtml(XmlDocument rssDoc, bool discover)
        {
            StringBuilder sb = new StringBuilder();
            XslCompiledTransform xslTran = new XslCompiledTransform();
            xslTran.Load(_displayFormatterPath);
            
            XsltArgumentList xslarg = new XsltArgumentList();
            // The flag reaches the stylesheet as a parameter named discover in the empty
            // namespace.
            xslarg.AddParam("discover", string.Empty, discover);

            XmlWriter xr1 = XmlWriter.Create(sb);
            xslTran.Transform(rssDoc, xslarg, xr1);

            return sb.ToString();
        }

        public static XmlDocument FormatOpmlToRssDocument(XmlDocument opmlDoc)
        {
            XslCompiledTransform xslTran = new XslCompiledTransform();
            xslTran.Load(_imortFormatterPath);

            XsltArgumentList xslarg = new XsltArgumentList();
            // The import stylesheet gets the local time of the call as createdate, written as
            // year-month-day and 24-hour time with seconds.
            xslarg.AddParam("createdate", string.Empty, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

            XmlDocument xmlDoc = new XmlDocument();
            Stream sw = new System.IO.MemoryStream();
            try
            {
                xslTran.Transform(opmlDoc, xslarg, sw);

                // The stream is rewound so that Load reads the transform output from its start.
                // Without this, Load would start reading at the end of the output.
                sw.Position = 0;
                xmlDoc.Load(sw);
            }
            finally
            {
                if (sw != null)
                    sw.Dispose();
            }

            return xmlDoc;
        }

        public static XmlDocument FormatRssDocumentToOpml(XmlDocument rssDoc)
        {
            XslCompiledTransform xslTran = new XslCompiledTransform();
            xslTran.Load(_exportFormatterPath);

            XmlDocument xmlDoc = new XmlDocument();
            using (MemoryStream sw = new System.IO.MemoryStream())
            {
                // The export stylesheet gets no parameters.
                xslTran.Transform(rssDoc, null, sw);

                sw.Position = 0;
                xmlDoc.Load(sw);
            }

            return xmlDoc;
        }
    }
}
