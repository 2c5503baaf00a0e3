/*
 * Wraps one OLE DB connection to a Zalvovia database, which Initialize builds from a data set's
 * path either as a Jet file path or as a full connection string. Every query opens the connection,
 * runs a command built from positional parameters, and closes the connection again in a finally
 * block, so no connection stays open between calls. Failures are stored in LastError and rethrown
 * as a plain Exception with a fixed prefix. Initialize must run before any other member, because
 * they all use the connection it creates.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using RelationsLink.Models;

namespace RelationsLink.Classes
{
    public class ZalvoviaDBContext
    {
        private OleDbConnection _connection;
        private string _lastError;


        /// <summary>
        /// Builds a Jet 4.0 connection string around an Access file path. The path is wrapped in
        /// single quotes so that spaces in it are kept.
        /// </summary>
        private string GenerateAccessConnString(string dbPath)
        {
            return "Provider=Microsoft.Jet.OLEDB.4.0;Data Source='" + dbPath +
                      "';Persist Security Info=True;Jet OLEDB:Database Password=YOUR_DB_PASSWORD";
        }

        /// <summary>
        /// Opens the connection only when it is not already open, because calling Open on an open
        /// OleDbConnection throws.
        /// </summary>
        private void OpenConnection()
        {

            if (_connection.State != ConnectionState.Open)
            {
                _connection.Open();
            }
        }

        private void CloseConnection()
        {
            if (_connection.State != ConnectionState.Closed)
            {
                _connection.Close();
            }
        }

        /// <summary>
        /// Copies each ZalvoviaDBParameter into a provider parameter in collection order. OLE DB
        /// binds parameters to the ? markers by position, not by name. A Size of 0 leaves the
        /// provider's default size in place.
        /// </summary>
        private OleDbCommand PrepareCommand(string cmdText, ZalvoviaDBParameters parameters)
        {
            OleDbCommand cmd = _connection.CreateCommand();
            cmd.CommandText = cmdText;

            if (parameters != null)
            {
                foreach (ZalvoviaDBParameter item in parameters)
                {
                    DbParameter param = cmd.CreateParameter();
                    param.ParameterName = item.Name;
                    param.Value = item.Value;
                    param.Direction = item.Direction;
                    param.DbType = item.Type;
                    if (item.Size != 0)
                        param.Size = item.Size;
                    cmd.Parameters.Add(param);
                }
            }
            return cmd;
        }

        public void Initialize(ZalvoviaDataSet zalvoviaDataSet)
        {
            string connectionString = "";

            // An Access type turns the path into a Jet connection string, while an MSSQL type uses
            // the path itself as the whole connection string.
            switch (zalvoviaDataSet.ZalvoviaDatabaseType)
            {
                case EnumZalvoviaDatabaseType.Access:
                    connectionString = GenerateAccessConnString(zalvoviaDataSet.ZalvoviaPath);
                    break;
                case EnumZalvoviaDatabaseType.MSSQL:
                    connectionString = zalvoviaDataSet.ZalvoviaPath;
                    break;
            }

            _connection = new OleDbConnection(connectionString);
        }

        /// <summary>
        /// Only OleDbException is caught, which sets LastError and returns false; any other
        /// exception propagates to the caller.
        /// </summary>
        public bool TestConnection()
        {
            try
            {
                _connection.Open();
                _connection.Close();
                return true;
            }
            catch (OleDbException e)
            {
                _lastError = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Fills a new DataTable through an adapter that runs on the connection opened just before.
        /// The finally block closes the connection whether the fill succeeds or throws.
        /// </summary>
        public DataTable ExecuteQueryDT(string query, ZalvoviaDBParameters parameters = null)
        {
            try
            {
                OpenConnection();
                OleDbCommand cmd = this.PrepareCommand(query, parameters);
                DataTable dt = new DataTable();
                OleDbDataAdapter da = new OleDbDataAdapter(cmd);
                da.Fill(dt);
                return dt;
            }
            catch (Exception e)
            {
                this._lastError = "Error occurred while communicating with Zalvovia database: " + e.Message;
                throw new Exception(this._lastError);
            }
            finally
            {
                CloseConnection();
            }
        }

        public int ExecuteNonQuery(string query, ZalvoviaDBParameters parameters = null)
        {
            try
            {
                this.OpenConnection();
                OleDbCommand cmd = this.PrepareCommand(query, parameters);
                return cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                this._lastError = "Error occurred while communicating with Zalvovia database: " + e.Message;
                throw new Exception(this._lastError);
            }
            finally
            {
                this.CloseConnection();
            }
        }

        public string LastError
        {
            get { return _lastError; }
        }

        public string CurrentConnectionString
        {
            get { return _connection.ConnectionString; }
        }

        public bool ConnectionOpen
        {
            get { return (_connection.State == System.Data.ConnectionState.Open); }
        }
    }
}
