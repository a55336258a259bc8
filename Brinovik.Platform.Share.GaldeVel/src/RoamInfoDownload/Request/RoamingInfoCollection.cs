/*
 * Serializable concrete subclass of RoamingInfoCollectionBase in the request namespace, adding
 * only a public parameterless constructor.
 */
using System;

namespace Brinovik.Platform.Share.GaldeVel.RoamInfoDownload.Request
{
	/// <summary>
	/// RoamingInfoCollection 的摘要说明。
	/// </summary>
	[System.SerializableAttribute()]
	public class RoamingInfoCollection : RoamingInfoCollectionBase
	{
		#region Constructors

		public RoamingInfoCollection()
		{}
		#endregion
	}
}
