// Stand-in for System.Data.OleDb, which Mono does not implement: the Windows OLE DB providers
// (Jet for Access, SQL Server's) can't be had here. Only the members that the parts call, handing
// the work on to SQLite through Mono.Data.Sqlite: the connection string's Data Source is opened as
// the SQLite database file, for Access and SQL Server strings alike, and a missing file makes Open
// throw OleDbException. System.Data already declares these types, so the files are compiled into
// the parts that use them, as internal types.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    internal sealed class OleDbConnection
    {
        private readonly string _connectionString;
        private readonly SqliteConnection _connection;

        public OleDbConnection(string connectionString)
        {
            _connectionString = connectionString;
            DbConnectionStringBuilder oleDb = new DbConnectionStringBuilder { ConnectionString = connectionString };
            object dataSource;
            oleDb.TryGetValue("Data Source", out dataSource);
            SqliteConnectionStringBuilder sqlite = new SqliteConnectionStringBuilder
            {
                DataSource = Convert.ToString(dataSource),
                FailIfMissing = true
            };
            _connection = new SqliteConnection(sqlite.ConnectionString);
        }

        public string ConnectionString
        {
            get { return _connectionString; }
        }

        public ConnectionState State
        {
            get { return _connection.State; }
        }

        public void Open()
        {
            try
            {
                _connection.Open();
            }
            catch (Exception e)
            {
                throw new OleDbException(e.Message, e);
            }
        }

        public void Close()
        {
            _connection.Close();
        }

        public OleDbCommand CreateCommand()
        {
            return new OleDbCommand(_connection.CreateCommand());
        }
    }
}
