using TelreTia.Common.BusinessObjects;

namespace TelreTia.Common.RemoteOrders
{
    /// <summary>
    /// The exchange with Norvanor.
    /// </summary>
    public class RemoteOrderNorvanor : RemoteOrderBase
    {
        /// <summary>
        /// The exchange of a department; processInput says whether incoming orders are read.
        /// </summary>
        public RemoteOrderNorvanor(Department department, bool processInput) : base(department, processInput)
        {
        }
    }
}
