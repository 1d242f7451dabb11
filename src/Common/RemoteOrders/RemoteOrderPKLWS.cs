using TelreTia.Common.BusinessObjects;

namespace TelreTia.Common.RemoteOrders
{
    /// <summary>
    /// The exchange with PKL web service.
    /// </summary>
    public class RemoteOrderPKLWS : RemoteOrderBase
    {
        /// <summary>
        /// The exchange of a department; processInput says whether incoming orders are read.
        /// </summary>
        public RemoteOrderPKLWS(Department department, bool processInput) : base(department, processInput)
        {
        }
    }
}
