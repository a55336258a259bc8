/*
 * Concrete serializable list of SearchEngineItem values, inheriting all behavior unchanged.
 */
using System;
using Kumaraji.Xml.Stxd;

namespace VelleRa.ClientSetting
{
    [Serializable] public class SearchEngineItemCollection: SearchEngineItemCollectionBase
    {
        public SearchEngineItemCollection()
        {
        }
    }
}
