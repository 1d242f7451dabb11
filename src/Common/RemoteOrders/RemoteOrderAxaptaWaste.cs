using TelreTia.Common.BusinessObjects;

namespace TelreTia.Common.RemoteOrders
{
    /// <summary>
    /// The exchange with Axapta waste (PoaToReuse).
    /// </summary>
    public class RemoteOrderAxaptaWaste : RemoteOrderBase
    {
        /// <summary>
        /// The exchange of a department; processInput says whether incoming orders are read.
        /// </summary>
        public RemoteOrderAxaptaWaste(Department department, bool processInput) : base(department, processInput)
        {
        }
    }
}
