/*
 * Exercises the main window's tools and logs against a fresh database: the event and change logs,
 * web reports and the support page, the SQL query analyzer, password change, data import and
 * export, and price recalculation. The constructor loads user 1, company 1, department 1 and unit
 * 2 as the current ones, and the import, export and recalculation tests depend on these. Period
 * tools go through Run, which fills the date pickers, presses the run button and returns the
 * result label. Weighing inserts a finished order with one line straight into the database, so
 * tests can build exact data for a period. The browser tests find launched browsers by scanning
 * /proc and then end them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.DBEngine;
using TelreTia.Common.Editors;
using Xunit;

namespace TelreTia.Tests
{
    [Collection("Database")]
    public class ToolsTests
    {
        public ToolsTests(SqlServerFixture server)
        {
            server.UseNewDatabase();
            EDLibrary.CurrentUser = new User();
            EDLibrary.CurrentUser.Read(1);
            BOLibrary.CurrentCompany = new Company();
            BOLibrary.CurrentCompany.Read(1);
            BOLibrary.CurrentDepartment = new Department();
            BOLibrary.CurrentDepartment.Read(1);
            BOLibrary.CurrentMU = new Unit();
            BOLibrary.CurrentMU.Read(2);
            EDLibrary.SplashScreen = new SplashScreen(TelreTiaApplications.TelreTia);
        }

        /// <summary>
        /// Searches the whole control tree and takes the first match. It throws if no control has
        /// that name.
        /// </summary>
        private static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        /// <summary>Shows a tool, sets its period, runs it and returns its result.</summary>
        private static string Run(Form tool, DateTime from, DateTime to, Action fill = null)
        {
            tool.Show();
            // DateTime.MinValue means the tool has no period and the pickers are left alone.
            if (from != DateTime.MinValue)
            {
                Find<DateTimePicker>(tool, "dtpFrom").Value = from;
                Find<DateTimePicker>(tool, "dtpTo").Value = to;
            }
            if (fill != null)
                fill();
            // PerformClick runs the tool synchronously, so the result label is final when it is
            // read.
            Find<Button>(tool, "btnRun").PerformClick();
            string result = Find<Label>(tool, "lblResult").Text;
            tool.Close();
            return result;
        }

        private static void Weighing(string date, string vehicle, int client, int product, decimal net)
        {
            // The vehicle text is also used as the department running number. The line stores net
            // as the first weight with a second weight of 0.
            Engine.ExecuteNonQuery("INSERT INTO Orders (CompanyID, DepartmentID, DepRunningNo, Status, OrderDate, VehicleRegNo, ClientID, RecordDeleted) VALUES (1, 1, N'"
                + vehicle + "', 5, '" + date + "', N'" + vehicle + "', " + client + ", 0); INSERT INTO OrderLines (OrderID, ProductID, FirstWeight, SecondWeight, Net, RecordDeleted) "
                + "VALUES ((SELECT MAX(ID) FROM Orders), " + product + ", " + net + ", 0, " + net + ", 0)");
        }

        [Fact]
        public void LogsShowTheirRowsNewestFirstAndTheBankTerminalLogOnlyReconciliations()
        {
            Engine.ExecuteNonQuery("INSERT INTO Events (EventDate, EventType, Description, RecordDeleted) VALUES (getdate(), 8, N'Application started', 0); "
                + "INSERT INTO Events (EventDate, EventType, Description, RecordDeleted) VALUES (getdate(), 4, N'Reconciliation of the terminal: 3 payments', 0); "
                + "INSERT INTO Events (EventDate, EventType, Description, RecordDeleted) VALUES (getdate(), 4, N'Reconciliation of the terminal: 5 payments', 0)");
            // Change tracing is on only while the partner is written, so the change log ends up
            // with exactly one row.
            BOLibrary.TraceChanges = true;
            Partner partner = new Partner();
            partner["CompanyID"] = 1;
            partner["Name"] = "Baltic Sand";
            partner.Write();
            BOLibrary.TraceChanges = false;
            using (new Dialogs(DialogResult.Yes))
            {
                MainForm main = new MainForm();
                main.Show();
                WeighingTests.Invoke(main, "bankTerminalLogToolStripMenuItem_Click", null, EventArgs.Empty);
                WeighingTests.Invoke(main, "changesLogToolStripMenuItem_Click", null, EventArgs.Empty);
                EventLogViewer events = null, changes = null;
                foreach (TelreTia.Common.UIControls.IDockContent content in AppLibrary.MainDockManager.Contents)
                    if (content is ChangesLogViewer)
                        changes = (ChangesLogViewer)content;
                    else if (content is EventLogViewer && ((EventLogViewer)content).Filter == "Reconciliation")
                        events = (EventLogViewer)content;

                // Only the two type-4 reconciliation events pass the filter, and the
                // application-start event is left out.
                Assert.Equal(2, events.Events.Rows.Count);
                // The row inserted last comes first, which is the newest-first order.
                Assert.Equal("Reconciliation of the terminal: 5 payments", events.Events.Rows[0]["Description"]);
                Assert.Equal(1, changes.Events.Rows.Count);
                Assert.Equal("Partners", changes.Events.Rows[0]["Module"]);
                Assert.Equal(partner.ID, Convert.ToInt32(changes.Events.Rows[0]["RecordID"]));
                main.Close();
            }
        }

        /// <summary>The browsers running on an address (command lines read from /proc), ended after they are found.</summary>
        private static int EndBrowsersOn(string address)
        {
            // Reads /proc, where each numeric directory is a process and its cmdline file holds
            // the arguments separated by NUL characters, which are turned into spaces before
            // matching.
            int found = 0;
            foreach (string process in Directory.GetDirectories("/proc"))
            {
                string commandLine;
                try
                {
                    commandLine = File.ReadAllText(Path.Combine(process, "cmdline")).Replace('\0', ' ');
                }
                catch (Exception)
                {
                    // Entries that are not processes, or processes that have ended, cannot be read
                    // and are skipped.
                    continue;
                }
                if (commandLine.Contains("IExplore.exe") && commandLine.Contains(address))
                {
                    found++;
                    // The directory name is the process ID. Matching processes are killed so that
                    // no browser is left running after the test.
                    System.Diagnostics.Process.GetProcessById(int.Parse(Path.GetFileName(process))).Kill();
                }
            }
            return found;
        }

        [Fact]
        public void WebReportsOpenTheCompanysAddressForTheUserAndSupportTheVendorsPage()
        {
            // Binding to port 0 gets a free port from the system. The probe is stopped right away
            // so that the HttpListener can take that port.
            System.Net.Sockets.TcpListener probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            string address = "http://127.0.0.1:" + ((System.Net.IPEndPoint)probe.LocalEndpoint).Port + "/reports/";
            probe.Stop();
            // The reports address is stored for company 1, the current company.
            Engine.ExecuteNonQuery("INSERT INTO AppSettings (Name, Value, CompanyID, RecordDeleted) VALUES (N'ReportsURL', N'" + address + "', 1, 0)");
            using (System.Net.HttpListener server = new System.Net.HttpListener())
            using (Dialogs dialogs = new Dialogs(DialogResult.Yes))
            {
                server.Prefixes.Add(address);
                server.Start();
                // The receive is started before the click, so the browser's request cannot arrive
                // before the server is waiting for it.
                IAsyncResult request = server.BeginGetContext(null, null);
                MainForm main = new MainForm();
                main.Show();
                WeighingTests.Invoke(main, "tsbReports_Click", StartupTests.Field<ToolStripMenuItem>(main, "tsbWebReports"), EventArgs.Empty);
                Assert.True(request.AsyncWaitHandle.WaitOne(30000), "the browser did not ask for the page");
                System.Net.HttpListenerContext context = server.EndGetContext(request);
                // The page request names the user but carries no password.
                Assert.Equal("admin", context.Request.QueryString["user"]);
                Assert.Null(context.Request.QueryString["password"]);
                context.Response.Close();
                int browsers = 0;
                // browsers keeps a running total over polls, so each browser found is counted once
                // even though it is killed.
                WeighingTests.Until(() => (browsers += EndBrowsersOn(address)) > 0);

                WeighingTests.Invoke(main, "supportToolStripMenuItem_Click", null, EventArgs.Empty);
                // The support page must add one more browser, so the total must exceed 1.
                WeighingTests.Until(() => (browsers += EndBrowsersOn("http://www.vendor.example/Support/")) > 1);
                // Exactly one browser per page is expected.
                Assert.Equal(2, browsers);
                Assert.Equal(string.Empty, dialogs.All);
                main.Close();
            }
        }

        [Fact]
        public void SqlQueryAnalyzerShowsRowsRecordsAffectedAndTheServersError()
        {
            using (SqlQueryAnalyzer analyzer = new SqlQueryAnalyzer())
            {
                analyzer.Show();
                TextBox sql = Find<TextBox>(analyzer, "txtSql");
                Label status = Find<Label>(analyzer, "lblStatus");
                DataGridView grid = Find<DataGridView>(analyzer, "grdResult");

                sql.Text = "SELECT Name FROM Users";
                analyzer.Execute();
                // A query result is bound to the grid as a DataTable. The new database holds one
                // user, so the status reads "1".
                Assert.Equal("admin", ((DataTable)grid.DataSource).Rows[0]["Name"]);
                Assert.Equal(TelreTia.Properties.Resources.Records + ": 1", status.Text);

                sql.Text = "UPDATE Units SET Name = Name";
                analyzer.Execute();
                // The update touches every unit without changing it, so the count is the number of
                // units, 3, in a new database.
                Assert.Equal(TelreTia.Properties.Resources.RecordsAffected + ": 3", status.Text);

                sql.Text = "SELEKT * FROM Users";
                analyzer.Execute();
                // The server's error text is shown in the status line and names the bad keyword,
                // and the grid is unbound.
                Assert.Contains("SELEKT", status.Text);
                Assert.Null(grid.DataSource);
            }
        }

        [Fact]
        public void PasswordChangeIsRefusedOnMismatchOrWrongPasswordAndTheNewOneIsTheOneLoginNeeds()
        {
            // Each entry is current, new and confirmation. The first fails on the confirmation,
            // the second on the current password, and the third is valid.
            Queue<string[]> attempts = new Queue<string[]>(new[]
            {
                new[] { "admin", "n3w", "other" },
                new[] { "wrong", "n3w", "n3w" },
                new[] { "admin", "n3w", "n3w" }
            });
            using (Dialogs dialogs = new Dialogs())
            {
                bool typing = false;
                dialogs.OtherDialogs = form =>
                {
                    // typing stops the same form from being filled again before its queued OK
                    // click has run.
                    if (!(form is ChangePassword) || typing)
                        return false;
                    typing = true;
                    string[] attempt = attempts.Dequeue();
                    Find<TextBox>(form, "txtCurrent").Text = attempt[0];
                    Find<TextBox>(form, "txtNew").Text = attempt[1];
                    Find<TextBox>(form, "txtConfirm").Text = attempt[2];
                    // The OK click is posted to the form's message loop, so it runs once the form
                    // is up and after this handler returns.
                    form.BeginInvoke((Action)delegate
                    {
                        foreach (Control control in form.Controls)
                            if (control is Button && control.Text == TelreTia.Properties.Resources.OK)
                                ((Button)control).PerformClick();
                        typing = false;
                    });
                    return true;
                };
                MainForm main = new MainForm();
                main.Show();
                WeighingTests.Invoke(main, "changePasswordToolStripMenuItem_Click", null, EventArgs.Empty);

                Assert.Equal(new[] { TelreTia.Properties.Resources.InvalidInput, TelreTia.Properties.Resources.msg_user_credentials_invalid, TelreTia.Properties.Resources.YourPasswordHasBeenChanged },
                    dialogs.Texts.Where(text => text != "ChangePassword"));
                dialogs.Answer = DialogResult.Yes;
                main.Close();
            }
            Login login = new Login("default");
            // After the change the old password is refused and the new one is accepted.
            Assert.False(login.ValidateUser("admin", "admin"));
            Assert.True(login.ValidateUser("admin", "n3w"));
            // No row holds the new password as typed, so the password column never stores it as
            // plain text.
            Assert.Equal(0, Engine.GetCount("Users", "Password = N'n3w'"));
        }

        [Fact]
        public void ImportAddsTheRowsOfAFileToTheCurrentCompany()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "RefNo;Name;City;Colour\n20;Baltic Sand;Riga;red\n\n21;North Stone;;blue\n");
            TelreTia.Common.ImportExport.DataImport import = new TelreTia.Common.ImportExport.DataImport();
            // Run without a file name, the import reports no affected records.
            Assert.DoesNotContain(TelreTia.Properties.Resources.RecordsAffected, Run(import, DateTime.MinValue, DateTime.MinValue));
            import = new TelreTia.Common.ImportExport.DataImport();
            // The file has two data rows and a blank line. The blank line adds nothing, so 2 rows
            // are affected.
            Assert.Equal(TelreTia.Properties.Resources.RecordsAffected + ": 2", Run(import, DateTime.MinValue, DateTime.MinValue, () => Find<TextBox>(import, "txtFile").Text = file));
            File.Delete(file);

            DataTable rows = Engine.GetDataTable("SELECT CompanyID, RefNo, Name, City FROM Partners ORDER BY RefNo");
            Assert.Equal(2, rows.Rows.Count);
            Assert.Equal("Baltic Sand", rows.Rows[0]["Name"]);
            Assert.Equal("Riga", rows.Rows[0]["City"]);
            // Imported rows get the current company's ID even though the file has no CompanyID
            // column.
            Assert.Equal(1, Convert.ToInt32(rows.Rows[1]["CompanyID"]));
            // The empty City field is stored as NULL, not as an empty string.
            Assert.Equal(DBNull.Value, rows.Rows[1]["City"]);
        }

        [Fact]
        public void ExportWritesTheWeighingsOfThePeriod()
        {
            Weighing("2026-03-01 10:00:00", "IN-1", 1, 1, 1000);
            // A vehicle containing the separator checks that the exporter quotes that field.
            Weighing("2026-03-31 23:00:00", "IN;2", 1, 1, 1000);
            Weighing("2026-04-01 08:00:00", "OUT-1", 1, 1, 1000);
            string file = Path.GetTempFileName();
            DataExport export = new DataExport();
            // The period is one calendar month. The first weighing starts it, the second is late
            // on its last day, and the third falls on the next day.
            string result = Run(export, new DateTime(2026, 3, 1), new DateTime(2026, 3, 31), () => Find<TextBox>(export, "txtFile").Text = file);
            string[] lines = File.ReadAllLines(file);
            File.Delete(file);

            // Only two weighings fall in the period, which shows the end date covers its whole
            // last day and the next day is left out.
            Assert.StartsWith(TelreTia.Properties.Resources.Records + ": 2", result);
            Assert.Equal(3, lines.Length);
            Assert.Contains("VehicleRegNo", lines[0].Split(';'));
            Assert.Contains("IN-1", lines[1].Split(';'));
            Assert.Contains("\"IN;2\"", lines[2]);
            // Once the quoted field is replaced by one without a separator, the row has as many
            // fields as the header, so the quoting kept the columns aligned.
            Assert.Equal(lines[0].Split(';').Length, lines[2].Replace("\"IN;2\"", "IN-2").Split(';').Length);
        }

        [Fact]
        public void RecalculatedPricesComeFromTheClientsPriceListThenTheGeneralOneThenTheProduct()
        {
            // Sand has its own price 10, a client price list for partner 1 of 12 within a date
            // window, and a general list price of 11. Gravel has only its product price of 7.
            Engine.ExecuteNonQuery("INSERT INTO Partners (CompanyID, Name, RecordDeleted) VALUES (1, N'Acme', 0); INSERT INTO Partners (CompanyID, Name, RecordDeleted) VALUES (1, N'Other', 0); "
                + "INSERT INTO Products (CompanyID, Name, Price, UnitID, RecordDeleted) VALUES (1, N'Sand', 10, 3, 0); INSERT INTO Products (CompanyID, Name, Price, RecordDeleted) VALUES (1, N'Gravel', 7, 0); "
                + "INSERT INTO PriceLists (CompanyID, PartnerID, ProductID, Price, ValidFrom, ValidTo, RecordDeleted) VALUES (1, 1, 1, 12, '2026-03-01', '2026-03-15', 0); "
                + "INSERT INTO PriceLists (CompanyID, ProductID, Price, RecordDeleted) VALUES (1, 1, 11, 0)");
            // A: client 1 in the evening of the window's last day, so the client price 12 applies
            // and the window end includes that whole day.
            Weighing("2026-03-15 18:00:00", "A", 1, 1, 2000000);
            // B: client 1 after the window, so it falls back to the general price 11.
            Weighing("2026-03-20 10:00:00", "B", 1, 1, 2000000);
            // C: client 2, which has no list, so it also gets 11.
            Weighing("2026-03-10 10:00:00", "C", 2, 1, 2000000);
            // D: Gravel, which has no list at all, so it gets its product price 7.
            Weighing("2026-03-10 10:00:00", "D", 1, 2, 3000000);

            Assert.Equal(TelreTia.Properties.Resources.RecordsAffected + ": 4", Run(new RecalcPricesEx(), new DateTime(2026, 3, 1), new DateTime(2026, 3, 31)));
            DataTable lines = Engine.GetDataTable("SELECT Price, Amount FROM OrderLines ORDER BY ID");
            Assert.Equal(new[] { 12m, 11m, 11m, 7m }, new[] { 0, 1, 2, 3 }.Select(i => Convert.ToDecimal(lines.Rows[i]["Price"])));
            // Amount is the price times the net converted to the product's unit: Sand's 2000000
            // counts as 2, giving 24. Gravel's 3000000 counts as 3000, giving 21000.
            Assert.Equal(24m, Convert.ToDecimal(lines.Rows[0]["Amount"]));
            Assert.Equal(21000m, Convert.ToDecimal(lines.Rows[3]["Amount"]));
        }
    }
}
