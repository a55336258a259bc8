/*
 * Defines a Tool-namespace XmlNodeAttr, separate from the Tab one, adding only a parameterless
 * constructor calling base.
 */
using System;
using System.Xml.Serialization;

using Kumaraji.Xml.Serialization;
using Kumaraji.Xml.Stxd;

#pragma warning disable


namespace VelleRa.GaldeVel.Tool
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
