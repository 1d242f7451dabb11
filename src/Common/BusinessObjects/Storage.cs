namespace TelreTia.Common.BusinessObjects
{
    /// <summary>
    /// A storage (silo) that a batcher delivers a product from.
    /// </summary>
    public class Storage : PersistentObject
    {
        internal override string TableName
        {
            get { return "Storages"; }
        }

        /// <summary>The product held.</summary>
        public Product Product
        {
            get { return GetReference<Product>("ProductID"); }
        }

        /// <summary>The controller (PLC) of the storage.</summary>
        public string Controller
        {
            get { return GetString("Controller"); }
        }

        /// <summary>Reference number.</summary>
        public string RefNo
        {
            get { return GetString("RefNo"); }
        }

        /// <summary>Name of the storage.</summary>
        public string Name
        {
            get { return GetString("Name"); }
        }
    }
}
