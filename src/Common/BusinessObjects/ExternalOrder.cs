namespace TelreTia.Common.BusinessObjects
{
    /// <summary>
    /// An order received from an ERP system, weighed as a weighing order.
    /// </summary>
    public class ExternalOrder : PersistentObject
    {
        internal override string TableName
        {
            get { return "ExternalOrders"; }
        }

        /// <summary>Whether the weighing was reported back.</summary>
        public ProcessStates Processed
        {
            get { return (ProcessStates)GetInt("Processed"); }
            set { this["Processed"] = value; }
        }
    }
}
