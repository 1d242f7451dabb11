namespace TelreTia.Common.BusinessObjects
{
    /// <summary>
    /// A group of products.
    /// </summary>
    public class ProductGroup : PersistentObject
    {
        internal override string TableName
        {
            get { return "ProductGroups"; }
        }

        /// <summary>The name shown in lists and messages.</summary>
        public override string ToString()
        {
            return GetString("Name") ?? string.Empty;
        }
    }
}
