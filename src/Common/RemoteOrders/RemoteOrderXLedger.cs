using TelreTia.Common.BusinessObjects;

namespace TelreTia.Common.RemoteOrders
{
    /// <summary>
    /// The exchange with XLedger.
    /// </summary>
    public class RemoteOrderXLedger : RemoteOrderBase
    {
        /// <summary>
        /// The exchange of a department; processInput says whether incoming orders are read.
        /// </summary>
        public RemoteOrderXLedger(Department department, bool processInput) : base(department, processInput)
        {
        }
    }
}
