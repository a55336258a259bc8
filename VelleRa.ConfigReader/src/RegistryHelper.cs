using Microsoft.Win32;

using VelleRa.Base;
using System;

namespace VelleRa.ConfigReader
{
    /// <summary>
    /// Convinence for find Registry Key CLR
    /// provide some useful method to get registry value.
    /// </summary>
    public static class RegistryHelper
    {
        /// <summary>
        /// set Registery value
        /// </summary>
        /// <param name="path">Registry path</param>
        /// <param name="valueName">Registry key name</param>
        /// <param name="value">Registry key value</param>
        /// <param name="valueKind">Registry value kind</param>
        /// <param name="rkBase">Registry base key</param>
        public static void SetRegValue(RegistryKey rkBase, string path, string valueName, object value, RegistryValueKind valueKind)
        {
            // Like every helper here, failures are logged and swallowed; the caller never sees an
            // exception.
            try
            {
                // Opened writable. A missing path yields null, so nothing is written and no key is
                // created.
                using (RegistryKey rk = rkBase.OpenSubKey(path, true))
                {
                    if (rk != null)
                    {
                        rk.SetValue(valueName, value, valueKind);
                    }
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Get Registry Value
        /// </summary>
        /// <param name="path">Registry path</param>
        /// <param name="valueName">Registry key name</param>
        /// <param name="rkBase">Registry base key</param>
        /// <returns>Registry key value</returns>
        public static string GetRegValue(RegistryKey rkBase, string path, string valueName)
        {
            try
            {
                // A missing key gives an empty string, the same as any failure, so callers cannot
                // tell the two apart.
                using (RegistryKey rk = rkBase.OpenSubKey(path))
                {
                    if (rk != null)
                    {
                        // The value is turned into text with ToString, e.g. a DWORD of 1 gives
                        // "1". A missing value name makes GetValue return null, which ends in the
                        // catch and also yields an empty string.
                        return rk.GetValue(valueName).ToString();
                    }
                    return string.Empty;
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
                return string.Empty;
            }
        }

        /// <summary>
        /// GetRegValue
        /// </summary>
        /// <param name="fullValueName">value fullname(key\\name)</param>
        /// <returns>value</returns>
        public static string GetRegValue(RegistryKey rkBase, string fullValueName)
        {
            try
            {
                // Splits at the last backslash: "Software\A\B" reads value B from key Software\A.
                // No backslash, or only a leading one, returns an empty string.
                int index = fullValueName.LastIndexOf("\\");
                if (index <= 0)
                {
                    return string.Empty;
                }

                string key = fullValueName.Substring(0, index);
                string name = fullValueName.Substring(index + 1);
                return GetRegValue(rkBase, key, name);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
                return string.Empty;
            }
        }

        /// <summary>
        /// Delete Registry value
        /// </summary>
        /// <param name="path">Registry path</param>
        /// <param name="valueName">Registry key name</param>
        /// <param name="rkBase">Registry base key</param>
        public static void DelRegValue(RegistryKey rkBase, string path, string valueName)
        {
            try
            {
                using (RegistryKey rk = rkBase.OpenSubKey(path, true))
                {
                    // DeleteValue throws for a value that does not exist, so the name is checked
                    // first; ExistRegValue opens the same path again, read-only.
                    if (rk != null && ExistRegValue(rkBase, path, valueName))
                    {
                        rk.DeleteValue(valueName);
                    }
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Determine if the registry value is exist
        /// </summary>
        /// <param name="path">Registry path</param>
        /// <param name="valueName">Registry key name</param>
        /// <param name="rkBase">Registry base key</param>
        /// <returns>True or false depends on the registry value is exited</returns>
        public static bool ExistRegValue(RegistryKey rkBase, string path, string valueName)
        {
            try
            {
                using (RegistryKey rk = rkBase.OpenSubKey(path))
                {
                    // A missing key leaves rk null, so this throws and the catch returns false.
                    string[] valueNames = rk.GetValueNames();
                    foreach (string tmpValueName in valueNames)
                    {
                        // Registry names are case-insensitive, so the comparison is too.
                        if (tmpValueName.Equals(valueName, StringComparison.OrdinalIgnoreCase))
                        {
                            return true;
                        }
                    }
                    return false;
                }

            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Get all registry value name
        /// </summary>
        /// <param name="key">Registry key</param>
        /// <param name="rkBase">Registry base key</param>
        /// <returns>All value name in this key</returns>
        public static string[] GetValueNames(RegistryKey rkBase, string key)
        {
            try
            {
                using (RegistryKey rk = rkBase.OpenSubKey(key))
                {
                    // Null on a missing key or any failure; an empty array when the key has no
                    // values.
                    string[] valueNames = rk.GetValueNames();
                    return valueNames;
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Create the registry subkey
        /// If the subKey is not existed
        /// </summary>
        /// <param name="path">Registry path</param>
        /// <param name="keyName">the key name to create</param>
        /// <param name="rkBase">Registry base key</param>
        public static void AddRegKey(RegistryKey rkBase, string path, string keyName)
        {
            try
            {
                using (RegistryKey rk = rkBase.OpenSubKey(path, true))
                {
                    // Only creates under an existing path, one level deep; a subkey that already
                    // exists is left as it is.
                    if (rk != null && !ExistRegKey(rkBase, path, keyName))
                    {
                        rk.CreateSubKey(keyName, RegistryKeyPermissionCheck.Default);
                    }
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// AddRegKey
        /// </summary>
        /// <param name="fullKeyName">key fullname(key\\key) not include base key</param>
        /// <param name="rkBase">Registry base key</param>
        public static void AddRegKey(RegistryKey rkBase, string fullKeyName)
        {
            try
            {
                // E.g. "Software\A\B" creates B under Software\A. A name with no backslash, or
                // only a leading one, does nothing, so a key directly under rkBase cannot be added
                // this way.
                int index = fullKeyName.LastIndexOf("\\");
                if (index <= 0)
                {
                    return;
                }

                string key = fullKeyName.Substring(0, index);
                string name = fullKeyName.Substring(index + 1);

                AddRegKey(rkBase, key, name);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Delete the subkey of given path
        /// </summary>
        /// <param name="key">Registry path of the subkey to delete</param>
        /// <param name="rkBase">Registry base key</param>
        public static void DeleteRegKey(RegistryKey rkBase, string key)
        {
            try
            {
                // Opened only to test existence; DeleteSubKeyTree then removes the key with all
                // its subkeys and values.
                using (RegistryKey rk = rkBase.OpenSubKey(key))
                {
                    if (rk != null)
                    {
                        rkBase.DeleteSubKeyTree(key);
                    }
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Determine if the registry subkey is exist
        /// </summary>
        /// <param name="path">the key path in system</param>
        /// <param name="keyName">the subkey name</param>
        /// <param name="rkBase">Registry base key</param>
        /// <returns>True or false depends on the subkey is exited</returns>
        public static bool ExistRegKey(RegistryKey rkBase, string path, string keyName)
        {
            try
            {
                using (RegistryKey rk = rkBase.OpenSubKey(path))
                {

                    // A missing path leaves rk null, so this throws and the result is false.
                    string[] subKeyNames = rk.GetSubKeyNames();
                    foreach (string tmpSubKeyName in subKeyNames)
                    {
                        // Registry names are case-insensitive, so the comparison is too.
                        if (tmpSubKeyName.Equals(keyName, StringComparison.OrdinalIgnoreCase))
                        {
                            return true;
                        }
                    }
                    return false;

                }

            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// ExistRegKey
        /// </summary>
        /// <param name="path"> fullkey(key\\keyname) not include base key</param>
        /// <param name="rkBase">Registry base key</param>
        /// <returns></returns>
        public static bool ExistRegKey(RegistryKey rkBase, string path)
        {
            try
            {
                using (RegistryKey rk = rkBase.OpenSubKey(path))
                {
                    // Tests the whole path at once, unlike the overload that lists the subkeys
                    // under a parent.
                    return rk != null;
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Get subkey names
        /// </summary>
        /// <param name="key"></param>
        /// <param name="rkBase">Registry base key</param>
        /// <returns></returns>
        public static string[] GetSubKeyNames(RegistryKey rkBase, string key)
        {
            try
            {
                using (RegistryKey rk = rkBase.OpenSubKey(key))
                {
                    // Null on a missing key or any failure; an empty array when the key has no
                    // subkeys.
                    string[] subKeyNames = rk.GetSubKeyNames();
                    return subKeyNames;
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
                return null;
            }

        }
    }
}
