/*
 * Tests master-data screens on a fresh database: SelectorControl lists filtered by parent company,
 * find text and soft deletion; ObjectEditor validation and unit-scaled storage; lists opened
 * through AppLibrary.ShowSelector into the main DockManager; and profile permissions that hide a
 * list or make it read-only. OpenList and EditRow reproduce the menu item and the user's clicks,
 * and EditRow relies on Dialogs' timer to fill and accept the modal editor that the list's button
 * opens. Tests that change static state, such as the current user or dock manager, set it back at
 * the end.
 */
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
            // Adds company 2, which m_Second reads, two live partners and one soft-deleted partner
            // for company 1, and one partner for company 2.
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
            // Only company 1's rows with RecordDeleted = 0 appear.
            Assert.Equal(new[] { "Anders Transport", "Berg Bygg" }, Names(list.Rows));

            // The find text matches regardless of case: lower-case bygg finds the partner whose
            // name contains Bygg.
            list.FindText = "bygg";
            list.RefreshFindObjects();
            Assert.Equal(new[] { "Berg Bygg" }, Names(list.Rows));

            Engine.ExtecuteSQLReturnResult("INSERT INTO CreditLimits (CompanyID, PartnerID, CreditLimit, RecordDeleted) VALUES (1, 1, 5000, 0); "
                + "INSERT INTO CreditLimits (CompanyID, PartnerID, CreditLimit, RecordDeleted) VALUES (1, 2, 7000, 0)");
            // On the credit-limit list the find text matches the partner's name, leaving only the
            // 7000 row.
            SelectorControl creditLimits = new SelectorControl(Editors.CreditLimit, m_First, true) { FindText = "bygg" };
            creditLimits.RefreshFindObjects();
            Assert.Equal(7000m, Convert.ToDecimal(creditLimits.Rows.Rows[0]["CreditLimit"]));
            Assert.Equal(1, creditLimits.Rows.Rows.Count);

            // Changing ParentObject and refreshing switches the list to company 2's single
            // partner.
            list.ParentObject = m_Second;
            list.FindText = string.Empty;
            list.RefreshFindObjects();
            Assert.Equal(new[] { "Other company" }, Names(list.Rows));

            // Dialogs answers the delete confirmation with Yes; the row leaves the list but stays
            // in the table with RecordDeleted = 1.
            using (Dialogs dialogs = new Dialogs(DialogResult.Yes))
                typeof(SelectorControl).GetMethod("btnDelete_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(list, new object[] { null, EventArgs.Empty });
            Assert.Empty(list.Rows.Rows);
            Assert.Equal(1, Engine.GetCount("Partners", "Name = N'Other company' AND RecordDeleted = 1"));
        }

        [Fact]
        public void EditorRefusesAnEmptyRequiredFieldAndStoresTheRow()
        {
            BOLibrary.CurrentMU = new Unit();
            BOLibrary.CurrentMU.Read(2);
            using (Dialogs dialogs = new Dialogs())
            using (ObjectEditor editor = new ObjectEditor("Vehicles", 0, m_First, "Vehicles"))
            {
                // An empty required RegNo blocks the save, and the message box that names it is
                // captured by Dialogs.
                Assert.False(editor.SaveObject());
                Assert.Contains(TelreTia.Properties.Resources.RegNo, dialogs.All);

                editor.Field("RegNo").Text = "AB 12345";
                // Tara is typed in the current culture's format so its decimal separator parses;
                // with unit 2 current, 14.5 is stored as 14500.
                editor.Field("Tara").Text = (14.5m).ToString(System.Globalization.CultureInfo.CurrentCulture);
                Assert.True(editor.SaveObject());
            }
            DataTable vehicles = Engine.GetDataTable("SELECT * FROM Vehicles WHERE RecordDeleted = 0");
            Assert.Equal(1, vehicles.Rows.Count);
            Assert.Equal("AB 12345", vehicles.Rows[0]["RegNo"]);
            Assert.Equal(14500m, Convert.ToDecimal(vehicles.Rows[0]["Tara"]));
            // CompanyID comes from the parent object passed to the editor.
            Assert.Equal(1, Convert.ToInt32(vehicles.Rows[0]["CompanyID"]));
            // Reopening the saved row shows the stored 14500 as 14.5 again.
            using (ObjectEditor editor = new ObjectEditor("Vehicles", Convert.ToInt32(vehicles.Rows[0]["ID"]), m_First, "Vehicles"))
                Assert.Equal((14.5m).ToString(System.Globalization.CultureInfo.CurrentCulture), editor.Field("Tara").Text);
        }

        /// <summary>Opens a list as its menu item does, in a main window's dock manager.</summary>
        private static SelectorControl OpenList(Editors editor)
        {
            // A host form with a DockManager is created when none exists or the old one is
            // disposed, because ShowSelector adds its content there.
            if (AppLibrary.MainDockManager == null || AppLibrary.MainDockManager.IsDisposed)
            {
                Form host = new Form();
                AppLibrary.MainDockManager = new DockManager();
                host.Controls.Add(AppLibrary.MainDockManager);
            }
            int before = AppLibrary.MainDockManager.Contents.Count;
            AppLibrary.ShowSelector(editor);
            // No new content means ShowSelector opened nothing, as for a list the current user has
            // no permission for; null is returned then.
            if (AppLibrary.MainDockManager.Contents.Count == before)
                return null;
            // The new content sits at index before, and its first control is the list.
            return (SelectorControl)((Content)AppLibrary.MainDockManager.Contents[before]).Controls[0];
        }

        /// <summary>Opens a row of a list (-1: Add) as the user does, fills its editor and clicks OK.</summary>
        private static void EditRow(SelectorControl list, int row, Action<ObjectEditor> fill)
        {
            // filled stops a later timer tick from filling the same editor again while it is still
            // open.
            bool filled = false;
            using (new Dialogs
            {
                OtherDialogs = form =>
                {
                    if (!(form is ObjectEditor) || filled)
                        return false;
                    filled = true;
                    fill((ObjectEditor)form);
                    // The OK click is posted with BeginInvoke so it runs after the timer handler
                    // returns, not from inside it.
                    form.BeginInvoke((Action)((Button)form.AcceptButton).PerformClick);
                    // Returning true makes Dialogs record the editor's type name.
                    return true;
                }
            })
            {
                DataGridView grid = StartupTests.Field<DataGridView>(list, "grdObjects");
                // A row is selected through its second cell; -1 uses the New button instead of
                // Open.
                if (row >= 0)
                    grid.CurrentCell = grid.Rows[row].Cells[1];
                // The handler shows the editor modally, so this call returns only after the posted
                // click or the fill action closes it.
                WeighingTests.Invoke(list, row < 0 ? "btnNew_Click" : "btnOpen_Click", null, EventArgs.Empty);
            }
        }

        [Fact]
        public void ListsWithoutACompanyOpenFromTheirMenuItems()
        {
            AppLibrary.MainDockManager = null;
            AppLibrary.CurrentCompany = m_First;
            // On a fresh database there are three units, two companies, only the Administrators
            // profile and no modules; these lists open without a parent company.
            Assert.Equal(3, OpenList(Editors.UnitEditor).Rows.Rows.Count);
            Assert.Equal(2, OpenList(Editors.CompanyEditor).Rows.Rows.Count);
            Assert.Equal(new[] { "Administrators" }, Names(OpenList(Editors.ProfileEditor).Rows));
            Assert.Empty(OpenList(Editors.ModuleEditor).Rows.Rows);
            // The external-order list is shown but offers no New button.
            SelectorControl externalOrders = OpenList(Editors.ExternalOrderViewer);
            Assert.Empty(externalOrders.Rows.Rows);
            Assert.True(externalOrders.Visible);
            Assert.False(StartupTests.Field<Button>(externalOrders, "btnNew").Visible);

            SelectorControl users = OpenList(Editors.UserEditor);
            // Admin's password is changed through the editor: login then refuses the old one,
            // accepts the new one, and no user row stores it as plain text.
            EditRow(users, 0, editor => editor.Field("Password").Text = "s3cret");
            Login login = new Login("default");
            Assert.False(login.ValidateUser("admin", "admin"));
            Assert.True(login.ValidateUser("admin", "s3cret"));
            Assert.Equal(0, Engine.GetCount("Users", "Password = N's3cret'"));
            AppLibrary.MainDockManager = null;
        }

        [Fact]
        public void ReadOnlyProfileOpensItsListsWithoutSaving()
        {
            AppLibrary.MainDockManager = null;
            AppLibrary.CurrentCompany = m_First;
            SelectorControl profiles = OpenList(Editors.ProfileEditor);
            // The new profile gets ReadOnly only on the Vehicle row of its permission grid.
            EditRow(profiles, -1, profile =>
            {
                profile.Field("Name").Text = "Operators";
                foreach (DataGridViewRow row in ((DataGridView)profile.Controls.Find("grdPermissions", true)[0]).Rows)
                    if ((Editors)row.Tag == Editors.Vehicle)
                        row.Cells["Permission"].Value = Permissions.ReadOnly.ToString();
            });
            Assert.Equal(new[] { "Administrators", "Operators" }, Names(profiles.Rows));
            EditRow(OpenList(Editors.UserEditor), -1, user =>
            {
                user.Field("Name").Text = "operator";
                user.Field("Password").Text = "op";
                ((ComboBox)user.Field("ProfileID")).SelectedIndex = 2;
                // Index 2 of the profile box must be Operators, the profile just added.
                Assert.Equal("Operators", user.Field("ProfileID").Text);
                ((CheckedListBox)user.Controls.Find("lstDepartments", true)[0]).SetItemChecked(0, true);
            });
            Engine.ExtecuteSQLReturnResult("INSERT INTO Vehicles (CompanyID, RegNo, RecordDeleted) VALUES (1, N'AB 12345', 0)");

            Department department = new Department();
            department.Read(1);
            BOLibrary.CurrentDepartment = department;
            EDLibrary.CurrentUser = new User();
            // User 2 is the operator just created; its Vehicle row governs TransportEditor, which
            // is ReadOnly, while ClientEditor has Nothing and its list does not open.
            EDLibrary.CurrentUser.Read(2);
            Assert.Equal(Permissions.ReadOnly, EDLibrary.GetPermission(Editors.TransportEditor));
            Assert.Equal(Permissions.Nothing, EDLibrary.GetPermission(Editors.ClientEditor));
            Assert.Null(OpenList(Editors.ClientEditor));

            SelectorControl vehicles = OpenList(Editors.TransportEditor);
            // A read-only list reports CanChange false and opens rows in a read-only editor; the
            // typed change is cancelled and never reaches the table.
            Assert.False(vehicles.CanChange);
            EditRow(vehicles, 0, editor =>
            {
                Assert.True(editor.ReadOnly);
                editor.Field("RegNo").Text = "CHANGED";
                editor.DialogResult = DialogResult.Cancel;
            });
            Assert.Equal(0, Engine.GetCount("Vehicles", "RegNo = N'CHANGED'"));
            // The dock manager and user are cleared so later tests do not run as this operator.
            AppLibrary.MainDockManager = null;
            EDLibrary.CurrentUser = null;
        }

        [Fact]
        public void EwlCodesListTheShippedCodesAndFindByText()
        {
            BOLibrary.WasteCodesList = null;
            using (EWLCodes codes = new EWLCodes())
            {
                Assert.True(codes.Codes.Count > 10);
                // Find narrows Codes to the matches; asbestos leaves exactly one entry, whose
                // Hazardous value is the string true.
                codes.Find("asbestos");
                Assert.Equal(1, codes.Codes.Count);
                Assert.Equal("17 06 05*", codes.Codes[0]["Code"]);
                Assert.Equal("true", codes.Codes[0]["Hazardous"]);
            }
        }

        [Fact]
        public void InventoryStoresACountedQuantity()
        {
            // The storage starts at quantity 10; the grid value 125 replaces it once Save is
            // clicked.
            Engine.ExtecuteSQLReturnResult("INSERT INTO Storages (CompanyID, RefNo, Name, Quantity, RecordDeleted) VALUES (1, 1, N'Silo 1', 10, 0)");
            using (InventoryDefinition inventory = new InventoryDefinition())
            {
                inventory.Show();
                StartupTests.Field<DataGridView>(inventory, "grdStorages").Rows[0].Cells["Quantity"].Value = 125m;
                WeighingTests.Invoke(inventory, "btnSave_Click", null, EventArgs.Empty);
            }
            Assert.Equal(125m, Convert.ToDecimal(Engine.ExecuteScalar("SELECT Quantity FROM Storages WHERE RefNo = 1")));
        }

        /// <summary>
        /// Name is cast straight to string, so a row with a null Name would throw.
        /// </summary>
        private static string[] Names(DataTable rows)
        {
            string[] names = new string[rows.Rows.Count];
            for (int i = 0; i < names.Length; i++)
                names[i] = (string)rows.Rows[i]["Name"];
            return names;
        }
    }
}
