/*
 * Gathers the XML attribute names of the simple-information request as string constants.
 * XmlNodeAttr adds no members, so it only exposes the inherited constants under the derived name.
 * Being const, the values are compiled into the code that uses them.
 */
namespace Brinovik.Platform.Share.GaldeVel.GetSimpleInfomations.Request
{
	#region Using

	using System;
	using Kumaraji.Xml.Stxd;

	#endregion
	
	/// <summary>
	/// XmlNodeAttr|XmlNodeAttrBase 的摘要说明。
	/// </summary>
	public abstract class XmlNodeAttrBase
	{
		public const string EditionType = "edition-type";
		public const string Version = "version";
		public const string Region = "region";
		public const string EndpointId = "endpoint-id";
	}
	
	[Serializable]
	public class XmlNodeAttr : XmlNodeAttrBase
	{
		public XmlNodeAttr()
		{
		}
	}
}
