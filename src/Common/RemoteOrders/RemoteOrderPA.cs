using TelreTia.Common.BusinessObjects;

namespace TelreTia.Common.RemoteOrders
{
    /// <summary>
    /// The exchange with PA.
    /// </summary>
    public class RemoteOrderPA : RemoteOrderBase
    {
        /// <summary>
        /// The exchange of a department; processInput says whether incoming orders are read.
        /// </summary>
        public RemoteOrderPA(Department department, bool processInput) : base(department, processInput)
        {
        }
    }
}
