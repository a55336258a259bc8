/*
 * Serializable abstract base that is simply a generic List of Platform and adds no members of its
 * own.
 */
namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response
{
	using System;
	using Kumaraji.Xml.Stxd;

	[System.Serializable]
	public abstract class PlatformCollectionBase : System.Collections.Generic.List<Platform>
	{}
}
