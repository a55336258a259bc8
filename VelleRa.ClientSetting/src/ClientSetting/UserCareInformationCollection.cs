using System;
using System.Collections.Generic;

namespace VelleRa.ClientSetting
{
    [Serializable]
    public class UserCareInformationCollection : List<UserCareInformation>
    {
        public UserCareInformationCollection()
        {
        }
    }
}
