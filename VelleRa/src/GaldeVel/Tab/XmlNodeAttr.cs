/*
 * Gives the Tab namespace a serializable XmlNodeAttr class whose only member is a parameterless
 * constructor calling base.
 */
using System;
using System.Xml.Serialization;

using Kumaraji.Xml.Serialization;
using Kumaraji.Xml.Stxd;

#pragma warning disable


namespace VelleRa.GaldeVel.Tab
{
	[Serializable]
	public class XmlNodeAttr : XmlNodeAttrBase
	{
		public XmlNodeAttr()
			:
			base()
		{
		}
	}
}
