namespace TelreTia.Common.BusinessObjects
{
    /// <summary>
    /// The business types of a department (Department.BusinessType).
    /// </summary>
    public static class BusinessTypes
    {
        /// <summary>Recycling.</summary>
        public const string Recycling = "Recycling";

        /// <summary>Treatment plant.</summary>
        public const string TreatementPlant = "TreatementPlant";

        /// <summary>Waste with EWL codes.</summary>
        public const string WasteMTR = "WasteMTR";
    }
}
