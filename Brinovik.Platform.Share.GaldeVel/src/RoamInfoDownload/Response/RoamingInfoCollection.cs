using System;
using Kumaraji.Xml.Stxd;
using System.Collections.Generic;
namespace Brinovik.Platform.Share.GaldeVel.RoamInfoDownload.Response
{
	/// <summary>
	/// A plain List of RoamingInfo with no extra rules: items keep insertion order and duplicates
	/// are accepted.
	/// </summary>
	[Serializable]
	public abstract class RoamingInfoCollectionBase : List<RoamingInfo>
	{
		// From:List<RoamingInfo>
		/// <summary>
		/// 构造函数
		/// </summary>
		protected RoamingInfoCollectionBase()
		{
		}
	}
	/// <summary>
	/// Collection of RoamingInfo
	/// </summary>
	[Serializable]
	public class RoamingInfoCollection : RoamingInfoCollectionBase
	{
		#region 属性

		/// <summary>
		/// 构造函数
		/// </summary>
		public RoamingInfoCollection()
		{
		}
		#endregion 属性
	}

}
