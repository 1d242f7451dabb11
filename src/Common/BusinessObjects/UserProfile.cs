namespace TelreTia.Common.BusinessObjects
{
    /// <summary>
    /// A profile: the permissions a group of users has (the Administrators profile has every permission).
    /// </summary>
    public class UserProfile : PersistentObject
    {
        internal override string TableName
        {
            get { return "Profiles"; }
        }

        /// <summary>
        /// Name of the profile.
        /// </summary>
        public string Name
        {
            get { return GetString("Name"); }
        }

        /// <summary>The name shown in lists.</summary>
        public override string ToString()
        {
            return Name ?? string.Empty;
        }
    }
}
