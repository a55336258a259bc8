/*
 * Serializable concrete request class whose three constructors forward the optional document and
 * parent to the matching RequestBase constructors.
 */
using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.SendSubscriptionResult.Request
{
	/// <summary>
	/// Request 的摘要说明。
	/// </summary>
	[System.SerializableAttribute()]
	public class Request : RequestBase
	{
		#region Constructors

		public Request()
		{}

		public Request(IXmlDocument document) : base(document)
		{}

		public Request(IXmlDocument document, IXmlNode parent) : base(document, parent)
		{}
		#endregion
	}
}
