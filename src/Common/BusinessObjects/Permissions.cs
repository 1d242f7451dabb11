namespace TelreTia.Common.BusinessObjects
{
    /// <summary>
    /// What a profile may do with an editor.
    /// </summary>
    public enum Permissions
    {
        /// <summary>Not granted.</summary>
        Nothing = 0,
        /// <summary>Not granted.</summary>
        AccessDenied = Nothing,
        /// <summary>May look.</summary>
        ReadOnly = 1,
        /// <summary>May change.</summary>
        Modify = 2,
        /// <summary>May do everything.</summary>
        FullControl = 3,
        /// <summary>Granted (for actions).</summary>
        Allow = FullControl,
        /// <summary>Granted (for actions).</summary>
        Allowed = FullControl
    }
}
