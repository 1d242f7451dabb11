using TelreTia.Common.BusinessObjects;

namespace TelreTia.Common.RemoteOrders
{
    /// <summary>
    /// The exchange with Axapta in / Axapta out, version 2.
    /// </summary>
    public class RemoteOrderAxaptaInAxaptaOutV2 : RemoteOrderBase
    {
        /// <summary>
        /// The exchange of a department; processInput says whether incoming orders are read.
        /// </summary>
        public RemoteOrderAxaptaInAxaptaOutV2(Department department, bool processInput) : base(department, processInput)
        {
        }
    }
}
