namespace TelreTia.Common.BusinessObjects
{
    /// <summary>
    /// A company: owner of departments, clients, vehicles, products and the rest of the master data.
    /// </summary>
    public class Company : PersistentObject
    {
        internal override string TableName
        {
            get { return "Companies"; }
        }

        /// <summary>
        /// Name of the company.
        /// </summary>
        public string Name
        {
            get { return GetString("Name"); }
        }

        /// <summary>
        /// The company in the iW8 cloud (0: not synchronized).
        /// </summary>
        public int iW8_CompanyId
        {
            get { return GetInt("iW8_CompanyId"); }
        }

        /// <summary>
        /// The location in the iW8 cloud (0: not synchronized).
        /// </summary>
        public int iW8_LocationId
        {
            get { return GetInt("iW8_LocationId"); }
        }

        /// <summary>
        /// iW8 synchronization interval: 0 = 5 min, 1 = 15 min, 2 = 30 min, 3 = 1 hour, 4 = once.
        /// </summary>
        public int iW8_SyncInterval
        {
            get { return GetInt("iW8_SyncInterval"); }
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
