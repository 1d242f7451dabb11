/*
 * Runs the server built under stubs/SqlServer as a child process for the whole "Database"
 * collection and points the program's data access at new databases on it. The constructor picks a
 * free loopback port, starts the process with the port, a temporary data folder and the login, and
 * waits until the port accepts connections. ConnectionString builds a login string with a numbered
 * database name, and UseNewDatabase creates that database through DatabaseManager.Validate and
 * makes it the connection of DBAccess and of the saved application settings. Dispose stops the
 * process and deletes the data folder.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace TelreTia.Tests
{
    /// <summary>
    /// Starts the SQL Server stand-in of stubs/SqlServer on a free port of 127.0.0.1 for the tests of a collection.
    /// </summary>
    public class SqlServerFixture : IDisposable
    {
        public const string User = "sa";
        public const string Password = "Test1234";
        private readonly Process m_Process;
        private static int m_Databases;

        public SqlServerFixture()
        {
            // Port 0 makes the system choose a free port; the listener is stopped at once so the
            // server process can bind that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            // The GUID in "N" format, 32 hex digits without dashes, gives each fixture its own
            // data folder.
            DataFolder = Path.Combine(Path.GetTempPath(), "telretia-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataFolder);
            // The server must already be built as Debug for net10.0 under the repository root.
            string server = Path.Combine(RepositoryRoot, "stubs", "SqlServer", "bin", "Debug", "net10.0", "SqlServerStandIn.dll");
            // Arguments are the port, the quoted data folder and the login; stdout is redirected
            // and the process gets no window.
            m_Process = Process.Start(new ProcessStartInfo("dotnet", "\"" + server + "\" " + Port + " \"" + DataFolder + "\" " + User + " " + Password)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                CreateNoWindow = true
            });
            // Up to 100 connection attempts 100 ms apart, about ten seconds; the first one
            // accepted means the server is listening and the constructor returns.
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    using (TcpClient client = new TcpClient("127.0.0.1", Port))
                        return;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            throw new InvalidOperationException("The SQL Server stand-in did not start.");
        }

        public int Port { get; private set; }

        public string DataFolder { get; private set; }

        public static string RepositoryRoot
        {
            get
            {
                // Climbs from the test output folder to the first parent that has a stubs folder.
                DirectoryInfo directory = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                while (!Directory.Exists(Path.Combine(directory.FullName, "stubs")))
                    directory = directory.Parent;
                return directory.FullName;
            }
        }

        /// <summary>A connection string to a database of the stand-in (a new name each call unless given).</summary>
        public string ConnectionString(string database = null)
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
            builder.DataSource = "127.0.0.1," + Port;
            builder.UserID = User;
            builder.Password = Password;
            // The counter is static and incremented atomically, so names run Test1, Test2 and so
            // on across every call; a given name reuses that database.
            builder.InitialCatalog = database ?? "Test" + Interlocked.Increment(ref m_Databases);
            return builder.ConnectionString;
        }

        /// <summary>
        /// Creates a new database from DBStructure.xsd with its initial rows and makes it the program's database (also
        /// in its settings, as the connection editor saves it).
        /// </summary>
        public string UseNewDatabase()
        {
            string connectionString = ConnectionString();
            // Validate builds the database and its initial rows; when it returns false the tests
            // cannot run, so the constructor of the test fails.
            if (!new TelreTia.Common.DDL.DatabaseManager().Validate(new System.Configuration.ConnectionStringSettings("default", connectionString)))
                throw new InvalidOperationException("The test database was not created.");
            TelreTia.Common.BusinessObjects.DBAccess.ConnectionString = connectionString;
            TelreTia.Properties.Settings.Default.UseWS = false;
            // Stored as "default:" plus the encrypted string, the form Login("default") turns back
            // into the connection string, as StartupTests checks.
            TelreTia.Properties.Settings.Default.DBConnection = "default:" + new TelreTia.Common.Cryptography.Encryptor().Encrypt(connectionString);
            // Caching is turned off so objects and app settings from a database of an earlier test
            // are not served to the next one.
            TelreTia.Common.BusinessObjects.DBAccess.UseCachedObjects = false;
            TelreTia.Common.BusinessObjects.DBAccess.UseCachedAppSettings = false;
            return connectionString;
        }

        public void Dispose()
        {
            try
            {
                // Waits up to five seconds for the process to end so its files are released before
                // the folder is deleted; any failure is swallowed so disposal does not fail the
                // run.
                m_Process.Kill();
                m_Process.WaitForExit(5000);
                Directory.Delete(DataFolder, true);
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// Ties the "Database" collection name to one shared SqlServerFixture for every class marked
    /// with it.
    /// </summary>
    [CollectionDefinition("Database")]
    public class DatabaseCollection : ICollectionFixture<SqlServerFixture>
    {
    }
}
