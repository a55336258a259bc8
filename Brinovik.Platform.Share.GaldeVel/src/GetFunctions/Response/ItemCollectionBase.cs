namespace Brinovik.Platform.Share.GaldeVel.GetFunctions.Response
{
	using Kumaraji.Xml.Stxd;
	using System;
	using System.Collections.Generic;
	
	/// <summary>
	/// 功能项集合基类。
	/// </summary>
	[ Serializable ]
	public abstract class ItemCollectionBase : List<Item>
	{
		/// <summary>
		/// 功能项集合基类默认构造函数。
		/// </summary>
		protected ItemCollectionBase()
		{
		}
	}
}
