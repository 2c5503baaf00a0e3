/*
 * Holds the connection details that ZalvoviaApp.ConnectEvolution reads to reach an Evolution
 * company database, its common database and a branch. The properties are plain get/set wrappers
 * with no checks, so empty or null values go straight into the connection strings.
 */
namespace ZalneVo.Classes
{
    public class PastelEvoSettings
    {
        #region Fields
        private string _server;
        private string _userID;
        private string _password;
        private string _evoDB;
        private string _serialNum;
        private string _authKey;
        /// <summary>
        /// When true, the Common* values are ignored: the common connection reuses Server, UserID
        /// and Password with the database name EvolutionCommon.
        /// </summary>
        private bool _useDefaultEvoCommon;
        private string _commonServer;
        private string _commonUserId;
        private string _commonPassword;
        private string _commonDBName;
        /// <summary>
        /// Passed to the connector as the branch; after a successful connection ZalvoviaApp keeps
        /// it and reports it through EvoBranchID only when the interface type is Evolution.
        /// </summary>
        private int _branchID;
        private bool _exists;
        #endregion

        #region Properties
        /// <summary>
        /// Server, UserID and Password are joined into the company connection string in the form
        /// Server=...; User Id=...; Password=...;
        /// </summary>
        public string Server
        {
            get { return _server; }
            set { _server = value; }
        }

        public string UserID
        {
            get { return _userID; }
            set { _userID = value; }
        }

        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        public string EvolutionDB
        {
            get { return _evoDB; }
            set { _evoDB = value; }
        }

        public string Serial
        {
            get { return _serialNum; }
            set { _serialNum = value; }
        }

        public string AuthKey
        {
            get { return _authKey; }
            set { _authKey = value; }
        }

        public bool UseDefaultEvoCommon
        {
            get { return _useDefaultEvoCommon; }
            set { _useDefaultEvoCommon = value; }
        }

        public string CommonServer
        {
            get { return _commonServer;  }
            set { _commonServer = value; }
        }

        public string CommonUserID
        {
            get { return _commonUserId; }
            set { _commonUserId = value; }
        }

        public string CommonPassword
        {
            get { return _commonPassword; }
            set { _commonPassword = value; }
        }

        public string CommonDBName
        {
            get { return _commonDBName; }
            set { _commonDBName = value; }
        }

        public int BranchID
        {
            get { return _branchID; }
            set { _branchID = value; }
        }

        public bool Exists
        {
            get { return _exists; }
            set { _exists = value; }
        }
        #endregion
    }
}
