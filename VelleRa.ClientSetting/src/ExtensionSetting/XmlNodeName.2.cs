using System;
using Kumaraji.Xml.Stxd;

namespace VelleRa.ExtensionSetting
{
	/// <summary>
	/// Class that represents "XmlNodeName" element.
	/// </summary>
	[Serializable()]
	public class XmlNodeName : VelleRa.ExtensionSetting.XmlNodeNameBase
	{
		#region Constructors

		/// <summary>
		/// Constructor of <c>XmlNodeName</c> class.
		/// </summary>
		public XmlNodeName()
		{}

		#endregion
    
	} // End of class XmlNodeName
} // End of namespace VelleRa.ExtensionSetting
