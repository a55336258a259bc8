/*
 * Concrete map collection that adds only a parameterless constructor.
 */
namespace SolsaVio.Xml
{
    using System;
    using System.Xml;

    using Kumaraji.Xml.Stxd;

    [Serializable()]	
	public class MapCollection : MapCollectionBase
	{
		public MapCollection() : base() {}
    }
}
