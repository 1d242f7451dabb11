using System;
using System.Data;

using TelreTia.Common.BusinessObjects;
using TelreTia.Common.DBEngine;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// Recalculates the prices and amounts of the weighings of a period from the price lists: the client's price of
    /// the product valid on the weighing's date, else the product's general price list, else the product's price.
    /// </summary>
    public class RecalcPricesEx : PeriodForm
    {
        /// <summary>The price recalculation.</summary>
        public RecalcPricesEx()
            : base(TelreTia.Properties.Resources.RecalculatePrices, true, false)
        {
        }

        /// <summary>Recalculates the prices of the period's weighings.</summary>
        protected override string Run()
        {
            return TelreTia.Properties.Resources.RecordsAffected + ": " + Recalculate(PeriodCriteria);
        }

        /// <summary>Prices the lines of the weighings that match the criteria (orders as o); the number of lines.</summary>
        internal static int Recalculate(string criteria)
        {
            DataTable prices = Engine.GetDataTable("SELECT PartnerID, ProductID, Price, ValidFrom, ValidTo FROM PriceLists WHERE RecordDeleted = 0 AND CompanyID = "
                + BOLibrary.CurrentCompany.ID + " ORDER BY PartnerID DESC");
            DataTable lines = Lines(criteria);
            foreach (DataRow line in lines.Rows)
                SetPrice(line, PriceOf(line, prices));
            return lines.Rows.Count;
        }

        /// <summary>The lines of the weighings that match the criteria (orders as o), with their product's price and unit.</summary>
        internal static DataTable Lines(string criteria)
        {
            return Engine.GetDataTable("SELECT l.ID, l.Net, l.ProductID, o.ClientID, o.OrderDate, p.Price, u.BaseFactor FROM OrderLines l JOIN Orders o ON o.ID = l.OrderID "
                + "JOIN Products p ON p.ID = l.ProductID LEFT JOIN Units u ON u.ID = p.UnitID WHERE l.RecordDeleted = 0 AND " + criteria);
        }

        /// <summary>Sets the price of a line and its amount: the price for each unit of the product (else of the weighing unit).</summary>
        internal static void SetPrice(DataRow row, decimal price)
        {
            decimal grams = row["BaseFactor"] != DBNull.Value ? Convert.ToDecimal(row["BaseFactor"]) : BOLibrary.CurrentMU == null ? 1 : BOLibrary.CurrentMU.BaseFactor;
            OrderLine line = new OrderLine();
            line.Read(Convert.ToInt32(row["ID"]));
            line["Price"] = price;
            line["Amount"] = Math.Round(price * (row["Net"] == DBNull.Value ? 0 : Convert.ToDecimal(row["Net"])) / grams, 2);
            line.Write();
        }

        private static decimal PriceOf(DataRow line, DataTable prices)
        {
            DateTime date = Convert.ToDateTime(line["OrderDate"]);
            foreach (DataRow price in prices.Rows)
                if (price["ProductID"].Equals(line["ProductID"]) && (price["PartnerID"] == DBNull.Value || price["PartnerID"].Equals(line["ClientID"]))
                    && (price["ValidFrom"] == DBNull.Value || Convert.ToDateTime(price["ValidFrom"]) <= date)
                    && (price["ValidTo"] == DBNull.Value || Convert.ToDateTime(price["ValidTo"]).AddDays(1) > date))
                    return Convert.ToDecimal(price["Price"]);
            return line["Price"] == DBNull.Value ? 0 : Convert.ToDecimal(line["Price"]);
        }
    }
}
