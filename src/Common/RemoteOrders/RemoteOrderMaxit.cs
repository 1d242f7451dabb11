using TelreTia.Common.BusinessObjects;

namespace TelreTia.Common.RemoteOrders
{
    /// <summary>
    /// The exchange with MAXit.
    /// </summary>
    public class RemoteOrderMaxit : RemoteOrderBase
    {
        /// <summary>
        /// The exchange of a department; processInput says whether incoming orders are read.
        /// </summary>
        public RemoteOrderMaxit(Department department, bool processInput) : base(department, processInput)
        {
        }
    }
}
