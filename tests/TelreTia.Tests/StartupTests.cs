/*
 * Drives login, startup and shutdown of the main window, and permission lookup, each against a new
 * database. The constructor makes the database and resets the saved connection and company ID, so
 * MainForm starts from these saved settings. Field reads private controls by name through
 * reflection and is used by SettingsTests as well. The tests set the static current user, splash
 * screen and department themselves, and wrap the main window in a Dialogs object built with
 * DialogResult.Yes whose All text is checked for the messages shown.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.Cryptography;
using TelreTia.Common.DBEngine;
using TelreTia.Common.Editors;
using TelreTia.Common.UIControls;
using Xunit;

namespace TelreTia.Tests
{
    [Collection("Database")]
    public class StartupTests
    {
        private readonly string m_ConnectionString;

        public StartupTests(SqlServerFixture server)
        {
            m_ConnectionString = server.UseNewDatabase();
            TelreTia.Properties.Settings.Default.UseWS = false;
            TelreTia.Properties.Settings.Default.DBConnection = "default:" + new Encryptor().Encrypt(m_ConnectionString);
            TelreTia.Properties.Settings.Default.CurrentCompanyID = 0;
        }

        internal static T Field<T>(object owner, string name)
        {
            // Looks only at instance fields, public or not; an unknown name makes GetField return
            // null and the call throws NullReferenceException.
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        [Fact]
        public void AdminLogsInToTheMainWindowWithTheWeighingsList()
        {
            // Cleared so the assertion proves Login itself sets the connection from the saved
            // DBConnection setting.
            DBAccess.ConnectionString = null;
            Login login = new Login("default");
            Assert.Equal(m_ConnectionString, DBAccess.ConnectionString);
            Assert.False(login.ValidateUser("admin", "wrong"));
            Assert.False(login.ValidateUser(string.Empty, string.Empty));
            // Inserts a user with a plain-text password straight into the table.
            Engine.ExtecuteSQLReturnResult("INSERT INTO Users (Name, Password, ProfileID, RecordDeleted) VALUES (N'legacy', N'old', 1, 0)");
            Assert.False(login.ValidateUser("legacy", "wrong"));
            Assert.True(login.ValidateUser("legacy", "old"));
            // After the successful login no row still holds the plain "old", so the password was
            // rewritten, and the next line shows the rewritten form still accepts it.
            Assert.Equal(0, Engine.GetCount("Users", "Password = N'old'"));
            Assert.True(login.ValidateUser("legacy", "old"));
            Assert.True(login.ValidateUser("admin", "admin"));

            EDLibrary.CurrentUser = new User();
            EDLibrary.CurrentUser.Read(login.User.ID);
            EDLibrary.SplashScreen = new SplashScreen(TelreTiaApplications.TelreTia);
            using (Dialogs dialogs = new Dialogs(DialogResult.Yes))
            {
                MainForm main = new MainForm();
                main.Show();
                // DoEvents lets the startup work queued by Show run before the checks.
                Application.DoEvents();
                Assert.Equal(string.Empty, dialogs.All);

                DockManager dockManager = AppLibrary.MainDockManager;
                SelectorControl weighings = null;
                // Searches every docked content for a SelectorControl; the last one found is kept.
                foreach (IDockContent content in dockManager.Contents)
                    foreach (Control control in ((Content)content).Controls)
                        if (control is SelectorControl)
                            weighings = (SelectorControl)control;
                Assert.NotNull(weighings);
                // The weighings list shows orders and its form is the active document.
                Assert.Equal(Editors.Orders, weighings.ObjectType);
                Assert.Same(weighings.FindForm(), dockManager.ActiveDocument);
                Assert.Equal("TelreTia", AppLibrary.CurrentCompany.Name);
                Assert.Equal("Weighing", AppLibrary.CurrentDepartment.Name);
                Assert.Contains("admin", Field<ToolStripLabel>(main, "tslCurrentUser").Text);
                Assert.True(Field<ToolStripMenuItem>(main, "usersToolStripMenuItem").Enabled);
                Assert.True(Field<ToolStripMenuItem>(main, "sqlQueryAnalyserToolStripMenuItem").Enabled);
                // Startup writes an "Application started" row to Events.
                Assert.True(Engine.Exists("Events", "Description = 'Application started'"));

                // Calls the list's private New button handler, which opens an editor on a new
                // order.
                WeighingTests.Invoke(weighings, "btnNew_Click", null, EventArgs.Empty);
                Assert.True(EDLibrary.EditedOrdersCollections.GetActiveOrderEditor.EditedOrder.IsNew);

                main.Close();
                Application.DoEvents();
                // Closing asks for confirmation, answered Yes by Dialogs.
                Assert.Contains(TelreTia.Properties.Resources.DoYouWantToCloseApplication, dialogs.All);
                Assert.True(Engine.Exists("Events", "Description = 'Application stopped'"));
                // The admin's window layout was saved to Users.UISettings on close.
                Assert.Contains("OrdersView", Convert.ToString(Engine.ExecuteScalar("SELECT UISettings FROM Users WHERE Name = 'admin'")));
                // A new Settings instance reads what was saved, as the next start would: the
                // department ID and the size as "width,height".
                TelreTia.Properties.Settings nextStart = new TelreTia.Properties.Settings();
                Assert.Equal(AppLibrary.CurrentDepartment.ID, nextStart.CurrentDepartmentID);
                Assert.Equal(main.Width + "," + main.Height, nextStart.Size);
            }
        }

        [Fact]
        public void ExitWithoutSavingTheLayoutStillStopsThePaymentTerminalAndIsLogged()
        {
            // A SaveUI row of "0" for user 1 turns off layout saving, which the last assertion
            // checks by finding UISettings still null.
            Engine.ExtecuteSQLReturnResult("INSERT INTO AppSettings (Name, Value, UserID, RecordDeleted) VALUES (N'SaveUI', N'0', 1, 0)");
            EDLibrary.CurrentUser = new User();
            EDLibrary.CurrentUser.Read(1);
            EDLibrary.SplashScreen = new SplashScreen(TelreTiaApplications.TelreTia);
            using (new Dialogs(DialogResult.Yes))
            {
                MainForm main = new MainForm();
                main.Show();
                // The card device is started after Show, so only the close path can clear it
                // again.
                TelreTia.Common.Payments.PaymentLibrary.Initialize(TelreTia.Common.Payments.CardPaymentDevices.Baxi);
                main.Close();
                Application.DoEvents();
            }
            Assert.Null(TelreTia.Common.Payments.PaymentLibrary.CardPaymentDevice);
            Assert.True(Engine.Exists("Events", "Description = 'Application stopped'"));
            Assert.Null(Engine.ExecuteScalar("SELECT UISettings FROM Users WHERE ID = 1"));
        }

        [Fact]
        public void AdminToolsAndSettingsGroupsFollowTheProfileNotTheName()
        {
            // The user's name contains "admin" but the user belongs to the new Operators profile,
            // read as ID 2, with access to department 1.
            Engine.ExtecuteSQLReturnResult("INSERT INTO Profiles (Name, RecordDeleted) VALUES (N'Operators', 0); "
                + "INSERT INTO Users (Name, Password, ProfileID, RecordDeleted) VALUES (N'administrator2', N'op', 2, 0); "
                + "INSERT INTO ProfilePermissions (ProfileID, UserID, DepartmentID, RecordDeleted) VALUES (2, 2, 1, 0)");
            EDLibrary.CurrentUser = new User();
            EDLibrary.CurrentUser.Read(2);
            EDLibrary.SplashScreen = new SplashScreen(TelreTiaApplications.TelreTia);
            using (new Dialogs(DialogResult.Yes))
            {
                MainForm main = new MainForm();
                main.Show();
                Assert.False(Field<ToolStripMenuItem>(main, "sqlQueryAnalyserToolStripMenuItem").Enabled);
                Assert.False(Field<ToolStripMenuItem>(main, "adminToolStripMenuItem").Enabled);
                main.Close();
                Application.DoEvents();
            }
            // The Settings window needs a current department.
            AppLibrary.CurrentDepartment = (Department)GenericCollection.Create("Departments");
            AppLibrary.CurrentDepartment.Read(1);
            using (TelreTia.Settings window = new TelreTia.Settings())
            {
                window.Show();
                // Only one settings group is shown for this profile.
                Assert.Equal(1, Field<TabControl>(window, "tbMain").TabCount);
            }
            EDLibrary.CurrentUser = null;
        }

        [Fact]
        public void PermissionsComeFromTheProfile()
        {
            // Profile 2 gets read-only on Order and no other editor row, and a second department
            // is added that the operator has no permission row for.
            Engine.ExtecuteSQLReturnResult("INSERT INTO Profiles (Name, RecordDeleted) VALUES (N'Operators', 0); "
                + "INSERT INTO Users (Name, Password, ProfileID, RecordDeleted) VALUES (N'operator', N'op', 2, 0); "
                + "INSERT INTO ProfilePermissions (ProfileID, UserID, DepartmentID, RecordDeleted) VALUES (2, 2, 1, 0); "
                + "INSERT INTO ProfilePermissions (ProfileID, Editor, Permission, RecordDeleted) VALUES (2, " + (int)Editors.Order + ", " + (int)Permissions.ReadOnly + ", 0); "
                + "INSERT INTO Departments (CompanyID, RefNo, Name, RecordDeleted) VALUES (1, 2, N'Other', 0)");
            Department weighing = new Department();
            weighing.Read(1);
            Department other = new Department();
            other.Read(2);
            // GetPermission without a department argument uses this current department.
            BOLibrary.CurrentDepartment = weighing;
            try
            {
                EDLibrary.CurrentUser = new User();
                EDLibrary.CurrentUser.Read(1);
                // User 1 gets full control of the user editor and Allow on reports.
                Assert.Equal(Permissions.FullControl, EDLibrary.GetPermission(Editors.UserEditor));
                Assert.Equal(Permissions.Allow, EDLibrary.GetPermission(Editors.Reports));

                EDLibrary.CurrentUser = new User();
                EDLibrary.CurrentUser.Read(2);
                Assert.Equal(Permissions.ReadOnly, EDLibrary.GetPermission(Editors.Order));
                // The weighings list follows the read-only Order permission, while the clients
                // list, with no row, gets Nothing.
                Assert.Equal(Permissions.ReadOnly, EDLibrary.GetPermission(Editors.WeighingsList));
                Assert.Equal(Permissions.Nothing, EDLibrary.GetPermission(Editors.ClientsList));
                Assert.Equal(PermStatuses.NONE, EDLibrary.GetPermission(Editors.Settings));
                // The operator's profile is tied to department 1 only, so the same editor gets
                // Nothing in the other department.
                Assert.Equal(Permissions.Nothing, EDLibrary.GetPermission(Editors.Order, other));
            }
            finally
            {
                EDLibrary.CurrentUser = null;
            }
        }
    }
}
