namespace TelreTia.Common.BusinessObjects
{
    /// <summary>
    /// A vehicle that is weighed.
    /// </summary>
    public class Vehicle : PersistentObject
    {
        internal override string TableName
        {
            get { return "Vehicles"; }
        }

        /// <summary>Registration number.</summary>
        internal string RegNo
        {
            get { return GetString("RegNo"); }
        }

        /// <summary>The registration number shown in lists and tickets.</summary>
        public override string ToString()
        {
            return RegNo ?? string.Empty;
        }
    }
}
