using TelreTia.Common.BusinessObjects;

namespace TelreTia.Common.RemoteOrders
{
    /// <summary>
    /// The exchange with file in / file out (generic).
    /// </summary>
    public class RemoteOrderFileInFileOutG : RemoteOrderBase
    {
        /// <summary>
        /// The exchange of a department; processInput says whether incoming orders are read.
        /// </summary>
        public RemoteOrderFileInFileOutG(Department department, bool processInput) : base(department, processInput)
        {
        }
    }
}
