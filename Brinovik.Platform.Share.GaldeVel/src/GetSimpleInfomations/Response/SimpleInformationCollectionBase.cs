namespace Brinovik.Platform.Share.GaldeVel.GetSimpleInfomations.Response
{
	using System;
	using System.Collections.Generic;
	using Kumaraji.Xml.Stxd;
	using Response = Brinovik.Platform.Share.GaldeVel.GetSimpleInfomations.Response;

	/// <summary>
	/// Plain list of items. Insertion order, duplicates and null entries are kept, as with List.
	/// </summary>
	[Serializable]
	public abstract class SimpleInformationCollectionBase : List<SimpleInformation>
	{
	} // End of SimpleInformationCollectionBase class definition
} // End of namespace Brinovik.Platform.Share.GaldeVel.GetSimpleInfomations.Response
