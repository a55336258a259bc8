/*
 * Instantiable subclass of XmlNodeAttrBase that adds only a public parameterless constructor for
 * the check-account request.
 */
using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.CheckAccount.Request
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
