/*
 * Instantiable, serializable subclass of XmlNodeAttrBase that adds no members.
 */
using System;

namespace Brinovik.Platform.Share.GaldeVel.PlatformOrientedAuth.Request
{
	[Serializable]
	public class XmlNodeAttr : XmlNodeAttrBase
	{
		public XmlNodeAttr()
		{
		}
	}
}
