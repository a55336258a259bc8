/*
 * Concrete class over XmlNodeAttrBase, through which its attribute-name constants can be reached.
 */
namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Request
{
	using System;

	[Serializable]
	public class XmlNodeAttr : XmlNodeAttrBase
	{
	}
}
