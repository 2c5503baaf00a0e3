// Stand-in for System.Data.OleDb's OleDbException (see OleDbConnection.cs): what Open throws when
// the database can't be opened.
using System.Runtime.InteropServices;

namespace System.Data.OleDb
{
    internal sealed class OleDbException : ExternalException
    {
        internal OleDbException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
