/*
 * Serializable abstract list of Subscription items that adds no members of its own.
 */
using System;
using System.Collections.Generic;
namespace Brinovik.Platform.Share.GaldeVel.QuerySubscriptionHistory.Response
{
	[Serializable]
	public abstract class SubscriptionCollectionBase : List<Subscription>
	{
	}
}
