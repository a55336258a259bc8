/*
 * Instantiable subclass of XmlNodeNameBase in the RoamInfoUpload response namespace, adding only a
 * public parameterless constructor.
 */
using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.RoamInfoUpload.Response
{
	/// <summary>
	/// 节点命名
	/// </summary>
	[System.Serializable]
	public class XmlNodeName:XmlNodeNameBase                    
	{
		#region Constructors
		public XmlNodeName()
		{
		}
		#endregion //End of Constructors
	}
}
