namespace Brinovik.Platform.Share.GaldeVel.GetCredentialShare.Request
{
	/// <summary>
	///  * Don't modify anything in this file since it is machine-generated.
	///  </summary>
	public abstract class XmlNodeNameBase
	{
        /// <summary>
        /// Definition of string 'request' for Xml node name.
        /// </summary>
        public const string Request="request";
        
        /// <summary>
        /// Definition of string 'share-credential' for Xml node name.
        /// </summary>
        public const string ShareCredential="share-credential";
        

		/// <summary>
		/// Constructor.
		/// </summary>
		protected XmlNodeNameBase()
		{
		}
	}
}
