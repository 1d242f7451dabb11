using TelreTia.Common.BusinessObjects;

namespace TelreTia.Common.RemoteOrders
{
    /// <summary>
    /// The exchange with Pridador.
    /// </summary>
    public class RemoteOrderPridador : RemoteOrderBase
    {
        /// <summary>
        /// The exchange of a department; processInput says whether incoming orders are read.
        /// </summary>
        public RemoteOrderPridador(Department department, bool processInput) : base(department, processInput)
        {
        }
    }
}
