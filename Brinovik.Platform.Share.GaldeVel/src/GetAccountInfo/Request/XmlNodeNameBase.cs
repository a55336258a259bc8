namespace Brinovik.Platform.Share.GaldeVel.GetAccountInfo.Request
{
	/// <summary>
	/// Names to identify xml nodes when load XmlNode from xml files.<br>
	/// XmlNode objects are linked by document like this:</br>
	/// <link rel="XmlLinkch.gif" href="12EDEF8F-4A0F-4B8D-B9ED-EE0E6F0DB4C3.d80535f5-ff19-0d80-e2e5-1f7c546bf761.img">
	/// 
	/// </summary>
	public abstract class XmlNodeNameBase
	{
		/// <summary>
		/// Element names as written in the XML; XmlNodeName.Request yields "request" through
		/// inheritance.
		/// </summary>
		public const string Request = "request";
		public const string UserAccount = "user-account";
		
		/// <summary>
		/// Protected, so only derived types such as XmlNodeName are created.
		/// </summary>
		protected XmlNodeNameBase()
		{}
	}
}
