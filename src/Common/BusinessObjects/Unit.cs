namespace TelreTia.Common.BusinessObjects
{
    /// <summary>
    /// A measurement unit; weights are stored in grams and BaseFactor is the number of grams in one unit.
    /// </summary>
    public class Unit : PersistentObject
    {
        internal override string TableName
        {
            get { return "Units"; }
        }

        /// <summary>
        /// Grams in one unit.
        /// </summary>
        public decimal BaseFactor
        {
            get
            {
                decimal factor = GetDecimal("BaseFactor");
                return factor == 0 ? 1 : factor;
            }
        }

        /// <summary>
        /// The unit's symbol (g, kg, tonn).
        /// </summary>
        public override string ToString()
        {
            return GetString("Name") ?? string.Empty;
        }
    }
}
