using TelreTia.Common.BusinessObjects;

namespace TelreTia.Common.RemoteOrders
{
    /// <summary>
    /// The exchange with Dalrerel.
    /// </summary>
    public class RemoteOrderDalrerel : RemoteOrderBase
    {
        /// <summary>
        /// The exchange of a department; processInput says whether incoming orders are read.
        /// </summary>
        public RemoteOrderDalrerel(Department department, bool processInput) : base(department, processInput)
        {
        }
    }
}
