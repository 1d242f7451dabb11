using System;
using System.Data;

using TelreTia.Common.AppManagement;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.DBEngine;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// The cash register of this machine: its transactions of a period (paid weighings) and their total.
    /// </summary>
    public class CashRegisterForm : PeriodForm
    {
        /// <summary>The cash register window.</summary>
        public CashRegisterForm()
            : base(TelreTia.Properties.Resources.CashRegister, true, true)
        {
        }

        /// <summary>Lists the period's transactions of this machine and gives their total.</summary>
        protected override string Run()
        {
            DataTable rows = Engine.GetDataTable("SELECT o.DepRunningNo AS OrderNo, o.OrderDate AS Date, o.VehicleRegNo AS Vehicle, t.Amount, t.ReceiptPrinted "
                + "FROM CashRegisterTransactions t JOIN Orders o ON o.ID = t.OrderID WHERE t.RecordDeleted = 0 AND t.MachineID = "
                + DBAccess.Quote(ManagerLibrary.ComputerNameInRealEnvironment ?? string.Empty) + " AND " + PeriodCriteria + " ORDER BY o.OrderDate");
            grdRows.DataSource = rows;
            decimal total = 0;
            foreach (DataRow row in rows.Rows)
                total += row["Amount"] == DBNull.Value ? 0 : Convert.ToDecimal(row["Amount"]);
            return TelreTia.Properties.Resources.Total + ": " + total.ToString("N2");
        }
    }
}
