/*
 * A dialog edits one SQL Server connection string: a SqlConnectionStringBuilder is loaded into the
 * controls, and every edit copies the controls back into it and marks the title with an asterisk.
 * The database combo box is filled on demand from the server and emptied whenever server or
 * credential fields change. On OK the dialog tests the credentials against master and checks for
 * an AppSettings table. It may create the database from a structure file. It then saves the
 * encrypted string either to local settings or through a web service, chosen by whether _mc is
 * set.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace TelreTia
{
    public class ConnectionStringEditor : Form
    {
        /// <summary>
        /// Saved settings being edited; they are the base that ControlToObject and Reset rebuild
        /// from, and the Name typed on the form is written back into them on every edit.
        /// </summary>
        private System.Configuration.ConnectionStringSettings _connectionStringSettings;
        /// <summary>
        /// Working builder holding the current edited values; IsValid, LoadCombo and the OK handler
        /// all read their connection string from it.
        /// </summary>
        private SqlConnectionStringBuilder _csb;

        /// <summary>
        /// When null, OK saves the result to local application settings; otherwise it sends it to
        /// the web service at this object's WebServiceURL.
        /// </summary>
        internal ManageConnections _mc;

        private TabControl tabEdit;
        private TabPage tpDetails;
        private Button btnOK;
        private Button btnCancel;
        private CheckBox chkIntegratedSecurity;
        private Common.UIControls.InputTextBox txtPassword;
        private Common.UIControls.InputTextBox txtUserID;
        private Label lblServer;
        private Common.UIControls.InputTextBox txtServer;
        private GroupBox gbSecurity;
        private Label lblUserID;
        private Label lblPassword;
        private CheckBox chkGenerateDB;
        private Label lblDatabase;
        private GroupBox gbOther;
        private System.ComponentModel.IContainer components = null;
        private Button btnReset;
        private ComboBox cboDatabase;
        private Label label1;
        private Common.UIControls.InputTextBox txtName;

        /// <summary>
        /// The controls are filled only when the saved string has non-blank text, so a new
        /// connection starts with empty fields. The change handlers are attached only after that
        /// first fill, so loading does not mark the form as changed.
        /// </summary>
        public ConnectionStringEditor(System.Configuration.ConnectionStringSettings connectionStringSettings)
        {
            InitializeComponent();

            this._connectionStringSettings = connectionStringSettings;
            this._csb = new SqlConnectionStringBuilder();

            if (connectionStringSettings.ConnectionString != null && connectionStringSettings.ConnectionString.Trim().Length > 0)
            {
                this._csb.ConnectionString = connectionStringSettings.ConnectionString;
                this.ObjectToControl();
            }

            this.txtServer.TextChanged += new EventHandler(OnServerDetailsChanged);
            this.txtPassword.TextChanged += new EventHandler(OnServerDetailsChanged);
            this.txtUserID.TextChanged += new EventHandler(OnServerDetailsChanged);
            this.chkIntegratedSecurity.CheckedChanged += new EventHandler(chkIntegratedSecurity_CheckedChanged);

            this.cboDatabase.TextChanged += new EventHandler(OnDatabaseDetailsChanged);

            this.txtUserID.Focus();

            // With no initial catalog in the saved string, "generate database" starts checked.
            chkGenerateDB.Checked = String.IsNullOrEmpty(this._csb.InitialCatalog);
        }

        /// <summary>
        /// Removing new delegate instances works because delegates compare equal when their target
        /// and method match.
        /// </summary>
        private void ConnectionStringEditor_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.txtServer.TextChanged -= new EventHandler(OnServerDetailsChanged);
            this.txtPassword.TextChanged -= new EventHandler(OnServerDetailsChanged);
            this.txtUserID.TextChanged -= new EventHandler(OnServerDetailsChanged);
            this.chkIntegratedSecurity.CheckedChanged -= new EventHandler(chkIntegratedSecurity_CheckedChanged);
            this.cboDatabase.TextChanged -= new EventHandler(OnDatabaseDetailsChanged);
        }

        /// <summary>
        /// The builder is refreshed first, and then the credential fields are cleared and disabled.
        /// Clearing them raises their TextChanged handlers, so the builder is rebuilt again without
        /// a user ID or password.
        /// </summary>
        private void chkIntegratedSecurity_CheckedChanged(object sender, EventArgs e)
        {
            OnServerDetailsChanged(sender, e);

            if (this.chkIntegratedSecurity.Checked)
            {
                this.txtPassword.Text = this.txtUserID.Text = null;
                this.txtPassword.Enabled = this.txtUserID.Enabled = this.lblPassword.Enabled = this.lblUserID.Enabled = false;

            }
            else
            {
                this.txtPassword.Enabled = this.txtUserID.Enabled = this.lblPassword.Enabled = this.lblUserID.Enabled = true; ;
            }

        }

        /// <summary>
        /// The database list depends on server and credentials, so it is emptied here; the next
        /// drop-down reloads it through LoadCombo.
        /// </summary>
        private void OnServerDetailsChanged(object sender, EventArgs e)
        {
            if (this.cboDatabase.Items.Count > 0) this.cboDatabase.Items.Clear();

            this.ObjectChanged(sender, e);
        }

        private void OnDatabaseDetailsChanged(object sender, EventArgs e)
        {
            this.ObjectChanged(sender, e);
        }

        /// <summary>
        /// Any exception thrown while copying controls into the builder is discarded, after the
        /// title has already been marked.
        /// </summary>
        private void ObjectChanged(object sender, EventArgs e)
        {
            try
            {
                // Trailing asterisks are stripped before one is appended, so repeated edits keep a
                // single marker, e.g. "Editor**" becomes "Editor*".
                this.Text = this.Text.TrimEnd(new char[] { '*' }) + "*";
                this.ControlToObject();
                this.btnReset.Enabled = true;
            }
            catch { }
        }

        private void ObjectReset(object sender, EventArgs e)
        {
            this.Text = this.Text.TrimEnd(new char[] { '*' });
            this.ObjectToControl();
        }

        /// <summary>
        /// The builder is copied from its own string rather than read directly. Setting control
        /// texts here can raise the change handlers once they are attached, which rebuild _csb.
        /// </summary>
        private void ObjectToControl()
        {
            SqlConnectionStringBuilder csb = new SqlConnectionStringBuilder(this._csb.ConnectionString);
            this.txtPassword.Text = csb.Password;
            this.txtUserID.Text = csb.UserID;
            this.txtServer.Text = csb.DataSource;
            // The assignment both ticks the integrated security box and yields its value, so the
            // credential boxes are disabled exactly when integrated security is on.
            this.txtPassword.Enabled = this.txtUserID.Enabled = !(this.chkIntegratedSecurity.Checked = csb.IntegratedSecurity);
            chkGenerateDB.Checked = String.IsNullOrEmpty(csb.InitialCatalog);

            this.cboDatabase.Text = csb.InitialCatalog;

            this.txtName.Text = this._connectionStringSettings.Name;
        }

        /// <summary>
        /// Starting from the saved string keeps every keyword the form does not show, such as
        /// timeouts, and only the shown fields are overwritten.
        /// </summary>
        private void ControlToObject()
        {
            this._csb.ConnectionString = this._connectionStringSettings.ConnectionString;

            if (cboDatabase.SelectedIndex > -1) this._csb.InitialCatalog = this.cboDatabase.Text;
            this._csb.IntegratedSecurity = this.chkIntegratedSecurity.Checked;
            this._csb.UserID = this.txtUserID.Text;
            this._csb.Password = this.txtPassword.Text;
            this._csb.DataSource = this.txtServer.Text.Trim();
            // This final assignment decides the catalog: whatever text is in the combo box, even
            // text that is not in its list, ends up as InitialCatalog.
            this._csb.InitialCatalog = this.cboDatabase.Text;

            this._connectionStringSettings.Name = this.txtName.Text;
        }

        /// <summary>
        /// Returns false and shows the exception when a connection cannot be opened. A true result
        /// only proves that the server and credentials work, not that the chosen database exists.
        /// </summary>
        private bool IsValid()
        {
            bool result = true;

            using (SqlConnection conn = new SqlConnection())
            {
                string oldDbName = this._csb.InitialCatalog;

                try
                {
                    //test the server credentials by connecting to master
                    this._csb.InitialCatalog = "master";

                    conn.ConnectionString = this._csb.ConnectionString;
                    
                    conn.Open();
                    conn.Close();
                }
                catch (Exception exc)
                {
                    result = false;
                    Common.AppManagement.ManagerLibrary.ShowException(exc, TelreTia.Common.BusinessObjects.BOLibrary.CurrentDepartment,
                        TelreTia.Common.Editors.EDLibrary.CurrentUser == null ? string.Empty : TelreTia.Common.Editors.EDLibrary.CurrentUser.Name);
                }             
                finally
                {
                    // The caller's catalog is restored whether or not the test succeeded, so _csb
                    // leaves this method unchanged.
                    this._csb.InitialCatalog = oldDbName;
                }
            }

            return result;
        }

        /// <summary>
        /// Replaces the combo list with the server's database names and returns false after showing
        /// a message box when the query fails. Because the combo is sorted, names appear
        /// alphabetically.
        /// </summary>
        private bool LoadCombo()
        {
            bool result = true;

            this.cboDatabase.DataSource = null;
            this.cboDatabase.Items.Clear();

            try
            {
                using (SqlConnection conn = new SqlConnection())
                {
                    // When the combo has text, a copy with an empty catalog is used, so listing
                    // databases does not require the typed database to exist.
                    conn.ConnectionString =
                        String.IsNullOrEmpty(this.cboDatabase.Text) ? this._csb.ConnectionString :
                        new SqlConnectionStringBuilder(this._csb.ConnectionString) { InitialCatalog = String.Empty }.ConnectionString;

                    DataTable dt = Common.DDL.DatabaseManager.GetDatabaseSchema(conn, TelreTia.Common.DDL.SQLServerSchemaCollection.Databases);

                    if (dt.Rows.Count > 0)
                    {
                        foreach (DataRow r in dt.Rows)
                            this.cboDatabase.Items.Add(r["database_name"].ToString());
                    }
                }
            }
            catch (Exception exc)
            {
                result = false;
                MessageBox.Show(exc.Message, Properties.Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }

            return result;
        }

        /// <summary>
        /// OK runs in stages, each able to clear isValid: credential test, database check or
        /// creation, then saving. The dialog closes with DialogResult.OK only if every stage
        /// passes.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            bool isValid = this.IsValid();

            if (isValid)
            {
                try
                {
                    try
                    {
                        using (SqlConnection conn = new SqlConnection())
                        {
                            conn.ConnectionString = this._csb.ConnectionString;
                            conn.Open();
                            SqlCommand cmd = new SqlCommand();
                            cmd.Connection = conn;
                            cmd.CommandType = CommandType.Text;
                            // The database counts as valid only if it has an AppSettings table
                            // with at least one row.
                            cmd.CommandText = "SELECT Count(*) FROM AppSettings";

                            int settingsCount = Convert.ToInt32(cmd.ExecuteScalar());

                            conn.Close();

                            // A count of zero is turned into an exception so it takes the same
                            // path as a missing table or database.
                            if (settingsCount == 0) throw new Exception("Invalid database!");
                        }

                        // The database was found, so generation is switched off and the creation
                        // stage below is skipped.
                        if (this.chkGenerateDB.Checked) this.chkGenerateDB.Checked = false;
                    }
                    catch (Exception)
                    {
                        this.Cursor = Cursors.Default;

                        // The user is asked only when generation is not already requested;
                        // answering Yes ticks the box, which sends control into the generation
                        // stage.
                        if (!this.chkGenerateDB.Checked) 
                            this.chkGenerateDB.Checked = MessageBox.Show(Properties.Resources.msg_database_not_exists + "\r\n" + Properties.Resources.msg_ask_create_database,
                                "TelreTia", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes;
                    }
                }
                finally
                {
                    // Restores the wait cursor after the question dialog reset it.
                    this.Cursor = Cursors.WaitCursor;
                }

                if (this.chkGenerateDB.Checked)
                {
                    try
                    {
                        // Cleared first so the missing-file branches below leave the dialog open
                        // with isValid still false.
                        isValid = false;

                        string dbStructureFile = AppLibrary.DatabaseStructureFile;

                        if (dbStructureFile == null)
                            MessageBox.Show(Properties.Resources.msg_dbstructurefile_not_set, "TelreTia", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        else if (!System.IO.File.Exists(dbStructureFile))
                            MessageBox.Show(Properties.Resources.msg_dbstructurefile_not_exists, "TelreTia", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        else
                        {
                            Common.DDL.DatabaseManager dbm = new Common.DDL.DatabaseManager();

                            dbm.ExecutionFailed += new Common.DDL.DatabaseManagerEventHandler(dbm_ExecutionFailed);
                            // Validation failures are reported through the same message-box
                            // handler as execution failures.
                            dbm.ValidationFailed += new Common.DDL.DatabaseManagerEventHandler(dbm_ExecutionFailed);

                            dbm.DatabaseStructureFile = dbStructureFile;

                            // A fresh settings object carries the current builder's string,
                            // keeping the saved name and provider name; its result decides whether
                            // saving goes ahead.
                            isValid = dbm.Validate(new System.Configuration.ConnectionStringSettings(
                                this._connectionStringSettings.Name, this._csb.ConnectionString, this._connectionStringSettings.ProviderName));

                            dbm.ExecutionFailed -= new Common.DDL.DatabaseManagerEventHandler(dbm_ExecutionFailed);
                            dbm.ValidationFailed -= new Common.DDL.DatabaseManagerEventHandler(dbm_ExecutionFailed);
                        }
                    }
                    catch (Exception exc)
                    {
                        isValid = false;
                        Common.AppManagement.ManagerLibrary.ShowException(exc, true, TelreTia.Common.BusinessObjects.BOLibrary.CurrentDepartment,
                            TelreTia.Common.Editors.EDLibrary.CurrentUser == null ? string.Empty : TelreTia.Common.Editors.EDLibrary.CurrentUser.Name);
                    }
                    finally
                    {
                        this.Cursor = Cursors.WaitCursor;
                    }
                }

                if (isValid)
                {
                    try
                    {
                        if (this._mc == null)
                        {
                            // Stored as the connection name, a colon, then the encrypted
                            // connection string.
                            Properties.Settings.Default.DBConnection = this.txtName.Text + ":" +
                                new Common.Cryptography.Encryptor().Encrypt(this._csb.ConnectionString);
                            Properties.Settings.Default.UseWS = false;
                            Properties.Settings.Default.Save();
                        }
                        else
                        {
                            using (TelreTia.Connectivity.Connectivity conn = new TelreTia.Connectivity.Connectivity())
                            {
                                Common.Cryptography.Encryptor enc = new Common.Cryptography.Encryptor();

                                conn.Url = this._mc.WebServiceURL;
                                // With an empty name the entry is named server backslash database,
                                // e.g. server "SRV01" with database "Sales" gives "SRV01\Sales";
                                // otherwise the saved settings' name, which ControlToObject keeps
                                // equal to the name box, is used.
                                conn.SetConnectionString(
                                        this.txtName.Text.Length == 0 ? this.txtServer.Text + "\\" + this.cboDatabase.Text : this._connectionStringSettings.Name,
                                        this._connectionStringSettings.ProviderName,
                                        enc.Encrypt(this._csb.ConnectionString));

                                Properties.Settings.Default.WSConnection = this.txtName.Text.Length == 0 ? this.txtServer.Text + "\\" +
                                    this.cboDatabase.Text : this._connectionStringSettings.Name;
                                Properties.Settings.Default.UseWS = true;
                                Properties.Settings.Default.Save();
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        Common.AppManagement.ManagerLibrary.ShowException(exc, true, Common.BusinessObjects.BOLibrary.CurrentDepartment,
                            Common.Editors.EDLibrary.CurrentUser == null ? string.Empty : Common.Editors.EDLibrary.CurrentUser.Name);
                        isValid = false;
                    }
                }

                if (isValid)
                {
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
            }

            // Every path out of the handler, including a failed credential test, restores the
            // normal cursor.
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Shows the exception's message when the event carries one, otherwise the event's own
        /// message, owned by this dialog.
        /// </summary>
        private void dbm_ExecutionFailed(object sender, Common.DDL.DatabaseManagerEventArgs e)
        {
            System.Windows.Forms.MessageBox.Show(this, e.Exception == null ? e.Message : e.Exception.Message);
        }

        /// <summary>
        /// Discards all edits by reloading the builder from the saved string and refilling the
        /// controls. Reset is disabled afterwards, since refilling the controls can raise change
        /// handlers that enable it again.
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e)
        {
            this._csb.ConnectionString = this._connectionStringSettings.ConnectionString;
            this.ObjectReset(sender, e);
            this.btnReset.Enabled = false;
        }

        private void cboDatabase_MouseClick(object sender, MouseEventArgs e)
        {
            cboDatabase_TextChanged(sender, e);
        }

        /// <summary>
        /// The list is loaded only while it is empty, so the server is queried once until a server
        /// or credential change clears it.
        /// </summary>
        private void cboDatabase_TextChanged(object sender, EventArgs e)
        {
            if (cboDatabase.Items.Count == 0) this.LoadCombo();
        }

        private void cboDatabase_DropDown(object sender, EventArgs e)
        {
            if (cboDatabase.Items.Count == 0) this.LoadCombo();
        }

        /// <summary>
        /// Runs after the constructor, so the localized title from UpdateLanguage replaces the
        /// designer's title before any edit adds an asterisk.
        /// </summary>
        private void ConnectionStringEditor_Load(object sender, EventArgs e)
        {
            this.UpdateLanguage();
            SelectNextControl(tabEdit, true, true, true, true);
        }

        /// <summary>
        /// Overwrites the designer's placeholder texts with localized resource strings; the name
        /// label is not included.
        /// </summary>
        private void UpdateLanguage()
        {
            this.Text = Properties.Resources.txtConnectionStingEditor;

            tpDetails.Text = Properties.Resources.Details;
            gbSecurity.Text = Properties.Resources.SecurityDetails;
            lblUserID.Text = Properties.Resources.UserName;
            lblPassword.Text = Properties.Resources.Password;
            chkIntegratedSecurity.Text = Properties.Resources.IntegratedSecurity;
            gbOther.Text = Properties.Resources.ServerAndDatabaseDetails;
            lblServer.Text = Properties.Resources.Server;
            lblDatabase.Text = Properties.Resources.Database;
            chkGenerateDB.Text = Properties.Resources.GenerateDatabaseIfNotExist;

            btnReset.Text = Properties.Resources.Reset1;

            btnOK.Text = Properties.Resources.OK;
            btnCancel.Text = Properties.Resources.Cancel;
        }

        #region Public properties

        /// <summary>
        /// Reads the name box directly, so it reflects unsaved edits as well.
        /// </summary>
        internal string ConnectionName
        {
            get { return this.txtName.Text; }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Here the name box's TextChanged is wired straight to ObjectChanged, so renaming marks
        /// the form changed without clearing the database list. The combo's DropDown triggers the
        /// lazy database load.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConnectionStringEditor));
            this.tabEdit = new System.Windows.Forms.TabControl();
            this.tpDetails = new System.Windows.Forms.TabPage();
            this.label1 = new System.Windows.Forms.Label();
            this.txtName = new TelreTia.Common.UIControls.InputTextBox();
            this.gbOther = new System.Windows.Forms.GroupBox();
            this.cboDatabase = new System.Windows.Forms.ComboBox();
            this.txtServer = new TelreTia.Common.UIControls.InputTextBox();
            this.lblServer = new System.Windows.Forms.Label();
            this.lblDatabase = new System.Windows.Forms.Label();
            this.gbSecurity = new System.Windows.Forms.GroupBox();
            this.lblUserID = new System.Windows.Forms.Label();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtUserID = new TelreTia.Common.UIControls.InputTextBox();
            this.txtPassword = new TelreTia.Common.UIControls.InputTextBox();
            this.chkIntegratedSecurity = new System.Windows.Forms.CheckBox();
            this.chkGenerateDB = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnReset = new System.Windows.Forms.Button();
            this.tabEdit.SuspendLayout();
            this.tpDetails.SuspendLayout();
            this.gbOther.SuspendLayout();
            this.gbSecurity.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabEdit
            // 
            this.tabEdit.Controls.Add(this.tpDetails);
            this.tabEdit.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabEdit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabEdit.Location = new System.Drawing.Point(0, 0);
            this.tabEdit.Name = "tabEdit";
            this.tabEdit.SelectedIndex = 0;
            this.tabEdit.Size = new System.Drawing.Size(326, 286);
            this.tabEdit.TabIndex = 0;
            // 
            // tpDetails
            // 
            this.tpDetails.Controls.Add(this.label1);
            this.tpDetails.Controls.Add(this.txtName);
            this.tpDetails.Controls.Add(this.gbOther);
            this.tpDetails.Controls.Add(this.gbSecurity);
            this.tpDetails.Controls.Add(this.chkGenerateDB);
            this.tpDetails.Location = new System.Drawing.Point(4, 22);
            this.tpDetails.Name = "tpDetails";
            this.tpDetails.Padding = new System.Windows.Forms.Padding(3);
            this.tpDetails.Size = new System.Drawing.Size(318, 260);
            this.tpDetails.TabIndex = 0;
            this.tpDetails.Text = "details";
            this.tpDetails.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(38, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Name:";
            // 
            // txtName
            // 
            this.txtName.BackColor = System.Drawing.SystemColors.Window;
            this.txtName.DisplayMask = null;
            this.txtName.ErrorIconOnLeft = false;
            this.txtName.Location = new System.Drawing.Point(107, 10);
            this.txtName.MaskColor = System.Drawing.Color.Yellow;
            this.txtName.Masked = TelreTia.Common.UIControls.Mask.None;
            this.txtName.MaskedDecimalDigits = 0;
            this.txtName.Name = "txtName";
            this.txtName.Required = false;
            this.txtName.Size = new System.Drawing.Size(190, 20);
            this.txtName.TabIndex = 0;
            this.txtName.TextChanged += new System.EventHandler(this.ObjectChanged);
            // 
            // gbOther
            // 
            this.gbOther.Controls.Add(this.cboDatabase);
            this.gbOther.Controls.Add(this.txtServer);
            this.gbOther.Controls.Add(this.lblServer);
            this.gbOther.Controls.Add(this.lblDatabase);
            this.gbOther.Location = new System.Drawing.Point(8, 142);
            this.gbOther.Name = "gbOther";
            this.gbOther.Size = new System.Drawing.Size(303, 80);
            this.gbOther.TabIndex = 1;
            this.gbOther.TabStop = false;
            this.gbOther.Text = "server and database details";
            // 
            // cboDatabase
            // 
            this.cboDatabase.FormattingEnabled = true;
            this.cboDatabase.Location = new System.Drawing.Point(99, 44);
            this.cboDatabase.Name = "cboDatabase";
            this.cboDatabase.Size = new System.Drawing.Size(190, 21);
            this.cboDatabase.Sorted = true;
            this.cboDatabase.TabIndex = 1;
            this.cboDatabase.DropDown += new System.EventHandler(this.cboDatabase_DropDown);
            // 
            // txtServer
            // 
            this.txtServer.BackColor = System.Drawing.SystemColors.Window;
            this.txtServer.DisplayMask = null;
            this.txtServer.ErrorIconOnLeft = false;
            this.txtServer.Location = new System.Drawing.Point(99, 20);
            this.txtServer.MaskColor = System.Drawing.Color.Yellow;
            this.txtServer.Masked = TelreTia.Common.UIControls.Mask.None;
            this.txtServer.MaskedDecimalDigits = 0;
            this.txtServer.Name = "txtServer";
            this.txtServer.Required = false;
            this.txtServer.Size = new System.Drawing.Size(190, 20);
            this.txtServer.TabIndex = 0;
            // 
            // lblServer
            // 
            this.lblServer.AutoSize = true;
            this.lblServer.Location = new System.Drawing.Point(6, 23);
            this.lblServer.Name = "lblServer";
            this.lblServer.Size = new System.Drawing.Size(39, 13);
            this.lblServer.TabIndex = 0;
            this.lblServer.Text = "server:";
            // 
            // lblDatabase
            // 
            this.lblDatabase.AutoSize = true;
            this.lblDatabase.Location = new System.Drawing.Point(6, 47);
            this.lblDatabase.Name = "lblDatabase";
            this.lblDatabase.Size = new System.Drawing.Size(54, 13);
            this.lblDatabase.TabIndex = 2;
            this.lblDatabase.Text = "database:";
            // 
            // gbSecurity
            // 
            this.gbSecurity.Controls.Add(this.lblUserID);
            this.gbSecurity.Controls.Add(this.lblPassword);
            this.gbSecurity.Controls.Add(this.txtUserID);
            this.gbSecurity.Controls.Add(this.txtPassword);
            this.gbSecurity.Controls.Add(this.chkIntegratedSecurity);
            this.gbSecurity.Location = new System.Drawing.Point(8, 37);
            this.gbSecurity.Name = "gbSecurity";
            this.gbSecurity.Size = new System.Drawing.Size(303, 99);
            this.gbSecurity.TabIndex = 0;
            this.gbSecurity.TabStop = false;
            this.gbSecurity.Text = "security details";
            // 
            // lblUserID
            // 
            this.lblUserID.AutoSize = true;
            this.lblUserID.Location = new System.Drawing.Point(6, 23);
            this.lblUserID.Name = "lblUserID";
            this.lblUserID.Size = new System.Drawing.Size(41, 13);
            this.lblUserID.TabIndex = 0;
            this.lblUserID.Text = "user id:";
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(6, 47);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(55, 13);
            this.lblPassword.TabIndex = 2;
            this.lblPassword.Text = "password:";
            // 
            // txtUserID
            // 
            this.txtUserID.BackColor = System.Drawing.SystemColors.Window;
            this.txtUserID.DisplayMask = null;
            this.txtUserID.ErrorIconOnLeft = false;
            this.txtUserID.Location = new System.Drawing.Point(99, 20);
            this.txtUserID.MaskColor = System.Drawing.Color.Yellow;
            this.txtUserID.Masked = TelreTia.Common.UIControls.Mask.None;
            this.txtUserID.MaskedDecimalDigits = 0;
            this.txtUserID.Name = "txtUserID";
            this.txtUserID.Required = false;
            this.txtUserID.Size = new System.Drawing.Size(190, 20);
            this.txtUserID.TabIndex = 0;
            // 
            // txtPassword
            // 
            this.txtPassword.BackColor = System.Drawing.SystemColors.Window;
            this.txtPassword.DisplayMask = null;
            this.txtPassword.ErrorIconOnLeft = false;
            this.txtPassword.Location = new System.Drawing.Point(99, 44);
            this.txtPassword.MaskColor = System.Drawing.Color.Yellow;
            this.txtPassword.Masked = TelreTia.Common.UIControls.Mask.None;
            this.txtPassword.MaskedDecimalDigits = 0;
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Required = false;
            this.txtPassword.Size = new System.Drawing.Size(190, 20);
            this.txtPassword.TabIndex = 1;
            // 
            // chkIntegratedSecurity
            // 
            this.chkIntegratedSecurity.AutoSize = true;
            this.chkIntegratedSecurity.Location = new System.Drawing.Point(99, 70);
            this.chkIntegratedSecurity.Name = "chkIntegratedSecurity";
            this.chkIntegratedSecurity.Size = new System.Drawing.Size(112, 17);
            this.chkIntegratedSecurity.TabIndex = 2;
            this.chkIntegratedSecurity.Text = "integrated security";
            this.chkIntegratedSecurity.UseVisualStyleBackColor = true;
            // 
            // chkGenerateDB
            // 
            this.chkGenerateDB.AutoSize = true;
            this.chkGenerateDB.Location = new System.Drawing.Point(107, 228);
            this.chkGenerateDB.Name = "chkGenerateDB";
            this.chkGenerateDB.Size = new System.Drawing.Size(170, 17);
            this.chkGenerateDB.TabIndex = 1;
            this.chkGenerateDB.Text = "generate database if not exists";
            this.chkGenerateDB.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOK.Location = new System.Drawing.Point(158, 297);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "ok";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.Location = new System.Drawing.Point(239, 297);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnReset
            // 
            this.btnReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnReset.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnReset.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnReset.Location = new System.Drawing.Point(50, 297);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(75, 23);
            this.btnReset.TabIndex = 1;
            this.btnReset.Text = "reset";
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // ConnectionStringEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(326, 332);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.tabEdit);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConnectionStringEditor";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Database connection";
            this.Load += new System.EventHandler(this.ConnectionStringEditor_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ConnectionStringEditor_FormClosing);
            this.tabEdit.ResumeLayout(false);
            this.tpDetails.ResumeLayout(false);
            this.tpDetails.PerformLayout();
            this.gbOther.ResumeLayout(false);
            this.gbOther.PerformLayout();
            this.gbSecurity.ResumeLayout(false);
            this.gbSecurity.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
