using TelreTia.Common.BusinessObjects;

namespace TelreTia.Common.RemoteOrders
{
    /// <summary>
    /// The exchange with file web.
    /// </summary>
    public class RemoteOrderFileWeb : RemoteOrderBase
    {
        /// <summary>
        /// The exchange of a department; processInput says whether incoming orders are read.
        /// </summary>
        public RemoteOrderFileWeb(Department department, bool processInput) : base(department, processInput)
        {
        }
    }
}
