using System;

namespace VelleRa.CustomSetting
{
	/// <summary>
	/// Concrete list of hidden toolbar items; it adds no members.
	/// </summary>
	[Serializable]
	public class ToolBarHideToolItemCollection : ToolBarHideToolItemCollectionBase
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the ToolBarHideToolItemCollection class.
		/// </summary>
		public ToolBarHideToolItemCollection() : base()
		{
		}

		#endregion
	}
}
