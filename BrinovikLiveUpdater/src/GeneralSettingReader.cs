/*
 * Loads the updater's general settings once, at construction, and exposes the endpoint, theme and
 * schema identifiers from the General section of the loaded configuration. The constructor runs
 * LoadXml and then CheckXml. Every getter reads the same Configuration object and checks General
 * for null, which covers both a missing file and a failed load.
 */
using System;
using VelleRa.GeneralSetting;
using System.IO;
using VelleRa.Base;
using VelleRa.Common;

namespace Brinovik.LiveUpdater
{
    /// <summary>
    /// 读取升级客户端配置信息
    /// </summary>
    internal class GeneralSettingReader
    {
        Configuration _genernalConfig = new Configuration();


        /// <summary>
        /// 终端ID
        /// </summary>
        public string EndpointID
        {
            get
            {
                if (_genernalConfig.General != null)
                {
                    return _genernalConfig.General.EndpointGuid;
                }
                else
                {
                    // With no General section the endpoint is returned as the default Guid's text,
                    // so this path never yields null.
                    Guid tempGuid = default(Guid);
                    return tempGuid.ToString();
                }
            }
        }

        /// <summary>
        /// 皮肤ID
        /// </summary>
        public string ThemeID
        {
            get
            {
                if (_genernalConfig.General != null)
                {
                    return _genernalConfig.General.ThemeId;
                }
                // Null here, unlike EndpointID; LiveUpdateMgr replaces a null or empty theme with
                // the client default.
                return null;
            }
        }

        public string SchemaID
        {
            get
            {
                if (_genernalConfig.General != null)
                {
                    return _genernalConfig.General.SchemaId;
                }
                return null;
            }
        }



        /// <summary>
        /// 构造函数
        /// </summary>
        public GeneralSettingReader()
        {
            LoadXml();
            CheckXml();
        }

        /// <summary>
        /// 载入配置文件
        /// </summary>
        private bool LoadXml()
        {
            try
            {
                Stream fs = FileUtil.GetConfigFile("genernalsetting.date");
                // A null stream means no file was found; false is returned and the configuration
                // stays as constructed.
                if (fs != null)
                {
                    _genernalConfig.Load(fs);
                    fs.Close();
                    return true;
                }
            }
            catch (System.Exception ee)
            {
                // Failures are logged and returned as false rather than rethrown, so a bad or
                // unreadable file does not make construction fail.
                VelleRa.Base.BrinovikTrace.Error(ee.ToString());
            }
            return false;
        }



        /// <summary>
        /// 通用设置节检查
        /// </summary>
        private bool CheckXml()
        {
            // Passes only when both the General and UiProvider sections are present.
            if (_genernalConfig.General != null && _genernalConfig.UiProvider != null)
            {
                return true;
            }
            return false;
        }
    }
}
