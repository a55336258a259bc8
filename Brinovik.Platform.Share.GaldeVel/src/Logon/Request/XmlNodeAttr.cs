using System;

namespace Brinovik.Platform.Share.GaldeVel.Logon.Request
{

	/// <summary>Specify the names of all of XmlNodeAttrs that were used on all of XmlNodes.</summary>
	public abstract class XmlNodeAttrBase
	{
		/// <summary>
		/// Values must match the literals in the parsing code, which compares names
		/// case-sensitively.
		/// </summary>
		public const string Region        = "region";
		public const string EditionType   = "edition-type";
		public const string Version       = "version";
		public const string EndpointId    = "endpoint-id";
		public const string Channel       = "channel";

		/// <summary>
		/// These four match the attributes UserAccountBase reads and writes. Renaming one here does
		/// not change that class.
		/// </summary>
		public const string Id            = "id";
		public const string Name          = "name";
		public const string Password      = "password";
		public const string AdslAccount   = "adsl-account";
	} // End Class XmlNodeAttrBase
	
	/// <summary>Specify the names of all of XmlNodeAttrs that were used on all of XmlNodes.</summary>
	[System.Serializable]
	public class XmlNodeAttr : XmlNodeAttrBase
	{
	} // End Class XmlNodeAttr
}
