/*
 * Abstract, serializable base for the upload request's list of RoamingInfo items; it is a plain
 * List<RoamingInfo> that adds only a protected constructor.
 */
using System;
using System.Collections.Generic;

namespace Brinovik.Platform.Share.GaldeVel.RoamInfoUpload.Request
{
	//----------------------------------------------------------------------------------
	/// <summary>
	/// Class definition for RoamingInfoCollectionBase.
	/// </summary>
	//----------------------------------------------------------------------------------
	[Serializable]
	public abstract class RoamingInfoCollectionBase : List<RoamingInfo>
	{
		protected RoamingInfoCollectionBase()
		{
		}
	}
}
