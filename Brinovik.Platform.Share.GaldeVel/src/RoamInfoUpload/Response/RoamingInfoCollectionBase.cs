/*
 * Abstract, serializable base for the upload response's RoamingInfo list: a plain
 * List<RoamingInfo> that adds nothing beyond a protected constructor.
 */
using System;
using System.Collections.Generic;

namespace Brinovik.Platform.Share.GaldeVel.RoamInfoUpload.Response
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
