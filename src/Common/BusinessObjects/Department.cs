namespace TelreTia.Common.BusinessObjects
{
    /// <summary>
    /// A department of a company: where weighings are made, with its numbering, business type and ERP exchange.
    /// </summary>
    public class Department : PersistentObject
    {
        internal override string TableName
        {
            get { return "Departments"; }
        }

        /// <summary>
        /// Name of the department.
        /// </summary>
        public string Name
        {
            get { return GetString("Name"); }
        }

        /// <summary>
        /// The company of the department.
        /// </summary>
        public Company Company
        {
            get { return GetReference<Company>("CompanyID"); }
        }

        /// <summary>
        /// The business type, one of the BusinessTypes constants.
        /// </summary>
        public string BusinessType
        {
            get { return GetString("BusinessType"); }
        }

        /// <summary>
        /// The special type of the department.
        /// </summary>
        public SpecialTypes SpecialType
        {
            get { return (SpecialTypes)GetInt("SpecialType"); }
        }

        /// <summary>
        /// How the department exchanges weighings with an ERP system.
        /// </summary>
        public ExportTypes ExportType
        {
            get { return (ExportTypes)GetInt("ExportType"); }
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
