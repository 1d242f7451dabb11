// SQL Server stand-in for the TelreTia Weighing System.
// SQL Server does not run here: this console program listens on 127.0.0.1, speaks enough TDS 7.4
// for SqlClient (PRELOGIN, LOGIN7, SQL batches, attention) and runs every statement on SQLite,
// one database file per database in the data folder.
//
// Usage: SqlServerStandIn [port=1433] [dataFolder=./data] [user=sa] [password=TelreTia1]
using System.Net;
using System.Net.Sockets;

namespace SqlServerStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 1433;
            string dataFolder = Path.GetFullPath(args.Length > 1 ? args[1] : "data");
            string user = args.Length > 2 ? args[2] : "sa";
            string password = args.Length > 3 ? args[3] : "TelreTia1";

            Directory.CreateDirectory(dataFolder);
            SQLitePCL.Batteries_V2.Init();

            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + port + ", data in " + dataFolder);

            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                TdsSession session = new TdsSession(client, new DatabaseFolder(dataFolder), user, password);
                Thread thread = new Thread(session.Run) { IsBackground = true };
                thread.Start();
            }
        }
    }
}
