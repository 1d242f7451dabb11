/*
 * Builds a modal dialog that edits one row of a named table. Fields come from the table's columns,
 * and lists of departments or permissions are added for the Users and Profiles tables. The
 * constructor loads the row into a PersistentObject, reads the column types from an empty query
 * and adds one labelled control per column that is not hidden. SaveObject copies the controls back
 * into the object, turning each value into its column's type, and writes it. It then rewrites the
 * user's department rows or the profile's permission rows in ProfilePermissions. The OK button
 * closes the form only when SaveObject succeeds.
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
    /// Edits a row of a master-data table: a labelled field per column (lists for the columns that refer to other
    /// tables), the departments of a user and the permissions of a profile. A required field left empty is refused.
    /// </summary>
    internal class ObjectEditor : Form
    {
        #region - Private members -

        /// <summary>
        /// Columns that never get a field: SaveObject sets CompanyID itself, and the rest are left
        /// as the row holds them.
        /// </summary>
        private static readonly string[] m_Hidden = { "ID", "RecordDeleted", "RecordCreated", "CompanyID", "DepartmentID", "UISettings" };
        private readonly PersistentObject m_Object;
        private readonly PersistentObject m_Parent;
        /// <summary>
        /// Column name to its input control; every column shown has exactly one entry, and
        /// SaveObject walks these keys.
        /// </summary>
        private readonly Dictionary<string, Control> m_Fields = new Dictionary<string, Control>();
        private readonly DataTable m_Schema;
        private TableLayoutPanel pnlFields;
        private CheckedListBox lstDepartments;
        private DataGridView grdPermissions;
        private Button btnOK;
        private Button btnCancel;

        #endregion

        #region - Constructors -

        /// <summary>
        /// An editor of a row of a table (0: a new row of the parent company or department).
        /// </summary>
        internal ObjectEditor(string table, int id, PersistentObject parent, string title)
        {
            m_Parent = parent;
            m_Object = GenericCollection.Create(table);
            if (id != 0)
                m_Object.Read(id);
            // WHERE 1 = 0 returns no rows, only the columns and their types, which AddField and
            // ValueOf use to choose controls and convert values.
            m_Schema = Engine.GetDataTable("SELECT * FROM " + table + " WHERE 1 = 0");
            // Has to run before AddField, AddDepartments and AddPermissions, because they add
            // their controls to pnlFields, which is created here.
            InitializeComponent();
            Text = title;
            foreach (DataColumn column in m_Schema.Columns)
                if (Array.IndexOf(m_Hidden, column.ColumnName) < 0)
                    AddField(column);
            if (table == "Users")
                AddDepartments();
            if (table == "Profiles")
                AddPermissions();
            Size preferred = pnlFields.PreferredSize;
            // Width is at least 360; the extra 40 in height makes room for the 34-high button
            // panel docked at the bottom.
            ClientSize = new Size(Math.Max(360, preferred.Width), preferred.Height + 40);
        }

        #endregion

        #region - Internal properties -

        /// <summary>The row edited.</summary>
        internal PersistentObject EditedObject
        {
            get { return m_Object; }
        }

        /// <summary>When set, the row is shown but cannot be saved (a list the user may only read).</summary>
        internal bool ReadOnly
        {
            // Tied to the OK button, so a read-only editor has no way to reach SaveObject through
            // btnOK_Click.
            get { return !btnOK.Enabled; }
            set { btnOK.Enabled = !value; }
        }

        /// <summary>The field of a column.</summary>
        internal Control Field(string column)
        {
            // Uses the dictionary indexer, so a hidden or unknown column throws
            // KeyNotFoundException.
            return m_Fields[column];
        }

        #endregion

        #region - Internal methods -

        /// <summary>
        /// Stores the row; false (after telling the user) when a required field is empty.
        /// </summary>
        internal bool SaveObject()
        {
            // RegNo takes precedence over Name; when neither column has a field, no field is
            // checked.
            string required = m_Fields.ContainsKey("RegNo") ? "RegNo" : "Name";
            Control field;
            if (m_Fields.TryGetValue(required, out field) && field.Text.Trim().Length == 0)
            {
                MessageBox.Show(this, TelreTia.Properties.Resources.FieldRequired.Replace("%1", LabelOf(required)), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                field.Focus();
                return false;
            }
            // The stored password is kept so it is hashed again only when the text typed differs
            // from it; an unchanged stored value is written back as it is.
            object password = m_Fields.ContainsKey("Password") ? m_Object["Password"] : null;
            foreach (KeyValuePair<string, Control> each in m_Fields)
                m_Object[each.Key] = ValueOf(m_Schema.Columns[each.Key].DataType, each.Value);
            if (m_Fields.ContainsKey("Password") && !Equals(m_Object["Password"], password))
                m_Object["Password"] = new TelreTia.Common.Cryptography.Encryptor().HashPassword(Convert.ToString(m_Object["Password"]));
            // Tara is typed in the current unit and stored in grams: with a factor of 1000, a
            // typed 2.5 is stored as 2500.
            if (m_Fields.ContainsKey("Tara") && m_Object["Tara"] != null)
                m_Object["Tara"] = Convert.ToDecimal(m_Object["Tara"]) * WeightFactor;
            // Only a new row gets a company: a Department parent gives its company's ID, and any
            // other parent gives its own ID.
            if (m_Object.IsNew && m_Schema.Columns.Contains("CompanyID") && m_Parent != null)
                m_Object["CompanyID"] = m_Parent is Department ? ((Department)m_Parent).Company.ID : m_Parent.ID;
            // The row is written before the department and permission rows, because those rows are
            // keyed by m_Object.ID.
            m_Object.Write();
            if (lstDepartments != null)
                SaveDepartments();
            if (grdPermissions != null)
                SavePermissions();
            return true;
        }

        #endregion

        #region - Private methods -

        /// <summary>The grams in one weighing unit: weights are typed and shown in that unit and stored in grams.</summary>
        private static decimal WeightFactor
        {
            // With no current unit the factor is 1, so weights are typed and stored in grams.
            get { return BOLibrary.CurrentMU == null ? 1 : BOLibrary.CurrentMU.BaseFactor; }
        }

        private static string LabelOf(string column)
        {
            // Falls back to the column name itself when the resources have no string of that name.
            return TelreTia.Properties.Resources.ResourceManager.GetString(column) ?? column;
        }

        private void AddField(DataColumn column)
        {
            Control field;
            object value = m_Object[column.ColumnName];
            Type type = column.DataType;
            // An int column ending in ID gets a list of the rows of the table it names, e.g.
            // ProductID lists the non-deleted Products.
            if (column.ColumnName.EndsWith("ID") && type == typeof(int))
            {
                ComboBox list = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 220 };
                // The empty first item lets the user choose no row; ValueOf turns it into null.
                list.Items.Add(string.Empty);
                GenericCollection rows = new GenericCollection(column.ColumnName.Substring(0, column.ColumnName.Length - 2) + "s");
                rows.Criteria = "RecordDeleted = 0";
                rows.ReadCollection();
                foreach (PersistentObject row in rows)
                {
                    list.Items.Add(row);
                    // The stored ID selects its row; if no listed row matches, nothing is
                    // selected.
                    if (value != null && row.ID == Convert.ToInt32(value))
                        list.SelectedItem = row;
                }
                field = list;
            }
            else if (type == typeof(bool))
                field = new CheckBox { Checked = value != null && Convert.ToBoolean(value), AutoSize = true };
            else if (type == typeof(DateTime))
                field = new DateTimePicker { Value = value == null ? DateTime.Today : Convert.ToDateTime(value), Width = 220 };
            else
            {
                if (column.ColumnName == "Tara" && value != null)
                    value = (Convert.ToDecimal(value) / WeightFactor).ToString("G29", CultureInfo.CurrentCulture);
                field = new TextBox { Width = 220, Text = Convert.ToString(value, CultureInfo.CurrentCulture) };
                if (column.ColumnName == "Password")
                    ((TextBox)field).PasswordChar = '*';
            }
            field.Name = column.ColumnName;
            m_Fields[column.ColumnName] = field;
            // The panel has two columns, so adding the label and then the field puts each pair on
            // its own row.
            pnlFields.Controls.Add(new Label { Text = LabelOf(column.ColumnName), AutoSize = true, Anchor = AnchorStyles.Left });
            pnlFields.Controls.Add(field);
        }

        private static object ValueOf(Type type, Control field)
        {
            if (field is ComboBox)
                return ((ComboBox)field).SelectedItem is PersistentObject ? (object)((PersistentObject)((ComboBox)field).SelectedItem).ID : null;
            if (field is CheckBox)
                return ((CheckBox)field).Checked;
            if (field is DateTimePicker)
                return ((DateTimePicker)field).Value;
            string text = field.Text.Trim();
            // String columns keep the trimmed text, so an empty box stores an empty string, not
            // null.
            if (type == typeof(string))
                return text;
            if (text.Length == 0)
                return null;
            // Numbers are parsed as a decimal in the current culture and then converted to the
            // column type; text that does not parse throws, and btnOK_Click reports it.
            return Convert.ChangeType(decimal.Parse(text, NumberStyles.Number, CultureInfo.CurrentCulture), type, CultureInfo.InvariantCulture);
        }

        private void AddDepartments()
        {
            lstDepartments = new CheckedListBox { Width = 220, Height = 90, Name = "lstDepartments", CheckOnClick = true };
            GenericCollection departments = new GenericCollection("Departments");
            departments.Criteria = "RecordDeleted = 0";
            departments.ReadCollection();
            // A department is checked when the saved user has a non-deleted ProfilePermissions row
            // for it; a new user starts with none checked.
            foreach (Department department in departments)
                lstDepartments.Items.Add(department, !m_Object.IsNew && Engine.Exists("ProfilePermissions",
                    "UserID = " + m_Object.ID + " AND DepartmentID = " + department.ID + " AND RecordDeleted = 0"));
            pnlFields.Controls.Add(new Label { Text = TelreTia.Properties.Resources.Department, AutoSize = true, Anchor = AnchorStyles.Left });
            pnlFields.Controls.Add(lstDepartments);
        }

        private void SaveDepartments()
        {
            // Every ProfilePermissions row of the user is removed first, so the checked items
            // become the whole set.
            Engine.ExecuteNonQuery("DELETE FROM ProfilePermissions WHERE UserID = " + m_Object.ID);
            foreach (Department department in lstDepartments.CheckedItems)
                Engine.ExecuteNonQuery("INSERT INTO ProfilePermissions (ProfileID, UserID, DepartmentID, RecordDeleted) VALUES ("
                    + DBAccess.Quote(m_Object["ProfileID"]) + ", " + m_Object.ID + ", " + department.ID + ", 0)");
        }

        private void AddPermissions()
        {
            grdPermissions = new DataGridView { Width = 330, Height = 220, Name = "grdPermissions", RowHeadersVisible = false, AllowUserToAddRows = false };
            grdPermissions.Columns.Add(new DataGridViewTextBoxColumn { Name = "Editor", HeaderText = LabelOf("Editor"), ReadOnly = true, Width = 170 });
            DataGridViewComboBoxColumn permission = new DataGridViewComboBoxColumn { Name = "Permission", HeaderText = LabelOf("Permission"), Width = 140 };
            foreach (Permissions value in new[] { Permissions.Nothing, Permissions.ReadOnly, Permissions.Modify, Permissions.FullControl })
                permission.Items.Add(value.ToString());
            grdPermissions.Columns.Add(permission);
            List<Editors> editors = new List<Editors>();
            foreach (Editors editor in Enum.GetValues(typeof(Editors)))
                if (Selector.PermissionEditor(editor) == editor && !editors.Contains(editor) && (editor <= Editors.EditParameters || SelectorDefinition.Of(editor) != null))
                    editors.Add(editor);
            foreach (Editors editor in editors)
            {
                // A new profile has nothing granted; otherwise the highest non-deleted permission
                // held for this editor is shown.
                object granted = m_Object.IsNew ? null : Engine.ExecuteScalar("SELECT MAX(Permission) FROM ProfilePermissions WHERE ProfileID = " + m_Object.ID
                    + " AND Editor = " + (int)editor + " AND RecordDeleted = 0");
                int row = grdPermissions.Rows.Add(editor.ToString(), ((Permissions)(granted == null ? 0 : Convert.ToInt32(granted))).ToString());
                // The row's editor is kept in Tag, because the first cell holds only its name and
                // SavePermissions needs the enum value.
                grdPermissions.Rows[row].Tag = editor;
            }
            pnlFields.Controls.Add(new Label { Text = TelreTia.Properties.Resources.MenuSecurity, AutoSize = true, Anchor = AnchorStyles.Left });
            pnlFields.Controls.Add(grdPermissions);
        }

        private void SavePermissions()
        {
            // Only rows with an Editor are removed, which leaves the users' department rows of
            // this profile in place.
            Engine.ExecuteNonQuery("DELETE FROM ProfilePermissions WHERE ProfileID = " + m_Object.ID + " AND Editor IS NOT NULL");
            foreach (DataGridViewRow row in grdPermissions.Rows)
            {
                Permissions permission = (Permissions)Enum.Parse(typeof(Permissions), Convert.ToString(row.Cells["Permission"].Value));
                // Nothing gets no row at all, so an editor left at Nothing has no permission row.
                if (permission != Permissions.Nothing)
                    Engine.ExecuteNonQuery("INSERT INTO ProfilePermissions (ProfileID, Editor, Permission, RecordDeleted) VALUES ("
                        + m_Object.ID + ", " + (int)(Editors)row.Tag + ", " + (int)permission + ", 0)");
            }
        }

        #endregion

        #region - Events -

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // On a refused required field, the dialog stays open and SaveObject has already
                // moved focus to that field.
                if (!SaveObject())
                    return;
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                // Errors from saving or from parsing a value are shown, and the dialog stays open
                // for another attempt.
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region - Designer -

        /// <summary>
        /// Cancel closes through its DialogResult without saving; the right-to-left flow puts
        /// Cancel at the far right and OK beside it.
        /// </summary>
        private void InitializeComponent()
        {
            pnlFields = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Dock = DockStyle.Top, Padding = new Padding(8) };
            btnOK = new Button { Size = new Size(75, 23), Text = TelreTia.Properties.Resources.OK, Anchor = AnchorStyles.Right };
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel = new Button { Size = new Size(75, 23), Text = TelreTia.Properties.Resources.Cancel, DialogResult = DialogResult.Cancel };
            FlowLayoutPanel pnlButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            pnlButtons.Controls.AddRange(new Control[] { btnCancel, btnOK });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            Controls.Add(pnlFields);
            Controls.Add(pnlButtons);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            Name = "ObjectEditor";
            StartPosition = FormStartPosition.CenterParent;
        }

        #endregion
    }
}
