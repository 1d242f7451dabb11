using TelreTia.Common.BusinessObjects;

namespace TelreTia.Common.RemoteOrders
{
    /// <summary>
    /// The exchange with file in / file out, Calleren.
    /// </summary>
    public class RemoteOrderFileInFileOutCalleren : RemoteOrderBase
    {
        /// <summary>
        /// The exchange of a department; processInput says whether incoming orders are read.
        /// </summary>
        public RemoteOrderFileInFileOutCalleren(Department department, bool processInput) : base(department, processInput)
        {
        }
    }
}
