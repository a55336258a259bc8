/*
 * A serializable List of RssReader items with no added members.
 */
using System;
using System.Collections.Generic; 
using Kumaraji.Reflection;

namespace Brinovik.LiveUpdater.ClientSetting
{
	[Serializable()]
    public abstract class RssReaderCollectionBase : List<RssReader>
     {
        protected RssReaderCollectionBase() { }

     }
}
