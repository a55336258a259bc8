/*
 * Abstract serializable base for a typed list of ToolbarToolItem objects, adding nothing beyond
 * List.
 */
using System;
using Kumaraji.Xml.Stxd;
using System.Collections.Generic;

namespace VelleRa.CustomSetting
{
    [Serializable]
    public abstract class ToolbarToolItemCollectionBase : List<ToolbarToolItem>
    {
        protected
        ToolbarToolItemCollectionBase()
        {

        }
    }
}
