using TelreTia.Common.BusinessObjects;

namespace TelreTia.Common.RemoteOrders
{
    /// <summary>
    /// The exchange with Sitos (SAP, file based).
    /// </summary>
    public class RemoteOrderSitos : RemoteOrderBase
    {
        /// <summary>
        /// The exchange of a department; processInput says whether incoming orders are read.
        /// </summary>
        public RemoteOrderSitos(Department department, bool processInput) : base(department, processInput)
        {
        }
    }
}
