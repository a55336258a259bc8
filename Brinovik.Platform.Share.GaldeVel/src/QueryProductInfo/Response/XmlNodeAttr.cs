/*
 * Instantiable, serializable subclass of XmlNodeAttrBase that adds no members.
 */
using System;

namespace Brinovik.Platform.Share.GaldeVel.QueryProductInfo.Response
{
	[Serializable]
	public class XmlNodeAttr : XmlNodeAttrBase
	{
		public XmlNodeAttr()
		{
		}
	}
}
