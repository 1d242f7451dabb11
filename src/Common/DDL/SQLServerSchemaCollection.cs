namespace TelreTia.Common.DDL
{
    /// <summary>
    /// Schema collections of a SQL server that DatabaseManager.GetDatabaseSchema reads.
    /// </summary>
    public enum SQLServerSchemaCollection
    {
        /// <summary>The databases of the server (column database_name).</summary>
        Databases
    }
}
