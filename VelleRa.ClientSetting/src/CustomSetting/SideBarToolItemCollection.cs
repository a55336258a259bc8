using System;
using System.Collections.Generic;

namespace VelleRa.CustomSetting
{
    [Serializable]
    public class SideBarToolItemCollection : List<SideBarToolItem>
    {
        public SideBarToolItemCollection()
        {
        }
    }
}
