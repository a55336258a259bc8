/*
 * Typed list base for Functions items; it adds nothing to List<Functions> and only subclasses can
 * construct it.
 */
using System;
using System.Collections.Generic;

namespace Brinovik.Platform.Share.GaldeVel.GetFunctions.Response
{
	[Serializable()]
	public abstract class FunctionsCollectionBase : System.Collections.Generic.List<Brinovik.Platform.Share.GaldeVel.GetFunctions.Response.Functions>
	{
		protected FunctionsCollectionBase()
		{
		}
	}
}
