using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.DBEngine;
using TelreTia.Common.Editors;
using Xunit;

namespace TelreTia.Tests
{
    /// <summary>
    /// Joins the xUnit "Database" collection, so these tests share the SQL Server fixture and never
    /// run in parallel with other classes in that collection.
    /// </summary>
    [Collection("Database")]
    public class TicketTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own empty folder for
        /// captured messages.
        /// </summary>
        private readonly string m_Folder = Path.Combine(Path.GetTempPath(), "telretia-tickets-" + Guid.NewGuid().ToString("N"));
        private readonly Order m_Order = new Order();
        private MainForm m_Main;

        public TicketTests(SqlServerFixture server)
        {
            server.UseNewDatabase();
            Directory.CreateDirectory(m_Folder);
            // The line weights give 32150000 - 9800000 = 22350000, which the ticket shows as 22350
            // kg (see Net), so weights are stored in grams.
            Engine.ExtecuteSQLReturnResult("INSERT INTO Products (CompanyID, RefNo, Name, RecordDeleted) VALUES (1, 1, N'Sand', 0); "
                + "INSERT INTO Partners (CompanyID, RefNo, Name, Email, Phone, PrintTicket, RecordDeleted) VALUES (1, 1, N'Acme Gravel', N'office@acme.test', N'+3161234567', 1, 0); "
                + "INSERT INTO Orders (CompanyID, DepartmentID, DepRunningNo, Status, OrderDate, VehicleRegNo, ClientID, UserID, RecordDeleted) "
                + "VALUES (1, 1, N'17', 5, getdate(), N'AB-12-CD', 1, 1, 0); "
                + "INSERT INTO OrderLines (OrderID, ProductID, FirstWeight, SecondWeight, Net, RecordDeleted) VALUES (1, 1, 32150000, 9800000, 22350000, 0)");
            EDLibrary.CurrentUser = new User();
            EDLibrary.CurrentUser.Read(1);
            EDLibrary.SplashScreen = new SplashScreen(TelreTiaApplications.TelreTia);
        }

        public void Dispose()
        {
            if (m_Main != null)
                using (new Dialogs(DialogResult.Yes))
                Directory.Delete(m_Folder, true);
        }

        /// <summary>
        /// Replaces any row with the same name so the new value is the only one. Name and value are
        /// concatenated into the SQL, so neither may contain an apostrophe.
        /// </summary>
        private static void Setting(string name, string value)
        {
            Engine.ExtecuteSQLReturnResult("DELETE FROM AppSettings WHERE Name = N'" + name + "'; "
                + "INSERT INTO AppSettings (Name, Value, RecordDeleted) VALUES (N'" + name + "', N'" + value + "', 0)");
        }

