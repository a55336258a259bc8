/*
 * Concrete, serializable subclass that exposes the IconTrayInfo attribute-name constants.
 */
using System;

namespace VelleRa.GaldeVel.IconTrayInfo
{
	[Serializable]
	public class XmlNodeAttr
		: XmlNodeAttrBase
	{
		public XmlNodeAttr()
		{}
	}
}
