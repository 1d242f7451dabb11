using TelreTia.Common.BusinessObjects;

namespace TelreTia.Common.RemoteOrders
{
    /// <summary>
    /// The exchange with Keystone, version 2.
    /// </summary>
    public class RemoteOrderKeystoneV2 : RemoteOrderBase
    {
        /// <summary>
        /// The exchange of a department; processInput says whether incoming orders are read.
        /// </summary>
        public RemoteOrderKeystoneV2(Department department, bool processInput) : base(department, processInput)
        {
        }
    }
}
