/*
 * Exposes a group of stored settings to a property grid through ICustomTypeDescriptor, with one
 * descriptor per matching Resources key. Each value lives in two maps: m_Values holds what the
 * grid edits, m_Stored what was last loaded or written, and IsDirty compares them. Load and Store
 * go through the virtual Setting, so subclasses choose the scope or, as DepartmentSettings does,
 * another store. Subclasses call Reset at the end of their own constructors, after their scope
 * field is set, because the base constructor runs first and Reset is what loads the values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Resources;
using System.Text.RegularExpressions;

using TelreTia.Common.BusinessObjects;

namespace TelreTia.Common.Settings
{
    /// <summary>
    /// A group of settings shown in a property grid: one property per setting that the Resources entries
    /// &lt;Group&gt;Settings_&lt;Property&gt;_Name, _Description and _Category name, each stored in its AppSetting
    /// in the group's scope.
    /// </summary>
    public class GlobalizedObject : ICustomTypeDescriptor
    {
        #region - Private members -

        private readonly List<SettingPropertyDescriptor> m_Properties = new List<SettingPropertyDescriptor>();
        /// <summary>
        /// IsDirty and Save index m_Stored with the keys of m_Values, so every key must have been
        /// filled by Reset first.
        /// </summary>
        private readonly Dictionary<string, object> m_Values = new Dictionary<string, object>();
        private readonly Dictionary<string, object> m_Stored = new Dictionary<string, object>();

        #endregion

        #region - Constructors -

        /// <summary>
        /// The settings of the Resources groups given, with their texts in a culture.
        /// </summary>
        protected GlobalizedObject(ResourceManager rm, CultureInfo ci, params string[] groups)
        {
            // Key names come from the invariant resource set; only the display texts below are
            // read in the culture ci.
            ResourceSet resources = rm.GetResourceSet(CultureInfo.InvariantCulture, true, true);
            List<string> keys = new List<string>();
            foreach (DictionaryEntry entry in resources)
                keys.Add((string)entry.Key);
            // An ordinal sort gives a fixed property order that does not depend on the culture or
            // on the order of the resource file.
            keys.Sort(StringComparer.Ordinal);

            // With groups Application and Database the pattern is
            // ^(Application|Database)Settings_(\w+?)(_Name)?$; ApplicationSettings_VAT_Name and
            // ApplicationSettings_VAT both give property VAT, because the lazy group leaves a
            // trailing _Name to the optional group.
            Regex pattern = new Regex(@"^(" + string.Join("|", groups) + @")Settings_(\w+?)(_Name)?$");
            foreach (string key in keys)
            {
                Match match = pattern.Match(key);
                // \w also matches underscores, so ApplicationSettings_General_Category would
                // otherwise become a property named General_Category; description and category
                // keys are skipped here.
                if (!match.Success || key.EndsWith("_Description") || key.EndsWith("_Category"))
                    continue;
                string group = match.Groups[1].Value;
                SettingDefinition definition = SettingDefinition.Of(group, match.Groups[2].Value);
                string prefix = group + "Settings_";
                // A DescriptionKey from the Table replaces the usual
                // <Group>Settings_<Property>_Description key.
                string description = rm.GetString(definition.DescriptionKey ?? prefix + definition.Property + "_Description", ci);
                // For Company.DeviceManager this tries CompanySettings_DeviceManager_Category,
                // then ApplicationSettings_DeviceManager_Category, and otherwise shows the raw
                // name DeviceManager.
                string category = rm.GetString(prefix + definition.Category + "_Category", ci)
                    ?? rm.GetString("ApplicationSettings_" + definition.Category + "_Category", ci) ?? definition.Category;
                string name = rm.GetString(key, ci);
                // Mono's PropertyGrid leaves out a category that holds a property of its own name: a trailing space tells them apart.
                if (name == category)
                    name += " ";
                m_Properties.Add(new SettingPropertyDescriptor(definition, name, description ?? string.Empty, category));
            }
        }

        #endregion

        #region - Events -

        /// <summary>Raised when a setting changes.</summary>
        public event EventHandler PropertyChanged;

        #endregion

        #region - Public properties -

        /// <summary>True when a setting was changed and not saved or discarded.</summary>
        public bool IsDirty
        {
            get
            {
                // Static object.Equals compares boxed values by value and counts two nulls as
                // equal, so a bool set back to its stored value is not dirty.
                foreach (KeyValuePair<string, object> value in m_Values)
                    if (!Equals(value.Value, m_Stored[value.Key]))
                        return true;
                return false;
            }
        }

        #endregion

        #region - Public methods -

        /// <summary>
        /// Discards the changes: every setting takes its stored value again.
        /// </summary>
        public void Reset()
        {
            // Load runs once per setting, and the same object goes into both maps, so IsDirty is
            // false right after Reset.
            foreach (SettingPropertyDescriptor property in m_Properties)
                m_Values[property.Name] = m_Stored[property.Name] = Load(property.Definition);
            OnPropertyChanged();
        }

        /// <summary>
        /// Stores the settings that changed.
        /// </summary>
        public void Save()
        {
            foreach (SettingPropertyDescriptor property in m_Properties)
            {
                object value = m_Values[property.Name];
                // Unchanged and read-only settings are not written; m_Stored is updated one
                // setting at a time, so if a Store throws, the settings already written stop
                // counting as dirty and the rest still count.
                if (property.IsReadOnly || Equals(value, m_Stored[property.Name]))
                    continue;
                Store(property.Definition, value);
                m_Stored[property.Name] = value;
            }
        }

        #endregion

        #region - Internal methods -

        /// <summary>The current value of a setting.</summary>
        internal object GetValue(string property)
        {
            return m_Values[property];
        }

        /// <summary>Changes a setting (not stored until Save).</summary>
        internal void SetValue(string property, object value)
        {
            // Only the edited map changes; the stored value stays until Save, so Reset can still
            // discard this.
            m_Values[property] = value;
            OnPropertyChanged();
        }

        /// <summary>The AppSetting of a setting in the group's scope.</summary>
        internal virtual AppSetting Setting(SettingDefinition definition)
        {
            return DBAccess.GetAppSetting(definition.SettingName, definition.Default);
        }

        /// <summary>The stored value of a setting.</summary>
        internal virtual object Load(SettingDefinition definition)
        {
            // Parse turns the stored text into the boxed type of the definition's Kind, for
            // example "1" into true for a b setting.
            return definition.Parse(Setting(definition).Value);
        }

        /// <summary>Stores the value of a setting.</summary>
        internal virtual void Store(SettingDefinition definition, object value)
        {
            AppSetting setting = Setting(definition);
            setting.Value = definition.Format(value);
            setting.IsDirty = true;
            setting.Write();
        }

        #endregion

        #region - Private methods -

        private void OnPropertyChanged()
        {
            if (PropertyChanged != null)
                PropertyChanged(this, EventArgs.Empty);
        }

        #endregion

        #region - ICustomTypeDescriptor -

        AttributeCollection ICustomTypeDescriptor.GetAttributes()
        {
            // Passing true for noCustomTypeDesc makes TypeDescriptor use the plain type
            // information instead of calling back into this descriptor, which would recurse.
            return TypeDescriptor.GetAttributes(this, true);
        }

        string ICustomTypeDescriptor.GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        string ICustomTypeDescriptor.GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        TypeConverter ICustomTypeDescriptor.GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        EventDescriptor ICustomTypeDescriptor.GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty()
        {
            return null;
        }

        object ICustomTypeDescriptor.GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
        {
            // The attribute filter is ignored; the grid gets every setting descriptor in the
            // sorted order.
            return new PropertyDescriptorCollection(m_Properties.ToArray());
        }

        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
        {
            return new PropertyDescriptorCollection(m_Properties.ToArray());
        }

        object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd)
        {
            // The grid passes this object to the descriptors as the component whose values they
            // read and write.
            return this;
        }

        #endregion
    }
}
