/*
 * Serializable concrete subclass of XmlNodeAttrBase in the request namespace, adding nothing but a
 * public parameterless constructor.
 */
using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetLowerCredentialShare.Request
{
	/// <summary>
	/// XmlNodeAttr 的摘要说明。
	/// </summary>
	[System.SerializableAttribute()]
	public class XmlNodeAttr : XmlNodeAttrBase
	{
		#region Constructors

		public XmlNodeAttr()
		{}
		#endregion
	}
}
