using TelreTia.Common.BusinessObjects;

namespace TelreTia.Common.RemoteOrders
{
    /// <summary>
    /// The exchange with UBW.
    /// </summary>
    public class RemoteOrderUBW : RemoteOrderBase
    {
        /// <summary>
        /// The exchange of a department; processInput says whether incoming orders are read.
        /// </summary>
        public RemoteOrderUBW(Department department, bool processInput) : base(department, processInput)
        {
        }
    }
}
