using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.RoamInfoDownload.Request
{
	/// <summary>
	/// Represents the strong-typed schema element Request.
	/// </summary>
	[Serializable]
	public class Request : RequestBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Request"/> class.
		/// </summary>
		public Request()
		{
		}
	
		/// <summary>
		/// Initializes a new instance of the <see cref="Request"/> class.
		/// </summary>
		/// <param name="document">The owner document.</param>
		public Request(IXmlDocument document) : base(document)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="Request"/> class.
		/// </summary>
		/// <param name="document">The owner document.</param>
		/// <param name="parent">The parent node.</param>
		public Request(IXmlDocument document, IXmlNode parent) : base(document, parent)
		{
		}
	}
}
