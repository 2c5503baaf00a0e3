/*
 * Reads, writes and deletes named string values under one registry key, built from a root name, a
 * subkey and a key name.
 */
using Microsoft.Win32;

namespace PelvaLor
{
    internal class RegistryProvider
    {
        private string _key;
        private string _baseKey = "";
        private string _subKey = "";

        public RegistryProvider(string bKey, string sKey, string key)
        {
            _baseKey = bKey;
            _subKey = sKey;
            _key = key;
        }

        internal string ReadValue(string vName)
        {
            string path = _baseKey + "\\" + _subKey + "\\" + _key;
            // With a null default, both a missing key and a missing value return null.
            string retVal = (string)Registry.GetValue(path, vName, null);
            return retVal;
        }

        internal void WriteValue(string vName, string vValue)
        {
            string path = _baseKey + "\\" + _subKey + "\\" + _key;
            // SetValue creates the key if it does not exist yet.
            Registry.SetValue(path, vName, vValue);
        }


        internal void DeleteValue(string vName)
        {
            // Always opens the key under HKEY_CURRENT_USER, whatever _baseKey holds. If the key or
            // value is missing, nothing is deleted and no error is raised.
            RegistryKey hKey = Registry.CurrentUser.OpenSubKey(_subKey + @"\" + _key, true);
            if (hKey != null)
            {
                if (hKey.GetValue(vName) != null)
                {
                    hKey.DeleteValue(vName);
                }
            }
        }

    }
}
