using TelreTia.Common.BusinessObjects;

namespace TelreTia.Common.RemoteOrders
{
    /// <summary>
    /// The exchange with Philro.
    /// </summary>
    public class RemoteOrderPhilro : RemoteOrderBase
    {
        /// <summary>
        /// The exchange of a department; processInput says whether incoming orders are read.
        /// </summary>
        public RemoteOrderPhilro(Department department, bool processInput) : base(department, processInput)
        {
        }
    }
}
