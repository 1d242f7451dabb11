// Licence server stand-in for the TelreTia Weighing System.
// The real licence server issues, validates and renews licences; this stand-in listens on 127.0.0.1 and
// answers every request (validate, register, trial, renew) with a refusal, so no licence is ever issued here.
//
// Usage: LicenseServerStandIn [port=8060]
using System.Net;
using System.Text;

int port = args.Length > 0 ? int.Parse(args[0]) : 8060;
HttpListener listener = new HttpListener();
listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
listener.Start();
Console.WriteLine("Licence server stand-in listening on 127.0.0.1:" + port + " (refuses every request)");

while (true)
{
    HttpListenerContext context = listener.GetContext();
    string request = context.Request.Url.AbsolutePath.Trim('/');
    Console.WriteLine("Refused: " + request);
    byte[] reply = Encoding.UTF8.GetBytes("REFUSED|This licence server issues no licences (request '" + request + "').");
    context.Response.ContentType = "text/plain; charset=utf-8";
    context.Response.OutputStream.Write(reply, 0, reply.Length);
    context.Response.Close();
}
