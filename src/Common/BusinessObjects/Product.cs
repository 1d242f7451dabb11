namespace TelreTia.Common.BusinessObjects
{
    /// <summary>
    /// A product that is weighed.
    /// </summary>
    public class Product : PersistentObject
    {
        internal override string TableName
        {
            get { return "Products"; }
        }

        /// <summary>Name of the product.</summary>
        public string Name
        {
            get { return GetString("Name"); }
        }

        /// <summary>The group of the product.</summary>
        public ProductGroup ProductGroup
        {
            get { return GetReference<ProductGroup>("ProductGroupID"); }
        }

        /// <summary>The unit price.</summary>
        internal decimal Price
        {
            get { return GetDecimal("Price"); }
        }

        /// <summary>True for hazardous waste.</summary>
        internal bool HazardousWaste
        {
            get { return GetBool("HazardousWaste"); }
        }

        /// <summary>The name shown in lists and tickets.</summary>
        public override string ToString()
        {
            return Name ?? string.Empty;
        }
    }
}