        /// <summary>The main window with the order as the current one; Shift held or not.</summary>
        private MainForm Main(bool shift)
        {
            // Caches are cleared first so that settings written by Setting just before are read
            // from the database.
            DBAccess.ClearCaches();
            m_Main = new MainForm();
            m_Main.Show();
            m_Order.Read(1);
            // The order is injected into the private field directly, so the tests do not have to
            // select it through the user interface.
            typeof(MainForm).GetField("m_CurrentOrder", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(m_Main, m_Order);
            typeof(MainForm).GetField("m_ShiftPressed", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(m_Main, shift);
            return m_Main;
        }

        /// <summary>
        /// Returns the message at the given position in file-name order, and fails the test if
        /// fewer messages than that were captured.
        /// </summary>
        private string Mail(int index)
        {
            string[] files = Directory.GetFiles(m_Folder);
            Array.Sort(files);
            Assert.True(files.Length > index, "no message " + index);
            return File.ReadAllText(files[index]);
        }

        private static string Net()
        {
            // Formats with the standard "N" format and the application's unit decimals under the
            // current culture. With 2 decimals and an English culture this gives "22,350.00 kg".
            return 22350m.ToString("N" + EDLibrary.DefaultUnitDecimals) + " kg";
        }

        [Fact]
        public void ShiftPrintShowsTheTicketFromTheShippedTemplate()
        {
            using (Dialogs dialogs = new Dialogs())
            {
                // With Shift held, printing opens the ticket in a viewer instead of sending it to
                // a printer.
                WeighingTests.Invoke(Main(true), "tsbPrintOrder_Click", null, EventArgs.Empty);

                OrderReceiptViewer viewer = null;
                foreach (TelreTia.Common.UIControls.IDockContent content in AppLibrary.MainDockManager.Contents)
                    viewer = content as OrderReceiptViewer ?? viewer;
                Assert.NotNull(viewer);
                string ticket = viewer.TextToDisplay;
                Assert.Contains("Weighing ticket 17", ticket);
                Assert.Contains("Vehicle:  AB-12-CD", ticket);
                Assert.Contains("Client:   Acme Gravel", ticket);
                Assert.Contains("Product:  Sand", ticket);
                Assert.Contains("Net:            " + Net(), ticket);
                Assert.Contains("Operator: admin", ticket);
                // No message box may appear while the ticket is shown.
                Assert.Equal(string.Empty, dialogs.All);
            }
        }

        [Fact]
        public void ShiftPreviewOfSeveralCopiesNeitherPrintsNorMails()
        {
            using (StandIn mailServer = new StandIn("MailServer", "MailServerStandIn", "\"" + m_Folder + "\""))
            using (new Dialogs())
            {
                Setting("ExchangeServer", "127.0.0.1:" + mailServer.Port);
                // Two copies are requested, so the test shows that a Shift preview still opens a
                // single viewer.
                Setting("TicketCopies", "2");
                MainForm main = Main(true);
                WeighingTests.Invoke(main, "tsbPrintOrderAndSendEmail_Click", null, EventArgs.Empty);

                int viewers = 0;
                foreach (TelreTia.Common.UIControls.IDockContent content in AppLibrary.MainDockManager.Contents)
                    viewers += content is OrderReceiptViewer ? 1 : 0;
                Assert.Equal(1, viewers);
                Assert.Empty(Directory.GetFiles(m_Folder));
                // The handler resets the Shift flag after use, so one Shift press only affects one
                // action.
                Assert.False((bool)typeof(MainForm).GetField("m_ShiftPressed", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(main));
            }
        }

        [Fact]
        public void MissingTemplateOrPrinterGivesTheSettingsToCheck()
        {
            // The current unit is loaded before the order is read and printed.
            BOLibrary.CurrentMU = new Unit();
            BOLibrary.CurrentMU.Read(2);
            m_Order.Read(1);
            OrderPrint print = new OrderPrint(m_Order);
            // An unknown template is reported with the receipt-settings message.
            Exception noTemplate = Assert.Throws<InvalidOperationException>(() => print.PrintPreviewOrder("Templates/Missing.txt", "PDF"));
            Assert.Equal(TelreTia.Properties.Resources.PleaseCheckReceiptSettings, noTemplate.Message);
            // An unknown printer name is reported with the printer-settings message.
            Exception noPrinter = Assert.Throws<InvalidOperationException>(() => print.PrintOrder("Templates/Receipt.txt", "No such printer"));
            Assert.Equal(TelreTia.Properties.Resources.PleaseCheckPrinterSettings, noPrinter.Message);
        }

        [Fact]
        public void PrinterChosenInTheToolbarTakesTheNextTicket()
        {
            // The row carries UserID 1, so it is the current user's own printer setting.
            Engine.ExtecuteSQLReturnResult("INSERT INTO AppSettings (Name, Value, UserID, RecordDeleted) VALUES (N'PrinterName', N'PDF', 1, 0)");
            using (new Dialogs())
            {
                MainForm main = Main(false);
                ToolStripComboBox printers = StartupTests.Field<ToolStripComboBox>(main, "tscSelectedPrinter");
                printers.Items.Add("Office");
                // Changing the toolbar selection writes the choice straight into the printer
                // setting, with no separate save step.
                printers.SelectedItem = "Office";
            }
            Assert.Equal("Office", AppLibrary.PrinterName.Value);
        }

        [Fact]
        public void PrintOnAnOpenOrderPrintsItsLabelOnTheLabelPrinter()
        {
            // The order is reopened (status 1) and gets a registered vehicle, which the label
            // printer path needs here together with the three label settings below.
            Engine.ExtecuteSQLReturnResult("INSERT INTO Vehicles (CompanyID, RegNo, RecordDeleted) VALUES (1, N'AB-12-CD', 0); UPDATE Orders SET Status = 1, VehicleID = 1 WHERE ID = 1");
            Setting("LabelPrintStatus", "1");
            Setting("LabelTemplate", "Templates/Receipt.txt");
            Setting("LabelPrinterName", "Label printer");
            using (Dialogs dialogs = new Dialogs())
            {
                MainForm main = Main(false);
                Assert.True(main.LabelPrinterActivated(m_Order));
                WeighingTests.Invoke(main, "tsbPrintOrder_Click", null, EventArgs.Empty);
                // The only dialog is the printer error for the nonexistent label printer, which
                // shows the label printer was used instead of the ticket printer.
                Assert.Equal(TelreTia.Properties.Resources.PleaseCheckPrinterSettings, dialogs.All);
            }
        }

        [Fact]
        public void ReceiptIsMailedToTheClientOrToAnAddressAskedWithShiftAndABadAddressIsRefused()
        {
            using (StandIn mailServer = new StandIn("MailServer", "MailServerStandIn", "\"" + m_Folder + "\""))
            using (Dialogs dialogs = new Dialogs())
            {
                Setting("ExchangeServer", "127.0.0.1:" + mailServer.Port);
                // Without Shift the receipt goes to the client's stored email address.
                WeighingTests.Invoke(Main(false), "sendReceiptByEmailToolStripMenuItem_Click", null, EventArgs.Empty);
                string mail = Mail(0);
                Assert.Contains("To: office@acme.test", mail);
                Assert.Contains("Subject: " + TelreTia.Properties.Resources.Recipt + " 17 AB-12-CD", mail);
                Assert.Contains("Net:            " + Net(), mail);
                // The ticket is attached as a text file named after the order number.
                Assert.Contains("filename=\"Ticket 17.txt\"", mail);

                string address = "not an address";
                // Answers the address prompt that Shift brings up with whatever address currently
                // holds. Any other form is left to the default handling.
                dialogs.OtherDialogs = form =>
                {
                    if (!(form is UserTextInput))
                        return false;
                    form.Controls.Find("txtInput", true)[0].Text = address;
                    form.DialogResult = DialogResult.OK;
                    return true;
                };
                // The flag is set again before each call, because the handler clears it after use.
                typeof(MainForm).GetField("m_ShiftPressed", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(m_Main, true);
                WeighingTests.Invoke(m_Main, "sendReceiptByEmailToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Contains(TelreTia.Properties.Resources.InvalidInput, dialogs.All);
                // The invalid address is refused, so only the first message exists.
                Assert.Single(Directory.GetFiles(m_Folder));

                address = "weighmaster@site.test";
                typeof(MainForm).GetField("m_ShiftPressed", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(m_Main, true);
                WeighingTests.Invoke(m_Main, "sendReceiptByEmailToolStripMenuItem_Click", null, EventArgs.Empty);
                // Mail(1) is the second message in name order, sent to the typed address.
                Assert.Contains("To: weighmaster@site.test", Mail(1));
            }
        }

        [Fact]
        public void ReportTemplateTicketIsMailedAsPdf()
        {
            using (StandIn mailServer = new StandIn("MailServer", "MailServerStandIn", "\"" + m_Folder + "\""))
            using (Dialogs dialogs = new Dialogs())
            {
                // A report template (.mrt) is used instead of a plain text one, which makes the
                // ticket go out as a PDF.
                string template = Path.Combine(Path.GetTempPath(), "telretia-ticket-" + Guid.NewGuid().ToString("N") + ".mrt");
                File.WriteAllText(template, "Ticket {OrderNo}: {Vehicle} {Net} {Unit}");
                Setting("ReportURL_Template", template);
                Setting("ExchangeServer", "127.0.0.1:" + mailServer.Port);
                try
                {
                    WeighingTests.Invoke(Main(false), "sendReceiptByEmailToolStripMenuItem_Click", null, EventArgs.Empty);
                }
                finally
                {
                    // The template is deleted right after the send, before the asserts, so a
                    // failed assert cannot leave it behind.
                    File.Delete(template);
                }
                string mail = Mail(0);
                Assert.Contains("Ticket 17: AB-12-CD " + Net(), mail);
                Assert.Contains("filename=\"Ticket 17.pdf\"", mail);
                // Eight base64 characters encode exactly the first six bytes "%PDF-1", so this
                // prefix matches the attachment no matter what bytes follow.
                Assert.Contains(Convert.ToBase64String(Encoding.ASCII.GetBytes("%PDF-1.4")).Substring(0, 8), mail);
                Assert.Equal(string.Empty, dialogs.All);
            }
        }

        [Fact]
        public void ReceiptBySmsReachesTheGateway()
        {
            using (StandIn gateway = new StandIn("SmsGateway", "SmsGatewayStandIn", "\"" + m_Folder + "\""))
            {
                Setting("SMSModemPort", "127.0.0.1:" + gateway.Port);
                WeighingTests.Invoke(Main(false), "sendReceiptBySMSToolStripMenuItem_Click", null, EventArgs.Empty);
                string[] lines = Mail(0).Split('\n');
                Assert.Equal("+3161234567", lines[0]);
                Assert.Contains("17 AB-12-CD Sand " + Net(), lines[1]);
            }
        }

        [Fact]
        public void OrderPicturesAreShownAndMailed()
        {
            using (StandIn mailServer = new StandIn("MailServer", "MailServerStandIn", "\"" + m_Folder + "\""))
            using (Dialogs dialogs = new Dialogs())
            {
                // The picture goes in the parent of the message folder, so it is never counted as
                // a captured message.
                string picture = Path.Combine(m_Folder, "..", "telretia-" + Guid.NewGuid().ToString("N") + ".bmp");
                using (Bitmap bitmap = new Bitmap(8, 8))
                    bitmap.Save(picture);
                // The picture is registered as media of order 1, with its full path as the file
                // name.
                Engine.ExtecuteSQLReturnResult("INSERT INTO Media (OrderID, FileName, Description, RecordDeleted) VALUES (1, N'" + picture + "', N'Scale1', 0)");
                Setting("ExchangeServer", "127.0.0.1:" + mailServer.Port);
                Setting("MediaTicketTemplate", "Templates/Receipt.txt");
                MainForm main = Main(false);
                try
                {
                    WeighingTests.Invoke(main, "viewMediaToolStripMenuItem_Click", null, EventArgs.Empty);
                    OrderMediaViewer viewer = null;
                    foreach (TelreTia.Common.UIControls.IDockContent content in AppLibrary.MainDockManager.Contents)
                        viewer = content as OrderMediaViewer ?? viewer;
                    // The viewer's first control holds one child per media row, and here that is a
                    // single PictureBox.
                    Assert.Single(viewer.Controls[0].Controls);
                    Assert.IsType<PictureBox>(viewer.Controls[0].Controls[0]);
                    viewer.Close();

                    WeighingTests.Invoke(main, "sendMedialByEmailToolStripMenuItem_Click", null, EventArgs.Empty);
                    Assert.Equal(string.Empty, dialogs.All);
                    // The picture is attached under its own file name.
                    Assert.Contains("filename=" + Path.GetFileName(picture), Mail(0));
                }
                finally
                {
                    File.Delete(picture);
                }
            }
        }
    }
}
