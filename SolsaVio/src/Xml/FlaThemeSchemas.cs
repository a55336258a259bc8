/*
 * Concrete, serializable FlaThemeSchemasBase whose three constructors only forward the optional
 * document and parent to the base.
 */
using System;
using Kumaraji.Xml.Stxd;

namespace SolsaVio.Xml
{
	[Serializable]
	public class FlaThemeSchemas : FlaThemeSchemasBase
	{
		#region Constructors
		public FlaThemeSchemas() : base() { }
		public FlaThemeSchemas(IXmlDocument document) : base(document) { }
		public FlaThemeSchemas(IXmlDocument document, IXmlNode parent) : base(document, parent) { }
		#endregion
	}
}
