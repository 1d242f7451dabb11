using TelreTia.Common.BusinessObjects;

namespace TelreTia.Common.RemoteOrders
{
    /// <summary>
    /// The exchange with SkogData.
    /// </summary>
    public class RemoteOrderSkogData : RemoteOrderBase
    {
        /// <summary>
        /// The exchange of a department; processInput says whether incoming orders are read.
        /// </summary>
        public RemoteOrderSkogData(Department department, bool processInput) : base(department, processInput)
        {
        }
    }
}
