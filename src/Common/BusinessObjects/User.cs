namespace TelreTia.Common.BusinessObjects
{
    /// <summary>
    /// A user of the program.
    /// </summary>
    public class User : PersistentObject
    {
        internal override string TableName
        {
            get { return "Users"; }
        }

        /// <summary>
        /// The login name.
        /// </summary>
        public string Name
        {
            get { return GetString("Name"); }
        }

        /// <summary>
        /// The password.
        /// </summary>
        public string Password
        {
            get { return GetString("Password"); }
            internal set { this["Password"] = value; }
        }

        /// <summary>
        /// The saved window layout of the user (XML).
        /// </summary>
        public string UISettings
        {
            get { return GetString("UISettings"); }
            set { this["UISettings"] = value; }
        }

        /// <summary>
        /// The profile that holds the user's permissions.
        /// </summary>
        public UserProfile Profile
        {
            get { return GetReference<UserProfile>("ProfileID"); }
        }

        /// <summary>
        /// The name shown in lists.
        /// </summary>
        public override string ToString()
        {
            return Name ?? string.Empty;
        }
    }
}
