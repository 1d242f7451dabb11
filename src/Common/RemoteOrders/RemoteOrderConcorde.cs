using TelreTia.Common.BusinessObjects;

namespace TelreTia.Common.RemoteOrders
{
    /// <summary>
    /// The exchange with Concorde.
    /// </summary>
    public class RemoteOrderConcorde : RemoteOrderBase
    {
        /// <summary>
        /// The exchange of a department; processInput says whether incoming orders are read.
        /// </summary>
        public RemoteOrderConcorde(Department department, bool processInput) : base(department, processInput)
        {
        }
    }
}
