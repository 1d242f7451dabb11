using TelreTia.Common.BusinessObjects;

namespace TelreTia.Common.RemoteOrders
{
    /// <summary>
    /// The exchange with Infor M3.
    /// </summary>
    public class RemoteOrderInforM3 : RemoteOrderBase
    {
        /// <summary>
        /// The exchange of a department; processInput says whether incoming orders are read.
        /// </summary>
        public RemoteOrderInforM3(Department department, bool processInput) : base(department, processInput)
        {
        }
    }
}
