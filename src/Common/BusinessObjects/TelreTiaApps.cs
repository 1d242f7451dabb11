namespace TelreTia.Common.BusinessObjects
{
    /// <summary>
    /// The TelreTia programs that use the business objects.
    /// </summary>
    public enum TelreTiaApps
    {
        /// <summary>The weighing system.</summary>
        TelreTia
    }
}
