namespace TelreTia.Common.Editors
{
    /// <summary>
    /// The TelreTia programs that use the editors.
    /// </summary>
    public enum TelreTiaApplications
    {
        /// <summary>The weighing system.</summary>
        TelreTia,
        /// <summary>The retail program.</summary>
        Retail
    }
}
