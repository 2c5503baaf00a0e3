/*
 * Locates the Zalvovia settings folder in three ways, each returning an empty string when nothing
 * is found. The first reads a SettingsPath value under the current user's registry key. The second
 * checks for a Settings folder under the user's application data. The third checks a fixed legacy
 * folder, returned only if it exists.
 */
using System;
using Microsoft.Win32;

namespace RelationsLink.Classes
{
    public static class ZalvoviaProductHelper
    {
        public static string GetZalvoviaProductRegKeyName()
        {
            return @"Software\Zalvovia Relations";
        }

        public static string GetZalvoviaProductLegacySettingsPath()
        {
            string strLegacySettingsPath = @"C:\Program Files (x86)\Zalvovia Relations Management\Settings";
            string strSettingsPath = "";

            if (System.IO.Directory.Exists(strLegacySettingsPath))
            {
                strSettingsPath = strLegacySettingsPath;
            }

            return strSettingsPath;
        }

        public static string GetZalvoviaProductRegistrySettingsPath()
        {
            // The key is opened read-only; a missing key gives null and therefore an empty result.
            RegistryKey SettingsKey = Registry.CurrentUser.OpenSubKey(GetZalvoviaProductRegKeyName(), false);

            string strSettingsPath = "";
            if (SettingsKey != null)
            {
                // registry key exists ... but value of "SettingsPath" doesn't exist
                try
                {
                    // Any exception while reading the value leaves the result empty, and the key
                    // is closed in either case.
                    if (SettingsKey.GetValue("SettingsPath") != null)
                    {
                        strSettingsPath = SettingsKey.GetValue("SettingsPath").ToString();
                    }
                }
                catch (Exception)
                {
                    strSettingsPath = "";
                }
                SettingsKey.Close();
            }

            return strSettingsPath;
        }

        public static string GetZalvoviaProductDefaultSettingsPath()
        {
            string userApplicationDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // For example, an application data folder of C:\Users\x\AppData\Roaming gives
            // C:\Users\x\AppData\Roaming\Zalvovia Relations\Settings, which is returned only if
            // that folder exists.
            string defaultSettingsPath = userApplicationDataPath +
                                         System.IO.Path.DirectorySeparatorChar + "Zalvovia Relations" +
                                         System.IO.Path.DirectorySeparatorChar + "Settings";
            string strSettingsPath = "";

            if (System.IO.Directory.Exists(defaultSettingsPath))
            {
                strSettingsPath = defaultSettingsPath;
            }

            return strSettingsPath;
        }
    }
}
