namespace ZalneVo.Classes
{
    using AlreRia;
    using ZalneVo.Data_Layer;
    using System;
    using System.Linq;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Contains properties and methods to store and retrieve data from the registry.
    /// </summary>
    public static class ZalvoviaApp
    {
        #region Static Fields
        /// <summary>
        /// All settings are read from HKEY_CURRENT_USER, so they are per Windows user.
        /// </summary>
        private static RegistryParser _reg = new RegistryParser(RegMainKey.CURRENT_USER);
        private static string _dbPath = "";
        private static string _pastelPath = "";
        private static string _subKey = "";
        private const string _winCurrVersion = "Software\\Microsoft\\Windows\\CurrentVersion";
        private const string _alreRiaAuthKey = "YOUR_SDK_AUTH_KEY";
        private const string _evoSerial = "YOUR_EVOLUTION_SERIAL";
        private const string _evoAuth = "YOUR_EVOLUTION_AUTH_CODE";
        private static ZalvoviaApplication _application;
        private static TPInterfaceType _tpInterfaceType;
        private static DatabaseType _dbType;
        private static int _evoBranchID = 0;
        private static bool _isValid = false;
        #endregion

        #region Methods
        /// <summary>
        /// Fetch the applications values from the registry.
        /// </summary>
        public static void FetchApplicationValues()
        {
            // Order matters: the app ID decides the subkey, the subkey decides the interface type,
            // and the interface type decides whether PastelPath is read.
            GetActiveApp();
            GetDBSettings();
            ValidateAuth();
        }

        /// <summary>
        /// Set the application vlaues (used on login window to test connection with other values).
        /// </summary>
        /// <param name="appID">Zalvovia application ID.</param>
        /// <param name="path">Path to database or server.</param>
        /// <param name="pastelPath">Path to pastel data file.</param>
        public static void SetApplicationValues(int appID, string path, string pastelPath)
        {
            // An appID of 0 or an empty path falls back to the registry values.
            GetActiveApp(appID);
            GetDBSettings(path, pastelPath);
            ValidateAuth();
        }

        /// <summary>
        /// Returns an empty string on success or an error message. The branch ID is stored only
        /// when the connection succeeds.
        /// </summary>
        public static string ConnectEvolution()
        {
            PastelEvolutionConnector _connector;

            string errorM = "";
            string evoConnString = "";
            string commonConnString = "";
            string evoDB = "";
            string commonDB = "";

            var settingsProvider = new PastelEvoSettingsProvider();
            PastelEvoSettings settings = settingsProvider.GetCurrentDBEvoSettings();
            if (settings != null)
            {
                //Gets all the needed values
                evoDB = settings.EvolutionDB;
                evoConnString = "Server=" + settings.Server + "; User Id=" + settings.UserID + "; Password=" + settings.Password + "; ";
                if (settings.UseDefaultEvoCommon)
                {
                    // With the default common database, the common connection reuses the company
                    // server credentials.
                    commonDB = "EvolutionCommon";
                    commonConnString = evoConnString;
                }
                else
                {
                    commonDB = settings.CommonDBName;
                    commonConnString = "Server=" + settings.CommonServer + "; User Id=" + settings.CommonUserID + "; Password=" + settings.CommonPassword + "; ";
                }

                //Creates the connector
                _connector = new PastelEvolutionConnector();

                //Sets the connector values
                _connector.CompanyConnString = evoConnString;
                _connector.CompanyDBName = evoDB;
                _connector.EvoCommonConnString = commonConnString;
                _connector.EvoCommonDBName = commonDB;

                //Sets the branch settings.
                _connector.SetEvoBranch = true;
                _connector.BranchID = settings.BranchID;

                // Later steps depend on an empty error string meaning success.
                errorM = _connector.ConnectPastelEvolution(_evoSerial, _evoAuth);
                if (errorM == "")
                {
                    //The SDK requires this method to be called after all the relevant properties are set. It is used for logging online usage.
                    _connector.ConnectEvvaTixEVO();
                    _evoBranchID = settings.BranchID;
                }

                _connector = null;
            }
            else
            {
                errorM = "No Evolution connection settings found.";
            }

            return errorM;
        }

        /// <summary>
        /// An ID of 0 means it is read from the registry. A missing value gives an empty string,
        /// which parses to 0, an unrecognised application.
        /// </summary>
        private static void GetActiveApp(int activeApp = 0)
        {
            if(activeApp == 0)
                activeApp = TryParseHelper.TryParseInt(_reg.GetKeyValue(_winCurrVersion, "ZalvoviaOIActiveApp"));

            GetAppValues(activeApp);
            GetTPInterface();
        }

        private static void GetAppValues(int activeApp)
        {
            // The integer is cast without a check; an ID outside 1 to 6 produces an unnamed enum
            // value.
            _application = (ZalvoviaApplication)activeApp;
            _subKey = GetSubKeyName();
        }

