using TelreTia.Common.BusinessObjects;

namespace TelreTia.Common.RemoteOrders
{
    /// <summary>
    /// The exchange with Axapta AX.
    /// </summary>
    public class RemoteOrderAxaptaAX : RemoteOrderBase
    {
        /// <summary>
        /// The exchange of a department; processInput says whether incoming orders are read.
        /// </summary>
        public RemoteOrderAxaptaAX(Department department, bool processInput) : base(department, processInput)
        {
        }
    }
}
