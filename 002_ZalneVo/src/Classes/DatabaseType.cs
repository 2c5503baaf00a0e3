namespace ZalneVo.Classes
{
    /// <summary>
    /// Enumerates the two types of databases used in this application.
    /// </summary>
    public enum DatabaseType
    {
        /// <summary>
        /// Chosen by whether the path contains "SQL".
        /// </summary>
        Access,
        MSSQL
    }
}
