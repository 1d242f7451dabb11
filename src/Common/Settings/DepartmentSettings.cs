using System;
using System.Globalization;
using System.Resources;

using TelreTia.Common.BusinessObjects;

namespace TelreTia.Common.Settings
{
    /// <summary>
    /// The settings of a department; its business type, special type and export type are columns of the department.
    /// </summary>
    public class DepartmentSettings : GlobalizedObject
    {
        private readonly Department m_Department;

        /// <summary>
        /// The settings of a department with their texts in a culture.
        /// </summary>
        public DepartmentSettings(ResourceManager rm, CultureInfo ci, Department department) : base(rm, ci, "Department")
        {
            m_Department = department;
            Reset();
        }

        internal override AppSetting Setting(SettingDefinition definition)
        {
            return DBAccess.GetAppSetting(definition.SettingName, definition.Default, null, m_Department);
        }

        internal override object Load(SettingDefinition definition)
        {
            if (definition.Kind != 'x')
                return base.Load(definition);
            if (definition.Type == typeof(string))
                return m_Department.GetString(definition.SettingName) ?? string.Empty;
            return Enum.ToObject(definition.Type, m_Department.GetInt(definition.SettingName));
        }

        internal override void Store(SettingDefinition definition, object value)
        {
            if (definition.Kind != 'x')
            {
                base.Store(definition, value);
                return;
            }
            m_Department[definition.SettingName] = value;
            m_Department.Write();
        }
    }
}
