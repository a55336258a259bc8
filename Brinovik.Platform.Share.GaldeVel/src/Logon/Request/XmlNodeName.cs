namespace Brinovik.Platform.Share.GaldeVel.Logon.Request
{

	/// <summary>Specify the names of all of XmlNodes.</summary>
	public abstract class XmlNodeNameBase
	{
		/// <summary>
		/// Element names used by the logon request. UserAccountBase writes the same user-account
		/// literal rather than this constant.
		/// </summary>
		public const string Request = "request";
		public const string Client = "client";
		public const string UserAccount = "user-account";
	} // End Class XmlNodeNameBase
	
	/// <summary>Specify the names of all of XmlNodes.</summary>
	[System.Serializable]
	public class XmlNodeName : XmlNodeNameBase
	{
	} // End Class XmlNodeName
}
