using System.Globalization;
using System.Resources;

using TelreTia.Common.BusinessObjects;

namespace TelreTia.Common.Settings
{
    /// <summary>
    /// The settings of a machine (printers, templates and the card terminal of this computer).
    /// </summary>
    public class MachineSettings : GlobalizedObject
    {
        private readonly string m_MachineName;

        /// <summary>
        /// The settings of a machine with their texts in a culture.
        /// </summary>
        public MachineSettings(ResourceManager rm, CultureInfo ci, string machineName) : base(rm, ci, "Machine")
        {
            m_MachineName = machineName;
            Reset();
        }

        internal override AppSetting Setting(SettingDefinition definition)
        {
            return DBAccess.GetAppSetting(definition.SettingName, definition.Default, null, null, null, m_MachineName);
        }
    }
}
