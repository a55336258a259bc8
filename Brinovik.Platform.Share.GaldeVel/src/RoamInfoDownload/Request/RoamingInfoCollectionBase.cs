/*
 * Abstract List of RoamingInfo items for derived collections to extend; its protected constructor
 * only builds an empty list.
 */
using System;
using System.Collections.Generic;

using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.RoamInfoDownload.Request
{
	/// <summary>
	/// XmlObject data RoamingInfo
	/// </summary>
    [Serializable]
	public abstract class RoamingInfoCollectionBase : List<RoamingInfo>
	{
		protected RoamingInfoCollectionBase() : base()
		{
		}
	}
}
