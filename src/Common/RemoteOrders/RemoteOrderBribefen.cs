using TelreTia.Common.BusinessObjects;

namespace TelreTia.Common.RemoteOrders
{
    /// <summary>
    /// The exchange with Bribefen.
    /// </summary>
    public class RemoteOrderBribefen : RemoteOrderBase
    {
        /// <summary>
        /// The exchange of a department; processInput says whether incoming orders are read.
        /// </summary>
        public RemoteOrderBribefen(Department department, bool processInput) : base(department, processInput)
        {
        }
    }
}
