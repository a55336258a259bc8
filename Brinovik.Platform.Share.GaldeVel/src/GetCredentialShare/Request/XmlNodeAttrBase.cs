namespace Brinovik.Platform.Share.GaldeVel.GetCredentialShare.Request
{
	/// <summary>
	///  * Don't modify anything in this file since it is machine-generated.
	///  </summary>
	public abstract class XmlNodeAttrBase
	{
        /// <summary>
        /// Definition of string 'domain' for Xml node attribute.
        /// </summary>
        public const string Domain="domain";
        
        /// <summary>
        /// Definition of string 'client-ip' for Xml node attribute.
        /// </summary>
        public const string ClientIp="client-ip";
        

		/// <summary>
		/// Constructor.
		/// </summary>
		protected XmlNodeAttrBase()
		{
		}
	}
}
