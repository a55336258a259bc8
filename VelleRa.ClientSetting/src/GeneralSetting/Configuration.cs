using System;
using Kumaraji.Xml.Stxd;

namespace VelleRa.GeneralSetting
{
	/// <summary>
	/// Class that represents "configuration" element.
	/// </summary>
	[Serializable()]
	public class Configuration : VelleRa.GeneralSetting.ConfigurationBase
	{
		#region Constructors

		/// <summary>
		/// Constructor of <c>Configuration</c> class.
		/// </summary>
		public Configuration()
		{}

		/// <summary>
		/// Constructor of <c>Configuration</c> class.
		/// </summary>
		/// <param name="document">XML document which this node belongs.</param>
		public Configuration(IXmlDocument document) : base(document)
		{}

		/// <summary>
		/// Constructor of <c>Configuration</c> class.
		/// </summary>
		/// <param name="document">XML document which this node belongs.</param>
		/// <param name="parent">Parent node of this node.</param>
		public Configuration(IXmlDocument document, IXmlNode parent) : base(document, parent)
		{}

		#endregion
	} // End of class Configuration
} // End of namespace VelleRa.GeneralSetting
