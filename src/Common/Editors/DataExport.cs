using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;

using TelreTia.Common.BusinessObjects;
using TelreTia.Common.DBEngine;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// Exports the weighings of a period, as the department's export query (setting ExportSQL) gives them, to a file
    /// of lines of values separated by ';' under a line of column names.
    /// </summary>
    public class DataExport : PeriodForm
    {
        private TextBox txtFile = new TextBox { Width = 250, Name = "txtFile" };

        /// <summary>The data export.</summary>
        public DataExport()
            : base(TelreTia.Properties.Resources.ExportWeighings, true, false)
        {
            txtFile.Text = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Weighings.csv");
            AddField(TelreTia.Properties.Resources.File, txtFile);
        }

        /// <summary>Writes the period's weighings to the file.</summary>
        protected override string Run()
        {
            string sql = DBAccess.GetAppSetting("ExportSQL", "SELECT * FROM Orders WHERE RecordDeleted = 0", null, BOLibrary.CurrentDepartment).Value;
            DataTable rows = Engine.GetDataTable("SELECT * FROM (" + sql + ") o WHERE o.OrderDate >= " + DBAccess.Quote(From) + " AND o.OrderDate < " + DBAccess.Quote(To));
            StringBuilder text = new StringBuilder();
            foreach (DataColumn column in rows.Columns)
                text.Append(column.Ordinal == 0 ? string.Empty : ";").Append(column.ColumnName);
            text.AppendLine();
            foreach (DataRow row in rows.Rows)
            {
                for (int i = 0; i < rows.Columns.Count; i++)
                    text.Append(i == 0 ? string.Empty : ";").Append(row[i] is IFormattable ? ((IFormattable)row[i]).ToString(null, CultureInfo.InvariantCulture) : CsvValue(Convert.ToString(row[i])));
                text.AppendLine();
            }
            File.WriteAllText(txtFile.Text, text.ToString());
            return TelreTia.Properties.Resources.Records + ": " + rows.Rows.Count + " - " + txtFile.Text;
        }

        /// <summary>
        /// A text as a value of a line of values separated by ';': in double quotes (a quote in it doubled) when it
        /// holds a ';', a quote or a line break, else as it is.
        /// </summary>
        internal static string CsvValue(string value)
        {
            if (string.IsNullOrEmpty(value) || value.IndexOfAny(new[] { ';', '"', '\r', '\n' }) < 0)
                return value;
            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }
    }
}
