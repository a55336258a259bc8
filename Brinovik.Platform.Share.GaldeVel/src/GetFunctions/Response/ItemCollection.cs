using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetFunctions.Response
{
	/// <summary>
	/// Represents the strong-typed collection schema element item.
	/// </summary>
	[Serializable]
	public class ItemCollection : ItemCollectionBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ItemCollection"/> class.
		/// </summary>
		public ItemCollection()
		{
		}
	}
}
