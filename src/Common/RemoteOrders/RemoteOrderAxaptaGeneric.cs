using TelreTia.Common.BusinessObjects;

namespace TelreTia.Common.RemoteOrders
{
    /// <summary>
    /// The exchange with Axapta (generic).
    /// </summary>
    public class RemoteOrderAxaptaGeneric : RemoteOrderBase
    {
        /// <summary>
        /// The exchange of a department; processInput says whether incoming orders are read.
        /// </summary>
        public RemoteOrderAxaptaGeneric(Department department, bool processInput) : base(department, processInput)
        {
        }
    }
}
