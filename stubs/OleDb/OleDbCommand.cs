// Stand-in for System.Data.OleDb's OleDbCommand and OleDbDataAdapter (see OleDbConnection.cs).
// OLE DB binds "?" by position; Mono.Data.Sqlite binds parameters to "?" in the order they were
// added, whatever their names, so commands pass through unchanged.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    internal sealed class OleDbCommand
    {
        internal readonly SqliteCommand Command;

        internal OleDbCommand(SqliteCommand command)
        {
            Command = command;
        }

        public string CommandText
        {
            get { return Command.CommandText; }
            set { Command.CommandText = value; }
        }

        public DbParameterCollection Parameters
        {
            get { return Command.Parameters; }
        }

        public DbParameter CreateParameter()
        {
            return Command.CreateParameter();
        }

        public int ExecuteNonQuery()
        {
            return Command.ExecuteNonQuery();
        }
    }

    internal sealed class OleDbDataAdapter
    {
        private readonly OleDbCommand _selectCommand;

        public OleDbDataAdapter(OleDbCommand selectCommand)
        {
            _selectCommand = selectCommand;
        }

        public int Fill(DataTable dataTable)
        {
            return new SqliteDataAdapter(_selectCommand.Command).Fill(dataTable);
        }
    }
}
