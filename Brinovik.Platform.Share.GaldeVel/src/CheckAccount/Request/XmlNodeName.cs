/*
 * Instantiable subclass of XmlNodeNameBase; it adds only a public parameterless constructor,
 * exposing the inherited element-name constants.
 */
using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.CheckAccount.Request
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
