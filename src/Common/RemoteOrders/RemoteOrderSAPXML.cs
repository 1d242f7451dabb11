using TelreTia.Common.BusinessObjects;

namespace TelreTia.Common.RemoteOrders
{
    /// <summary>
    /// The exchange with SAP XML.
    /// </summary>
    public class RemoteOrderSAPXML : RemoteOrderBase
    {
        /// <summary>
        /// The exchange of a department; processInput says whether incoming orders are read.
        /// </summary>
        public RemoteOrderSAPXML(Department department, bool processInput) : base(department, processInput)
        {
        }
    }
}
