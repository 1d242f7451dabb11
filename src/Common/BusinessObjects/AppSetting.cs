namespace TelreTia.Common.BusinessObjects
{
    /// <summary>
    /// An application setting: a named value for the application, a company, a department, a user or a machine.
    /// </summary>
    public class AppSetting : PersistentObject
    {
        internal override string TableName
        {
            get { return "AppSettings"; }
        }

        /// <summary>
        /// Name of the setting.
        /// </summary>
        public string Name
        {
            get { return GetString("Name"); }
        }

        /// <summary>
        /// The value of the setting.
        /// </summary>
        public string Value
        {
            get { return GetString("Value") ?? string.Empty; }
            set { this["Value"] = value; }
        }

        /// <summary>
        /// Stores the setting.
        /// </summary>
        public override void Write()
        {
            base.Write();
            DBAccess.AppSettingWritten();
        }
    }
}
