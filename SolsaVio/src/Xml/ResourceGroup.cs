using System;
using Kumaraji.Xml.Stxd;

namespace SolsaVio.Xml
{
	[Serializable]
	public class ResourceGroup : ResourceGroupBase
	{
		#region Constructors
		/// <summary>
		/// Each constructor only forwards its arguments to ResourceGroupBase.
		/// </summary>
		public ResourceGroup() : base() { }
		public ResourceGroup(IXmlDocument document) : base(document) { }
		public ResourceGroup(IXmlDocument document, IXmlNode parent) : base(document, parent) { }
		#endregion
	}
}
