/*
 * Typed list of LastPages items whose protected constructor lets only subclasses create instances.
 */
using System; 
using System.Collections.Generic; 

namespace Brinovik.LiveUpdater.GeneralSetting 
{
    [Serializable]
    public abstract class LastPagesCollectionBase : List<LastPages> 
	{ 
		protected LastPagesCollectionBase()
		{
		}
	}
}
