namespace TelreTia.Common.Settings
{
    /// <summary>
    /// The groups of settings of the Settings window, by scope.
    /// </summary>
    public enum SettingsGroups
    {
        /// <summary>Application-wide settings.</summary>
        Application,
        /// <summary>Settings of the current company.</summary>
        Company,
        /// <summary>Settings of the current department.</summary>
        Department,
        /// <summary>Settings of the user.</summary>
        User,
        /// <summary>Settings of this machine.</summary>
        Machine
    }
}
