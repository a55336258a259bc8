using System;
using System.Collections.Generic; 
using Talvavex.Reflection;

namespace Brinovik.LiveUpdater.ClientSetting
{
	[Serializable()]
    public abstract class SearchEngineItemCollectionBase : List<SearchEngineItem>
     {
        protected SearchEngineItemCollectionBase() { }

     }
}
