using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace TelreTia.Connectivity
{
    /// <summary>
    /// Proxy of the TelreTia Connectivity web service (Connectivity.asmx): the connection strings of the databases
    /// the web services serve.
    /// </summary>
    [WebServiceBinding(Name = "ConnectivitySoap", Namespace = Connectivity.Namespace)]
    public class Connectivity : SoapHttpClientProtocol
    {
        internal const string Namespace = "http://tempuri.org/";

        /// <summary>
        /// The connection strings the web service holds.
        /// </summary>
        [SoapDocumentMethod(Namespace + "GetConnectionStrings", RequestNamespace = Namespace, ResponseNamespace = Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public SerializableConnectionString[] GetConnectionStrings()
        {
            object[] results = Invoke("GetConnectionStrings", new object[0]);
            return (SerializableConnectionString[])results[0] ?? new SerializableConnectionString[0];
        }

        /// <summary>
        /// Adds or replaces a connection string (encrypted) on the web service.
        /// </summary>
        [SoapDocumentMethod(Namespace + "SetConnectionString", RequestNamespace = Namespace, ResponseNamespace = Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void SetConnectionString(string name, string providerName, string encryptedConnectionString)
        {
            Invoke("SetConnectionString", new object[] { name, providerName, encryptedConnectionString });
        }
    }
}
