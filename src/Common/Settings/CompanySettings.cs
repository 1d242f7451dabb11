using System.Globalization;
using System.Resources;

using TelreTia.Common.BusinessObjects;

namespace TelreTia.Common.Settings
{
    /// <summary>
    /// The settings of a company.
    /// </summary>
    public class CompanySettings : GlobalizedObject
    {
        private readonly Company m_Company;

        /// <summary>
        /// The settings of a company with their texts in a culture.
        /// </summary>
        public CompanySettings(ResourceManager rm, CultureInfo ci, Company company) : base(rm, ci, "Company")
        {
            m_Company = company;
            Reset();
        }

        internal override AppSetting Setting(SettingDefinition definition)
        {
            return DBAccess.GetAppSetting(definition.SettingName, definition.Default, m_Company);
        }
    }
}
