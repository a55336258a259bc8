using System;


using Kumaraji;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.LiveUpdate.Request
{
	/// <summary>
	/// ソフトウェア情報
	/// </summary>
	[Serializable()]
	public class Software : SoftwareBase
	{
		#region コンストラクタ
	
		/// <summary>
		/// Initializes a new instance of the <see cref="Software"/> class.
		/// </summary>
		public Software() : base()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Software"/> class.
		/// </summary>
		/// <param name="document">The document.</param>
		public Software(IXmlDocument document) : base(document)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Software"/> class.
		/// </summary>
		/// <param name="document">The document.</param>
		/// <param name="parent">The parent.</param>
		public Software(IXmlDocument document, IXmlNode parent) : base(document, parent)
		{
		}
		#endregion
	}
}
