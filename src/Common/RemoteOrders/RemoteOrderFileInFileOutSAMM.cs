using TelreTia.Common.BusinessObjects;

namespace TelreTia.Common.RemoteOrders
{
    /// <summary>
    /// The exchange with file in / file out, SAMM.
    /// </summary>
    public class RemoteOrderFileInFileOutSAMM : RemoteOrderBase
    {
        /// <summary>
        /// The exchange of a department; processInput says whether incoming orders are read.
        /// </summary>
        public RemoteOrderFileInFileOutSAMM(Department department, bool processInput) : base(department, processInput)
        {
        }
    }
}
