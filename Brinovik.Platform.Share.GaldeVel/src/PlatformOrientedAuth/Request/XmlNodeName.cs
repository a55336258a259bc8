/*
 * Instantiable, serializable subclass of XmlNodeNameBase that adds no members.
 */
using System;

namespace Brinovik.Platform.Share.GaldeVel.PlatformOrientedAuth.Request
{
	[Serializable]
	public class XmlNodeName : XmlNodeNameBase
	{
		public XmlNodeName()
		{
		}
	}
}
