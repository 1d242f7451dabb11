using TelreTia.Common.BusinessObjects;

namespace TelreTia.Common.RemoteOrders
{
    /// <summary>
    /// The exchange with Briretro.
    /// </summary>
    public class RemoteOrderBriretro : RemoteOrderBase
    {
        /// <summary>
        /// The exchange of a department; processInput says whether incoming orders are read.
        /// </summary>
        public RemoteOrderBriretro(Department department, bool processInput) : base(department, processInput)
        {
        }
    }
}
