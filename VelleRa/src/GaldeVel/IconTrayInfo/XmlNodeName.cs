/*
 * Concrete, serializable subclass that exposes the IconTrayInfo element-name constants.
 */
using System;

namespace VelleRa.GaldeVel.IconTrayInfo
{
	[Serializable]
	public class XmlNodeName
		: XmlNodeNameBase
	{
		public XmlNodeName()
		{}
	}
}
