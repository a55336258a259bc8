/*
 * Abstract holder of the logout response element name "result" as a constant; the protected
 * constructor allows creation only through subclasses.
 */
namespace Brinovik.Platform.Share.GaldeVel.Logout.Response
{
	//------------------------------------------------------------------------------
	/// <summary>
	/// Class definition for XmlNodeNameBase.
	/// </summary>
	//------------------------------------------------------------------------------
	public abstract class XmlNodeNameBase
	{
		public const string Result = "result";
		
		protected XmlNodeNameBase()
		{
		}
	}
}
