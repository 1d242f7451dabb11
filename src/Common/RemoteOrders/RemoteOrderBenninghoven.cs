using TelreTia.Common.BusinessObjects;

namespace TelreTia.Common.RemoteOrders
{
    /// <summary>
    /// The exchange with Benninghoven.
    /// </summary>
    public class RemoteOrderBenninghoven : RemoteOrderBase
    {
        /// <summary>
        /// The exchange of a department; processInput says whether incoming orders are read.
        /// </summary>
        public RemoteOrderBenninghoven(Department department, bool processInput) : base(department, processInput)
        {
        }
    }
}
