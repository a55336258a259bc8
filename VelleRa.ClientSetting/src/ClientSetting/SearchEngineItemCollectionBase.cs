/*
 * Abstract serializable List of SearchEngineItem entries that declares only a protected
 * constructor.
 */
using System;
using System.Collections.Generic;

namespace VelleRa.ClientSetting
{
    [Serializable] public abstract class SearchEngineItemCollectionBase: List<SearchEngineItem>
    {
        protected SearchEngineItemCollectionBase()
        {
        }
    }
}
