// Card payment terminal stand-in: a terminal on 127.0.0.1 that the program reaches at its TerminalIPAddress setting.
// It answers lines of text: "OPEN <id> <bax> <bank>" -> "OK <terminal>", "RECONCILIATION" -> the number and total of
// the card payments since the last reconciliation, "CLOSE" -> "BYE". Card payments are typed on its standard input
// ("payment 125.50"), as a customer would pay at the terminal.
// Usage: PaymentTerminalStandIn <port> [terminal id]
using System.Globalization;
using System.Net;
using System.Net.Sockets;

int port = args.Length > 0 ? int.Parse(args[0]) : 9670;
string terminal = args.Length > 1 ? args[1] : "T1";
object gate = new();
int count = 0;
decimal total = 0;

_ = Task.Run(() =>
{
    string line;
    while ((line = Console.ReadLine()) != null)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 2 && words[0] == "payment" && decimal.TryParse(words[1], NumberStyles.Number, CultureInfo.InvariantCulture, out decimal amount))
            lock (gate) { count++; total += amount; }
        Console.WriteLine(count + " payments, total " + total.ToString("0.00", CultureInfo.InvariantCulture));
    }
});

TcpListener listener = new TcpListener(IPAddress.Loopback, port);
listener.Start();
Console.WriteLine("Card terminal stand-in " + terminal + " on 127.0.0.1:" + port);
while (true)
{
    TcpClient client = await listener.AcceptTcpClientAsync();
    _ = Task.Run(() =>
    {
        using (client)
        using (StreamReader reader = new StreamReader(client.GetStream()))
        using (StreamWriter writer = new StreamWriter(client.GetStream()) { AutoFlush = true })
        {
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                Console.WriteLine("> " + line);
                string command = line.Split(' ')[0].ToUpperInvariant();
                if (command == "OPEN")
                    writer.WriteLine("OK " + terminal);
                else if (command == "RECONCILIATION")
                    lock (gate)
                    {
                        writer.WriteLine(count + " payments, total " + total.ToString("0.00", CultureInfo.InvariantCulture));
                        count = 0;
                        total = 0;
                    }
                else if (command == "CLOSE")
                {
                    writer.WriteLine("BYE");
                    break;
                }
                else
                    writer.WriteLine("ERROR unknown command " + command);
            }
        }
    });
}
