using Kumaraji.Xml.Stxd;
using System;

namespace Brinovik.Platform.Share.GaldeVel.QueryProductInfo.Response
{
	#region Product
	/// <summary>
	/// Product is a class derived from the class ProductBase.
	/// </summary>
	[Serializable]
	public class Product : ProductBase
	{
		#region Construction
		/// <summary>
		/// Default constructor.
		/// </summary>
		public Product()
		{
			// Default constructor do nothing.
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="document">
		/// The document that root node will belong to.
		/// </param>
		public Product(IXmlDocument document) : base(document) {}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="document">
		/// The document that root node will belong to.
		/// </param>
		/// <param name="parent">
		/// The parent node of the node.
		/// </param>
		public Product(IXmlDocument document, IXmlNode parent) : base(document, parent) {}
		#endregion //Construction
	}
	#endregion // Product

}
