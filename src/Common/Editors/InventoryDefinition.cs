/*
 * Lists the storages with their product names and lets only the Quantity column be edited, then
 * writes back the changed quantities. With shared storages or no current company, all undeleted
 * storages are listed; otherwise only those of the current company.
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
    /// The inventory of the storages: the counted quantity of each storage of the company, saved.
    /// </summary>
    public class InventoryDefinition : Content
    {
        #region - Private members -

        private DataGridView grdStorages;
        private Button btnSave;

        #endregion

        /// <summary>The inventory window.</summary>
        public InventoryDefinition()
        {
            InitializeComponent();
            LoadStorages();
        }

        /// <summary>The storages and their quantities.</summary>
        internal DataTable Storages
        {
            get { return (DataTable)grdStorages.DataSource; }
        }

        /// <summary>Reads the storages of the current company.</summary>
        internal void LoadStorages()
        {
            // E.g. company ID 3 adds AND CompanyID = 3 to the query; sharing or no current company
            // adds nothing.
            string company = EDLibrary.ShareStoragesBetweenCompanies || BOLibrary.CurrentCompany == null ? string.Empty : " AND CompanyID = " + BOLibrary.CurrentCompany.ID;
            grdStorages.DataSource = Engine.GetDataTable("SELECT ID, RefNo, Name, (SELECT Name FROM Products WHERE Products.ID = Storages.ProductID) AS ProductName, Quantity FROM Storages WHERE RecordDeleted = 0"
                + company + " ORDER BY Name");
        }

        /// <summary>Stores the counted quantities.</summary>
        internal void SaveQuantities()
        {
            // Both calls commit an edit still in progress into its DataRow. Without them, the last
            // typed quantity would not be Modified and would not be written.
            grdStorages.EndEdit();
            BindingContext[Storages].EndCurrentEdit();
            foreach (DataRow row in Storages.Rows)
                if (row.RowState == DataRowState.Modified)
                    Engine.ExecuteNonQuery("UPDATE Storages SET Quantity = " + DBAccess.Quote(row["Quantity"] == DBNull.Value ? null : row["Quantity"]) + " WHERE ID = " + row["ID"]);
            // Marks every row Unchanged so the next save writes only new edits. If an UPDATE
            // throws first, this is skipped and the earlier rows are sent again on the next save.
            Storages.AcceptChanges();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                SaveQuantities();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void grdStorages_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            foreach (DataGridViewColumn column in grdStorages.Columns)
            {
                column.HeaderText = TelreTia.Properties.Resources.ResourceManager.GetString(column.Name) ?? column.Name;
                // Quantity is the only editable column, and ID is hidden from view.
                column.ReadOnly = column.Name != "Quantity";
                column.Visible = column.Name != "ID";
            }
        }

        private void InitializeComponent()
        {
            grdStorages = new DataGridView { Dock = DockStyle.Fill, RowHeadersVisible = false, AllowUserToAddRows = false, AllowUserToDeleteRows = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
            grdStorages.DataBindingComplete += new DataGridViewBindingCompleteEventHandler(grdStorages_DataBindingComplete);
            btnSave = new Button { Dock = DockStyle.Bottom, Height = 28, Text = TelreTia.Properties.Resources.Save };
            btnSave.Click += new EventHandler(btnSave_Click);
            Controls.Add(grdStorages);
            Controls.Add(btnSave);
            ClientSize = new Size(420, 400);
            Name = "InventoryDefinition";
            Text = TabText = TelreTia.Properties.Resources.Inventory;
        }
    }
}
