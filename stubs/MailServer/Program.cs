// Mail server stand-in: an SMTP server (package SmtpServer) listening on 127.0.0.1 that stores every message it
// receives, as sent, in a file "<date-time>-<n>.eml" of its folder.
// Usage: MailServerStandIn <port> <folder>
using System.Buffers;
using SmtpServer;
using SmtpServer.ComponentModel;
using SmtpServer.Protocol;
using SmtpServer.Storage;

int port = args.Length > 0 ? int.Parse(args[0]) : 2525;
string folder = Path.GetFullPath(args.Length > 1 ? args[1] : "mail");
Directory.CreateDirectory(folder);

ISmtpServerOptions options = new SmtpServerOptionsBuilder()
    .ServerName("localhost")
    .Endpoint(endpoint => endpoint.Endpoint(new System.Net.IPEndPoint(System.Net.IPAddress.Loopback, port)))
    .Build();
ServiceProvider services = new ServiceProvider();
services.Add(new FileMessageStore(folder));

Console.WriteLine("Mail server stand-in on 127.0.0.1:" + port + ", messages in " + folder);
await new SmtpServer.SmtpServer(options, services).StartAsync(CancellationToken.None);

/// <summary>Stores each message as a new .eml file of a folder.</summary>
class FileMessageStore(string folder) : MessageStore
{
    private static int s_Count;

    public override async Task<SmtpResponse> SaveAsync(ISessionContext context, IMessageTransaction transaction,
        ReadOnlySequence<byte> buffer, CancellationToken cancellationToken)
    {
        string file = Path.Combine(folder, $"{DateTime.Now:yyyyMMdd-HHmmss}-{Interlocked.Increment(ref s_Count)}.eml");
        string temporary = file + ".part";
        await File.WriteAllBytesAsync(temporary, buffer.ToArray(), cancellationToken);
        File.Move(temporary, file);
        Console.WriteLine("Stored " + file + " for " + string.Join(", ", transaction.To.Select(to => to.User + "@" + to.Host)));
        return SmtpResponse.Ok;
    }
}
