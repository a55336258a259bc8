/*
 * Concrete collection of element layouts that adds only a parameterless constructor.
 */
namespace SolsaVio.Xml
{
    using System;
    using System.Xml;

    using Kumaraji.Xml.Stxd;

    [Serializable()]	
	public class ElementLayoutCollection : ElementLayoutCollectionBase
	{
		public ElementLayoutCollection() : base() {}
    }
}
