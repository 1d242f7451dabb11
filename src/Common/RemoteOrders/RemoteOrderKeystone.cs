using TelreTia.Common.BusinessObjects;

namespace TelreTia.Common.RemoteOrders
{
    /// <summary>
    /// The exchange with Keystone.
    /// </summary>
    public class RemoteOrderKeystone : RemoteOrderBase
    {
        /// <summary>
        /// The exchange of a department; processInput says whether incoming orders are read.
        /// </summary>
        public RemoteOrderKeystone(Department department, bool processInput) : base(department, processInput)
        {
        }
    }
}
