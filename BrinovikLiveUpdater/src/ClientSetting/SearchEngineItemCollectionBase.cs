/*
 * A serializable List of SearchEngineItem entries that adds nothing to List behavior.
 */
using System;
using System.Collections.Generic; 
using Kumaraji.Reflection;

namespace Brinovik.LiveUpdater.ClientSetting
{
	[Serializable()]
    public abstract class SearchEngineItemCollectionBase : List<SearchEngineItem>
     {
        protected SearchEngineItemCollectionBase() { }

     }
}
