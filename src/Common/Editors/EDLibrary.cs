using TelreTia.Common.BusinessObjects;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// The state and services the editors and windows of the program share.
    /// </summary>
    public static class EDLibrary
    {
        #region - Current objects -

        /// <summary>The user logged in.</summary>
        public static User CurrentUser { get; set; }

        #endregion
    }
}
