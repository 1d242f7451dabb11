using TelreTia.Common.BusinessObjects;

namespace TelreTia.Common.RemoteOrders
{
    /// <summary>
    /// The exchange with AMCS.
    /// </summary>
    public class RemoteOrderAMCS : RemoteOrderBase
    {
        /// <summary>
        /// The exchange of a department; processInput says whether incoming orders are read.
        /// </summary>
        public RemoteOrderAMCS(Department department, bool processInput) : base(department, processInput)
        {
        }
    }
}
