namespace VelleRa.ExtensionSetting
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// Strong-typed collection of ExcludeSites.
	/// 继承自System.Collections.Generic.List{ExcludeSites}。
	/// </summary>
	/// <remarks>
	/// 官方已实现泛型化集合，可直接参见System.Collections.Generic.List{T}。
	/// </remarks>
	[Serializable]
	public abstract class ExcludeSitesCollectionBase : List<ExcludeSites>
	{
		/// <summary>
		/// 创建一个新的ExcludeSitesCollection对象。
		/// </summary>
		protected ExcludeSitesCollectionBase() { }
	}

	/// <summary>
	/// Strongly-typed collection of ExcludeSites.
	/// </summary>
	[Serializable]
	public class ExcludeSitesCollection : ExcludeSitesCollectionBase
	{
	}
}
