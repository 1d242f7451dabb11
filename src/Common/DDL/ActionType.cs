namespace TelreTia.Common.DDL
{
    /// <summary>
    /// What a validated database needs.
    /// </summary>
    public enum ActionType
    {
        /// <summary>The database matches the structure.</summary>
        None,
        /// <summary>The database is newer than the structure: the application needs to be updated.</summary>
        Update
    }
}
