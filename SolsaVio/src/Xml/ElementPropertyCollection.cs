using System;
using Kumaraji.Xml.Stxd;

namespace SolsaVio.Xml
{
	/// <summary>
	/// A collection of <see cref="ElementProperty"/>.
	/// </summary>
	[Serializable]
	public class ElementPropertyCollection : ElementPropertyCollectionBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ElementPropertyCollection"/> class.
		/// </summary>
		public ElementPropertyCollection()
		{
		}
	}
}
