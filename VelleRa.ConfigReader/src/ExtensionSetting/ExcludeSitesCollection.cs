using System;
using Kumaraji.Xml.Stxd;

namespace VelleRa.ConfigReader.ExtensionSetting
{
	/// <summary>
	/// Base class that represents collection of "excludesites" elements.
	/// </summary>
	[Serializable()]
	public abstract class ExcludeSitesCollectionBase : System.Collections.Generic.List<VelleRa.ConfigReader.ExtensionSetting.ExcludeSites>
	{
		#region Constructors

		/// <summary>
		/// Constructor of <c>ExcludeSitesCollection</c> class.
		/// </summary>
		protected ExcludeSitesCollectionBase()
		{}

		#endregion
	}

	/// <summary>
	/// Class that represents collection of "excludesites" elements.
	/// </summary>
	[Serializable()]
	public class ExcludeSitesCollection : VelleRa.ConfigReader.ExtensionSetting.ExcludeSitesCollectionBase
	{
		#region Constructors

		/// <summary>
		/// Constructor of <c>ExcludeSitesCollection</c> class.
		/// </summary>
		public ExcludeSitesCollection()
		{}

		#endregion
    
	} // End of class ExcludeSitesCollection
} // End of namespace VelleRa.ConfigReader.ExtensionSetting
