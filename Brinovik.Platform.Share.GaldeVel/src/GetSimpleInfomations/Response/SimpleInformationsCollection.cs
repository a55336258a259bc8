/*
 * Concrete collection type with no members; all list behavior comes from
 * SimpleInformationsCollectionBase.
 */
namespace Brinovik.Platform.Share.GaldeVel.GetSimpleInfomations.Response
{
	using System;
	
	/// <summary>
	/// 简单消息响应集合。
	/// </summary>
	[ Serializable ]
	public class SimpleInformationsCollection : SimpleInformationsCollectionBase
	{
		public SimpleInformationsCollection()
		{
		}
	}
}
