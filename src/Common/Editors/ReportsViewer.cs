/*
 * Builds a report of the closed weighings of a period, grouped by client or by product name, into
 * the base form's grid, and prints it as plain text. Run puts the table in the grid's DataSource,
 * and ReportText reads it back from there, so printing before any run prints only the heading.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;

using TelreTia.Common.BusinessObjects;
using TelreTia.Common.DBEngine;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// The reports on the finished weighings of a period: the number of weighings and the net weight (in the weighing
    /// unit) by client or by product, with their total; the report can be printed on the user's printer.
    /// </summary>
    public class ReportsViewer : PeriodForm
    {
        /// <summary>
        /// Index 0 is the client report and any other index the product report; the selected text
        /// also heads the first column.
        /// </summary>
        private ComboBox cboReport = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 120, Name = "cboReport" };
        private Button btnPrint = new Button { Text = TelreTia.Properties.Resources.Print, AutoSize = true, Name = "btnPrint" };

        /// <summary>The reports window.</summary>
        public ReportsViewer()
            : base(TelreTia.Properties.Resources.Reports, true, true)
        {
            Name = "ReportsViewer";
            cboReport.Items.AddRange(new object[] { TelreTia.Properties.Resources.Client, TelreTia.Properties.Resources.ProductName });
            cboReport.SelectedIndex = 0;
            AddField(TelreTia.Properties.Resources.Reports, cboReport);
            // Added on Load so it comes after the run button, which the base class adds on Load
            // through a handler subscribed earlier.
            Load += delegate { pnlFields.Controls.Add(btnPrint); };
            btnPrint.Click += delegate
            {
                try
                {
                    // Prints to the user's PrinterName setting; a failure shows as a warning box,
                    // since the base class catches errors of Run only.
                    TicketPrinter.Print(ReportText(), DBAccess.GetAppSetting("PrinterName", string.Empty, null, null, EDLibrary.CurrentUser).Value, 1);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            };
        }

        /// <summary>True to list the system reports too.</summary>
        public bool ShowSystemReports { get; set; }

        /// <summary>Makes the report of the period.</summary>
        protected override string Run()
        {
            bool byClient = cboReport.SelectedIndex == 0;
            // The left join keeps lines with no matching client or product; they group under a
            // null name, shown as an empty first cell.
            DataTable sums = Engine.GetDataTable("SELECT x.Name, COUNT(*) AS Weighings, SUM(l.Net) AS Net FROM OrderLines l JOIN Orders o ON o.ID = l.OrderID "
                + (byClient ? "LEFT JOIN Partners x ON x.ID = o.ClientID" : "LEFT JOIN Products x ON x.ID = l.ProductID")
                + " WHERE l.RecordDeleted = 0 AND o.Status = " + (int)OrderStatuses.Closed + " AND " + PeriodCriteria + " GROUP BY x.Name ORDER BY x.Name");
            Unit unit = BOLibrary.CurrentMU;
            DataTable report = new DataTable();
            report.Columns.Add(cboReport.Text);
            report.Columns.Add(TelreTia.Properties.Resources.Records, typeof(int));
            report.Columns.Add(TelreTia.Properties.Resources.Net + (unit == null ? string.Empty : " (" + unit + ")"), typeof(decimal));
            int count = 0;
            decimal net = 0;
            foreach (DataRow row in sums.Rows)
            {
                // Sums are in base units and are divided by the unit's BaseFactor: with a factor
                // of 1000, a sum of 2500 shows as 2.5; with no current unit the sum stays as it
                // is.
                decimal weight = (row["Net"] == DBNull.Value ? 0 : Convert.ToDecimal(row["Net"])) / (unit == null ? 1 : unit.BaseFactor);
                report.Rows.Add(Convert.ToString(row["Name"]), Convert.ToInt32(row["Weighings"]), weight);
                count += Convert.ToInt32(row["Weighings"]);
                net += weight;
            }
            report.Rows.Add(TelreTia.Properties.Resources.Total, count, net);
            grdRows.DataSource = report;
            return Text + ": " + cboReport.Text;
        }

        private string ReportText()
        {
            // To is the day after the period, so one day is taken off to print its last day.
            StringBuilder text = new StringBuilder(Text + " " + From.ToShortDateString() + " - " + To.AddDays(-1).ToShortDateString() + "\r\n\r\n");
            DataTable report = grdRows.DataSource as DataTable;
            // Rows, the total included, are padded to 30, 8 and 14 characters; the N0 format
            // prints the net with no decimals.
            if (report != null)
                foreach (DataRow row in report.Rows)
                    text.AppendLine(string.Format("{0,-30} {1,8} {2,14:N0}", row[0], row[1], row[2]));
            return text.ToString();
        }
    }
}
