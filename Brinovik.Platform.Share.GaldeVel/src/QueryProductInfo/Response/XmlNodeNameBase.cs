namespace Brinovik.Platform.Share.GaldeVel.QueryProductInfo.Response
{
	/// <summary>
	///  * Don't modify anything in this file since it is machine-generated.
	///  </summary>
	public abstract class XmlNodeNameBase
	{
        /// <summary>
        /// Definition of string 'result' for Xml node name.
        /// </summary>
        public const string Result="result";
        
        /// <summary>
        /// Definition of string 'product' for Xml node name.
        /// </summary>
        public const string Product="product";
        
        /// <summary>
        /// Definition of string 'subscription' for Xml node name.
        /// </summary>
        public const string Subscription="subscription";
        

		/// <summary>
		/// Constructor.
		/// </summary>
		protected XmlNodeNameBase()
		{
		}
	}
}
