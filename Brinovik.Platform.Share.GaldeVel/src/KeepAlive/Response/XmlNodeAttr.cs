/*
 * Serializable concrete subclass of XmlNodeAttrBase that adds only a parameterless constructor.
 */
using System;

namespace Brinovik.Platform.Share.GaldeVel.KeepAlive.Response
{
	[Serializable()]
	public class XmlNodeAttr : XmlNodeAttrBase
	{
		public XmlNodeAttr() : base()
		{
		}
	}
}
