using TelreTia.Common.BusinessObjects;

namespace TelreTia.Common.RemoteOrders
{
    /// <summary>
    /// The exchange with Focus.
    /// </summary>
    public class RemoteOrderFocus : RemoteOrderBase
    {
        /// <summary>
        /// The exchange of a department; processInput says whether incoming orders are read.
        /// </summary>
        public RemoteOrderFocus(Department department, bool processInput) : base(department, processInput)
        {
        }
    }
}
