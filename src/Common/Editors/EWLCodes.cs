/*
 * Loads EWL.xml from the program folder into the shared BOLibrary.WasteCodesList and shows its
 * first table in a read-only grid. The file is read only while that list is still unset, so later
 * windows reuse the loaded DataSet. Each change in the search box trims the text and re-filters
 * the table's default view.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using TelreTia.Common.BusinessObjects;
using TelreTia.Common.UIControls;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// The EWL waste codes of EWL.xml beside the program, in a list the user can search.
    /// </summary>
    public class EWLCodes : Content
    {
        #region - Private members -

        private TextBox txtFind;
        private DataGridView grdCodes;
        /// <summary>
        /// This is the first table's DefaultView, which is shared with anything else using that
        /// view, so a filter set here shows there too. It stays null when EWL.xml is absent or
        /// holds no table, and Find then does nothing.
        /// </summary>
        private DataView m_Codes;

        #endregion

        /// <summary>The EWL codes list.</summary>
        public EWLCodes()
        {
            InitializeComponent();
            if (BOLibrary.WasteCodesList == null && File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EWL.xml")))
            {
                BOLibrary.WasteCodesList = new DataSet();
                BOLibrary.WasteCodesList.ReadXml(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EWL.xml"));
            }
            if (BOLibrary.WasteCodesList != null && BOLibrary.WasteCodesList.Tables.Count > 0)
            {
                m_Codes = BOLibrary.WasteCodesList.Tables[0].DefaultView;
                grdCodes.DataSource = m_Codes;
            }
        }

        /// <summary>The codes shown.</summary>
        internal DataView Codes
        {
            get { return m_Codes; }
        }

        /// <summary>Shows the codes any of whose texts hold a text.</summary>
        internal void Find(string text)
        {
            if (m_Codes == null)
                return;
            // Quotes are doubled for the filter literal, and [, % and * are wrapped in brackets so
            // they match as plain characters; e.g. 5%* becomes 5[%][*].
            string escaped = text.Replace("'", "''").Replace("[", "[[]").Replace("%", "[%]").Replace("*", "[*]");
            string filter = string.Empty;
            foreach (DataColumn column in m_Codes.Table.Columns)
                if (column.DataType == typeof(string))
                    filter += (filter.Length > 0 ? " OR " : string.Empty) + "[" + column.ColumnName + "] LIKE '%" + escaped + "%'";
            // An empty text clears the filter and shows every row. A table with no string columns
            // yields an empty filter, which also shows all rows.
            m_Codes.RowFilter = text.Length == 0 ? string.Empty : filter;
        }

        private void txtFind_TextChanged(object sender, EventArgs e)
        {
            Find(txtFind.Text.Trim());
        }

        private void InitializeComponent()
        {
            txtFind = new TextBox { Dock = DockStyle.Top, Name = "txtFind" };
            txtFind.TextChanged += new EventHandler(txtFind_TextChanged);
            grdCodes = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, RowHeadersVisible = false, AllowUserToAddRows = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
            Controls.Add(grdCodes);
            Controls.Add(txtFind);
            ClientSize = new Size(420, 500);
            Icon = TelreTia.Properties.Resources.note_view;
            Name = "EWLCodes";
            Text = TabText = TelreTia.Properties.Resources.EWLCodes;
        }
    }
}
