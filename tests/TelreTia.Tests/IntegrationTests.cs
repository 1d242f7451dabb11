/*
 * Drives whole workflows against a fresh database per test: order files picked up from a
 * department's input folder, partner master data, weighings exported to its output folder, a card
 * terminal, the cash register, the desk's save button and cloud sync. The constructor seeds a
 * partner, a product and the two folder settings, then sets the current company and unit. Helpers
 * switch department 1's export type and insert a closed order with one line. Much of the state is
 * static (AppLibrary.CurrentDepartment, EDLibrary.CurrentRemoteOrder, BOLibrary flags), so tests
 * reset what they change, and Dispose releases the current remote order before deleting the
 * temporary folder.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.DBEngine;
using TelreTia.Common.Editors;
using TelreTia.Common.Payments;
using TelreTia.Common.RemoteOrders;
using Xunit;

namespace TelreTia.Tests
{
    [Collection("Database")]
    public class IntegrationTests : IDisposable
    {
        /// <summary>
        /// A GUID-named temporary folder per instance keeps the files of different tests apart.
        /// </summary>
        private readonly string m_Folder = Path.Combine(Path.GetTempPath(), "telretia-erp-" + Guid.NewGuid().ToString("N"));

        public IntegrationTests(SqlServerFixture server)
        {
            // xUnit builds a new instance for each test, so every test starts on a new database;
            // ClosedOrder refers to the seeded partner and product by ID 1, and ExportPathEx and
            // ExportPath point department 1 at the in and out folders.
            server.UseNewDatabase();
            Directory.CreateDirectory(Path.Combine(m_Folder, "in"));
            Directory.CreateDirectory(Path.Combine(m_Folder, "out"));
            Engine.ExecuteNonQuery("INSERT INTO Partners (CompanyID, Name, RecordDeleted) VALUES (1, N'Acme Gravel', 0); INSERT INTO Products (CompanyID, Name, RecordDeleted) VALUES (1, N'Sand', 0); "
                + "INSERT INTO AppSettings (Name, Value, DepartmentID, RecordDeleted) VALUES (N'ExportPathEx', " + DBAccess.Quote(Path.Combine(m_Folder, "in")) + ", 1, 0); "
                + "INSERT INTO AppSettings (Name, Value, DepartmentID, RecordDeleted) VALUES (N'ExportPath', " + DBAccess.Quote(Path.Combine(m_Folder, "out")) + ", 1, 0)");
            BOLibrary.CurrentCompany = new Company();
            BOLibrary.CurrentCompany.Read(1);
            BOLibrary.CurrentMU = new Unit();
            BOLibrary.CurrentMU.Read(2);
        }

        public void Dispose()
        {
            // The remote order lives in a static field, so it is disposed and cleared before the
            // folder goes, and the next test does not inherit it.
            if (EDLibrary.CurrentRemoteOrder != null)
                EDLibrary.CurrentRemoteOrder.Dispose();
            EDLibrary.CurrentRemoteOrder = null;
            Directory.Delete(m_Folder, true);
        }

        private static Department Department(ExportTypes type)
        {
            // The export type is written to department 1 before the department is read, so the
            // returned object carries that type.
            Engine.ExecuteNonQuery("UPDATE Departments SET ExportType = " + (int)type + " WHERE ID = 1");
            Department department = new Department();
            department.Read(1);
            return department;
        }

        private static Order ClosedOrder()
        {
            // Inserts an order with running number 7 and one line whose weights give 31000000 −
            // 11000000 = 20000000 net; the line finds its order through MAX(ID), and MAX(ID) again
            // yields the order to read back.
            Engine.ExecuteNonQuery("INSERT INTO Orders (CompanyID, DepartmentID, DepRunningNo, Status, OrderDate, VehicleRegNo, ClientID, ExternalOrderID, RecordDeleted) "
                + "VALUES (1, 1, N'7', 5, '2026-03-02 10:15:00.000', N'ERP-77', 1, NULL, 0); INSERT INTO OrderLines (OrderID, ProductID, FirstWeight, SecondWeight, Net, RecordDeleted) "
                + "VALUES ((SELECT MAX(ID) FROM Orders), 1, 31000000, 11000000, 20000000, 0)");
            Order order = new Order();
            order.Read(Convert.ToInt32(Engine.ExecuteScalar("SELECT MAX(ID) FROM Orders")));
            return order;
        }

        [Fact]
        public void OrderFileOfTheDepartmentsFolderBecomesAnExternalOrderAndAWeighing()
        {
            // Two rows, the second naming a client with no partner row; both still become external
            // orders.
            File.WriteAllText(Path.Combine(m_Folder, "in", "orders1.csv"), "RefNo;ClientName;ProductName;VehicleRegNo;Quantity\nPO-1001;Acme Gravel;Sand;ERP-77;20000\nPO-1002;Unknown;Sand;ERP-78;5000\n");
            // Setting the current department is enough to create the matching remote-order
            // handler, and the file is processed without an explicit call; Until is given the
            // check that it has reached in/Processed.
            AppLibrary.CurrentDepartment = Department(ExportTypes.FileInFileOutGeneric);
            Assert.IsType<RemoteOrderFileInFileOutG>(EDLibrary.CurrentRemoteOrder);
            bool raised = false;
            EDLibrary.CurrentRemoteOrder.NewRemoteOrders += delegate { raised = true; };
            WeighingTests.Until(() => File.Exists(Path.Combine(m_Folder, "in", "Processed", "orders1.csv")));

            DataTable orders = Engine.GetDataTable("SELECT RefNo, ClientName, VehicleRegNo, Quantity, Processed, DepartmentID, SourceFile FROM ExternalOrders ORDER BY ID");
            Assert.Equal(2, orders.Rows.Count);
            Assert.Equal("PO-1001", orders.Rows[0]["RefNo"]);
            Assert.Equal(20000m, Convert.ToDecimal(orders.Rows[0]["Quantity"]));
            Assert.Equal((int)ProcessStates.New, Convert.ToInt32(orders.Rows[0]["Processed"]));
            Assert.Equal("orders1.csv", orders.Rows[1]["SourceFile"]);
            // The source file has left the input folder; each row keeps its file name in
            // SourceFile and starts in ProcessStates.New.
            Assert.False(File.Exists(Path.Combine(m_Folder, "in", "orders1.csv")));

            // After Dispose, ReadOrders still reads the folder when called directly, adding a
            // third order from a file with only two columns; by then NewRemoteOrders has been
            // raised.
            EDLibrary.CurrentRemoteOrder.Dispose();
            File.WriteAllText(Path.Combine(m_Folder, "in", "orders2.csv"), "RefNo;VehicleRegNo\nPO-1003;ERP-79\n");
            ((RemoteOrderBase)EDLibrary.CurrentRemoteOrder).ReadOrders();
            Assert.True(raised);
            Assert.Equal(3, Engine.GetCount("ExternalOrders", "DepartmentID = 1"));
        }

        [Fact]
        public void PrimaryDataFileAddsNewPartnersAndUpdatesKnownOnes()
        {
            AppLibrary.CurrentDepartment = Department(ExportTypes.FileInFileOutGeneric);
            // The generic file exchange reports primary-data support, and each
            // StartProcessPrimaryData call reads the Partners files present.
            Assert.True(EDLibrary.CurrentRemoteOrder.ProcessPrimaryData);
            File.WriteAllText(Path.Combine(m_Folder, "in", "Partners1.csv"), "RefNo;Name;City\n101;Nordic Stone;Oslo\n102;Berg Bygg;Bergen\n");
            EDLibrary.CurrentRemoteOrder.StartProcessPrimaryData();
            // The second file repeats RefNo 101 with another city: the existing partner is
            // updated, not added, leaving two partners with a RefNo.
            File.WriteAllText(Path.Combine(m_Folder, "in", "Partners2.csv"), "RefNo;Name;City\n101;Nordic Stone;Trondheim\n");
            EDLibrary.CurrentRemoteOrder.StartProcessPrimaryData();

            DataTable partners = Engine.GetDataTable("SELECT RefNo, City FROM Partners WHERE RefNo IS NOT NULL ORDER BY RefNo");
            Assert.Equal(2, partners.Rows.Count);
            Assert.Equal("Trondheim", partners.Rows[0]["City"]);
            Assert.Equal("Bergen", partners.Rows[1]["City"]);
        }

        [Fact]
        public void FinishedWeighingIsWrittenOutAndThenLockedAndAMissingFolderIsLogged()
        {
            // The exchange is built directly for department 1 instead of through the current
            // department.
            RemoteOrderBase exchange = new RemoteOrderFileInFileOutG(Department(ExportTypes.FileInFileOutGeneric), false);
            Order order = ClosedOrder();
            Assert.True(exchange.EndWeighing(order));
            // The file is named after the running number 7 and its second line holds the record;
            // the stored weights appear divided by 1000 (31000000 as 31000), with kg as the unit.
            string[] lines = File.ReadAllLines(Path.Combine(m_Folder, "out", "7.csv"));
            Assert.Equal("7;;2026-03-02 10:15:00;ERP-77;Acme Gravel;Sand;31000;11000;20000;kg", lines[1]);

            // The order is read again so it reflects what EndWeighing stored; with
            // LockExportedWeighings on, the exported weighing cannot be edited, and with it off it
            // can.
            order.Read(order.ID);
            BOLibrary.LockExportedWeighings = true;
            Assert.False(exchange.CanEditWeighing(order));
            BOLibrary.LockExportedWeighings = false;
            Assert.True(exchange.CanEditWeighing(order));

            Exception logged = null;
            exchange.LogRequest += (sender, e) => logged = e.ExceptionToLog;
            // An empty ExportPath makes EndWeighing return false and hand a
            // DirectoryNotFoundException to LogRequest instead of throwing; ClearCaches lets the
            // changed setting be seen.
            Engine.ExecuteNonQuery("UPDATE AppSettings SET Value = N'' WHERE Name = N'ExportPath'");
            DBAccess.ClearCaches();
            Assert.False(exchange.EndWeighing(ClosedOrder()));
            Assert.IsType<DirectoryNotFoundException>(logged);
        }

        [Fact]
        public void PaymentTerminalIsSetUpForItsTypeOnlyAndItsReconciliationIsLogged()
        {
            // With no device type, no card device is created.
            PaymentLibrary.Initialize(CardPaymentDevices.None);
            Assert.Null(PaymentLibrary.CardPaymentDevice);
            PaymentLibrary.Initialize(CardPaymentDevices.Baxi);
            // The terminal is given two payments, 125.50 + 74.50 = 200.00, and its Port becomes
            // the device's address; StartCommunication logs a reconciliation event with that count
            // and total.
            using (StandIn terminal = new StandIn("PaymentTerminal", "PaymentTerminalStandIn", "BAX1"))
            {
                terminal.Type("payment 125.50");
                terminal.Type("payment 74.50");
                PaymentLibrary.CardPaymentDevice.COMPort = "127.0.0.1:" + terminal.Port;
                PaymentLibrary.CardPaymentDevice.StartCommunication("SWS_R5");
                // The device set up here is used after the terminal has been disposed, so the
                // second StartCommunication logs an event of type Error.
                PaymentLibrary.Initialize(CardPaymentDevices.Baxi);
            }
            PaymentLibrary.CardPaymentDevice.StartCommunication("SWS_R5");
            DataTable events = Engine.GetDataTable("SELECT EventType, Description FROM Events ORDER BY ID");
            Assert.EndsWith(": 2 payments, total 200.00", Convert.ToString(events.Rows[0]["Description"]));
            Assert.StartsWith("Reconciliation", Convert.ToString(events.Rows[0]["Description"]));
            Assert.Equal((int)System.Diagnostics.EventLogEntryType.Error, Convert.ToInt32(events.Rows[1]["EventType"]));
        }

        [Fact]
        public void WeighingMarkedPaidIsSentToTheCashRegisterOnceAtItsPrice()
        {
            Order order = ClosedOrder();
            // Every product gets price 12 and unit 3.
            Engine.ExecuteNonQuery("UPDATE Orders SET Status = 1 WHERE ID = " + order.ID + "; UPDATE Products SET Price = 12, UnitID = 3");
            order.Read(order.ID);
            BOLibrary.UseCashRegister = true;
            // Ticking chkPayment in the order editor and saving marks the weighing paid.
            using (OrderEditorControlEx editor = new OrderEditorControlEx(order))
            {
                CheckBox paid = (CheckBox)editor.Controls.Find("chkPayment", true)[0];
                paid.Checked = true;
                Assert.True(editor.SaveObject());
            }
            order.Read(order.ID);
            // After the save and two sends, only one transaction exists for the order; 240 = 12 ×
            // 20 shows the 20000000 net counted as 20 of the product's unit.
            EDLibrary.SendNewCashTransaction(order);
            EDLibrary.SendNewCashTransaction(order);
            BOLibrary.UseCashRegister = false;

            DataTable transactions = Engine.GetDataTable("SELECT Amount, ReceiptPrinted FROM CashRegisterTransactions WHERE OrderID = " + order.ID);
            Assert.Equal(1, transactions.Rows.Count);
            Assert.Equal(240m, Convert.ToDecimal(transactions.Rows[0]["Amount"]));
            Assert.True(order.CashRegisterTransaction(TelreTia.Common.AppManagement.ManagerLibrary.ComputerNameInRealEnvironment).CanPrintReceipt);
        }

        [Fact]
        public void ExternalOrderWeighedAtTheDeskIsMarkedDone()
        {
            AppLibrary.CurrentDepartment = Department(ExportTypes.FileInFileOutGeneric);
            Engine.ExecuteNonQuery("INSERT INTO ExternalOrders (DepartmentID, RefNo, ClientName, ProductName, VehicleRegNo, Processed, RecordDeleted) "
                + "VALUES (1, N'PO-9', N'Acme Gravel', N'Sand', N'ERP-77', 0, 0)");
            // A current user and a splash screen are set before MainForm is created; Dialogs
            // answers every message box with Yes while the form runs.
            EDLibrary.CurrentUser = new User();
            EDLibrary.CurrentUser.Read(1);
            EDLibrary.SplashScreen = new SplashScreen(TelreTiaApplications.TelreTia);
            using (Dialogs dialogs = new Dialogs(DialogResult.Yes))
            {
                MainForm main = new MainForm();
                main.Show();
                EDLibrary.EditedOrdersCollections.OpenExternalOrder(Convert.ToInt32(Engine.ExecuteScalar("SELECT MAX(ID) FROM ExternalOrders")));
                Order order = EDLibrary.EditedOrdersCollections.GetActiveOrderEditor.EditedOrder;
                // Both weights are set on the edited order's line, and the save handler is invoked
                // through reflection as a toolbar click would.
                order.Lines[0]["FirstWeight"] = 31000000m;
                order.Lines[0]["SecondWeight"] = 11000000m;
                WeighingTests.Invoke(main, "tsbSaveOrder_Click", null, EventArgs.Empty);
                Assert.Equal(OrderStatuses.Closed, order.Status);
                main.Close();
            }
            // Saving closes the order, marks its external order Done and writes an export file
            // named after the newest running number.
            Assert.Equal((int)ProcessStates.Done, Convert.ToInt32(Engine.ExecuteScalar("SELECT Processed FROM ExternalOrders WHERE RefNo = N'PO-9'")));
            Assert.True(File.Exists(Path.Combine(m_Folder, "out", Convert.ToString(Engine.ExecuteScalar("SELECT MAX(DepRunningNo) FROM Orders")) + ".csv")));
        }

        [Fact]
        public void CloudGetsTheNewWeighingsAndPicturesOnce()
        {
            // A 4×4 bitmap serves as the picture attached to the first order through Media.
            string picture = Path.Combine(m_Folder, "Scale1.bmp");
            using (Bitmap bitmap = new Bitmap(4, 4))
                bitmap.Save(picture);
            // Company ID 12 and location ID 3 become the folders under the cloud root where the
            // files land.
            Engine.ExecuteNonQuery("UPDATE Companies SET iW8_CompanyId = 12, iW8_LocationId = 3");
            BOLibrary.CurrentCompany.Read(1);
            Order first = ClosedOrder();
            Engine.ExecuteNonQuery("INSERT INTO Media (OrderID, FileName, RecordDeleted) VALUES (" + first.ID + ", " + DBAccess.Quote(picture) + ", 0)");
            using (StandIn cloud = new StandIn("iW8Cloud", "iW8CloudStandIn", "\"" + Path.Combine(m_Folder, "cloud") + "\""))
            {
                Engine.ExecuteNonQuery("INSERT INTO AppSettings (Name, Value, CompanyID, RecordDeleted) VALUES (N'iW8Address', N'http://127.0.0.1:" + cloud.Port + "/', 1, 0)");
                TelreTia.Common.iW8Sync.iW8Sync sync = new TelreTia.Common.iW8Sync.iW8Sync();
                // An empty key is refused and KEY-1 accepted; the new database needs provisioning
                // once, and a later sync object finds it already provisioned.
                Assert.False(sync.InitializeConnectionStrings(string.Empty));
                Assert.True(sync.InitializeConnectionStrings("KEY-1"));
                Assert.True(sync.ProvisioningNeeded());
                sync.SetupSyncAndProvisionDatabases();
                int completed = 0;
                // Only the first sync object has this handler, so completed holds that sync's
                // progress: one weighing done.
                sync.ProgressChanged += (total, done) => completed = done;
                sync.Sync();
                // The partner's name now holds a semicolon, quotes and a newline, which exercise
                // CSV quoting for the second order.
                Engine.ExecuteNonQuery("UPDATE Partners SET Name = N'Acme; \"Gravel\"\nLtd' WHERE ID = 1");
                Order second = ClosedOrder();
                sync = new TelreTia.Common.iW8Sync.iW8Sync();
                Assert.False(sync.ProvisioningNeeded());
                sync.SetupSync();
                sync.Sync();
                // A third sync with nothing new must add no rows: the file ends up with a header
                // plus two records.
                sync = new TelreTia.Common.iW8Sync.iW8Sync();
                sync.SetupSync();
                sync.Sync();

                TelreTia.Common.iW8Sync.iW8FileSync files = new TelreTia.Common.iW8Sync.iW8FileSync();
                // The container is missing until created; the first SyncFiles uploads the picture,
                // and after the local file is deleted the uploaded copy is still found.
                Assert.False(files.CloudContainerExist());
                files.CreateCloudContainer();
                files.SyncFiles();
                File.Delete(picture);
                files.SyncFiles(first);

                // Four lines: a header, the first order, and the second order spread over two
                // lines because its quoted name contains a newline; embedded quotes are doubled
                // and the net is written unscaled as 20000000.
                string[] weighings = File.ReadAllLines(Path.Combine(m_Folder, "cloud", "12", "3", "weighings.csv"));
                Assert.Equal(4, weighings.Length);
                Assert.StartsWith(first.ID + ";7;2026-03-02T10:15:00;ERP-77;Acme Gravel;20000000", weighings[1]);
                Assert.Equal(second.ID + ";7;2026-03-02T10:15:00;ERP-77;\"Acme; \"\"Gravel\"\"", weighings[2]);
                Assert.StartsWith("Ltd\";20000000", weighings[3]);
                Assert.Equal(1, completed);
                // Files are stored under files as the order ID, a dash and the original file name.
                Assert.True(File.Exists(Path.Combine(m_Folder, "cloud", "12", "files", first.ID + "-Scale1.bmp")));
            }
        }
    }
}
