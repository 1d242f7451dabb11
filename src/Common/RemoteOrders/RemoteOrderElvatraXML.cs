using TelreTia.Common.BusinessObjects;

namespace TelreTia.Common.RemoteOrders
{
    /// <summary>
    /// The exchange with Elvatra XML.
    /// </summary>
    public class RemoteOrderElvatraXML : RemoteOrderBase
    {
        /// <summary>
        /// The exchange of a department; processInput says whether incoming orders are read.
        /// </summary>
        public RemoteOrderElvatraXML(Department department, bool processInput) : base(department, processInput)
        {
        }
    }
}
