using TelreTia.Common.DBEngine;

namespace TelreTia.Common.BusinessObjects
{
    /// <summary>
    /// Data access of the business objects.
    /// </summary>
    public static class DBAccess
    {
        /// <summary>
        /// Connection string of the SQL Server database.
        /// </summary>
        public static string ConnectionString { get; set; }

        /// <summary>
        /// Address of the web services when the data goes through them.
        /// </summary>
        public static string WebServiceAddrress
        {
            get { return Engine.EngineInformation.WebServiceAddress; }
        }
    }
}
