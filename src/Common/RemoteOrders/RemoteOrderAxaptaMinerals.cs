using TelreTia.Common.BusinessObjects;

namespace TelreTia.Common.RemoteOrders
{
    /// <summary>
    /// The exchange with Axapta minerals (PoaToProd).
    /// </summary>
    public class RemoteOrderAxaptaMinerals : RemoteOrderBase
    {
        /// <summary>
        /// The exchange of a department; processInput says whether incoming orders are read.
        /// </summary>
        public RemoteOrderAxaptaMinerals(Department department, bool processInput) : base(department, processInput)
        {
        }
    }
}
