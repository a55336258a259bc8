/*
 * Serializable concrete subclass of FunctionCollectionBase that adds only a parameterless
 * constructor.
 */
using System;

namespace Brinovik.Platform.Share.GaldeVel.KeepAlive.Response
{
	[Serializable()]
	public class FunctionCollection : FunctionCollectionBase
	{
		public FunctionCollection() : base()
		{
		}
	}
}
