using TelreTia.Common.BusinessObjects;

namespace TelreTia.Common.RemoteOrders
{
    /// <summary>
    /// The exchange with Visma Business.
    /// </summary>
    public class RemoteOrderVismaBusiness : RemoteOrderBase
    {
        /// <summary>
        /// The exchange of a department; processInput says whether incoming orders are read.
        /// </summary>
        public RemoteOrderVismaBusiness(Department department, bool processInput) : base(department, processInput)
        {
        }
    }
}
