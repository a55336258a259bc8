using System;
using System.Collections.Generic;

namespace VelleRa.CustomSetting
{
	/// <summary>
	/// This is a plain List, so items keep insertion order and duplicates are allowed.
	/// </summary>
	[Serializable]
	public abstract class ToolBarHideToolItemCollectionBase : List<ToolBarHideToolItem>
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the ToolBarHideToolItemCollectionBase class.
		/// </summary>
		protected ToolBarHideToolItemCollectionBase()
		{
		}

		#endregion

	}
}
