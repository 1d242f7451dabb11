using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace TelreTia.Connectivity
{
    /// <summary>
    /// Proxy of the TelreTia data web service (DataAccess.asmx): runs SQL on the database of a connection the
    /// Connectivity web service holds.
    /// </summary>
    [WebServiceBinding(Name = "DataAccessSoap", Namespace = Connectivity.Namespace)]
    public class DataAccess : SoapHttpClientProtocol
    {
        /// <summary>
        /// Runs SQL on the database of a connection; returns its result sets as DataSet XML with its schema (the
        /// extended property RecordsAffected holds the rows the statements changed).
        /// </summary>
        [SoapDocumentMethod(Connectivity.Namespace + "ExecuteSQL", RequestNamespace = Connectivity.Namespace, ResponseNamespace = Connectivity.Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string ExecuteSQL(string connectionName, string sql)
        {
            return (string)Invoke("ExecuteSQL", new object[] { connectionName, sql })[0];
        }
    }
}
