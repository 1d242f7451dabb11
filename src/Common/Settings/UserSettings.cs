using System.Globalization;
using System.Resources;

using TelreTia.Common.BusinessObjects;

namespace TelreTia.Common.Settings
{
    /// <summary>
    /// The settings of a user.
    /// </summary>
    public class UserSettings : GlobalizedObject
    {
        private readonly User m_User;

        /// <summary>
        /// The settings of a user with their texts in a culture.
        /// </summary>
        public UserSettings(ResourceManager rm, CultureInfo ci, User user) : base(rm, ci, "User")
        {
            m_User = user;
            Reset();
        }

        internal override AppSetting Setting(SettingDefinition definition)
        {
            return DBAccess.GetAppSetting(definition.SettingName, definition.Default, null, null, m_User);
        }
    }
}
