namespace Brinovik.Platform.Share.GaldeVel.QueryProductInfo.Request	{
	
	/// <summary>
	/// 请求报文
	/// </summary>
	[System.Serializable]
	public class Product : ProductBase	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Product"/> class.
		/// </summary>
		public Product() : base()	{
			// Do nothing here.
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="Product"/> class.
		/// </summary>
		/// <param name='document'>The document to load.</param>
		public Product(Kumaraji.Xml.Stxd.IXmlDocument document) : base(document)	{
			// Do nothing here.
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="Product"/> class.
		/// </summary>
		/// <param name='document'>The document to load.</param>
		/// <param name='parent'>The parent node.</param>
		public Product(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent) : base(document, parent)	{
			// Do nothing here.
		}
	}
}
