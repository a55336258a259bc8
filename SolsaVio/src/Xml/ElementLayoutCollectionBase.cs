/*
 * Abstract list of ElementLayout items that adds nothing to List<T> except a protected constructor
 * for derived collections.
 */
using System;
using System.Collections.Generic;
using Kumaraji.Xml.Stxd;

namespace SolsaVio.Xml
{
	[Serializable]
	public abstract class ElementLayoutCollectionBase : List<ElementLayout>
	{
		#region Construcotr
		protected ElementLayoutCollectionBase()
			: base()
		{ }
		#endregion
	}
}
