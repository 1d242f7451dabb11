/*
 * Shows the rows of one table in a read-only grid and lets the user find, add, open and mark them
 * deleted. The constructor looks up the table's SelectorDefinition from the editor value, builds
 * the controls, enables the commands the user's permission allows and, when asked, fills the grid
 * at once. RefreshFindObjects builds a WHERE clause from the deleted flag, the parent company or
 * department, the current department and the find text, then binds the resulting DataTable. The
 * grid's binding and formatting handlers then rename and hide columns and turn status and weight
 * numbers into text. New and Open pass the control and a row ID (0 for a new row) to
 * Selector.OpenObject, while Delete sets the row's RecordDeleted flag and reads the list again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using TelreTia.Common.BusinessObjects;
using TelreTia.Common.DBEngine;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// A list of the rows of a table (limited to the parent company or department and to rows not deleted), with a
    /// find box and the New, Open and Delete commands that the user's permission allows.
    /// </summary>
    public class SelectorControl : UserControl
    {
        #region - Private members -

        /// <summary>
        /// The editor value passed in; UpdateSecurity reads the permission of this value, not of
        /// the definition's first value.
        /// </summary>
        private readonly Editors m_ObjectType;
        /// <summary>
        /// Several editor values share one definition, so controls built from different values can
        /// list the same table.
        /// </summary>
        private readonly SelectorDefinition m_Definition;
        /// <summary>
        /// Read on each refresh, so a new parent takes effect only at the next RefreshFindObjects.
        /// </summary>
        private PersistentObject m_ParentObject;
        private Panel pnlTop;
        private TextBox txtFind;
        private Button btnFind;
        private Button btnNew;
        private Button btnOpen;
        private Button btnDelete;
        private DataGridView grdObjects;

        #endregion

        #region - Constructors -

        /// <summary>
        /// A list of an editor's table limited to a parent object; the rows are read at once when findIfNoOpened is set.
        /// </summary>
        public SelectorControl(Editors objectType, PersistentObject parentObject, bool findIfNoOpened)
        {
            m_ObjectType = objectType;
            m_Definition = SelectorDefinition.Of(objectType);
            m_ParentObject = parentObject;
            // The controls must exist before UpdateSecurity and RefreshFindObjects touch the
            // buttons and the grid.
            InitializeComponent();
            // Runs before a caller can set ReadOnlyList, so a caller that sets it must call
            // UpdateSecurity again for CanChange and the buttons to follow.
            UpdateSecurity();
            if (findIfNoOpened)
                RefreshFindObjects();
        }

        #endregion

        #region - Public properties -

        /// <summary>The kind of list (the first editor value of its table: Orders for every weighings list).</summary>
        public Editors ObjectType
        {
            // Can differ from the value given to the constructor: a control built with
            // Editors.WeighingsList reports Editors.Orders.
            get { return m_Definition.EditorValues[0]; }
        }

        /// <summary>The company or department the list is limited to.</summary>
        public PersistentObject ParentObject
        {
            get { return m_ParentObject; }
            set { m_ParentObject = value; }
        }

        #endregion

        #region - Internal properties -

        /// <summary>The table the list shows.</summary>
        internal string TableName
        {
            get { return m_Definition.Table; }
        }

        /// <summary>The rows shown.</summary>
        internal DataTable Rows
        {
            // Null until RefreshFindObjects has bound a table.
            get { return grdObjects.DataSource as DataTable; }
        }

        /// <summary>The ID of the selected row (0: none).</summary>
        internal int SelectedID
        {
            get
            {
                // No current row, or a row not bound to a DataRowView, gives 0, which Open and
                // Delete treat as no selection.
                if (grdObjects.CurrentRow == null || !(grdObjects.CurrentRow.DataBoundItem is DataRowView))
                    return 0;
                // ID is still in the row view although the binding handler hides its column.
                return Convert.ToInt32(((DataRowView)grdObjects.CurrentRow.DataBoundItem)["ID"]);
            }
        }

        /// <summary>When set, rows cannot be added or deleted from the list.</summary>
        internal bool ReadOnlyList { get; set; }

        /// <summary>True when the user may add, change and delete the rows of the list.</summary>
        internal bool CanChange { get; private set; }

        /// <summary>The text to find.</summary>
        internal string FindText
        {
            get { return txtFind.Text; }
            set { txtFind.Text = value; }
        }

        #endregion

        #region - Public methods -

        /// <summary>
        /// Reads the rows again: the parent's rows not deleted, whose text columns contain the find text.
        /// </summary>
        public void RefreshFindObjects()
        {
            // Every list leaves out rows whose RecordDeleted flag is set, the flag Delete sets.
            List<string> criteria = new List<string> { "RecordDeleted = 0" };
            // A saved company limits only tables defined with a Company parent; Units, defined
            // with None, ignores it, and a new company adds no limit.
            if (m_ParentObject is Company && !m_ParentObject.IsNew && m_Definition.Parent == SelectorDefinition.ParentKinds.Company)
                criteria.Add("CompanyID = " + m_ParentObject.ID);
            // A saved department limits the table to its DepartmentID whatever the definition's
            // parent kind.
            if (m_ParentObject is Department && !m_ParentObject.IsNew)
                criteria.Add("DepartmentID = " + m_ParentObject.ID);
            // Orders and ExternalOrders follow the current department unless the parent is a
            // department, saved or new, so with a new department parent no department condition is
            // added.
            if (m_Definition.ByDepartment && BOLibrary.CurrentDepartment != null && !(m_ParentObject is Department))
                criteria.Add("DepartmentID = " + BOLibrary.CurrentDepartment.ID);

            // Surrounding spaces are ignored, and an empty text adds no find condition.
            string find = txtFind.Text.Trim();
            if (find.Length > 0)
            {
                List<string> any = new List<string>();
                // Only columns of the table in the fixed list are searched, each with LIKE around
                // the text; PartnerID is matched through the partner's name by a subquery.
                foreach (string column in DBAccess.ColumnsOf(m_Definition.Table))
                    if (Array.IndexOf(new[] { "Name", "RegNo", "RefNo", "DepRunningNo", "VehicleRegNo", "ClientName", "City", "Email", "FullName" }, column) >= 0)
                        any.Add(column + " LIKE " + DBAccess.Quote("%" + find + "%"));
                    else if (column == "PartnerID")
                        any.Add("PartnerID IN (SELECT ID FROM Partners WHERE Name LIKE " + DBAccess.Quote("%" + find + "%") + ")");
                // A table with none of these columns ignores the find text instead of producing an
                // empty OR group.
                if (any.Count > 0)
                    criteria.Add("(" + string.Join(" OR ", any.ToArray()) + ")");
            }

            // The conditions are joined with AND: saved company 5 on Products with no find text
            // gives WHERE RecordDeleted = 0 AND CompanyID = 5 ORDER BY Name.
            DataTable rows = Engine.GetDataTable("SELECT " + m_Definition.Columns + " FROM " + m_Definition.Table
                + " WHERE " + string.Join(" AND ", criteria.ToArray()) + " ORDER BY " + m_Definition.OrderBy);
            // Binding raises DataBindingComplete, which sets the headers and hides ID.
            grdObjects.DataSource = rows;
        }

        /// <summary>Selects the first row and puts the focus on the list.</summary>
        public void SetFocusOnTop()
        {
            // Uses the second column when there is one, since the first column of every definition
            // is ID, which is hidden.
            if (grdObjects.Rows.Count > 0)
                grdObjects.CurrentCell = grdObjects.Rows[0].Cells[grdObjects.Columns.Count > 1 ? 1 : 0];
            grdObjects.Focus();
        }

        /// <summary>
        /// Enables the commands the user's permission allows: Nothing allows none, ReadOnly only finding and opening.
        /// </summary>
        public void UpdateSecurity()
        {
            // The permission comes from the editor value given to the constructor, not from the
            // definition's Permission field.
            Permissions permission = EDLibrary.GetPermission(m_ObjectType);
            bool canChange = permission == Permissions.Modify || permission == Permissions.FullControl;
            // Changing also needs a list not marked read-only and, for Orders only, a license not
            // on hold.
            CanChange = canChange && !ReadOnlyList && !(m_Definition.Table == "Orders" && EDLibrary.LicenseOnHold);
            btnNew.Enabled = btnDelete.Enabled = CanChange;
            // Add is hidden for ExternalOrders whatever the permission.
            btnNew.Visible = m_Definition.Table != "ExternalOrders";
            // Any permission but Nothing allows finding and opening, so a ReadOnly user can view
            // rows but gets no New or Delete.
            btnOpen.Enabled = btnFind.Enabled = txtFind.Enabled = permission != Permissions.Nothing;
        }

        #endregion

        #region - Events -

        private void txtFind_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                RefreshFindObjects();
                // SuppressKeyPress keeps the Enter key from being passed on to the text box.
                e.Handled = e.SuppressKeyPress = true;
            }
        }

        private void btnFind_Click(object sender, EventArgs e)
        {
            RefreshFindObjects();
        }

        private void btnNew_Click(object sender, EventArgs e)
        {
            // ID 0 asks Selector.OpenObject for a new object.
            Selector.OpenObject(this, 0);
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            if (SelectedID != 0)
                Selector.OpenObject(this, SelectedID);
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            int id = SelectedID;
            // Stops when nothing is selected or the answer is anything but Yes.
            if (id == 0 || MessageBox.Show(this, TelreTia.Properties.Resources.Delete + "?", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            // The row is read, flagged and written back, so it stays in the table but leaves every
            // list.
            PersistentObject row = GenericCollection.Create(m_Definition.Table);
            row.Read(id);
            row["RecordDeleted"] = true;
            row.Write();
            RefreshFindObjects();
        }

        private void grdObjects_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header double clicks (RowIndex -1) are ignored, and a double click opens only while
            // Open is enabled.
            if (e.RowIndex >= 0 && btnOpen.Enabled)
                btnOpen_Click(sender, e);
        }

        private void grdObjects_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            foreach (DataGridViewColumn column in grdObjects.Columns)
            {
                // The header is the resource named after the column, or the column name itself
                // when there is none.
                column.HeaderText = TelreTia.Properties.Resources.ResourceManager.GetString(column.Name) ?? column.Name;
                column.Visible = column.Name != "ID";
            }
        }

        private void grdObjects_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Nulls are left for the grid to show as empty.
            if (e.Value == null || e.Value == DBNull.Value)
                return;
            string column = grdObjects.Columns[e.ColumnIndex].Name;
            // Status holds an OrderStatuses number in Orders and a ProcessStates number elsewhere,
            // such as ExternalOrders' Processed column aliased Status.
            if (column == "Status" && m_Definition.Table == "Orders")
                e.Value = ((OrderStatuses)Convert.ToInt32(e.Value)).ToString();
            else if (column == "Status")
                e.Value = ((ProcessStates)Convert.ToInt32(e.Value)).ToString();
            else if (column == "Net" || column == "Tara")
            {
                // Weights are divided by the current unit's BaseFactor and labelled with it, or
                // shown unchanged in g without a unit; 12500 with factor 1000 and 2 decimals shows
                // 12.50 in an English culture.
                decimal factor = BOLibrary.CurrentMU == null ? 1 : BOLibrary.CurrentMU.BaseFactor;
                e.Value = (Convert.ToDecimal(e.Value) / factor).ToString("N" + EDLibrary.DefaultUnitDecimals, CultureInfo.CurrentCulture)
                    + " " + (BOLibrary.CurrentMU == null ? "g" : BOLibrary.CurrentMU.ToString());
            }
            else
                return;
            // Only converted values are marked formatted; other columns returned early and keep
            // the grid's own formatting.
            e.FormattingApplied = true;
        }

        #endregion

        #region - Designer -

        /// <summary>
        /// The fill-docked grid is added before the top-docked panel so the panel keeps its 30
        /// pixels and the grid takes the rest.
        /// </summary>
        private void InitializeComponent()
        {
            pnlTop = new Panel();
            txtFind = new TextBox();
            btnFind = new Button();
            btnNew = new Button();
            btnOpen = new Button();
            btnDelete = new Button();
            grdObjects = new DataGridView();
            SuspendLayout();

            txtFind.Location = new Point(4, 5);
            txtFind.Size = new Size(150, 20);
            txtFind.Name = "txtFind";
            txtFind.KeyDown += new KeyEventHandler(txtFind_KeyDown);
            btnFind.Location = new Point(158, 3);
            btnFind.Size = new Size(60, 23);
            btnFind.Text = TelreTia.Properties.Resources.Find;
            btnFind.Click += new EventHandler(btnFind_Click);
            btnNew.Location = new Point(222, 3);
            btnNew.Size = new Size(60, 23);
            btnNew.Text = TelreTia.Properties.Resources.Add;
            btnNew.Click += new EventHandler(btnNew_Click);
            btnOpen.Location = new Point(286, 3);
            btnOpen.Size = new Size(60, 23);
            btnOpen.Text = TelreTia.Properties.Resources.Modify;
            btnOpen.Click += new EventHandler(btnOpen_Click);
            btnDelete.Location = new Point(350, 3);
            btnDelete.Size = new Size(60, 23);
            btnDelete.Text = TelreTia.Properties.Resources.Delete;
            btnDelete.Click += new EventHandler(btnDelete_Click);
            pnlTop.Dock = DockStyle.Top;
            pnlTop.Height = 30;
            pnlTop.Controls.AddRange(new Control[] { txtFind, btnFind, btnNew, btnOpen, btnDelete });

            grdObjects.Dock = DockStyle.Fill;
            grdObjects.Name = "grdObjects";
            grdObjects.ReadOnly = true;
            grdObjects.AllowUserToAddRows = false;
            grdObjects.AllowUserToDeleteRows = false;
            grdObjects.RowHeadersVisible = false;
            grdObjects.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grdObjects.MultiSelect = false;
            grdObjects.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            grdObjects.CellDoubleClick += new DataGridViewCellEventHandler(grdObjects_CellDoubleClick);
            grdObjects.CellFormatting += new DataGridViewCellFormattingEventHandler(grdObjects_CellFormatting);
            grdObjects.DataBindingComplete += new DataGridViewBindingCompleteEventHandler(grdObjects_DataBindingComplete);

            Controls.Add(grdObjects);
            Controls.Add(pnlTop);
            Name = "SelectorControl";
            Size = new Size(420, 400);
            ResumeLayout(false);
        }

        #endregion
    }
}
