using TelreTia.Common.BusinessObjects;

namespace TelreTia.Common.RemoteOrders
{
    /// <summary>
    /// The exchange with Brise.
    /// </summary>
    public class RemoteOrderBrise : RemoteOrderBase
    {
        /// <summary>
        /// The exchange of a department; processInput says whether incoming orders are read.
        /// </summary>
        public RemoteOrderBrise(Department department, bool processInput) : base(department, processInput)
        {
        }
    }
}
