/*
 * Serializable typed list of BrowserKey items, adding nothing to List.
 */
using System;
using System.Collections.Generic;

namespace VelleRa.ApplySetting
{
    [Serializable] public abstract class BrowserKeyCollectionBase: List<BrowserKey>
    {
        protected BrowserKeyCollectionBase()
        {
        }
    }
}
