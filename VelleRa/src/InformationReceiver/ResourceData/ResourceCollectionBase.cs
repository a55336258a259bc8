#region Using directives

using System;
using System.Collections.Generic;

#endregion

namespace VelleRa.InformationReceiver.ResourceData
{
	/// <summary>
	/// ResourceCollectionBase 的抽象類別.
	/// </summary>
	[Serializable]
	public abstract class ResourceCollectionBase : List<Resource>
	{
		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		protected ResourceCollectionBase() : base() { }

		#endregion
	}
}
