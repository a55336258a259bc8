using System;
using System.Xml;
using System.Collections.Generic;

namespace SolsaVio.Xml
{
	/// <summary>
	/// An object representing a collection of SolsaVio.Xml.ResourceGroup objects.
	/// </summary>
	[Serializable]
	public abstract class ResourceGroupCollectionBase : List<ResourceGroup>
	{
		/// <summary>
		/// Initializes a new instance of the SolsaVio.Xml.ResourceGroupCollectionBase class.
		/// </summary>
		protected ResourceGroupCollectionBase()
		{}
	}
}
