/*
 * Concrete pay-subscribe type that declares no members, so all reading and writing comes from
 * PaySubscribeBase. Its constructors only forward the document and parent to that base.
 */
using System;
using System.Xml.XPath;
using Kumaraji.Xml.Stxd;


namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Request
{
	///<summary>
	///Represents the <pay-subscribe /> variable.
	///</summary>
	[Serializable]
	public class PaySubscribe : PaySubscribeBase
	{

		//
		// Constructors
		//
		public PaySubscribe()
		{
		}
		
		public PaySubscribe(IXmlDocument document) : base(document)
		{
		}
		
		public PaySubscribe(IXmlDocument document, IXmlNode parent) : base(document, parent)
		{
		}
	}
}
