/*
 * Concrete, serializable list of RoamingInfo items for the upload response; it takes every list
 * operation from its base and adds no members.
 */
using System;

namespace Brinovik.Platform.Share.GaldeVel.RoamInfoUpload.Response
{
	//----------------------------------------------------------------------------------
	/// <summary>
	/// Class definition for RoamingInfoCollection.
	/// </summary>
	//----------------------------------------------------------------------------------
	[Serializable]
	public class RoamingInfoCollection : RoamingInfoCollectionBase
	{
		public RoamingInfoCollection()
		{
		}
	}
}
