namespace ZalneVo.Classes
{
    #region Using
    using System.Linq;
    using Microsoft.Win32;
    #endregion

    /// <summary>
    /// Contains methods used to retrieve information from the windows registry.
    /// </summary>
    public class RegistryParser
    {
        #region Fields
        private RegistryKey _key;
        private bool _error = false;
        #endregion

        #region Constructors
        /// <summary>
        /// Creates a registry parser object for a MAIN APP KEY.
        /// </summary>
        /// <param name="key">The key to open.</param>
        public RegistryParser(RegMainKey key)
        {
            SetMainKey(key);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Sets the _key property depending on the app key passed through the constructor.
        /// </summary>
        /// <param name="key">App key to search.</param>
        private void SetMainKey(RegMainKey key)
        {
            switch (key)
            {
                case RegMainKey.CLASSES_ROOT:
                    _key = Registry.ClassesRoot; break;
                case RegMainKey.CURRENT_USER:
                    _key = Registry.CurrentUser; break;
                case RegMainKey.LOCAL_MACHINE:
                    _key = Registry.LocalMachine; break;
                case RegMainKey.USERS:
                    _key = Registry.Users; break;
                case RegMainKey.CURRENT_CONFIG:
                    _key = Registry.CurrentConfig; break;
            }
        }

        /// <summary>
        /// Gets the value for the passed in name parameter.
        /// </summary>
        /// <param name="subKey">The subkey to get the value from.</param>
        /// <param name="name">The name to search for.</param>
        /// <returns>Returns the value of the name value pair.</returns>
        public string GetKeyValue(string subKey, string name)
        {
            // A missing subkey gives an empty string; the opened key is closed after the read.
            RegistryKey key = _key.OpenSubKey(subKey);

            string value = "";
            if (key != null)
            {
                try
                {
                    // A missing value makes GetValue return null; ToString then throws, and the
                    // error is caught and recorded.
                    value = key.GetValue(name).ToString();
                }
                catch
                {
                    // The error flag is never reset, so it shows whether any earlier read failed.
                    _error = true;
                    value = "";
                }
                key.Close();
            }

            return value;
        }

        /// <summary>
        /// Sets the value for the name in registry.
        /// </summary>
        /// <param name="subKey">The subkey the name resides on.</param>
        /// <param name="name">The name to set the value on.</param>
        /// <param name="value">The value to set.</param>
        public void SetKeyValue(string subKey, string name, string value)
        {
            // The key is opened writable. A missing subkey means the value is silently not
            // written.
            using (RegistryKey key = _key.OpenSubKey(subKey, true))
            {
                if (key != null)
                    key.SetValue(name, value);
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets a value indicating if an error occured on retrieving the registry value.
        /// </summary>
        public bool Error
        {
            get { return _error; }
        }
        #endregion
    }
}
