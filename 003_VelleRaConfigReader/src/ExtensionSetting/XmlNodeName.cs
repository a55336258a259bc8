using System;
using Kumaraji.Xml.Stxd;

namespace VelleRa.ConfigReader.ExtensionSetting
{
	/// <summary>
	/// Class that represents "XmlNodeName" element.
	/// </summary>
	[Serializable()]
	public class XmlNodeName : VelleRa.ConfigReader.ExtensionSetting.XmlNodeNameBase
	{
		#region Constructors

		/// <summary>
		/// Constructor of <c>XmlNodeName</c> class.
		/// </summary>
		public XmlNodeName()
		{}

		#endregion
    
	} // End of class XmlNodeName
} // End of namespace VelleRa.ConfigReader.ExtensionSetting
