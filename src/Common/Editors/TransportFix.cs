using System.Data;

using TelreTia.Common.DBEngine;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// Fixes the transport of the weighings of a period: a weighing without haulier gets the owner of its vehicle.
    /// </summary>
    public class TransportFix : PeriodForm
    {
        /// <summary>The transport fix.</summary>
        public TransportFix()
            : base(TelreTia.Properties.Resources.TransportFix, true, false)
        {
        }

        /// <summary>Sets the haulier of the period's weighings that have none.</summary>
        protected override string Run()
        {
            DataTable orders = Engine.GetDataTable("SELECT o.ID, v.PartnerID FROM Orders o JOIN Vehicles v ON v.ID = o.VehicleID WHERE o.HaulierID IS NULL AND v.PartnerID IS NOT NULL AND "
                + PeriodCriteria);
            foreach (DataRow order in orders.Rows)
                Engine.ExecuteNonQuery("UPDATE Orders SET HaulierID = " + order["PartnerID"] + " WHERE ID = " + order["ID"]);
            return TelreTia.Properties.Resources.RecordsAffected + ": " + orders.Rows.Count;
        }
    }
}
