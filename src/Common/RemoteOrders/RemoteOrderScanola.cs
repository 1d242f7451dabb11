using TelreTia.Common.BusinessObjects;

namespace TelreTia.Common.RemoteOrders
{
    /// <summary>
    /// The exchange with Scanola.
    /// </summary>
    public class RemoteOrderScanola : RemoteOrderBase
    {
        /// <summary>
        /// The exchange of a department; processInput says whether incoming orders are read.
        /// </summary>
        public RemoteOrderScanola(Department department, bool processInput) : base(department, processInput)
        {
        }
    }
}
