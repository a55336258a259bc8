/*
 * Serializable concrete subclass of XmlNodeNameBase that adds only a parameterless constructor.
 */
using System;

namespace Brinovik.Platform.Share.GaldeVel.KeepAlive.Response
{
	[Serializable()]
	public class XmlNodeName : XmlNodeNameBase
	{
		public XmlNodeName() : base()
		{
		}
	}
}
