namespace TelreTia.Common.AppManagement
{
    /// <summary>
    /// Which events are logged into the database (setting LogType).
    /// </summary>
    public enum LogType
    {
        /// <summary>No events.</summary>
        None,
        /// <summary>Errors only.</summary>
        Errors,
        /// <summary>Every event.</summary>
        All
    }
}
