using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

using TelreTia.Common.BusinessObjects;
using TelreTia.Common.DBEngine;

namespace TelreTia.Common.ImportExport
{
    /// <summary>
    /// Imports clients, vehicles or products from a file into the current company: the first line names the columns
    /// (RefNo, Name, RegNo, Address, Price ...), each further line is a row; values are separated by ';' (or ',' or tabs).
    /// </summary>
    public class DataImport : TelreTia.Common.Editors.PeriodForm
    {
        private static readonly string[] Tables = { "Partners", "Vehicles", "Products" };
        private ComboBox cboTable = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 100, Name = "cboTable" };
        private TextBox txtFile = new TextBox { Width = 250, Name = "txtFile" };

        /// <summary>The data import.</summary>
        public DataImport()
            : base(TelreTia.Properties.Resources.DataImportMenu, false, false)
        {
            cboTable.Items.AddRange(new object[] { TelreTia.Properties.Resources.MenuClients, TelreTia.Properties.Resources.Vehicles, TelreTia.Properties.Resources.Products });
            cboTable.SelectedIndex = 0;
            pnlFields.Controls.Add(cboTable);
            AddField(TelreTia.Properties.Resources.File, txtFile);
            Button btnBrowse = new Button { Text = "...", Width = 30 };
            btnBrowse.Click += delegate
            {
                using (OpenFileDialog dialog = new OpenFileDialog())
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                        txtFile.Text = dialog.FileName;
            };
            pnlFields.Controls.Add(btnBrowse);
            btnRun.Text = TelreTia.Properties.Resources.Import;
        }

        /// <summary>Adds the rows of the file to the chosen table of the current company.</summary>
        protected override string Run()
        {
            return TelreTia.Properties.Resources.RecordsAffected + ": "
                + ImportFile(Tables[cboTable.SelectedIndex], txtFile.Text, "CompanyID", BOLibrary.CurrentCompany.ID.ToString());
        }

        /// <summary>
        /// Adds the rows of a file (a line of column names, then a line for each row) to a table with the given fixed
        /// columns and values; columns the table does not have are left out. A client, vehicle or product whose key
        /// (RefNo, RegNo for vehicles) the company already has updates that row. Returns the number of rows read.
        /// </summary>
        internal static int ImportFile(string table, string file, string fixedColumns, string fixedValues)
        {
            string[] lines = File.ReadAllLines(file, Encoding.UTF8);
            char separator = lines[0].Contains(";") ? ';' : lines[0].Contains("\t") ? '\t' : ',';
            string[] names = lines[0].Split(separator);
            HashSet<string> columns = DBAccess.ColumnsOf(table);
            int count = 0;
            for (int i = 1; i < lines.Length; i++)
            {
                if (lines[i].Trim().Length == 0)
                    continue;
                string[] values = lines[i].Split(separator);
                StringBuilder into = new StringBuilder(fixedColumns + ", RecordDeleted");
                StringBuilder data = new StringBuilder(fixedValues + ", 0");
                StringBuilder update = new StringBuilder("RecordDeleted = 0");
                string key = table == "Vehicles" ? "RegNo" : "RefNo";
                string keyValue = null;
                for (int j = 0; j < names.Length && j < values.Length; j++)
                {
                    string name = names[j].Trim();
                    if (!columns.Contains(name) || name == "ID" || name == "RecordDeleted" || (", " + fixedColumns + ",").Contains(", " + name + ","))
                        continue;
                    string value = values[j].Trim().Length == 0 ? "NULL" : DBAccess.Quote(values[j].Trim());
                    into.Append(", ").Append(name);
                    data.Append(", ").Append(value);
                    update.Append(", ").Append(name).Append(" = ").Append(value);
                    if (name == key && values[j].Trim().Length > 0)
                        keyValue = value;
                }
                object existing = Array.IndexOf(Tables, table) < 0 || keyValue == null ? null : Engine.ExecuteScalar("SELECT MIN(ID) FROM " + table
                    + " WHERE RecordDeleted = 0 AND " + fixedColumns + " = " + fixedValues + " AND " + key + " = " + keyValue);
                if (existing == null || existing == DBNull.Value)
                    Engine.ExecuteNonQuery("INSERT INTO " + table + " (" + into + ") VALUES (" + data + ")");
                else
                    Engine.ExecuteNonQuery("UPDATE " + table + " SET " + update + " WHERE ID = " + existing);
                count++;
            }
            return count;
        }
    }
}
