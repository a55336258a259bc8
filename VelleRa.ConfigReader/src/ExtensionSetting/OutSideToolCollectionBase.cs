using System;
using Kumaraji.Xml.Stxd;

namespace VelleRa.ConfigReader.ExtensionSetting
{
	/// <summary>
	/// Base class that represents collection of "OutSideTool" elements.
	/// </summary>
	[Serializable()]
	public abstract class OutSideToolCollectionBase : System.Collections.Generic.List<VelleRa.ConfigReader.ExtensionSetting.OutSideTool>
		
    {
		#region Constructors

		/// <summary>
		/// Constructor of <c>OutSideToolCollection</c> class.
		/// </summary>
		protected OutSideToolCollectionBase()
		{}

		#endregion
    }
} // End of namespace VelleRa.ConfigReader.ExtensionSetting
