/*
 * Serializable abstract list of MouseMove items, adding no members to List<MouseMove>.
 */
using System;
using System.Collections.Generic;
using Kumaraji.Xml.Stxd;

namespace VelleRa.ConfigReader.ApplySetting
{
    [Serializable]
    public abstract class MouseMoveCollectionBase : System.Collections.Generic.List<MouseMove>
    {
    }
}