        private static string GetSubKeyName()
        {
            // An unrecognised application gives the bare "Software\" subkey.
            string keyName = "Software\\";
            switch (_application)
            {
                case ZalvoviaApplication.Property: keyName += "Zalvovia Property Management"; break;
                case ZalvoviaApplication.Contract: keyName += "Zalvovia Contract Management"; break;
                case ZalvoviaApplication.Storage: keyName += "Zalvovia Self Storage"; break;
                case ZalvoviaApplication.Vehicle: keyName += "Zalvovia Vehicle Hire"; break;
                case ZalvoviaApplication.Equipment: keyName += "Zalvovia Equipment Hire"; break;
                case ZalvoviaApplication.Hospitality: keyName += "Zalvovia Hospitality"; break;
            }
            return keyName;
        }

        private static void GetTPInterface()
        {
            // Anything other than the three recognised strings, including a missing value, falls
            // back to Zalvovia.
            string intfString = _reg.GetKeyValue(_subKey, "Third Party Interface");
            switch (intfString)
            {
                case "Zalvovia": _tpInterfaceType = TPInterfaceType.Zalvovia; break;
                case "Pastel": _tpInterfaceType = TPInterfaceType.Pastel; break;
                case "PastelEVO": _tpInterfaceType = TPInterfaceType.Evolution; break;
                default: _tpInterfaceType = TPInterfaceType.Zalvovia; break;
            }
        }

        private static void GetDBSettings(string path = "", string pastelPath = "")
        {
            if (path == "")
                _dbPath = _reg.GetKeyValue(_subKey, "Path");
            else
                _dbPath = path;

            // The Pastel path is kept only for the Pastel interface and is cleared for every other
            // interface.
            if (_tpInterfaceType == TPInterfaceType.Pastel)
            {
                if (pastelPath == "")
                    _pastelPath = _reg.GetKeyValue(_subKey, "PastelPath");
                else
                    _pastelPath = pastelPath;
            }
            else
                _pastelPath = "";

            SetDBSettings();
        }

        private static void SetDBSettings()
        {
            // The check is case sensitive: any path containing "SQL" counts as SQL Server,
            // everything else as Access.
            if (_dbPath.Contains("SQL"))
                _dbType = DatabaseType.MSSQL;
            else
                _dbType = DatabaseType.Access;
        }

        private static void ValidateAuth()
        {
            string lastAuth = _reg.GetKeyValue(_subKey, "LastAuth");
            // LastAuth is expected as MMYY, for example "0324" for March 2024. Any other length
            // leaves _isValid unchanged.
            if (lastAuth.Length == 4)
            {
                short month, year;

                // A failed parse leaves 0; a month of 0 then makes the DateTime constructor throw.
                Int16.TryParse(lastAuth.Substring(0, 2), out month);
                Int16.TryParse(lastAuth.Substring(2, 2), out year);

                // The two-digit year is expanded by the current culture's calendar cut-off rule.
                int fullYear = System.Threading.Thread.CurrentThread.CurrentCulture.Calendar.ToFourDigitYear((int)year);
                DateTime authDate = new DateTime(fullYear, (int)month, 1);

                DateTime currMonth = DateTime.Now;
                DateTime cutOffMonth = new DateTime(currMonth.Year, currMonth.Month, 1);
                DateTime prevCutOff = cutOffMonth.AddMonths(-1);

                // The authorisation is valid from the previous month onward. For example, in May,
                // an auth date in April or later passes.
                if (authDate >= prevCutOff)
                   _isValid = true;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the zalvovia application currently in use.
        /// </summary>
        public static ZalvoviaApplication Application
        {
            get { return _application; }
        }

        /// <summary>
        /// Gets the application sub key used by the application.
        /// </summary>
        public static string AppSubKey
        {
            // Rebuilt on every access from the current application rather than read from _subKey.
            get { return GetSubKeyName(); }
        }

        public static DatabaseType AppDBType
        {
            get { return _dbType; }
        }

        /// <summary>
        /// Gets the path to the database or server depending on configuration.
        /// </summary>
        public static string AppDBPath
        {
            get { return _dbPath; }
        }

        /// <summary>
        /// Gets the path to the pastel file.
        /// </summary>
        public static string AppPastelPath
        {
            get { return _pastelPath; }
        }

        /// <summary>
        /// Gets the interface type used by the application.
        /// </summary>
        public static TPInterfaceType InterfaceType
        {
            get { return _tpInterfaceType; }
        }

        public static bool ValidAuth
        {
            get { return _isValid; }
        }

        public static string AlreRiaAuthKey
        {
            get { return _alreRiaAuthKey; }
        }

        public static int EvoBranchID
        {
            get 
            {
                // Outside Evolution mode the branch is reported as 0, whatever was stored.
                if (_tpInterfaceType == TPInterfaceType.Evolution)
                    return _evoBranchID;
                else
                    return 0;
            }
        }
        #endregion
    }
}
