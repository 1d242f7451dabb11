using TelreTia.Common.BusinessObjects;

namespace TelreTia.Common.RemoteOrders
{
    /// <summary>
    /// The exchange with PoerOffice.
    /// </summary>
    public class RemoteOrderPoerOffice : RemoteOrderBase
    {
        /// <summary>
        /// The exchange of a department; processInput says whether incoming orders are read.
        /// </summary>
        public RemoteOrderPoerOffice(Department department, bool processInput) : base(department, processInput)
        {
        }
    }
}
