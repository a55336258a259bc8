/*
 * Rewrites a dial account name through a plugin assembly chosen by the DialEnforceType setting.
 * Enforce dispatches on the exact file name. Each of the two known names loads that DLL from the
 * executable's directory and calls a fixed method by reflection; any other value returns the name
 * unchanged. On a load or invocation failure the error is logged and the original name is
 * returned.
 */
using System;
using System.Reflection;
using VelleRa.Base;
using VelleRa.Common;
using VelleRa;

namespace VelleRa
{
    /// <summary>
    /// 用于加强PPPoE账号安全
    /// </summary>
    public class EnforceUser
    {
        /// <summary>
        /// Read once at construction and also used as the DLL file name when building the load
        /// path.
        /// </summary>
        private string _comName = ClientConfigrationMgr.Instance.ClientSettingMgr.DialEnforceType;

        /// <summary>
        /// 将拨号器的名称转变成新的名字
        /// </summary>
        /// <param name="preName">旧拨号器名称</param>
        public string Enforce(string preName)
        {
            string newName = preName;
            switch (_comName)
            {
                case "Enforce_JL.dll":
                    newName = EnforceJL(preName);
                    break;
                case "Enforce_NM.dll":
                    newName = EnforceNM(preName);
                    break;
            }
            return newName;
        }

        #region 内部函数

        /// <summary>
        /// 将旧拨号器名称转变成新的名字
        /// </summary>
        private string EnforceJL(string preName)
        {
            // A missing file, type or method throws into the catch block, which returns preName
            // unchanged.
            string path = ClientStaticDefine.GetExeDirectory() + @"\" + _comName;
            try
            {
                Assembly assembly = Assembly.LoadFile(path);
                Type pluginType = assembly.GetType("Enforce_JL.ccn_racerpc_jl_old_enforcedClass");
                Object plugin = assembly.CreateInstance("Enforce_JL.ccn_racerpc_jl_old_enforcedClass");
                MethodInfo mi = pluginType.GetMethod("process_user_name");
                return (string)mi.Invoke(plugin, new Object[] { preName });
            }
            catch (Exception e)
            {
                BrinovikTrace.Error(e.ToString());
                return preName;
            }
        }

        /// <summary>
        /// 将旧拨号器名称转变成新的名字
        /// </summary>
        private string EnforceNM(string preName)
        {
            string path = ClientStaticDefine.GetExeDirectory() + @"\" + _comName;
            try
            {
                Assembly assembly = Assembly.LoadFile(path);
                Type pluginType = assembly.GetType("Enforce_NM.ccnnmcryptClass");
                Object plugin = assembly.CreateInstance("Enforce_NM.ccnnmcryptClass");
                // ccn_nm_enforce_zero is called before ccn_nm_enforce_user on every call, and its
                // short result is not used afterwards.
                MethodInfo mi1 = pluginType.GetMethod("ccn_nm_enforce_zero");
                short r = (short)mi1.Invoke(plugin, null);
                MethodInfo mi = pluginType.GetMethod("ccn_nm_enforce_user");
                Object[] args = new Object[] { preName };
                return (string)mi.Invoke(plugin, args);
            }
            catch (Exception e)
            {
                BrinovikTrace.Error(e.ToString());
                return preName;
            }
        }
        #endregion
    }
}
