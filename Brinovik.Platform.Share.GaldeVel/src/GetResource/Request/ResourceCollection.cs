/*
 * Serializable concrete subclass of ResourceCollectionBase in the request namespace, adding only a
 * public parameterless constructor.
 */
using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetResource.Request
{
	/// <summary>
	/// ResourceCollection 的摘要说明。
	/// </summary>
	[System.SerializableAttribute()]
	public class ResourceCollection : ResourceCollectionBase
	{
		#region Constructors

		public ResourceCollection()
		{}
		#endregion
	}
}
