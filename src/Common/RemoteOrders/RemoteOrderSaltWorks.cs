using TelreTia.Common.BusinessObjects;

namespace TelreTia.Common.RemoteOrders
{
    /// <summary>
    /// The exchange with SaltWorks.
    /// </summary>
    public class RemoteOrderSaltWorks : RemoteOrderBase
    {
        /// <summary>
        /// The exchange of a department; processInput says whether incoming orders are read.
        /// </summary>
        public RemoteOrderSaltWorks(Department department, bool processInput) : base(department, processInput)
        {
        }
    }
}
