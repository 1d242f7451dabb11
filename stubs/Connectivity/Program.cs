// Stand-in of the TelreTia web services for the web-service connection mode.
// Connectivity.asmx keeps the connection strings (encrypted as the program sends them) in connections.xml of its
// data folder (GetConnectionStrings, SetConnectionString); DataAccess.asmx runs the program's SQL on the database of
// a connection (through SqlClient, so on the SQL Server stand-in here) and returns the rows as DataSet XML.
//
// Usage: ConnectivityStandIn [port=8050] [dataFolder=./connectivity]
using System.Data;
using System.Data.SqlClient;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;

int port = args.Length > 0 ? int.Parse(args[0]) : 8050;
string folder = Path.GetFullPath(args.Length > 1 ? args[1] : "connectivity");
Directory.CreateDirectory(folder);
string store = Path.Combine(folder, "connections.xml");
XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";
XNamespace ns = "http://tempuri.org/";
object storeLock = new object();

HttpListener listener = new HttpListener();
listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
listener.Start();
Console.WriteLine("TelreTia web services stand-in listening on 127.0.0.1:" + port + ", connections in " + store);

while (true)
{
    HttpListenerContext context = listener.GetContext();
    ThreadPool.QueueUserWorkItem(_ => Serve(context));
}

void Serve(HttpListenerContext context)
{
    XElement reply;
    int status = 200;
    try
    {
        XElement call = XDocument.Load(context.Request.InputStream).Root.Element(soap + "Body").Elements().First();
        string Arg(string name) => (string)call.Element(ns + name) ?? string.Empty;
        switch (call.Name.LocalName)
        {
            case "GetConnectionStrings":
                XElement result = new XElement(ns + "GetConnectionStringsResult");
                foreach (XElement connection in Connections().Elements("Connection"))
                    result.Add(new XElement(ns + "SerializableConnectionString",
                        new XElement(ns + "Name", (string)connection.Attribute("Name")),
                        new XElement(ns + "ConnectionString", (string)connection.Attribute("ConnectionString")),
                        new XElement(ns + "ProviderName", (string)connection.Attribute("ProviderName"))));
                reply = new XElement(ns + "GetConnectionStringsResponse", result);
                break;
            case "SetConnectionString":
                lock (storeLock)
                {
                    XElement connections = Connections();
                    connections.Elements("Connection").Where(c => (string)c.Attribute("Name") == Arg("name")).Remove();
                    connections.Add(new XElement("Connection", new XAttribute("Name", Arg("name")), new XAttribute("ProviderName", Arg("providerName")),
                        new XAttribute("ConnectionString", Arg("encryptedConnectionString"))));
                    connections.Save(store);
                }
                reply = new XElement(ns + "SetConnectionStringResponse");
                break;
            case "ExecuteSQL":
                reply = new XElement(ns + "ExecuteSQLResponse", new XElement(ns + "ExecuteSQLResult", ExecuteSql(Arg("connectionName"), Arg("sql"))));
                break;
            default:
                throw new InvalidOperationException("Unknown method " + call.Name.LocalName + ".");
        }
    }
    catch (Exception ex)
    {
        status = 500;
        reply = new XElement(soap + "Fault", new XElement("faultcode", "soap:Server"), new XElement("faultstring", ex.Message));
    }

    byte[] body = Encoding.UTF8.GetBytes(new XDocument(new XElement(soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", soap), new XElement(soap + "Body", reply))).ToString());
    context.Response.StatusCode = status;
    context.Response.ContentType = "text/xml; charset=utf-8";
    context.Response.OutputStream.Write(body, 0, body.Length);
    context.Response.Close();
}

XElement Connections()
{
    lock (storeLock)
        return File.Exists(store) ? XElement.Load(store) : new XElement("Connections");
}

string ExecuteSql(string connectionName, string sql)
{
    XElement connection = Connections().Elements("Connection").FirstOrDefault(c => (string)c.Attribute("Name") == connectionName)
        ?? throw new InvalidOperationException("No connection named '" + connectionName + "'.");
    DataSet result = new DataSet("Result");
    using (SqlConnection sqlConnection = new SqlConnection(Decrypt((string)connection.Attribute("ConnectionString"))))
    using (SqlCommand command = new SqlCommand(sql, sqlConnection))
    {
        sqlConnection.Open();
        using (SqlDataReader reader = command.ExecuteReader())
        {
            bool more = true;
            while (more && !reader.IsClosed)
            {
                if (reader.FieldCount > 0)
                {
                    DataTable table = new DataTable("Table" + result.Tables.Count);
                    table.Load(reader);
                    result.Tables.Add(table);
                }
                else
                    more = reader.NextResult();
            }
            result.ExtendedProperties["RecordsAffected"] = reader.RecordsAffected.ToString();
        }
    }
    StringWriter xml = new StringWriter();
    result.WriteXml(xml, XmlWriteMode.WriteSchema);
    return xml.ToString();
}

// The connection strings are encrypted with the key of the TelreTia program (AES, IV before the cipher text).
string Decrypt(string text)
{
    byte[] data = Convert.FromBase64String(text);
    using Aes aes = Aes.Create();
    aes.Key = Encoding.ASCII.GetBytes("TelreTia-Weighing-System-Key-256");
    aes.IV = data.Take(16).ToArray();
    return Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(data, 16, data.Length - 16));
}
