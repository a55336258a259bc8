/*
 * Instantiable subclass of XmlNodeAttrBase in the RoamInfoUpload response namespace, adding only a
 * public parameterless constructor.
 */
using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.RoamInfoUpload.Response
{
	/// <summary>
	/// 属性命名
	/// </summary>
	[System.Serializable]
	public class XmlNodeAttr:XmlNodeAttrBase
	{
		#region Constructors
		public XmlNodeAttr()
		{
		}
		#endregion //End of Constructors
	}
}
