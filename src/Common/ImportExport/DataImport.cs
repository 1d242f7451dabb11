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

        /// <summary>Adds the rows of the file to the chosen table; columns the table does not have are left out.</summary>
        protected override string Run()
        {
            string table = Tables[cboTable.SelectedIndex];
            string[] lines = File.ReadAllLines(txtFile.Text, Encoding.UTF8);
            char separator = lines[0].Contains(";") ? ';' : lines[0].Contains("\t") ? '\t' : ',';
            string[] names = lines[0].Split(separator);
            HashSet<string> columns = DBAccess.ColumnsOf(table);
            int count = 0;
            for (int i = 1; i < lines.Length; i++)
            {
                if (lines[i].Trim().Length == 0)
                    continue;
                string[] values = lines[i].Split(separator);
                StringBuilder into = new StringBuilder("CompanyID, RecordDeleted");
                StringBuilder data = new StringBuilder(BOLibrary.CurrentCompany.ID + ", 0");
                for (int j = 0; j < names.Length && j < values.Length; j++)
                {
                    string name = names[j].Trim();
                    if (!columns.Contains(name) || name == "ID" || name == "CompanyID" || name == "RecordDeleted")
                        continue;
                    into.Append(", ").Append(name);
                    data.Append(", ").Append(values[j].Trim().Length == 0 ? "NULL" : DBAccess.Quote(values[j].Trim()));
                }
                Engine.ExecuteNonQuery("INSERT INTO " + table + " (" + into + ") VALUES (" + data + ")");
                count++;
            }
            return TelreTia.Properties.Resources.RecordsAffected + ": " + count;
        }
    }
}
