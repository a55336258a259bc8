/*
 * Abstract holder of three element names as string constants, "request", "roaming-infos" and
 * "roaming-info", for the download request; only subclasses can be created.
 */
namespace Brinovik.Platform.Share.GaldeVel.RoamInfoDownload.Request
{
	//------------------------------------------------------------------------------
	/// <summary>
	/// Class definition for XmlNodeNameBase.
	/// </summary>
	//------------------------------------------------------------------------------
	public abstract class XmlNodeNameBase
	{
		public const string Request = "request";
		public const string RoamingInfos = "roaming-infos";
		public const string RoamingInfo = "roaming-info";
		
		protected XmlNodeNameBase()
		{
		}
	}
}
