#pragma warning disable 1591

namespace Brinovik.Platform.Share.GaldeVel.SendUserInfo.Request
{
	using System;
	using System.Xml;
	using System.Xml.Serialization;
	using Kumaraji.Xml.Stxd;
	
	/// <summary>
	///request
	/// </summary>
	[Serializable()]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Request")]
	public class Request : RequestBase
	{
		#region Constructors
		/// <summary>
		/// The base constructor makes the request its own document, so accounts parsed into it get
		/// this request both as document and as parent.
		/// </summary>
		public Request() : base()
		{
		}

		/// <summary>
		/// Constructor with one argument, XmlDocument.
		/// </summary>
		/// <param name="document">XmlDocument object.</param>
		public Request(IXmlDocument document) : base(document)
		{
		}

		/// <summary>
		/// Constructor with two arguments, XmlDocument and parent node.
		/// </summary>
		/// <param name="document">XmlDocument object.</param>
		/// <param name="parent">Parent XmlNode object</param>
		public Request(IXmlDocument document, IXmlNode parent) : base(document, parent)
		{
		}
		#endregion
	}
	
}
