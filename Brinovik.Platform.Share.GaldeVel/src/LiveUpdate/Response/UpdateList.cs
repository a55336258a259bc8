using System;


using Kumaraji;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.LiveUpdate.Response
{
	/// <summary>
	/// 更新情報
	/// </summary>
	[Serializable()]
	public class UpdateList : UpdateListBase
	{
		#region コンストラクタ
	
		/// <summary>
		/// Initializes a new instance of the <see cref="UpdateList"/> class.
		/// </summary>
		public UpdateList() : base()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UpdateList"/> class.
		/// </summary>
		/// <param name="document">The document.</param>
		public UpdateList(IXmlDocument document) : base(document)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UpdateList"/> class.
		/// </summary>
		/// <param name="document">The document.</param>
		/// <param name="parent">The parent.</param>
		public UpdateList(IXmlDocument document, IXmlNode parent) : base(document, parent)
		{
		}
		#endregion
	}
}
