using System;
using System.Configuration;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.Cryptography;
using TelreTia.Common.DBEngine;
using Xunit;

namespace TelreTia.Tests
{
    [Collection("Database")]
    public class ConnectionTests
    {
        private readonly SqlServerFixture m_Server;

        public ConnectionTests(SqlServerFixture server)
        {
            m_Server = server;
            AppLibrary.DatabaseStructureFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DBStructure.xsd");
        }

        private static object Call(Type type, object target, string method, params object[] arguments)
        {
            foreach (MethodInfo candidate in type.GetMethods(BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance))
                if (candidate.Name == method && candidate.GetParameters().Length == arguments.Length)
                    return candidate.Invoke(target, arguments);
            throw new MissingMethodException(type.Name, method);
        }

        [Fact]
        public void EditorCreatesTheDatabaseAndSavesAConnectionThatStartUpValidates()
        {
            string connectionString = m_Server.ConnectionString("Editor" + Guid.NewGuid().ToString("N").Substring(0, 8));
            TelreTia.Properties.Settings.Default.UseWS = false;
            TelreTia.Properties.Settings.Default.DBConnection = string.Empty;
            using (Dialogs dialogs = new Dialogs(DialogResult.Yes))
            using (ConnectionStringEditor editor = new ConnectionStringEditor(new ConnectionStringSettings("Main", connectionString, "System.Data.SqlClient")))
            {
                Call(typeof(ConnectionStringEditor), editor, "btnOK_Click", null, EventArgs.Empty);
                Assert.Single(dialogs.Texts);
                Assert.Contains(TelreTia.Properties.Resources.msg_ask_create_database, dialogs.All);
            }
            string[] saved = TelreTia.Properties.Settings.Default.DBConnection.Split(new[] { ':' }, 2);
            Assert.Equal("Main", saved[0]);
            SqlConnectionStringBuilder stored = new SqlConnectionStringBuilder(new Encryptor().Decrypt(saved[1]));
            Assert.Equal(new SqlConnectionStringBuilder(connectionString).InitialCatalog, stored.InitialCatalog);
            Assert.True((bool)Call(typeof(Program), null, "ValidateDB", "Main"));
            Assert.Equal(3, Engine.GetCount("Units", null));
        }

        [Fact]
        public void EditorKeepsTheDialogOnAWrongPassword()
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(m_Server.ConnectionString()) { Password = "wrong" };
            TelreTia.Properties.Settings.Default.DBConnection = string.Empty;
            using (Dialogs dialogs = new Dialogs(DialogResult.OK))
            using (ConnectionStringEditor editor = new ConnectionStringEditor(new ConnectionStringSettings("Main", builder.ConnectionString, "System.Data.SqlClient")))
            {
                Call(typeof(ConnectionStringEditor), editor, "btnOK_Click", null, EventArgs.Empty);
                Assert.Contains("Login failed", dialogs.All);
                Assert.False(editor.IsDisposed);
            }
            Assert.Equal(string.Empty, TelreTia.Properties.Settings.Default.DBConnection);
        }

        [Fact]
        public void WebServiceModeReadsTheDatabaseBehindTheConnection()
        {
            string connectionString = m_Server.UseNewDatabase();
            using (StandIn services = new StandIn("Connectivity", "ConnectivityStandIn", "\"" + Path.Combine(m_Server.DataFolder, "ws" + Guid.NewGuid().ToString("N")) + "\""))
            {
                string url = "http://127.0.0.1:" + services.Port + "/Connectivity.asmx";
                using (TelreTia.Connectivity.Connectivity connectivity = new TelreTia.Connectivity.Connectivity { Url = url })
                {
                    Assert.Empty(connectivity.GetConnectionStrings());
                    connectivity.SetConnectionString("Plant", "System.Data.SqlClient", new Encryptor().Encrypt(connectionString));
                    TelreTia.Connectivity.SerializableConnectionString[] connections = connectivity.GetConnectionStrings();
                    Assert.Single(connections);
                    Assert.Equal("Plant", connections[0].Name);
                    Assert.Equal(connectionString, AppLibrary.ConvertToConnectionStringSettingsCollection(connections)["Plant"].ConnectionString);
                }

                DBAccess.ConnectionString = null;
                Engine.EngineInformation.WebServiceAddress = url.Replace("/Connectivity.asmx", string.Empty);
                Engine.EngineInformation.ConnectionName = "Plant";
                try
                {
                    GenericCollection departments = new GenericCollection("Departments");
                    departments.Criteria = "RecordDeleted = 0";
                    departments.ReadCollection();
                    Assert.Equal(1, departments.Count);
                    Assert.Equal("Weighing", ((Department)departments[0]).Name);
                    Assert.Equal(1, ((Department)departments[0]).Company.ID);

                    Activities activity = new Activities();
                    activity.RefNo = 5;
                    activity.Write();
                    Assert.True(activity.ID > 0);
                    Assert.ThrowsAny<System.Web.Services.Protocols.SoapException>(() => Engine.GetCount("NoSuchTable", null));
                }
                finally
                {
                    Engine.EngineInformation.WebServiceAddress = null;
                    DBAccess.ConnectionString = connectionString;
                }
                Assert.Equal(1, Engine.GetCount("Activities", "RefNo = 5"));
            }
        }
    }
}
