namespace TelreTia.Common.BusinessObjects
{
    /// <summary>
    /// The cash-register transaction of a paid weighing on a machine.
    /// </summary>
    public class CashRegisterTransaction : PersistentObject
    {
        internal override string TableName
        {
            get { return "CashRegisterTransactions"; }
        }

        /// <summary>
        /// True when the payment is registered and its receipt not printed yet.
        /// </summary>
        public bool CanPrintReceipt
        {
            get { return !IsNew && !GetBool("ReceiptPrinted"); }
        }

        /// <summary>
        /// Records that the receipt of the transaction was printed.
        /// </summary>
        public void RegisterReceipt()
        {
            this["ReceiptPrinted"] = true;
            Write();
        }
    }
}
