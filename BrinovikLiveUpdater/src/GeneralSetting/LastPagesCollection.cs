/*
 * Concrete list of LastPages items that adds nothing to its abstract base.
 */
using System; 
using Brinovik.LiveUpdater.GeneralSetting;

namespace Brinovik.LiveUpdater.GeneralSetting 
{
    [Serializable]
    public class LastPagesCollection : LastPagesCollectionBase
	{
		public LastPagesCollection()
		{
		}
	}
}
