/*
 * Shows a SQL text box, an Execute button, a result grid and a status line in a Content window.
 * Execute runs the text through Engine and either binds the returned table and shows its row count
 * or shows the returned value as records affected; any exception clears the grid and shows its
 * message in red.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using TelreTia.Common.DBEngine;
using TelreTia.Common.UIControls;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// Runs SQL on the current database (the menu offers it to administrators only): the rows of a query in a grid,
    /// the records a statement affected, or the server's error.
    /// </summary>
    public class SqlQueryAnalyzer : Content
    {
        #region - Private members -

        private TextBox txtSql;
        private Button btnExecute;
        private DataGridView grdResult;
        private Label lblStatus;

        #endregion

        #region - Constructors -

        /// <summary>The SQL query analyzer.</summary>
        public SqlQueryAnalyzer()
        {
            InitializeComponent();
        }

        #endregion

        #region - Internal methods -

        /// <summary>Runs the SQL of the window and shows its result or error.</summary>
        internal void Execute()
        {
            try
            {
                object result = Engine.ExtecuteSQLReturnResult(txtSql.Text);
                // A result that is not a table binds null, clearing the grid, and its value is
                // shown as records affected.
                DataTable rows = result as DataTable;
                grdResult.DataSource = rows;
                lblStatus.ForeColor = SystemColors.ControlText;
                lblStatus.Text = rows != null ? TelreTia.Properties.Resources.Records + ": " + rows.Rows.Count
                    : TelreTia.Properties.Resources.RecordsAffected + ": " + result;
            }
            catch (Exception ex)
            {
                grdResult.DataSource = null;
                lblStatus.ForeColor = Color.Red;
                lblStatus.Text = ex.Message;
            }
        }

        #endregion

        #region - Designer -

        /// <summary>
        /// KeyPreview lets F5 run Execute wherever the focus is in the window.
        /// </summary>
        private void InitializeComponent()
        {
            txtSql = new TextBox { Dock = DockStyle.Top, Multiline = true, Height = 120, ScrollBars = ScrollBars.Vertical, Font = new Font(FontFamily.GenericMonospace, 10F), Name = "txtSql" };
            btnExecute = new Button { Dock = DockStyle.Top, Height = 25, Text = TelreTia.Properties.Resources.Execute + " (F5)", Name = "btnExecute" };
            btnExecute.Click += delegate { Execute(); };
            grdResult = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, Name = "grdResult" };
            lblStatus = new Label { Dock = DockStyle.Bottom, Height = 40, Name = "lblStatus" };
            Controls.Add(grdResult);
            Controls.Add(btnExecute);
            Controls.Add(txtSql);
            Controls.Add(lblStatus);
            KeyPreview = true;
            KeyDown += delegate (object sender, KeyEventArgs e) { if (e.KeyCode == Keys.F5) Execute(); };
            ClientSize = new Size(700, 450);
            Icon = TelreTia.Properties.Resources.note_view;
            Name = "SqlQueryAnalyzer";
            Text = TabText = TelreTia.Properties.Resources.SqlQueryAnalyzer;
        }

        #endregion
    }
}
