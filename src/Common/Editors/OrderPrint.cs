using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

using TelreTia.Common.BusinessObjects;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// The ticket of an order from a text template whose {Field} placeholders take the order's values: printed on a
    /// printer or given as text for the preview.
    /// </summary>
    public class OrderPrint
    {
        private readonly Order m_Order;

        /// <summary>The ticket of an order.</summary>
        public OrderPrint(Order order)
        {
            m_Order = order;
        }

        /// <summary>Prints the ticket from a template on a printer.</summary>
        public void PrintOrder(string templateFile, string printerName)
        {
            TicketPrinter.Print(PrintPreviewOrder(templateFile, printerName), printerName, 1);
        }

        /// <summary>The text of the ticket from a template; a missing template gives the receipt settings message.</summary>
        public string PrintPreviewOrder(string templateFile, string printerName)
        {
            string path = TemplatePath(templateFile);
            if (path == null)
                throw new InvalidOperationException(TelreTia.Properties.Resources.PleaseCheckReceiptSettings);
            return Fill(File.ReadAllText(path), m_Order);
        }

        /// <summary>A template whose {Field} placeholders take the order's values.</summary>
        internal static string Fill(string template, Order order)
        {
            StringBuilder text = new StringBuilder(template);
            foreach (KeyValuePair<string, object> field in Fields(order))
                text.Replace("{" + field.Key + "}", Convert.ToString(field.Value, CultureInfo.CurrentCulture));
            return text.ToString();
        }

        /// <summary>A template file (a path relative to the program's folder allowed), or null when it does not exist.</summary>
        internal static string TemplatePath(string templateFile)
        {
            if (string.IsNullOrEmpty(templateFile))
                return null;
            string path = Path.IsPathRooted(templateFile) ? templateFile : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, templateFile);
            return File.Exists(path) ? path : null;
        }

        /// <summary>The values of an order that tickets show, by field name; weights in the current unit.</summary>
        internal static Dictionary<string, object> Fields(Order order)
        {
            Unit unit = BOLibrary.CurrentMU;
            decimal factor = unit == null ? 1 : unit.BaseFactor;
            string format = "N" + EDLibrary.DefaultUnitDecimals;
            OrderLine line = order.Lines.Count > 0 ? order.Lines[0] : new OrderLine();
            Func<decimal?, string> weight = grams => grams.HasValue ? (grams.Value / factor).ToString(format, CultureInfo.CurrentCulture) : string.Empty;
            StringBuilder lines = new StringBuilder();
            foreach (OrderLine each in order.Lines)
                lines.AppendLine(each.Product + "  " + weight(each.FirstWeight) + "  " + weight(each.SecondWeight) + "  " + weight(each.IsWeighed ? (decimal?)each.Net : null));

            return new Dictionary<string, object>
            {
                { "CompanyName", order.Department.Company.Name },
                { "DepartmentName", order.Department.Name },
                { "OrderNo", order.DepRunningNo },
                { "Date", order.OrderDate.ToString(string.IsNullOrEmpty(EDLibrary.CustomDateFormat) ? "g" : EDLibrary.CustomDateFormat, CultureInfo.CurrentCulture) },
                { "Vehicle", order.VehicleRegNo },
                { "Client", order.Client.ToString() },
                { "Product", line.Product.ToString() },
                { "FirstWeight", weight(line.FirstWeight) },
                { "SecondWeight", weight(line.SecondWeight) },
                { "Net", weight(order.Lines.Count > 0 ? (decimal?)order.Net : null) },
                { "Unit", unit == null ? "g" : unit.ToString() },
                { "Lines", lines.ToString() },
                { "Notes", order.Notes },
                { "User", order.User.Name }
            };
        }
    }
}
