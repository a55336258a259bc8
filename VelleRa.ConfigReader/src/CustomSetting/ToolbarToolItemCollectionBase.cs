/*
 * Serializable abstract list of ToolbarToolItem items, adding no members to its List base.
 */
using System;
using System.Collections.Generic;
using Kumaraji.Xml.Stxd;

namespace VelleRa.ConfigReader.CustomSetting
{
    [Serializable]
    public abstract class ToolbarToolItemCollectionBase : System.Collections.Generic.List<ToolbarToolItem>
    {
    }
}
