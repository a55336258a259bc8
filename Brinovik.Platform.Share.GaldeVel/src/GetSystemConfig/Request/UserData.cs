/*
 * Concrete <user-data> request node that adds no members; its three constructors forward an
 * optional owning document and parent node unchanged to UserDataBase.
 */
using System;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Request
{
	/// <summary>
	/// XmlNode object: <user-data>
	/// </summary>
	[Serializable]
	public class UserData : UserDataBase
	{
		public UserData() : base() {}
		public UserData( IXmlDocument document) : base(document) {}
		public UserData( IXmlDocument document, IXmlNode parent) : base(document, parent) {}
	}
}
