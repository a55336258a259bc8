using System;
using Microsoft.Win32;

using VelleRa.Base;

namespace VelleRa.Common
{
    /// <summary>
    /// Reads and writes string values of the registry. A value that is missing or cannot be read
    /// gives null; failures are logged.
    /// </summary>
    public static class RegistryUtil
    {
        /// <summary>
        /// A value under root\subKey.
        /// </summary>
        public static string GetStringValue(RegistryKey root, string subKey, string valueName)
        {
            try
            {
                using (RegistryKey key = root.OpenSubKey(subKey))
                {
                    if (key == null)
                    {
                        return null;
                    }
                    object value = key.GetValue(valueName);
                    return value == null ? null : value.ToString();
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Info(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// A value under a full key name such as "HKEY_CURRENT_USER\Software\...".
        /// </summary>
        public static string GetStringValue(string keyName, string valueName)
        {
            try
            {
                object value = Registry.GetValue(keyName.TrimEnd('\\'), valueName, null);
                return value == null ? null : value.ToString();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Info(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Writes a string value under a full key name, creating the key.
        /// </summary>
        public static void SetStringValue(string keyName, string valueName, string value)
        {
            try
            {
                Registry.SetValue(keyName.TrimEnd('\\'), valueName, value ?? string.Empty, RegistryValueKind.String);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
    }
}
