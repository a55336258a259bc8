/*
 * Holds string constants for the element and attribute names used in update requests. XmlNodeName
 * and XmlNodeAttr are empty serializable subclasses, so the names can be reached through those
 * class names as well.
 */
namespace Brinovik.Platform.Share.GaldeVel.LiveUpdate.Request
{
	using Kumaraji.Xml.Stxd;

	/// <summary>
	/// 用于在模式中标记元素节点和特性节点
	/// </summary>
	public abstract class XmlNodeNameBase
	{
		public const string Request = "request";
		public const string Client = "client";
		public const string UpdateList = "update-list";
		public const string ClientUpdate = "client-update";
		public const string Patch = "patch";
		public const string Plugin = "plugin";
		public const string Skin = "skin";
		public const string Software = "software";
	}

	/// <summary>
	/// 访问节点名称
	/// </summary>
	[System.Serializable]
	public class XmlNodeName : XmlNodeNameBase
	{}

	/// <summary>
	/// Attribute names are kept apart from the element names above, with the same pattern of
	/// abstract base and empty subclass.
	/// </summary>
	public abstract class XmlNodeAttrBase
	{
		public const string Region = "region";
		public const string EditionType = "edition-type";
		public const string Version = "version";
		public const string EndpointId = "endpoint-id";
		public const string OsVersion = "os-version";
	}

	/// <summary>
	/// 访问节点特性
	/// </summary>
	[System.Serializable]
	public class XmlNodeAttr : XmlNodeAttrBase
	{}
}
