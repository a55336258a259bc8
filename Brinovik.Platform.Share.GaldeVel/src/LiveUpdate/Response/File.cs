using System;
using System.IO;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.LiveUpdate.Response
{
	/// <summary>
	///   Represents the file node.
	/// </summary>
	[Serializable]
	public class File : FileBase
	{
		/// <summary>
		///   Constructor.
		/// </summary>
		public File()
		{
		}
		/// <summary>
		///   Constructor.  Assign document.
		/// </summary>
		/// <param name="document">The container node document.</param>
		public File(IXmlDocument document) : base(document)
		{
		}
		/// <summary>
		///   Constructor.  Assign document and parent.
		/// </summary>
		/// <param name="document">The container node document.</param>
		/// <param name="parent">The parent node.</param>
		public File(IXmlDocument document, IXmlNode parent) : base(document, parent)
		{
		}
	}
}
