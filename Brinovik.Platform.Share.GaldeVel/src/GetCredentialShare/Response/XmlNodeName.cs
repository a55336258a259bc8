using System;

namespace Brinovik.Platform.Share.GaldeVel.GetCredentialShare.Response
{
	/// <summary>
	/// Names to identify xml nodes when load XmlNode from xml files.<br>
	/// XmlNode objects are linked by document like this:</br>
	/// <link rel="XmlLinkch.gif" href="12EDEF8F-4A0F-4B8D-B9ED-EE0E6F0DB4C3.d80535f5-ff19-0d80-e2e5-1f7c546bf761.img">
	/// 
	/// </summary>
	[Serializable]
	public class XmlNodeName : XmlNodeNameBase
	{
	}
}
