using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.DBEngine;
using TelreTia.Common.Editors;
using TelreTia.Common.UIControls;
using Xunit;

namespace TelreTia.Tests
{
    [Collection("Database")]
    public class MasterDataTests
    {
        private readonly Company m_First = new Company();
        private readonly Company m_Second = new Company();

        public MasterDataTests(SqlServerFixture server)
        {
            server.UseNewDatabase();
            Engine.ExtecuteSQLReturnResult("INSERT INTO Companies (RefNo, Name, RecordDeleted) VALUES (2, N'Second', 0); "
                + "INSERT INTO Partners (CompanyID, RefNo, Name, City, RecordDeleted) VALUES (1, 1, N'Anders Transport', N'Oslo', 0); "
                + "INSERT INTO Partners (CompanyID, RefNo, Name, City, RecordDeleted) VALUES (1, 2, N'Berg Bygg', N'Bergen', 0); "
                + "INSERT INTO Partners (CompanyID, RefNo, Name, RecordDeleted) VALUES (1, 3, N'Gone', 1); "
                + "INSERT INTO Partners (CompanyID, RefNo, Name, RecordDeleted) VALUES (2, 1, N'Other company', 0)");
            m_First.Read(1);
            m_Second.Read(2);
            EDLibrary.CurrentUser = new User();
            EDLibrary.CurrentUser.Read(1);
            BOLibrary.CurrentCompany = m_First;
        }

        [Fact]
        public void ListShowsTheParentsRowsFindsAndDeletes()
        {
            SelectorControl list = new SelectorControl(Editors.ClientsList, m_First, true);
            Assert.Equal(new[] { "Anders Transport", "Berg Bygg" }, Names(list.Rows));

            list.FindText = "bygg";
            list.RefreshFindObjects();
            Assert.Equal(new[] { "Berg Bygg" }, Names(list.Rows));

            list.ParentObject = m_Second;
            list.FindText = string.Empty;
            list.RefreshFindObjects();
            Assert.Equal(new[] { "Other company" }, Names(list.Rows));

            using (Dialogs dialogs = new Dialogs(DialogResult.Yes))
                typeof(SelectorControl).GetMethod("btnDelete_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(list, new object[] { null, EventArgs.Empty });
            Assert.Empty(list.Rows.Rows);
            Assert.Equal(1, Engine.GetCount("Partners", "Name = N'Other company' AND RecordDeleted = 1"));
        }

        [Fact]
        public void EditorRefusesAnEmptyRequiredFieldAndStoresTheRow()
        {
            using (Dialogs dialogs = new Dialogs())
            using (ObjectEditor editor = new ObjectEditor("Vehicles", 0, m_First, "Vehicles"))
            {
                Assert.False(editor.SaveObject());
                Assert.Contains(TelreTia.Properties.Resources.RegNo, dialogs.All);

                editor.Field("RegNo").Text = "AB 12345";
                editor.Field("Tara").Text = (12500.5m).ToString(System.Globalization.CultureInfo.CurrentCulture);
                Assert.True(editor.SaveObject());
            }
            DataTable vehicles = Engine.GetDataTable("SELECT * FROM Vehicles WHERE RecordDeleted = 0");
            Assert.Equal(1, vehicles.Rows.Count);
            Assert.Equal("AB 12345", vehicles.Rows[0]["RegNo"]);
            Assert.Equal(12500.5m, Convert.ToDecimal(vehicles.Rows[0]["Tara"]));
            Assert.Equal(1, Convert.ToInt32(vehicles.Rows[0]["CompanyID"]));
        }

        [Fact]
        public void NewPasswordOfAUserIsTheOneLoginAccepts()
        {
            using (ObjectEditor editor = new ObjectEditor("Users", 1, null, "Users"))
            {
                editor.Field("Password").Text = "s3cret";
                Assert.True(editor.SaveObject());
            }
            Login login = new Login("default");
            Assert.False(login.ValidateUser("admin", "admin"));
            Assert.True(login.ValidateUser("admin", "s3cret"));
        }

        [Fact]
        public void ProfileWithoutThePermissionCannotOpenTheList()
        {
            Engine.ExtecuteSQLReturnResult("INSERT INTO Profiles (Name, RecordDeleted) VALUES (N'Operators', 0)");
            using (ObjectEditor profile = new ObjectEditor("Profiles", 2, null, "Profiles"))
            {
                DataGridView permissions = (DataGridView)profile.Controls.Find("grdPermissions", true)[0];
                foreach (DataGridViewRow row in permissions.Rows)
                    if ((Editors)row.Tag == Editors.Vehicle)
                        row.Cells["Permission"].Value = Permissions.ReadOnly.ToString();
                Assert.True(profile.SaveObject());
            }
            using (ObjectEditor user = new ObjectEditor("Users", 0, null, "Users"))
            {
                user.Field("Name").Text = "operator";
                user.Field("Password").Text = "op";
                ((ComboBox)user.Field("ProfileID")).SelectedIndex = 2;
                ((CheckedListBox)user.Controls.Find("lstDepartments", true)[0]).SetItemChecked(0, true);
                Assert.True(user.SaveObject());
            }

            Department department = new Department();
            department.Read(1);
            BOLibrary.CurrentDepartment = department;
            EDLibrary.CurrentUser = new User();
            EDLibrary.CurrentUser.Read(2);
            Assert.Equal(Permissions.ReadOnly, EDLibrary.GetPermission(Editors.TransportEditor));
            Assert.Equal(Permissions.Nothing, EDLibrary.GetPermission(Editors.ClientEditor));

            using (Form host = new Form())
            {
                DockManager dockManager = new DockManager();
                host.Controls.Add(dockManager);
                AppLibrary.MainDockManager = dockManager;
                AppLibrary.CurrentCompany = m_First;
                AppLibrary.ShowSelector(Editors.ClientEditor);
                Assert.Equal(0, dockManager.Contents.Count);
                AppLibrary.ShowSelector(Editors.TransportEditor);
                Assert.Equal(1, dockManager.Contents.Count);
                AppLibrary.MainDockManager = null;
            }
            EDLibrary.CurrentUser = null;
        }

        private static string[] Names(DataTable rows)
        {
            string[] names = new string[rows.Rows.Count];
            for (int i = 0; i < names.Length; i++)
                names[i] = (string)rows.Rows[i]["Name"];
            return names;
        }
    }
}
