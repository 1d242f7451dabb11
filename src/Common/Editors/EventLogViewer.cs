/*
 * Shows up to 1000 of the newest Events rows that are not marked deleted. The rows are read again
 * whenever the window becomes visible or the Find button is pressed. The filter text limits rows
 * to those whose Description contains it. After binding, headers are taken from resources, ID and
 * ExtraInfo are hidden, and Status numbers show as event-entry type names. Query is virtual, so a
 * subclass can change the SQL while RefreshEvents supplies the criteria.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using TelreTia.Common.BusinessObjects;
using TelreTia.Common.DBEngine;
using TelreTia.Common.UIControls;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// The event log: the rows of Events, newest first, limited to those whose description holds the filter.
    /// </summary>
    public class EventLogViewer : Content
    {
        #region - Private members -

        /// <summary>
        /// Used in the TOP clause. Together with ORDER BY ID DESC it keeps the rows with the 1000
        /// highest IDs.
        /// </summary>
        internal const int MaximumRows = 1000;
        private DataGridView grdEvents;
        private Panel pnlTop;
        private TextBox txtFilter;
        private Button btnRefresh;

        #endregion

        #region - Constructors -

        /// <summary>
        /// The event log window (it hides when closed).
        /// </summary>
        public EventLogViewer()
        {
            InitializeComponent();
        }

        #endregion

        #region - Public properties -

        /// <summary>Only events whose description holds this text are shown.</summary>
        public string Filter
        {
            get { return txtFilter.Text; }
            set { txtFilter.Text = value; }
        }

        #endregion

        #region - Internal properties -

        /// <summary>The events shown.</summary>
        internal DataTable Events
        {
            get { return grdEvents.DataSource as DataTable; }
        }

        #endregion

        #region - Internal methods -

        /// <summary>Reads the events again.</summary>
        internal void RefreshEvents()
        {
            string where = "RecordDeleted = 0";
            if (!string.IsNullOrEmpty(Filter))
                where += " AND Description LIKE " + DBAccess.Quote("%" + Filter + "%");
            grdEvents.DataSource = Engine.GetDataTable(Query(where));
        }

        /// <summary>The query of the rows shown, newest first, for the criteria.</summary>
        internal virtual string Query(string where)
        {
            // The where text is appended as given, so the caller must pass a complete condition
            // such as RecordDeleted = 0.
            return "SELECT TOP " + MaximumRows + " ID, EventDate AS Date, EventType AS Status, Module, Description, UserName, MachineName AS Computer, ExtraInfo FROM Events WHERE "
                + where + " ORDER BY ID DESC";
        }

        #endregion

        #region - Events -

        private void EventLogViewer_VisibleChanged(object sender, EventArgs e)
        {
            // Reads only on becoming visible; hiding the window runs no query.
            if (Visible)
                RefreshEvents();
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            RefreshEvents();
        }

        private void grdEvents_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            foreach (DataGridViewColumn column in grdEvents.Columns)
            {
                // The resource named like the column gives the header, and the column name is used
                // when there is none.
                column.HeaderText = TelreTia.Properties.Resources.ResourceManager.GetString(column.Name) ?? column.Name;
                column.Visible = column.Name != "ID" && column.Name != "ExtraInfo";
            }
        }

        private void grdEvents_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (grdEvents.Columns[e.ColumnIndex].Name == "Status" && e.Value != null && e.Value != DBNull.Value)
            {
                // The stored number is cast to EventLogEntryType; e.g. 1 shows Error, 2 Warning
                // and 4 Information, while an undefined number shows as digits.
                e.Value = ((System.Diagnostics.EventLogEntryType)Convert.ToInt32(e.Value)).ToString();
                e.FormattingApplied = true;
            }
        }

        private void grdEvents_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header cells report row -1, so only data rows open the message, which adds the
            // hidden ExtraInfo to the description.
            if (e.RowIndex >= 0)
            {
                DataRowView row = (DataRowView)grdEvents.Rows[e.RowIndex].DataBoundItem;
                MessageBox.Show(this, Convert.ToString(row["Description"]) + "\r\n\r\n" + Convert.ToString(row["ExtraInfo"]), Text);
            }
        }

        #endregion

        #region - Designer -

        private void InitializeComponent()
        {
            grdEvents = new DataGridView();
            pnlTop = new Panel();
            txtFilter = new TextBox();
            btnRefresh = new Button();
            SuspendLayout();

            txtFilter.Location = new Point(4, 5);
            txtFilter.Size = new Size(200, 20);
            txtFilter.Name = "txtFilter";
            btnRefresh.Location = new Point(208, 3);
            btnRefresh.Size = new Size(75, 23);
            btnRefresh.Text = TelreTia.Properties.Resources.Find;
            btnRefresh.Click += new EventHandler(btnRefresh_Click);
            pnlTop.Dock = DockStyle.Top;
            pnlTop.Height = 30;
            pnlTop.Controls.AddRange(new Control[] { txtFilter, btnRefresh });

            grdEvents.Dock = DockStyle.Fill;
            grdEvents.ReadOnly = true;
            grdEvents.AllowUserToAddRows = false;
            grdEvents.RowHeadersVisible = false;
            grdEvents.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grdEvents.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            grdEvents.CellFormatting += new DataGridViewCellFormattingEventHandler(grdEvents_CellFormatting);
            grdEvents.CellDoubleClick += new DataGridViewCellEventHandler(grdEvents_CellDoubleClick);
            grdEvents.DataBindingComplete += new DataGridViewBindingCompleteEventHandler(grdEvents_DataBindingComplete);

            Controls.Add(grdEvents);
            Controls.Add(pnlTop);
            ClientSize = new Size(600, 250);
            HideOnClose = true;
            Icon = TelreTia.Properties.Resources.note_view;
            Name = "EventLogViewer";
            Text = TabText = TelreTia.Properties.Resources.MenuLog;
            VisibleChanged += new EventHandler(EventLogViewer_VisibleChanged);
            ResumeLayout(false);
        }

        #endregion
    }
}
