using System;

namespace Brinovik.LiveUpdater
{
    /// <summary>
    /// 读取客户端固定配置（clientsetting.xml）: the client's own reader of that file, loaded once here.
    /// </summary>
    internal class ClientSettingReader : VelleRa.ClientSettingMgr
    {
        public ClientSettingReader()
        {
            Initialize();
        }
    }
}
