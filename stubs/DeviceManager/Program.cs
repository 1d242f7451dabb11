// Device Manager stand-in for the TelreTia Weighing System.
// The real Device Manager reads the scales, batchers, terminals and cameras of a weighbridge and serves them to
// the program over TCP. Here the operator types each scale's weight and state on standard input; the stand-in
// sends the status lines to every connected client and answers the program's commands.
//
// Usage: DeviceManagerStandIn [port=8020] [scale[:unit[:batcher]] ...]      (default: one scale "Scale1" in kg)
// Commands on standard input:
//   <scale> <weight> [state]     set a scale's weight (in its unit) and state (Stable, Unstable, Overload ...)
//   add <name> [unit] [batcher]  add a scale (or a batcher)
//   complete <orderID> [noreceipt]   a terminal finished the weighing of an order (WeighingComplete)
//   batch <orderID>              a batcher finished the batch of an order (BatchComplete)
//   storage <batcher> <storageID>    the batcher delivers from a storage
//   camera on|off                the camera is connected or not
//   list                         show the scales
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace DeviceManagerStandIn
{
    public class Scale
    {
        public string Name;
        public string RefID = Guid.NewGuid().ToString("B");
        public string State = "Stable";
        public decimal Weight;
        public string Unit = "kg";
        public bool Batcher;
        public decimal Delivered;
        public decimal OrderQuantity;
        public int StorageID;
        public bool PlcStarted;

        public string StatusLine()
        {
            string weight = Batcher
                ? string.Join(";", "0", Delivered.ToString(CultureInfo.InvariantCulture), "0", OrderQuantity.ToString(CultureInfo.InvariantCulture), "0", StorageID.ToString(), PlcStarted.ToString())
                : Weight.ToString(CultureInfo.InvariantCulture);
            return string.Join("|", Name, RefID, State, weight, Unit, Environment.MachineName, RefID, "{01BC4E3D-D5B2-456b-B4A3-A4180A802F20}") + Program.EOF;
        }
    }

    public static class Program
    {
        public const string EOF = "<EOF>";
        private static readonly List<Scale> m_Scales = new List<Scale>();
        private static readonly List<NetworkStream> m_Clients = new List<NetworkStream>();
        private static readonly object m_Lock = new object();
        private static int m_Weighings;
        private static bool m_Camera;
        private static string m_Pictures;

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8020;
            foreach (string definition in args.Skip(1))
                Add(definition.Split(':'));
            if (m_Scales.Count == 0)
                Add(new[] { "Scale1" });
            m_Pictures = Path.Combine(Path.GetTempPath(), "telretia-pictures");
            Directory.CreateDirectory(m_Pictures);

            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("Device Manager stand-in listening on 127.0.0.1:" + port);
            List();
            new Thread(() => Accept(listener)) { IsBackground = true }.Start();

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                try
                {
                    Command(line.Trim());
                }
                catch (Exception ex)
                {
                    Console.WriteLine("? " + ex.Message);
                }
            }
            Thread.Sleep(Timeout.Infinite);
        }

        private static void Add(string[] definition)
        {
            Scale scale = new Scale { Name = definition[0] };
            if (definition.Length > 1) scale.Unit = definition[1];
            if (definition.Length > 2 && definition[2] == "batcher")
            {
                scale.Batcher = true;
                scale.State = "Ready";
            }
            lock (m_Lock)
                m_Scales.Add(scale);
        }

        private static void List()
        {
            lock (m_Lock)
                foreach (Scale scale in m_Scales)
                    Console.WriteLine("  " + scale.StatusLine());
        }

        private static Scale Find(string nameOrRef)
        {
            lock (m_Lock)
                return m_Scales.FirstOrDefault(s => string.Equals(s.Name, nameOrRef, StringComparison.OrdinalIgnoreCase) || s.RefID == nameOrRef);
        }

        private static void Command(string line)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                return;
            switch (words[0].ToLowerInvariant())
            {
                case "list":
                    List();
                    return;
                case "add":
                    Add(words.Skip(1).ToArray());
                    Broadcast(m_Scales[m_Scales.Count - 1].StatusLine());
                    return;
                case "complete":
                    Broadcast("WeighingComplete|" + words[1] + (words.Length > 2 ? "|NORECEIPT|" : string.Empty) + EOF);
                    return;
                case "batch":
                    Broadcast("BatchComplete|" + words[1] + "|" + EOF);
                    return;
                case "storage":
                    Scale batcher = Find(words[1]) ?? throw new InvalidOperationException("no batcher " + words[1]);
                    batcher.StorageID = int.Parse(words[2]);
                    Broadcast(batcher.StatusLine());
                    return;
                case "camera":
                    m_Camera = words.Length > 1 && words[1] == "on";
                    Broadcast(string.Join("|", "Camera1", "{7E0A6C9A-41F4-4B9C-9A3B-0F7E5D2C1B11}", m_Camera ? "true" : "false", Environment.MachineName, "-", "-", "Camera") + EOF);
                    return;
            }

            Scale scale = Find(words[0]) ?? throw new InvalidOperationException("no scale " + words[0]);
            if (scale.Batcher)
                scale.Delivered = decimal.Parse(words[1], CultureInfo.InvariantCulture);
            else
                scale.Weight = decimal.Parse(words[1], CultureInfo.InvariantCulture);
            if (words.Length > 2)
                scale.State = words[2];
            Broadcast(scale.StatusLine());
        }

        private static void Accept(TcpListener listener)
        {
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                NetworkStream stream = client.GetStream();
                lock (m_Lock)
                    m_Clients.Add(stream);
                new Thread(() => Serve(client, stream)) { IsBackground = true }.Start();
            }
        }

        private static void Serve(TcpClient client, NetworkStream stream)
        {
            StringBuilder pending = new StringBuilder();
            byte[] buffer = new byte[4096];
            try
            {
                int read;
                while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    pending.Append(Encoding.UTF8.GetString(buffer, 0, read));
                    string text = pending.ToString();
                    int end;
                    while ((end = text.IndexOf(EOF, StringComparison.Ordinal)) >= 0)
                    {
                        Request(stream, text.Substring(0, end).Trim());
                        text = text.Substring(end + EOF.Length);
                    }
                    pending.Clear().Append(text);
                }
            }
            catch (IOException)
            {
            }
            lock (m_Lock)
                m_Clients.Remove(stream);
            client.Close();
        }

        private static void Request(NetworkStream stream, string message)
        {
            Console.WriteLine("> " + message);
            string[] fields = message.Split('|');
            string command = fields[fields.Length - 1];
            Scale scale = fields.Length > 1 ? Find(fields[0]) : null;
            switch (command)
            {
                case "GetScales":
                    lock (m_Lock)
                        foreach (Scale each in m_Scales)
                            Send(stream, each.StatusLine());
                    break;
                case "AquireWeight":
                    if (scale == null)
                        break;
                    int weighing = Interlocked.Increment(ref m_Weighings);
                    Send(stream, string.Join("|", scale.Weight.ToString(CultureInfo.InvariantCulture), scale.RefID, weighing.ToString(), "WeightAquired") + EOF);
                    if (m_Camera)
                        Send(stream, string.Join("|", scale.RefID, Picture(scale, weighing), weighing.ToString(), "Camera1", "PictureAquired") + EOF);
                    break;
                case "PauseBatcher":
                    if (scale == null || !scale.Batcher)
                        break;
                    scale.State = scale.State == "Paused" ? "Loading" : "Paused";
                    Broadcast(scale.StatusLine());
                    break;
                case "AbortBatcher":
                    if (scale == null || !scale.Batcher)
                        break;
                    scale.State = "Aborted";
                    Broadcast(scale.StatusLine());
                    break;
                case "StorageChangedBatcher":
                    if (scale == null || !scale.Batcher)
                        break;
                    scale.StorageID = int.Parse(fields[1]);
                    Broadcast(scale.StatusLine());
                    break;
                case "BatcherStartStopPLC":
                    if (scale == null || !scale.Batcher)
                        break;
                    scale.PlcStarted = !scale.PlcStarted;
                    Broadcast(scale.StatusLine());
                    break;
                case "PrintOrderToTerminal":
                    Console.WriteLine("Terminal " + fields[0] + " prints the receipt of order " + fields[1]);
                    break;
            }
        }

        /// <summary>Writes a picture of the weighing (a plain bitmap) and returns its file.</summary>
        private static string Picture(Scale scale, int weighing)
        {
            const int width = 64, height = 48;
            byte[] bmp = new byte[54 + width * height * 3];
            Encoding.ASCII.GetBytes("BM").CopyTo(bmp, 0);
            BitConverter.GetBytes(bmp.Length).CopyTo(bmp, 2);
            BitConverter.GetBytes(54).CopyTo(bmp, 10);
            BitConverter.GetBytes(40).CopyTo(bmp, 14);
            BitConverter.GetBytes(width).CopyTo(bmp, 18);
            BitConverter.GetBytes(height).CopyTo(bmp, 22);
            BitConverter.GetBytes((short)1).CopyTo(bmp, 26);
            BitConverter.GetBytes((short)24).CopyTo(bmp, 28);
            byte shade = (byte)(weighing * 40 % 256);
            for (int i = 54; i < bmp.Length; i += 3)
            {
                bmp[i] = shade;
                bmp[i + 1] = 128;
                bmp[i + 2] = (byte)(255 - shade);
            }
            string file = Path.Combine(m_Pictures, scale.Name + "-" + weighing + ".bmp");
            File.WriteAllBytes(file, bmp);
            return file;
        }

        private static void Send(NetworkStream stream, string message)
        {
            byte[] data = Encoding.UTF8.GetBytes(message);
            lock (stream)
                stream.Write(data, 0, data.Length);
        }

        private static void Broadcast(string message)
        {
            List<NetworkStream> clients;
            lock (m_Lock)
                clients = new List<NetworkStream>(m_Clients);
            foreach (NetworkStream client in clients)
            {
                try
                {
                    Send(client, message);
                }
                catch (IOException)
                {
                }
            }
            Console.WriteLine("< " + message);
        }
    }
}
