using System;
using System.Collections.Generic;

namespace VelleRa.ClientSetting
{
    [Serializable]
    public class DefaultShortKeyCollection : List<DefaultShortKey>
    {
        public DefaultShortKeyCollection()
        {
        }
    }
}
