/*
 * Lists database connections and lets the user add, edit and choose one. In web service mode, when
 * the UseWS setting is on and an address was given, the list comes from the Connectivity web
 * service, and OK saves the address and the chosen name to the user settings. Otherwise the single
 * connection stored in the DBConnection setting is shown. Each item's Tag holds either a
 * SerializableConnectionString from the service or a locally built ConnectionStringSettings; the
 * modify handler turns both into ConnectionStringSettings for the editor, and the list reloads
 * when the editor closes with OK.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;

using TelreTia.Common.Cryptography;
using TelreTia.Common.UIControls;

namespace TelreTia
{
    /// <summary>
    /// The connection strings of the TelreTia web services: lists them, adds and edits them with the connection
    /// editor, and picks the one the program uses.
    /// </summary>
    public class ManageConnections : Content
    {
        #region - Private members -

        private readonly string m_WebServiceURL;
        /// <summary>
        /// Empty until BoundsEx is set; from then on it is applied whenever the window becomes
        /// visible as a top-level window.
        /// </summary>
        private Rectangle m_BoundsEx;
        private ListView lvwConnections;
        private Button btnAdd;
        private Button btnModify;
        private Button btnOK;
        private Button btnCancel;

        #endregion

        #region - Constructors -

        /// <summary>
        /// The connections of the web service at an address (Connectivity.asmx).
        /// </summary>
        public ManageConnections(string webServiceUrl)
        {
            m_WebServiceURL = webServiceUrl;
            InitializeComponent();
        }

        #endregion

        #region - Public properties -

        /// <summary>The database structure file used when a connection's database is created.</summary>
        public string DatabaseStructureFile
        {
            get { return AppLibrary.DatabaseStructureFile; }
            set { AppLibrary.DatabaseStructureFile = value; }
        }

        /// <summary>The address of the Connectivity web service.</summary>
        public string WebServiceURL
        {
            get { return m_WebServiceURL; }
        }

        /// <summary>The bounds of the window when it floats.</summary>
        public Rectangle BoundsEx
        {
            set
            {
                m_BoundsEx = value;
                // Setting bounds also makes the window show floating.
                ShowHint = DockState.Float;
            }
        }

        /// <summary>True when the data is reached through the web service; else the connection is the SQL server one of the settings.</summary>
        private bool WebServiceMode
        {
            get { return TelreTia.Properties.Settings.Default.UseWS && !string.IsNullOrEmpty(m_WebServiceURL); }
        }

        #endregion

        #region - Private methods -

        private void LoadConnections()
        {
            lvwConnections.Items.Clear();
            if (!WebServiceMode)
            {
                // DBConnection holds a name and the encrypted string joined by the first colon; a
                // limit of 2 keeps any later colons in the encrypted part, e.g. "Main:abc:def"
                // gives "Main" and "abc:def". A value without a colon shows no connection.
                string[] dbConnection = TelreTia.Properties.Settings.Default.DBConnection.Split(new[] { ':' }, 2);
                if (dbConnection.Length == 2)
                    lvwConnections.Items.Add(new ListViewItem(dbConnection[0]) { Selected = true, Tag = new ConnectionStringSettings(dbConnection[0], new Encryptor().Decrypt(dbConnection[1]), "System.Data.SqlClient") });
                return;
            }
            try
            {
                using (TelreTia.Connectivity.Connectivity connectivity = new TelreTia.Connectivity.Connectivity())
                {
                    // The proxy is pointed at the address given to the constructor before any
                    // call.
                    connectivity.Url = m_WebServiceURL;
                    foreach (TelreTia.Connectivity.SerializableConnectionString connection in connectivity.GetConnectionStrings())
                    {
                        ListViewItem item = new ListViewItem(connection.Name) { Tag = connection };
                        // The connection saved as WSConnection is preselected; with MultiSelect
                        // off, at most one item stays selected.
                        item.Selected = connection.Name == TelreTia.Properties.Settings.Default.WSConnection;
                        lvwConnections.Items.Add(item);
                    }
                }
            }
            catch (Exception ex)
            {
                // A failing service leaves the list empty or partly filled and shows the warning
                // with the error text.
                MessageBox.Show(this, TelreTia.Properties.Resources.msg_webservice_url_invalid + "\r\n" + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void Edit(ConnectionStringSettings settings)
        {
            using (ConnectionStringEditor editor = new ConnectionStringEditor(settings))
            {
                // Only in web service mode is this form handed to the editor's _mc field.
                if (WebServiceMode) editor._mc = this;
                if (editor.ShowDialog(this) == DialogResult.OK)
                    LoadConnections();
            }
        }

        #endregion

        #region - Events -

        private void ManageConnections_Load(object sender, EventArgs e)
        {
            LoadConnections();
        }

        private void ManageConnections_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible && TopLevel && !m_BoundsEx.IsEmpty)
                Bounds = m_BoundsEx;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            Edit(new ConnectionStringSettings(string.Empty, string.Empty, "System.Data.SqlClient"));
        }

        private void btnModify_Click(object sender, EventArgs e)
        {
            // Modify, also bound to double-click, does nothing without a selection.
            if (lvwConnections.SelectedItems.Count == 0)
                return;
            TelreTia.Connectivity.SerializableConnectionString connection = lvwConnections.SelectedItems[0].Tag as TelreTia.Connectivity.SerializableConnectionString;
            // A Tag that is not a SerializableConnectionString is the ConnectionStringSettings
            // built in LoadConnections; a service connection arrives encrypted and is decrypted
            // before editing.
            if (connection == null) Edit((ConnectionStringSettings)lvwConnections.SelectedItems[0].Tag);
            else Edit(new ConnectionStringSettings(connection.Name, new Encryptor().Decrypt(connection.ConnectionString), connection.ProviderName));
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (lvwConnections.SelectedItems.Count == 0)
            {
                MessageBox.Show(this, TelreTia.Properties.Resources.msg_no_connection_available, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Only web service mode saves the choice; otherwise OK just closes the form.
            if (WebServiceMode)
            {
                TelreTia.Properties.Settings.Default.WSConnectivity = m_WebServiceURL;
                TelreTia.Properties.Settings.Default.WSConnection = lvwConnections.SelectedItems[0].Text;
                TelreTia.Properties.Settings.Default.Save();
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        #endregion

        #region - Designer -

        /// <summary>
        /// Builds the controls in code: the list grows with the window, the buttons stay anchored
        /// to the bottom corners, and Cancel is the CancelButton, so Escape returns
        /// DialogResult.Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            lvwConnections = new ListView();
            btnAdd = new Button();
            btnModify = new Button();
            btnOK = new Button();
            btnCancel = new Button();
            SuspendLayout();

            lvwConnections.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lvwConnections.Location = new Point(12, 12);
            lvwConnections.Size = new Size(376, 200);
            lvwConnections.View = View.Details;
            lvwConnections.FullRowSelect = true;
            lvwConnections.MultiSelect = false;
            lvwConnections.HideSelection = false;
            lvwConnections.Columns.Add(TelreTia.Properties.Resources.Name, 350);
            lvwConnections.DoubleClick += new EventHandler(btnModify_Click);
            btnAdd.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnAdd.Location = new Point(12, 222);
            btnAdd.Size = new Size(75, 23);
            btnAdd.Text = TelreTia.Properties.Resources.Add;
            btnAdd.Click += new EventHandler(btnAdd_Click);
            btnModify.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnModify.Location = new Point(93, 222);
            btnModify.Size = new Size(75, 23);
            btnModify.Text = TelreTia.Properties.Resources.Modify;
            btnModify.Click += new EventHandler(btnModify_Click);
            btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOK.Location = new Point(232, 222);
            btnOK.Size = new Size(75, 23);
            btnOK.Text = TelreTia.Properties.Resources.OK;
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.Location = new Point(313, 222);
            btnCancel.Size = new Size(75, 23);
            btnCancel.Text = TelreTia.Properties.Resources.Cancel;
            btnCancel.DialogResult = DialogResult.Cancel;

            CancelButton = btnCancel;
            ClientSize = new Size(400, 257);
            Controls.AddRange(new Control[] { lvwConnections, btnAdd, btnModify, btnOK, btnCancel });
            Name = "ManageConnections";
            StartPosition = FormStartPosition.CenterScreen;
            Text = TabText = TelreTia.Properties.Resources.ManageConnections;
            Load += new EventHandler(ManageConnections_Load);
            VisibleChanged += new EventHandler(ManageConnections_VisibleChanged);
            ResumeLayout(false);
        }

        #endregion
    }
}
