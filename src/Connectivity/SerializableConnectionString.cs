namespace TelreTia.Connectivity
{
    /// <summary>
    /// A connection string as the Connectivity web service exchanges it (the connection string encrypted).
    /// </summary>
    public class SerializableConnectionString
    {
        /// <summary>Name of the connection.</summary>
        public string Name { get; set; }

        /// <summary>The encrypted connection string.</summary>
        public string ConnectionString { get; set; }

        /// <summary>The ADO.NET provider (System.Data.SqlClient).</summary>
        public string ProviderName { get; set; }
    }
}
