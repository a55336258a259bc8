using System;
using System.Collections.Generic;

namespace VelleRa.ClientSetting
{
    [Serializable]
    public class DefaultNickNameItemCollection : DefaultNickNameItemCollectionBase
    {
        public DefaultNickNameItemCollection()
        {
        }
    }
}
