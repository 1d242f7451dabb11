using TelreTia.Common.BusinessObjects;

namespace TelreTia.Common.RemoteOrders
{
    /// <summary>
    /// The exchange with Agresso (QE).
    /// </summary>
    public class RemoteOrderAgressoQE : RemoteOrderBase
    {
        /// <summary>
        /// The exchange of a department; processInput says whether incoming orders are read.
        /// </summary>
        public RemoteOrderAgressoQE(Department department, bool processInput) : base(department, processInput)
        {
        }
    }
}
