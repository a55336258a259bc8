/*
 * Concrete, serializable list of Platform items that inherits all of its behaviour from
 * PlatformCollectionBase.
 */
namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response
{
	using System;
	using Kumaraji.Xml.Stxd;

	[System.Serializable]
	public class PlatformCollection : PlatformCollectionBase
	{
	}
}
