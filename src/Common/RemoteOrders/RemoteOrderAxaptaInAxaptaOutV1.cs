using TelreTia.Common.BusinessObjects;

namespace TelreTia.Common.RemoteOrders
{
    /// <summary>
    /// The exchange with Axapta in / Axapta out, version 1.
    /// </summary>
    public class RemoteOrderAxaptaInAxaptaOutV1 : RemoteOrderBase
    {
        /// <summary>
        /// The exchange of a department; processInput says whether incoming orders are read.
        /// </summary>
        public RemoteOrderAxaptaInAxaptaOutV1(Department department, bool processInput) : base(department, processInput)
        {
        }
    }
}
