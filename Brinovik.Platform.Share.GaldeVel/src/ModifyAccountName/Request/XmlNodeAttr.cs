/*
 * Empty subclass, so XmlNodeAttr.Name and XmlNodeAttr.Password reach the base constants.
 */
using System;

namespace Brinovik.Platform.Share.GaldeVel.ModifyAccountName.Request
{
	[Serializable]
	public class XmlNodeAttr : XmlNodeAttrBase
	{
	}
}
