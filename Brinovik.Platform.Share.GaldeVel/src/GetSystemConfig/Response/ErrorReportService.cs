/*
 * Concrete ErrorReportService with only forwarding constructors. Parsing, the required "url"
 * attribute and writing all come from ErrorReportServiceBase, and the parameterless form makes the
 * object its own document.
 */
using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response
{
	///------------------------------------------------
	/// <summary>
	///    Class <code>ErrorReportService</code>.
	/// </summary>
	///------------------------------------------------
	[Serializable()]
	public class ErrorReportService : ErrorReportServiceBase
	{
	    #region Constructors

		public ErrorReportService() : base()
		{
		}

		public ErrorReportService(IXmlDocument document) : base( document )
		{
		}

		public ErrorReportService(IXmlDocument document, IXmlNode parent) : base( document, parent )
		{
		}
	    #endregion

	}
}
