using System.Globalization;
using System.Resources;

namespace TelreTia.Common.Settings
{
    /// <summary>
    /// The application-wide settings (with the database and Device Manager log settings).
    /// </summary>
    public class ApplicationSettings : GlobalizedObject
    {
        /// <summary>
        /// The application settings with their texts in a culture.
        /// </summary>
        public ApplicationSettings(ResourceManager rm, CultureInfo ci) : base(rm, ci, "Application", "Database", "DeviceManager")
        {
            Reset();
        }
    }
}
