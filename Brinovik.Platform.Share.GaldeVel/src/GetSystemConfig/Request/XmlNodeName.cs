/*
 * Concrete class over XmlNodeNameBase that exposes its element-name constants unchanged.
 */
namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Request
{
	using System;

	[Serializable]
	public class XmlNodeName : XmlNodeNameBase
	{
	}
}
