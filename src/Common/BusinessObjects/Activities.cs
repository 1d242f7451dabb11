namespace TelreTia.Common.BusinessObjects
{
    /// <summary>
    /// A user activity (log-in presence) of a company.
    /// </summary>
    public class Activities : PersistentObject
    {
        /// <summary>
        /// A new activity of the current company.
        /// </summary>
        public Activities()
        {
            if (BOLibrary.CurrentCompany != null)
                Initialize("CompanyID", BOLibrary.CurrentCompany.ID);
            Initialize("ActivityDate", System.DateTime.Now);
        }

        internal override string TableName
        {
            get { return "Activities"; }
        }

        /// <summary>The user.</summary>
        public int UserID
        {
            set { this["UserID"] = value; }
        }

        /// <summary>Reference number of the activity.</summary>
        public int RefNo
        {
            set { this["RefNo"] = value; }
        }

        /// <summary>Kind of activity.</summary>
        public int Type
        {
            set { this["Type"] = value; }
        }

        /// <summary>Presence state.</summary>
        public int Presence
        {
            set { this["Presence"] = value; }
        }
    }
}
