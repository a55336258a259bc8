using System;
using Kumaraji.Xml.Stxd;

namespace VelleRa.ConfigReader.GeneralSetting
{
	/// <summary>
	/// Base class that represents collection of "Adsl" elements.
	/// </summary>
	[Serializable()]
	public abstract class AdslCollectionBase : System.Collections.Generic.List<VelleRa.ConfigReader.GeneralSetting.Adsl>
		
    {
		#region Constructors

		/// <summary>
		/// Constructor of <c>AdslCollection</c> class.
		/// </summary>
		protected AdslCollectionBase()
		{}

		#endregion
    }
} // End of namespace VelleRa.ConfigReader.GeneralSetting
