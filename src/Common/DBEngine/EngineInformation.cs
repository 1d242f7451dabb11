namespace TelreTia.Common.DBEngine
{
    /// <summary>
    /// Where the data engine sends its SQL: the connection in use and, in web-service mode, the address of the web services.
    /// </summary>
    public class EngineInformation
    {
        /// <summary>
        /// Name of the connection in use.
        /// </summary>
        public string ConnectionName { get; set; }

        /// <summary>
        /// Address of the TelreTia web services; when set, SQL goes through them instead of straight to SQL Server.
        /// </summary>
        public string WebServiceAddress { get; set; }
    }
}
