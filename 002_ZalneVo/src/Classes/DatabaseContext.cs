namespace ZalneVo.Classes
{
    #region Using
    using System;
    using System.Data;
    using System.Data.Common;
    using System.Data.OleDb;
    #endregion

    /// <summary>
    /// Provides a single instance of a database connection to be used throughout the application.  It also contains methods to open and close 
    /// the connection, aswell as some helper methods for prepareing commands and executing queries.
    /// </summary>
    public static class DatabaseContext
    {
        #region Methods
        /// <summary>
        /// Generates a connection string for an access DB.
        /// </summary>
        /// <param name="dbPath">The path to the database.</param>
        /// <returns>The connection string for the access DB.</returns>
        private static string GenerateAccessConnString(string dbPath)
        {
            // The path is placed inside single quotes with no escaping, so a path containing a
            // quote breaks the connection string.
            return @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source='" + dbPath + @"';Persist Security Info=True;Jet OLEDB:Database Password=YOUR_DATABASE_PASSWORD";
        }

        /// <summary>
        /// Opens the database connection if it isn't already open.
        /// </summary>
        private static void OpenConnection()
        {
            // Checks only for Open; a connection in any other non-Open state still gets Open
            // called on it.
            if (_connection.State != ConnectionState.Open)
                _connection.Open();
        }

        /// <summary>
        /// Closes the database connection if it isn't already closed.
        /// </summary>
        private static void CloseConnection()
        {
            if (_connection.State != ConnectionState.Closed)
                _connection.Close();
        }

        /// <summary>
        /// Prepare a command to be executed.
        /// </summary>
        /// <param name="cmdText">The query to execute.</param>
        /// <param name="parameters">Parameters used in the cmdText.</param>
        /// <returns>The prepared command.</returns>
        private static OleDbCommand PrepareCommand(string cmdText, Parameters parameters)
        {
            // The command is tied to the one shared connection, so it must run while that
            // connection is open.
            OleDbCommand command = _connection.CreateCommand();
            command.CommandText = cmdText;

            if (parameters != null)
            {
                foreach (Parameter parameter in parameters)
                {
                    DbParameter dbParameter = command.CreateParameter();
                    dbParameter.ParameterName = parameter.Name;
                    dbParameter.Value = parameter.Value;
                    dbParameter.Direction = parameter.Direction;
                    dbParameter.DbType = parameter.Type;

                    // A size of 0 means "not set" and leaves the provider's default size in place.
                    if (parameter.Size != 0)
                        dbParameter.Size = parameter.Size;

                    command.Parameters.Add(dbParameter);
                }
            }

            return command;
        }

        /// <summary>
        /// Initializes the connection by setting the connection string then assigns it to the connection.
        /// </summary>
        public static void Initialize()
        {
            // For SQL Server, AppDBPath already holds the full OLE DB connection string and is
            // used as it is.
            string connString = "";

            if(ZalvoviaApp.AppDBType == DatabaseType.Access)
                connString = GenerateAccessConnString(ZalvoviaApp.AppDBPath);
            else 
                connString = ZalvoviaApp.AppDBPath;

            // Must run after ZalvoviaApp settings are fetched; every other member uses _connection
            // and throws if this has not run.
            _connection = new OleDbConnection(connString);
        }

        /// <summary>
        /// Only OleDbException is caught and recorded in LastError; other exceptions propagate to
        /// the caller.
        /// </summary>
        public static bool TestConnection()
        {
            try
            {
                _connection.Open();
                _connection.Close();
                return true;
            }
            catch (OleDbException ex)
            {
                _lastError = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Executes a query against the database and returns the result in a datatable.
        /// </summary>
        /// <param name="query">The query to execute.</param>
        /// <param name="parameters">The parameters used in the query.</param>
        /// <returns>The results of the query in a datatable.</returns>
        public static DataTable ExecuteQueryDT(string query, Parameters parameters = null)
        {
            try
            {
                // Each call opens the shared connection and closes it again in finally, so no
                // connection stays open between queries.
                OpenConnection();
                OleDbCommand cmd = PrepareCommand(query, parameters);
                DataTable dt = new DataTable();
                OleDbDataAdapter dataAdapter = new OleDbDataAdapter(cmd);
                dataAdapter.Fill(dt);
                return dt;
            }
            catch (Exception ex)
            {
                _lastError = "Error occurred while communicating with database: " + ex.Message;
                // The original exception is re-thrown as a plain Exception carrying only its
                // message, so its type and stack trace are lost.
                throw new Exception(_lastError);
            }
            finally
            {
                CloseConnection();
            }
        }

        /// <summary>
        /// Executes a query against the database and returns no result. (an insert, update or delete)
        /// </summary>
        /// <param name="query">The query to execute.</param>
        /// <param name="parameters">The parameters used in the query.</param>
        public static int ExecuteNonQuery(string query, Parameters parameters = null)
        {
            try
            {
                OpenConnection();

                var cmd = PrepareCommand(query, parameters);
                // Returns the provider's count of affected rows.
                return cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                _lastError = "Error occurred while communicating with database: " + ex.Message;
                throw new Exception(_lastError);
            }
            finally
            {
                CloseConnection();
            }
        }
        #endregion

        #region Fields
        /// <summary>
        /// One static connection is shared by every caller, so concurrent use from several threads
        /// shares the same object.
        /// </summary>
        private static OleDbConnection _connection;
        private static string _lastError;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the last error that occured.
        /// </summary>
        public static string LastError
        {
            get { return _lastError; }
        }

        /// <summary>
        /// Gets the connection string of the current connection.
        /// </summary>
        public static string CurrentConnectionString
        {
            // Throws if Initialize has not run.
            get { return _connection.ConnectionString; }
        }

        /// <summary>
        /// Gets a value indicating whether the connection is open or not.
        /// </summary>
        public static bool ConnectionOpen
        {
            get { return _connection.State == ConnectionState.Open; }
        }
        #endregion
    }
}
