namespace Brinovik.Platform.Share.GaldeVel.GetSimpleInfomations.Response
{
	using Kumaraji.Xml.Stxd;
	using System;
	using System.Collections.Generic;
	
	/// <summary>
	/// 简单消息响应集合基类。
	/// </summary>
	[ Serializable ]
	public abstract class SimpleInformationsCollectionBase : List<SimpleInformations>
	{
		/// <summary>
		/// 简单消息响应集合基类默认构造函数。
		/// </summary>
		protected SimpleInformationsCollectionBase()
		{
		}
	}
}
