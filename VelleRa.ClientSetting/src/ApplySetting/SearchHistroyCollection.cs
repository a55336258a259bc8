/*
 * Concrete serializable list of SearchHistroy items; all behavior is inherited.
 */
using System;
using Kumaraji.Xml.Stxd;

namespace VelleRa.ApplySetting
{
    [Serializable] public class SearchHistroyCollection: SearchHistroyCollectionBase
    {
        public SearchHistroyCollection()
        {
        }
    }
}
