/*
 * Serializable concrete subclass of XmlNodeNameBase in the response namespace, adding only a
 * parameterless constructor.
 */
using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.QueryPaymentResult.Response
{
	/// <summary>
	/// XmlNodeName 的摘要说明。
	/// </summary>
	[System.SerializableAttribute()]
	public class XmlNodeName : XmlNodeNameBase
	{
		#region Constructors

		public XmlNodeName()
		{}
		#endregion
	}
}
