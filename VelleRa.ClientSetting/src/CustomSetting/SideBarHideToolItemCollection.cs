/*
 * Concrete serializable subclass of SideBarHideToolItemCollectionBase with only a parameterless
 * constructor.
 */
using System;
using Kumaraji.Xml.Stxd;

namespace VelleRa.CustomSetting
{
    [Serializable] public class SideBarHideToolItemCollection: SideBarHideToolItemCollectionBase
    {
        public SideBarHideToolItemCollection()
        {
        }
    }
}
