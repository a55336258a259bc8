using System;
using System.Collections.Generic;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.KeepAlive.Response
{
	/// <summary>
	/// <para>Implementation class of List for XML elements.</para>
	/// </summary>
	[Serializable]
	public abstract class FunctionCollectionBase : List<Function>
	{
	}
}
