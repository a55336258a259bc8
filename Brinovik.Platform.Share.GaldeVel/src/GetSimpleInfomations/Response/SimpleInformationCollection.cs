/*
 * Concrete, instantiable form of SimpleInformationCollectionBase that adds nothing to it.
 */
namespace Brinovik.Platform.Share.GaldeVel.GetSimpleInfomations.Response
{
	using System;

	[Serializable]
	public class SimpleInformationCollection : SimpleInformationCollectionBase
	{
	}
}
