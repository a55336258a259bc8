/*
 * Abstract holder of the logout response attribute name "code" as a constant; the protected
 * constructor allows creation only through subclasses.
 */
namespace Brinovik.Platform.Share.GaldeVel.Logout.Response
{
	//------------------------------------------------------------------------------
	/// <summary>
	/// Class definition for XmlNodeAttrBase.
	/// </summary>
	//------------------------------------------------------------------------------
	public abstract class XmlNodeAttrBase
	{
		public const string Code = "code";
		
		protected XmlNodeAttrBase()
		{
		}
	}
}
