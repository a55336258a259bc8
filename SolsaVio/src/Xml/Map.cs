/*
 * Concrete MapBase whose constructors forward the optional document and parent; parsing and
 * writing come unchanged from MapBase.
 */
using System;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace SolsaVio.Xml
{
	[Serializable]
	public class Map : MapBase, IXmlNode
	{
		#region Constructor
		public Map()
			: base()
		{ }

		public Map(IXmlDocument document)
			: base(document)
		{ }

		public Map(IXmlDocument document, IXmlNode parent)
			: base(document, parent)
		{ }
		#endregion
	}
}
