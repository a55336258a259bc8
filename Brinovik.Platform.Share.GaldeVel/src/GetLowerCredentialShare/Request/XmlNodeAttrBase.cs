/*
 * Abstract holder of the attribute name "domain" as a public constant, so request code can refer
 * to it by name; only subclasses can be created.
 */
namespace Brinovik.Platform.Share.GaldeVel.GetLowerCredentialShare.Request
{
	//------------------------------------------------------------------------------
	/// <summary>
	/// Class definition for XmlNodeAttrBase.
	/// </summary>
	//------------------------------------------------------------------------------
	public abstract class XmlNodeAttrBase
	{
		public const string Domain = "domain";
		
		protected XmlNodeAttrBase()
		{
		}
	}
}
