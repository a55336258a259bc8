using System;

namespace SolsaVio.Xml
{
	/// <summary>
	/// A resource entry.
	/// </summary>
	[Serializable]
	public class Res : ResBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Res"/> class.
		/// </summary>
		public Res()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Res"/> class.
		/// </summary>
		public Res( Kumaraji.Xml.Stxd.IXmlDocument document )
			: base( document )
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Res"/> class.
		/// </summary>
		public Res( Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent )
			: base( document, parent )
		{
		}
	}
}
