/*
 * Tests licensing, event logging and the device manager's socket client. Each test works against
 * either a separately started StandIn process or the database of the shared SqlServerFixture. The
 * licence test expects every route to a licence to be refused by the licence server: validating,
 * registering, renewing, and a licence file holding a made-up key. The event test checks which
 * fields reach the Events table and that LogType filters entries. The socket test follows one
 * client connection through these steps: connect, list the scales, push a weight, acquire a
 * weight, reconnect after a broken send, and see the server go away. BlockingQueue carries
 * messages from the DataReceived callback to the test thread.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using TelreTia.Common.AppManagement;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.DBEngine;
using Xunit;

namespace TelreTia.Tests
{
    /// <summary>
    /// xUnit runs all classes in the "Database" collection one after another with one shared
    /// fixture. Static settings changed here, such as ManagerLibrary.LogType, therefore never
    /// overlap with another test.
    /// </summary>
    [Collection("Database")]
    public class AppManagementTests
    {
        private readonly SqlServerFixture m_Server;

        public AppManagementTests(SqlServerFixture server)
        {
            m_Server = server;
        }

        [Fact]
        public void LicenceIsRefusedWithoutAnIssuedLicenceAndByTheLicenceServer()
        {
            using (StandIn licenceServer = new StandIn("LicenseServer", "LicenseServerStandIn"))
            using (Dialogs dialogs = new Dialogs())
            {
                ApplicationLicense licence = ManagerLibrary.LicenseManager;
                // The address uses the port that the StandIn reports and must end with "/".
                licence.ServerAddress = "http://127.0.0.1:" + licenceServer.Port + "/";
                Assert.True(licence.CanRegister);

                // No licence has been issued, so validation fails. The text the Dialogs helper
                // gathers is expected to say "not registered".
                Assert.False(ManagerLibrary.ValidateApplication());
                Assert.Contains("not registered", dialogs.All);

                Assert.False(licence.Register());
                Assert.Contains("refused", dialogs.All);
                // Renewing throws instead of returning false. After the refusals no licence action
                // is recorded.
                Assert.Contains("refused", Assert.ThrowsAny<Exception>(() => licence.RenewLicense()).Message);
                Assert.Equal(LicenseActions.NONE, ManagerLibrary.LastLicenseAction);

                // The licence file sits in the test base directory, where a new ApplicationLicense
                // is expected to read its key. The finally block deletes it so no later test
                // starts with a licence.
                string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TelreTia.license");
                File.WriteAllText(file, "<License Key=\"MADE-UP\" End=\"2099-12-31\" Pending=\"NONE\" />");
                try
                {
                    ApplicationLicense madeUp = new ApplicationLicense { ServerAddress = licence.ServerAddress };
                    Assert.Equal("MADE-UP", madeUp.LicenseKey);
                    Assert.Contains("refused", madeUp.Validate());
                    // Nothing listens on port 1 of the loopback address. Validate is expected to
                    // tell an unreachable server apart from a refusal.
                    madeUp.ServerAddress = "http://127.0.0.1:1/";
                    Assert.Contains("cannot be reached", madeUp.Validate());
                }
                finally
                {
                    File.Delete(file);
                }
            }
        }

        [Fact]
        public void EventIsWrittenWithItsFields()
        {
            // A new database keeps Events free of other tests' rows, so the single-row and count
            // checks hold.
            m_Server.UseNewDatabase();
            Department department = new Department();
            department.Read(1);
            ManagerLibrary.LogType = LogType.All;
            ManagerLibrary.LogEventIntoDatabase(EventLogEntryType.Warning, "Scales", "Scale offline", "details", department, null, "admin");

            DataTable events = Engine.GetDataTable("SELECT * FROM Events WHERE Module = N'Scales'");
            Assert.Equal(1, events.Rows.Count);
            DataRow row = events.Rows[0];
            Assert.Equal("Scale offline", row["Description"]);
            Assert.Equal("details", row["ExtraInfo"]);
            Assert.Equal(1, Convert.ToInt32(row["DepartmentID"]));
            Assert.Equal((int)EventLogEntryType.Warning, Convert.ToInt32(row["EventType"]));
            Assert.Equal("admin", row["UserName"]);
            Assert.Equal(ManagerLibrary.ComputerNameInRealEnvironment, row["MachineName"]);

            // With LogType.Errors an Information entry is dropped, so the count stays 1. LogType
            // is set back to All before the assertion runs.
            ManagerLibrary.LogType = LogType.Errors;
            ManagerLibrary.LogEventIntoDatabase(EventLogEntryType.Information, "Scales", "ignored", string.Empty, department, null, "admin");
            ManagerLibrary.LogType = LogType.All;
            Assert.Equal(1, Engine.GetCount("Events", "Module = N'Scales'"));
        }

        [Fact]
        public void SocketClientTalksToTheDeviceManager()
        {
            // The StandIn is given "Scale1:kg", and the test then expects one scale named Scale1.
            using (StandIn deviceManager = new StandIn("DeviceManager", "DeviceManagerStandIn", "Scale1:kg"))
            {
                SocketClient client = new SocketClient("127.0.0.1:" + deviceManager.Port);
                BlockingQueue messages = new BlockingQueue();
                client.DataReceived += (s, e) => messages.Add(e.Message);
                // The first message after connecting ends in "|Connected" plus EOF.
                Assert.EndsWith("|Connected" + ManagerLibrary.EOF, messages.Take());

                client.Send("GetScales" + ManagerLibrary.EOF);
                // The GetScales answer has 8 "|"-separated fields. The name comes first, field 1
                // is repeated in field 6, and the last field is the literal GUID followed by EOF.
                // Field 1 prefixes later commands and the Disconnected messages.
                string[] status = messages.Take().Split('|');
                Assert.Equal(8, status.Length);
                Assert.Equal("Scale1", status[0]);
                Assert.Equal(status[1], status[6]);
                Assert.Equal("{01BC4E3D-D5B2-456b-B4A3-A4180A802F20}" + ManagerLibrary.EOF, status[7]);

                // The typed line is expected to come back as an update whose field 3 is "12.5".
                deviceManager.Type("Scale1 12.5 Stable");
                status = messages.Take().Split('|');
                Assert.Equal("12.5", status[3]);

                // The acquisition answer has 4 fields: the weight, field 1 of the scale status, an
                // unchecked field, and "WeightAquired" with EOF.
                client.Send(status[1] + "|AquireWeight" + ManagerLibrary.EOF);
                string[] weight = messages.Take().Split('|');
                Assert.Equal(4, weight.Length);
                Assert.Equal("12.5", weight[0]);
                Assert.Equal(status[1], weight[1]);
                Assert.Equal("WeightAquired" + ManagerLibrary.EOF, weight[3]);

                // Reflection takes the private TcpClient and shuts down its sending side. The next
                // Send fails, and the client is expected to report Disconnected and then connect
                // again.
                TcpClient connection = (TcpClient)typeof(SocketClient).GetField("m_Client", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(client);
                connection.Client.Shutdown(SocketShutdown.Send);
                client.Send("GetScales" + ManagerLibrary.EOF);
                Assert.Equal(status[1] + "|Disconnected" + ManagerLibrary.EOF, messages.Take());
                Assert.EndsWith("|Connected" + ManagerLibrary.EOF, messages.Take());

                // Disposing the StandIn while connected must produce one more Disconnected
                // message.
                deviceManager.Dispose();
                Assert.Equal(status[1] + "|Disconnected" + ManagerLibrary.EOF, messages.Take());
                client.Stop();
            }
        }

        /// <summary>
        /// Take waits up to 10000 ms and then fails the test with a message, so a lost message
        /// cannot hang the run.
        /// </summary>
        private class BlockingQueue
        {
            private readonly System.Collections.Concurrent.BlockingCollection<string> m_Items = new System.Collections.Concurrent.BlockingCollection<string>();

            public void Add(string item)
            {
                m_Items.Add(item);
            }

            public string Take()
            {
                string item;
                Assert.True(m_Items.TryTake(out item, 10000), "no message from the Device Manager");
                return item;
            }
        }
    }
}
