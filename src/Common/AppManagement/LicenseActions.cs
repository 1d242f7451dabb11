namespace TelreTia.Common.AppManagement
{
    /// <summary>
    /// A licence action that the licence server granted and the Device Manager has still to be told about.
    /// </summary>
    public enum LicenseActions
    {
        /// <summary>Nothing pending.</summary>
        NONE,
        /// <summary>The licence was registered.</summary>
        Register,
        /// <summary>The licence was renewed.</summary>
        Renew
    }
}
