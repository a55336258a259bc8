using System;
using Kumaraji.Xml.Stxd;

namespace VelleRa.GeneralSetting
{
	/// <summary>
	/// Base class that represents collection of "Adsl" elements.
	/// </summary>
	[Serializable()]
	public abstract class AdslCollectionBase : System.Collections.Generic.List<VelleRa.GeneralSetting.Adsl>
		
    {
		#region Constructors

		/// <summary>
		/// Constructor of <c>AdslCollection</c> class.
		/// </summary>
		protected AdslCollectionBase()
		{}

		#endregion
    }
} // End of namespace VelleRa.GeneralSetting
