using TelreTia.Common.BusinessObjects;

namespace TelreTia.Common.RemoteOrders
{
    /// <summary>
    /// The exchange with Calleren XML.
    /// </summary>
    public class RemoteOrderCallerenXML : RemoteOrderBase
    {
        /// <summary>
        /// The exchange of a department; processInput says whether incoming orders are read.
        /// </summary>
        public RemoteOrderCallerenXML(Department department, bool processInput) : base(department, processInput)
        {
        }
    }
}
