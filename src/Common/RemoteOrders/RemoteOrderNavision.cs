using TelreTia.Common.BusinessObjects;

namespace TelreTia.Common.RemoteOrders
{
    /// <summary>
    /// The exchange with Navision.
    /// </summary>
    public class RemoteOrderNavision : RemoteOrderBase
    {
        /// <summary>
        /// The exchange of a department; processInput says whether incoming orders are read.
        /// </summary>
        public RemoteOrderNavision(Department department, bool processInput) : base(department, processInput)
        {
        }
    }
}
