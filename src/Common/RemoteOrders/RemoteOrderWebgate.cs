using TelreTia.Common.BusinessObjects;

namespace TelreTia.Common.RemoteOrders
{
    /// <summary>
    /// The exchange with Webgate.
    /// </summary>
    public class RemoteOrderWebgate : RemoteOrderBase
    {
        /// <summary>
        /// The exchange of a department; processInput says whether incoming orders are read.
        /// </summary>
        public RemoteOrderWebgate(Department department, bool processInput) : base(department, processInput)
        {
        }
    }
}
