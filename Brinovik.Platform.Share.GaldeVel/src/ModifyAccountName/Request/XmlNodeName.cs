/*
 * Empty subclass exposing the element-name constants of XmlNodeNameBase under this name.
 */
using System;

namespace Brinovik.Platform.Share.GaldeVel.ModifyAccountName.Request
{
	[Serializable]
	public class XmlNodeName : XmlNodeNameBase
	{
	}
}
