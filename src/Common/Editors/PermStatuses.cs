using TelreTia.Common.BusinessObjects;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// Permission constants of EDLibrary.GetPermission.
    /// </summary>
    public static class PermStatuses
    {
        /// <summary>No permission.</summary>
        public const Permissions NONE = Permissions.Nothing;
    }
}
