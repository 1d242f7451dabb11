/*
 * Drives the connection screens without a user: first-run EasySetup, ManageConnections,
 * ConnectionStringEditor, and login over web services. The Dialogs helper answers modal forms, and
 * its OtherDialogs callback receives each other form. The callbacks type into private controls
 * found through StartupTests.Field and press buttons by calling private click handlers through
 * Call. A saved connection is checked by splitting the setting at the first ':' into a name and an
 * encrypted connection string, then decrypting the second part with Encryptor. The web-service
 * tests point the settings at a Connectivity StandIn. They restore UseWS and WebServiceAddress in
 * finally blocks so later tests talk to SQL Server again.
 */
using System;
using System.Configuration;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.Cryptography;
using TelreTia.Common.DBEngine;
using TelreTia.Common.Editors;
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
        }

        /// <summary>
        /// Only non-public static and instance methods are searched. The first one whose name and
        /// parameter count match is invoked, so overloads with the same count are not told apart.
        /// Pass null as target for static methods. If nothing matches, MissingMethodException is
        /// thrown.
        /// </summary>
        private static object Call(Type type, object target, string method, params object[] arguments)
        {
            foreach (MethodInfo candidate in type.GetMethods(BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance))
                if (candidate.Name == method && candidate.GetParameters().Length == arguments.Length)
                    return candidate.Invoke(target, arguments);
            throw new MissingMethodException(type.Name, method);
        }

        /// <summary>Types a server, its login, a name and a database into the connection editor and clicks OK, once.</summary>
        private Func<Form, bool> FillEditor(string name, string database)
        {
            // The flag makes the callback act on the first ConnectionStringEditor only. Every
            // other form, and any later editor, gets false. Server, user and password come from
            // the fixture; only the name and database vary.
            bool filled = false;
            SqlConnectionStringBuilder server = new SqlConnectionStringBuilder(m_Server.ConnectionString());
            return form =>
            {
                if (!(form is ConnectionStringEditor) || filled)
                    return false;
                filled = true;
                StartupTests.Field<TextBox>(form, "txtServer").Text = server.DataSource;
                StartupTests.Field<TextBox>(form, "txtUserID").Text = server.UserID;
                StartupTests.Field<TextBox>(form, "txtPassword").Text = server.Password;
                StartupTests.Field<TextBox>(form, "txtName").Text = name;
                StartupTests.Field<ComboBox>(form, "cboDatabase").Text = database;
                // The OK click is queued with BeginInvoke, so it runs from the form's message loop
                // after this callback returns, not while the form is still being shown.
                form.BeginInvoke((Action)(() => Call(typeof(ConnectionStringEditor), form, "btnOK_Click", null, EventArgs.Empty)));
                return true;
            };
        }

        /// <summary>
        /// Sets the program to log in over the web services of the stand-in (no connection there yet) and answers its
        /// dialogs: Manage connections adds "Plant" and is then confirmed or cancelled; the login is cancelled.
        /// </summary>
        private void AnswerWebServiceLogin(Dialogs dialogs, StandIn services, string database, bool confirm)
        {
            TelreTia.Properties.Settings.Default.UseWS = true;
            TelreTia.Properties.Settings.Default.WSConnectivity = "http://127.0.0.1:" + services.Port + "/Connectivity.asmx";
            // An empty WSConnection means the web service has no stored connection yet.
            TelreTia.Properties.Settings.Default.WSConnection = string.Empty;
            EDLibrary.MainDockManager = null;
            EDLibrary.SplashScreen = new SplashScreen(TelreTiaApplications.TelreTia);
            Func<Form, bool> fillEditor = FillEditor("Plant", database);
            // The first ManageConnections form gets Add, which opens the editor that fillEditor
            // fills, followed by OK or cancel. Once a Login or ManageConnections form has been
            // seen, later ManageConnections forms are left alone.
            bool adding = false;
            dialogs.OtherDialogs = form =>
            {
                if (form is Login)
                    form.DialogResult = DialogResult.Cancel;
                else if (!(form is ManageConnections))
                    return fillEditor(form);
                else if (!adding)
                    form.BeginInvoke((Action)(() =>
                    {
                        Call(typeof(ManageConnections), form, "btnAdd_Click", null, EventArgs.Empty);
                        if (confirm)
                            Call(typeof(ManageConnections), form, "btnOK_Click", null, EventArgs.Empty);
                        else
                            form.DialogResult = DialogResult.Cancel;
                    }));
                adding = true;
                return true;
            };
        }

        [Fact]
        public void FirstRunSetupCreatesTheDatabaseAndKeepsTheConnectionAcrossStarts()
        {
            // A random 8-character name makes setup create a new database on every run. Clearing
            // and saving DBConnection makes EasySetup start as on a first run.
            string database = "Setup" + Guid.NewGuid().ToString("N").Substring(0, 8);
            TelreTia.Properties.Settings.Default.UseWS = false;
            TelreTia.Properties.Settings.Default.DBConnection = string.Empty;
            TelreTia.Properties.Settings.Default.Save();
            using (Dialogs dialogs = new Dialogs(DialogResult.Yes) { OtherDialogs = FillEditor("Main", database) })
            using (EasySetup setup = new EasySetup())
            {
                Call(typeof(EasySetup), setup, "btnOK_Click", null, EventArgs.Empty);
                Assert.Equal(DialogResult.OK, setup.DialogResult);
                Assert.DoesNotContain(TelreTia.Properties.Resources.msg_dbstructurefile_not_set, dialogs.All);
            }
            // A new Settings instance reads the stored values, which proves the connection was
            // saved and not only held in memory. The split limit of 2 keeps everything after the
            // first ':' as the encrypted part.
            string[] saved = new TelreTia.Properties.Settings().DBConnection.Split(new[] { ':' }, 2);
            Assert.Equal("Main", saved[0]);
            Assert.Equal(database, new SqlConnectionStringBuilder(new Encryptor().Decrypt(saved[1])).InitialCatalog);
            // Three Units rows must exist in the created database.
            Assert.True((bool)Call(typeof(Program), null, "ValidateDB", "Main"));
            Assert.Equal(3, Engine.GetCount("Units", null));
        }

        [Fact]
        public void ManageConnectionsInSqlServerModeSavesTheEditedConnection()
        {
            m_Server.UseNewDatabase();
            string database = "Moved" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (Dialogs dialogs = new Dialogs(DialogResult.Yes) { OtherDialogs = FillEditor("default", database) })
            using (ManageConnections connections = new ManageConnections(string.Empty))
            {
                // The form is shown and DoEvents processed so the list loads and selects the
                // "default" connection before Modify reads it.
                connections.Show();
                Application.DoEvents();
                ListView list = StartupTests.Field<ListView>(connections, "lvwConnections");
                Assert.Equal("default", list.SelectedItems[0].Text);
                Call(typeof(ManageConnections), connections, "btnModify_Click", null, EventArgs.Empty);
                // Modify opens the editor, which the callback fills with a new database name, and
                // OK then stores the result. SQL Server mode must stay on.
                Call(typeof(ManageConnections), connections, "btnOK_Click", null, EventArgs.Empty);
                Assert.Contains("ConnectionStringEditor", dialogs.All);
                Assert.DoesNotContain(TelreTia.Properties.Resources.msg_webservice_url_invalid, dialogs.All);
            }
            Assert.False(TelreTia.Properties.Settings.Default.UseWS);
            string[] saved = TelreTia.Properties.Settings.Default.DBConnection.Split(new[] { ':' }, 2);
            Assert.Equal(database, new SqlConnectionStringBuilder(new Encryptor().Decrypt(saved[1])).InitialCatalog);
        }

        [Fact]
        public void EditorKeepsTheDialogOnAWrongPassword()
        {
            // Only the password is wrong. The editor must show the server's "Login failed" text,
            // stay open, and leave the stored connection empty.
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
        public void EditorResetsToTheStoredConnectionAndListsTheServersDatabases()
        {
            // "Test" makes the stored connection name that database. Reset must put back the
            // stored server and user after they have been edited.
            SqlConnectionStringBuilder stored = new SqlConnectionStringBuilder(m_Server.ConnectionString("Test"));
            using (Dialogs dialogs = new Dialogs())
            using (ConnectionStringEditor editor = new ConnectionStringEditor(new ConnectionStringSettings("Main", stored.ConnectionString, "System.Data.SqlClient")))
            {
                editor.Show();
                StartupTests.Field<TextBox>(editor, "txtServer").Text = "otherhost";
                StartupTests.Field<TextBox>(editor, "txtUserID").Text = "bob";
                Call(typeof(ConnectionStringEditor), editor, "btnReset_Click", null, EventArgs.Empty);
                Assert.Equal(stored.DataSource, StartupTests.Field<TextBox>(editor, "txtServer").Text);
                Assert.Equal(stored.UserID, StartupTests.Field<TextBox>(editor, "txtUserID").Text);

                // LoadCombo must fill the database list from the server without raising any
                // dialog.
                Assert.True((bool)Call(typeof(ConnectionStringEditor), editor, "LoadCombo"));
                Assert.NotEmpty(StartupTests.Field<ComboBox>(editor, "cboDatabase").Items);
                Assert.Equal(string.Empty, dialogs.All);
            }
        }

        [Fact]
        public void WebServiceLoginStopsWhenManageConnectionsIsCancelled()
        {
            // The data folder path is quoted as one argument and made unique so the web service
            // starts without connections.
            using (StandIn services = new StandIn("Connectivity", "ConnectivityStandIn", "\"" + Path.Combine(m_Server.DataFolder, "ws" + Guid.NewGuid().ToString("N")) + "\""))
            using (Dialogs dialogs = new Dialogs(DialogResult.OK))
            {
                // Cancelling ManageConnections must stop the login before any Login form appears.
                AnswerWebServiceLogin(dialogs, services, "Ws" + Guid.NewGuid().ToString("N").Substring(0, 8), false);
                try
                {
                    Call(typeof(Program), null, "DoWSLogin");
                }
                finally
                {
                    Engine.EngineInformation.WebServiceAddress = null;
                    TelreTia.Properties.Settings.Default.UseWS = false;
                }
                Assert.Contains("ManageConnections", dialogs.All);
                Assert.DoesNotContain("Login", dialogs.All);
            }
        }

        [Fact]
        public void WebServiceLoginUsesTheConnectionAddedInManageConnections()
        {
            string database = "Ws" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (StandIn services = new StandIn("Connectivity", "ConnectivityStandIn", "\"" + Path.Combine(m_Server.DataFolder, "ws" + Guid.NewGuid().ToString("N")) + "\""))
            using (Dialogs dialogs = new Dialogs(DialogResult.OK))
            {
                AnswerWebServiceLogin(dialogs, services, database, true);
                try
                {
                    // The flow must go from the no-connection message to ManageConnections, where
                    // "Plant" is added, and on to Login. Afterwards business objects read and
                    // write through the web service.
                    Assert.True((bool)Call(typeof(Program), null, "DoWSLogin"));
                    Assert.StartsWith(TelreTia.Properties.Resources.msg_no_connection_available, dialogs.All);
                    Assert.EndsWith("Login", dialogs.All);
                    Assert.Equal("Plant", Engine.EngineInformation.ConnectionName);

                    GenericCollection departments = new GenericCollection("Departments");
                    departments.Criteria = "RecordDeleted = 0";
                    departments.ReadCollection();
                    Assert.Equal("Weighing", ((Department)departments[0]).Name);
                    Activities activity = new Activities();
                    activity.RefNo = 5;
                    activity.Write();
                    Assert.True(activity.ID > 0);
                    // A server error on an unknown table must come back as a SOAP fault.
                    Assert.ThrowsAny<System.Web.Services.Protocols.SoapException>(() => Engine.GetCount("NoSuchTable", null));
                }
                finally
                {
                    Engine.EngineInformation.WebServiceAddress = null;
                    TelreTia.Properties.Settings.Default.UseWS = false;
                    // The connection is switched to the same database over SQL Server, so the
                    // count that follows reads directly the row written through the web service.
                    DBAccess.ConnectionString = m_Server.ConnectionString(database);
                }
                Assert.Equal(1, Engine.GetCount("Activities", "RefNo = 5"));
            }
        }
    }
}
