using System;
using System.Collections;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using TelreTia.Common.AppManagement;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.DBEngine;
using TelreTia.Common.Editors;
using Xunit;

namespace TelreTia.Tests
{
    [Collection("Database")]
    public class WeighingTests
    {
        public WeighingTests(SqlServerFixture server)
        {
            server.UseNewDatabase();
            Engine.ExtecuteSQLReturnResult("INSERT INTO Products (CompanyID, RefNo, Name, RecordDeleted) VALUES (1, 1, N'Gravel', 0); "
                + "INSERT INTO Partners (CompanyID, RefNo, Name, PrintTicket, RecordDeleted) VALUES (1, 1, N'Nordic Gravel', 0, 0)");
            EDLibrary.CurrentUser = new User();
            EDLibrary.CurrentUser.Read(1);
            EDLibrary.SplashScreen = new SplashScreen(TelreTiaApplications.TelreTia);
        }

        /// <summary>
        /// Polls every 20 ms for up to 15 seconds and pumps the message queue in between, so socket
        /// and UI events can arrive on this thread. The condition is checked once more at the end,
        /// and the test fails if it still does not hold.
        /// </summary>
        internal static void Until(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition() && watch.ElapsedMilliseconds < 15000)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(condition(), "timed out");
        }

        internal static void Invoke(object target, string method, params object[] arguments)
        {
            // Only non-public instance methods are found. A missing name makes GetMethod return
            // null, and exceptions from the handler reach the test wrapped in
            // TargetInvocationException.
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, arguments);
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        private static Hashtable ScalesOf(MainForm main)
        {
            // The scale readers live in a private Hashtable of the main window's Scales form,
            // keyed by the scale's GUID as shown in ScalesReadStatusLinesInGrams.
            Scales scales = StartupTests.Field<Scales>(main, "m_ScalesForm");
            return (Hashtable)typeof(Scales).GetField("m_ScalesReader", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(scales);
        }

        private static decimal? WeightOf(MainForm main)
        {
            // Returns the weight of whichever reader the Hashtable lists first, or null if there
            // are none. With a single scale connected, that reader is the only one.
            foreach (ScaleReader scale in ScalesOf(main).Values)
                return scale.Weight;
            return null;
        }

        [Fact]
        public void OrderIsWeighedInAndOutThroughTheScalesAndFinished()
        {
            using (StandIn deviceManager = new StandIn("DeviceManager", "DeviceManagerStandIn", "Scale1:kg"))
            using (Dialogs dialogs = new Dialogs(DialogResult.No))
            {
                Engine.ExtecuteSQLReturnResult("UPDATE AppSettings SET Value = N'127.0.0.1:" + deviceManager.Port + "' WHERE Name = N'DeviceManagerIPs'");
                MainForm main = new MainForm();
                main.Show();
                Order finished = null;
                EDLibrary.EditedOrdersCollections.ActiveOrderFinished += (s, e) => finished = (Order)s;

                deviceManager.Type("Scale1 25000 Stable");
                Until(() => WeightOf(main) == 25000000m);
                Invoke(main, "tsbAddOrder_Click", null, EventArgs.Empty);
                OrderEditorControlEx editor = EDLibrary.EditedOrdersCollections.GetActiveOrderEditor.EditorControl;
                Find<ComboBox>(editor, "cboVehicle").Text = "AB 123";
                Find<ComboBox>(editor, "cboClient").SelectedIndex = 1;
                Find<ComboBox>(editor, "cboProduct").SelectedIndex = 1;
                Find<Button>(editor, "btnWeigh").PerformClick();
                Order order = (Order)editor.EditedObject;
                // The first weighing fills the first weight, and saving leaves the order active.
                Assert.Equal(25000000m, order.Lines[0].FirstWeight);
                Invoke(main, "tsbSaveOrder_Click", null, EventArgs.Empty);
                Assert.Equal(OrderStatuses.Active, order.Status);

                deviceManager.Type("Scale1 11000 Stable");
                Until(() => WeightOf(main) == 11000000m);
                EDLibrary.EditedOrdersCollections.OpenOrder(order.ID);
                editor = EDLibrary.EditedOrdersCollections.GetActiveOrderEditor.EditorControl;
                Find<Button>(editor, "btnWeigh").PerformClick();
                Invoke(main, "tsbSaveOrder_Click", null, EventArgs.Empty);

                Assert.NotNull(finished);
                Assert.Equal(order.ID, finished.ID);
                Assert.Equal(OrderStatuses.Closed, finished.Status);
                Assert.Equal((int)OrderStatuses.Closed, Convert.ToInt32(Engine.ExecuteScalar("SELECT Status FROM Orders WHERE ID = " + order.ID)));
                // The net is 25000000 - 11000000 = 14000000 grams.
                Assert.Equal(14000000m, Convert.ToDecimal(Engine.ExecuteScalar("SELECT Net FROM OrderLines WHERE OrderID = " + order.ID)));
                Assert.Equal(string.Empty, dialogs.All);

                // Reopening the closed order through the toolbar puts it back to the weighed
                // status.
                Invoke(main, "tsbOpenOrder_Click", null, EventArgs.Empty);
                EDLibrary.EditedOrdersCollections.OpenOrder(order.ID);
                Invoke(main, "tsbOpenOrder_Click", null, EventArgs.Empty);
                Assert.Equal((int)OrderStatuses.Weighted, Convert.ToInt32(Engine.ExecuteScalar("SELECT Status FROM Orders WHERE ID = " + order.ID)));

                Engine.ExtecuteSQLReturnResult("INSERT INTO Orders (CompanyID, DepartmentID, DepRunningNo, Status, VehicleRegNo, RecordDeleted) VALUES (1, 1, N'T1', 5, N'TERMINAL', 0)");
                // An order inserted behind the window's back does not show in the list until the
                // list is refreshed.
                Assert.DoesNotContain("TERMINAL", ListedVehicles());
                deviceManager.Type("complete 2");
                Dialogs.Focus(main);
                Until(() =>
                {
                    // Activating the window reloads the order list, so it is repeated until the
                    // new vehicle appears.
                    Invoke(main, "MainForm_Activated", null, EventArgs.Empty);
                    return ListedVehicles().Contains("TERMINAL");
                });

                dialogs.Answer = DialogResult.Yes;
                main.Close();
            }
        }

        private static string ListedVehicles()
        {
            string listed = string.Empty;
            // Gathers the vehicle numbers from every docked order selector, separated by ";".
            foreach (TelreTia.Common.UIControls.IDockContent content in AppLibrary.MainDockManager.Contents)
                foreach (Control control in ((Form)content).Controls)
                    if (control is SelectorControl && ((SelectorControl)control).ObjectType == Editors.Orders)
                        foreach (System.Data.DataRow row in ((SelectorControl)control).Rows.Rows)
                            listed += row["VehicleNo"] + ";";
            return listed;
        }

        [Fact]
        public void WeighingLayoutChosenShapesTheNextOrderEditor()
        {
            using (Dialogs dialogs = new Dialogs(DialogResult.Yes))
            {
                MainForm main = new MainForm();
                main.Show();
                Application.DoEvents();
                Invoke(main, "tsmOrderWindows_Click", null, EventArgs.Empty);
                OrderEditorDockForm layouts = null;
                foreach (TelreTia.Common.UIControls.IDockContent content in AppLibrary.MainDockManager.Contents)
                    layouts = content as OrderEditorDockForm ?? layouts;
                Assert.Equal(EDLibrary.OrdersLayout, layouts.SelectedLayout);
                // The chosen layout is stored on save, and the next new editor is built with it,
                // showing the supplier box and hiding the haulier box.
                Find<ListBox>(layouts, "lstLayouts").SelectedItem = "General - Vehicle - Customer - Project - Supplier - Notes - Multiple weighings";
                Invoke(layouts, "btnSave_Click", null, EventArgs.Empty);

                Invoke(main, "tsbAddOrder_Click", null, EventArgs.Empty);
                OrderEditorControlEx editor = EDLibrary.EditedOrdersCollections.GetActiveOrderEditor.EditorControl;
                Assert.True(Find<ComboBox>(editor, "cboSupplier").Visible);
                Assert.False(Find<ComboBox>(editor, "cboHaulier").Visible);
                main.Close();
            }
        }

        [Fact]
        public void IncompleteOrderIsNotFinished()
        {
            using (Dialogs dialogs = new Dialogs(DialogResult.Yes))
            {
                MainForm main = new MainForm();
                main.Show();
                Application.DoEvents();
                Invoke(main, "tsbAddOrder_Click", null, EventArgs.Empty);
                MainOrderEditor editor = EDLibrary.EditedOrdersCollections.GetActiveOrderEditor;
                // Closing an order without a vehicle shows the VehicleMissing message and leaves
                // the order new and unsaved.
                editor.EditorControl.CloseOrder();
                Assert.Contains(TelreTia.Properties.Resources.VehicleMissing, dialogs.All);
                Assert.Equal(OrderStatuses.New, editor.EditedOrder.Status);
                Assert.True(editor.EditedOrder.IsNew);
                main.Close();
            }
        }

        [Fact]
        public void ScalesReadStatusLinesInGrams()
        {
            Scales scales = new Scales();
            BOLibrary.CurrentMU = new Unit();
            BOLibrary.CurrentMU.Read(2);
            MethodInfo receive = typeof(Scales).GetMethod("OnSocketEventHandler", BindingFlags.Instance | BindingFlags.NonPublic);
            Hashtable readers = (Hashtable)typeof(Scales).GetField("m_ScalesReader", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(scales);
            string[] guids = { Guid.NewGuid().ToString("B"), Guid.NewGuid().ToString("B"), Guid.NewGuid().ToString("B") };
            // Each status line ends with this fixed marker and ManagerLibrary.EOF.
            string ok = "{01BC4E3D-D5B2-456b-B4A3-A4180A802F20}" + ManagerLibrary.EOF;
            // 12.5 tonn is converted to 12500000 grams. Stable becomes stability 1, and the scale
            // name comes from the first field.
            receive.Invoke(scales, new object[] { null, new SocketMessageEventArgs("Truck|" + guids[0] + "|Stable|12.5|tonn|PC1|" + guids[0] + "|" + ok) });
            // 820 kg becomes 820000 grams, and Unstable becomes stability 2.
            receive.Invoke(scales, new object[] { null, new SocketMessageEventArgs("Small|" + guids[1] + "|Unstable|820|kg|PC1|" + guids[1] + "|" + ok) });
            // Paused is stability 6. The weight field carries several values separated by ";", and
            // from them the reader gets weight -1, a delivery weight of 1500 kg (1500000 g),
            // storage 3 and a started flag.
            receive.Invoke(scales, new object[] { null, new SocketMessageEventArgs("Silo|" + guids[2] + "|Paused|0;1500;0;2000;0;3;True|kg|PC1|" + guids[2] + "|" + ok) });
            // This line names a different computer and a new GUID. It neither adds a reader nor
            // changes the truck, whose weight stays 12500000 rather than 999 kg.
            receive.Invoke(scales, new object[] { null, new SocketMessageEventArgs("Foreign|" + Guid.NewGuid().ToString("B") + "|Stable|999|kg|PC9|" + guids[0] + "|" + ok) });

            ScaleReader truck = (ScaleReader)readers[guids[0]];
            Assert.Equal(12500000m, truck.Weight);
            Assert.Equal(1, truck.Stability);
            Assert.Equal("Truck", truck.Name);
            ScaleReader small = (ScaleReader)readers[guids[1]];
            Assert.Equal(820000m, small.Weight);
            Assert.Equal(2, small.Stability);
            ScaleReader silo = (ScaleReader)readers[guids[2]];
            Assert.Equal(-1m, silo.Weight);
            Assert.Equal(1500000m, silo.DeliveryWeight);
            Assert.Equal(3, silo.StorageID);
            Assert.True(silo.PLCStarted);
            Assert.Equal(6, silo.Stability);
            Assert.Equal("Silo", silo.Name);
            Assert.Equal(3, readers.Count);
        }
    }
}
