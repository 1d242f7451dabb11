/*
 * Describes one setting of a GlobalizedObject to a property grid, using the localized name,
 * description and category it is given. Reads and writes cast the component to GlobalizedObject
 * and pass through its GetValue and SetValue, keyed by the definition's Property.
 */
using System;
using System.ComponentModel;

namespace TelreTia.Common.Settings
{
    /// <summary>
    /// A property of a settings object as the property grid shows it: localized name, description and category.
    /// </summary>
    internal class SettingPropertyDescriptor : PropertyDescriptor
    {
        private readonly SettingDefinition m_Definition;
        private readonly string m_DisplayName;
        private readonly string m_Description;
        private readonly string m_Category;

        /// <summary>
        /// The definition's Property becomes the descriptor's name, with no attributes; a null
        /// definition throws before the fields are set.
        /// </summary>
        internal SettingPropertyDescriptor(SettingDefinition definition, string displayName, string description, string category)
            : base(definition.Property, new Attribute[0])
        {
            m_Definition = definition;
            m_DisplayName = displayName;
            m_Description = description;
            m_Category = category;
        }

        internal SettingDefinition Definition
        {
            get { return m_Definition; }
        }

        public override string DisplayName
        {
            get { return m_DisplayName; }
        }

        public override string Description
        {
            get { return m_Description; }
        }

        public override string Category
        {
            get { return m_Category; }
        }

        public override Type ComponentType
        {
            get { return typeof(GlobalizedObject); }
        }

        public override bool IsReadOnly
        {
            // Only definitions whose Kind is 'r' are read-only; any other Kind can be edited.
            get { return m_Definition.Kind == 'r'; }
        }

        public override Type PropertyType
        {
            get { return m_Definition.Type; }
        }

        /// <summary>
        /// The grid never offers a reset, so the empty ResetValue is not reached through it.
        /// </summary>
        public override bool CanResetValue(object component)
        {
            return false;
        }

        /// <summary>
        /// A component that is not a GlobalizedObject throws InvalidCastException here.
        /// </summary>
        public override object GetValue(object component)
        {
            return ((GlobalizedObject)component).GetValue(m_Definition.Property);
        }

        public override void ResetValue(object component)
        {
        }

        public override void SetValue(object component, object value)
        {
            ((GlobalizedObject)component).SetValue(m_Definition.Property, value);
        }

        /// <summary>
        /// False here means the grid never marks a value as changed from its default.
        /// </summary>
        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }
    }
}
