// SMS gateway stand-in: a GSM modem on 127.0.0.1 reached over TCP. It answers the AT commands of a text-mode sender
// (AT, AT+CPIN=<pin>, AT+CMGF=1, AT+CMGS="<number>" then the text ended by Ctrl-Z) and stores each message in a file
// "<date-time>-<n>.txt" of its folder: the number on the first line, the text after it.
// Usage: SmsGatewayStandIn <port> <folder> [pin]
using System.Net;
using System.Net.Sockets;
using System.Text;

int port = args.Length > 0 ? int.Parse(args[0]) : 2775;
string folder = Path.GetFullPath(args.Length > 1 ? args[1] : "sms");
string pin = args.Length > 2 ? args[2] : null;
int count = 0;
Directory.CreateDirectory(folder);

TcpListener listener = new TcpListener(IPAddress.Loopback, port);
listener.Start();
Console.WriteLine("SMS gateway stand-in on 127.0.0.1:" + port + ", messages in " + folder);
while (true)
{
    TcpClient client = await listener.AcceptTcpClientAsync();
    _ = Task.Run(() => Serve(client));
}

void Serve(TcpClient client)
{
    using (client)
    {
        NetworkStream stream = client.GetStream();
        void Reply(string text) { byte[] data = Encoding.UTF8.GetBytes(text); stream.Write(data, 0, data.Length); }
        StringBuilder input = new StringBuilder();
        string recipient = null;
        bool unlocked = pin == null, textMode = false;
        byte[] buffer = new byte[1024];
        int read;
        while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
        {
            input.Append(Encoding.UTF8.GetString(buffer, 0, read));
            while (true)
            {
                string pending = input.ToString();
                if (recipient != null)
                {
                    int end = pending.IndexOf('\x1A');
                    if (end < 0) break;
                    string file = Path.Combine(folder, $"{DateTime.Now:yyyyMMdd-HHmmss}-{Interlocked.Increment(ref count)}.txt");
                    File.WriteAllText(file, recipient + "\n" + pending.Substring(0, end));
                    Console.WriteLine("Stored " + file + " for " + recipient);
                    Reply("\r\n+CMGS: " + count + "\r\n\r\nOK\r\n");
                    input.Remove(0, end + 1);
                    recipient = null;
                    continue;
                }
                int line = pending.IndexOf('\r');
                if (line < 0) break;
                string command = pending.Substring(0, line).Trim();
                input.Remove(0, line + 1);
                if (command.Length == 0) continue;
                if (command.StartsWith("AT+CPIN=", StringComparison.OrdinalIgnoreCase))
                {
                    unlocked = pin == null || command.Substring(8).Trim('"') == pin;
                    Reply(unlocked ? "\r\nOK\r\n" : "\r\n+CME ERROR: 16\r\n");
                }
                else if (!unlocked)
                    Reply("\r\n+CME ERROR: 11\r\n");
                else if (command.Equals("AT+CMGF=1", StringComparison.OrdinalIgnoreCase))
                {
                    textMode = true;
                    Reply("\r\nOK\r\n");
                }
                else if (command.StartsWith("AT+CMGS=", StringComparison.OrdinalIgnoreCase) && textMode)
                {
                    recipient = command.Substring(8).Trim('"');
                    Reply("\r\n> ");
                }
                else
                    Reply(command.Equals("AT", StringComparison.OrdinalIgnoreCase) ? "\r\nOK\r\n" : "\r\nERROR\r\n");
            }
        }
    }
}
