/*
 * A login dialog that checks a user name and password against undeleted rows of the Users table.
 * In SQL-server mode the constructor first decrypts the saved connection and sets it on DBAccess
 * and Engine. OK calls ValidateUser, which on success sets User and stores a hash for a password
 * still held as typed. A refusal or error keeps the dialog open with the password selected for
 * retyping.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using TelreTia.Common.BusinessObjects;
using TelreTia.Common.Cryptography;
using TelreTia.Common.DBEngine;
using TelreTia.Common.UIControls;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// The login dialog: the user name and password are checked against the Users table; a wrong password is
    /// refused and the dialog stays.
    /// </summary>
    public class Login : Form
    {
        #region - Controls -

        private Label lblUserName;
        private Label lblPassword;
        private InputTextBox txtUserName;
        private InputTextBox txtPassword;
        private Button btnOK;
        private Button btnCancel;

        #endregion

        #region - Constructors -

        /// <summary>
        /// A login on a connection; in SQL-server mode the connection saved in the settings is used.
        /// </summary>
        public Login(string connectionName)
        {
            InitializeComponent();
            ConnectionName = connectionName;
            if (!TelreTia.Properties.Settings.Default.UseWS && !string.IsNullOrEmpty(TelreTia.Properties.Settings.Default.DBConnection))
            {
                // The setting is split at the first colon only; e.g. Main:abc gives connection
                // name Main and encrypted text abc, which is then decrypted into the connection
                // string.
                string[] connection = TelreTia.Properties.Settings.Default.DBConnection.Split(new[] { ':' }, 2);
                DBAccess.ConnectionString = new Encryptor().Decrypt(connection[1]);
                Engine.EngineInformation.ConnectionName = connection[0];
            }
        }

        #endregion

        #region - Public properties -

        /// <summary>The user that logged in.</summary>
        public User User { get; private set; }

        /// <summary>The connection the login is for.</summary>
        internal string ConnectionName { get; private set; }

        #endregion

        #region - Public methods -

        /// <summary>
        /// True when a user of this name has this password; the user is then the dialog's User. A password still kept
        /// as it was typed is kept hashed from then on.
        /// </summary>
        public bool ValidateUser(string userName, string password)
        {
            // An empty user name fails at once. A null password fails too, but an empty one is
            // still checked.
            if (string.IsNullOrEmpty(userName) || password == null)
                return false;
            Encryptor encryptor = new Encryptor();
            DataTable users = Engine.GetDataTable("SELECT * FROM Users WHERE Name = " + DBAccess.Quote(userName) + " AND RecordDeleted = 0");
            // Several rows can share the name; the first whose stored password verifies is used.
            foreach (DataRow row in users.Rows)
            {
                if (encryptor.VerifyPassword(Convert.ToString(row["Password"]), password))
                {
                    User user = new User();
                    user.Load(row);
                    // A stored value that is not a hash is replaced by a hash of the typed
                    // password and saved, so later logins check the hash.
                    if (!encryptor.IsPasswordHash(user.Password))
                    {
                        user.Password = encryptor.HashPassword(password);
                        user.Write();
                    }
                    User = user;
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region - Events -

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // The user name is trimmed but the password is used exactly as typed.
                if (ValidateUser(txtUserName.Text.Trim(), txtPassword.Text))
                {
                    DialogResult = DialogResult.OK;
                    Close();
                    return;
                }
                MessageBox.Show(this, TelreTia.Properties.Resources.msg_user_credentials_invalid, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Reached after a refusal or an error, so the password can be typed over at once.
            txtPassword.Focus();
            txtPassword.SelectAll();
        }

        #endregion

        #region - Designer -

        private void InitializeComponent()
        {
            lblUserName = new Label();
            lblPassword = new Label();
            txtUserName = new InputTextBox();
            txtPassword = new InputTextBox();
            btnOK = new Button();
            btnCancel = new Button();
            SuspendLayout();

            lblUserName.AutoSize = true;
            lblUserName.Location = new Point(15, 20);
            lblUserName.Text = TelreTia.Properties.Resources.UserName;
            lblPassword.AutoSize = true;
            lblPassword.Location = new Point(15, 52);
            lblPassword.Text = TelreTia.Properties.Resources.Password;
            txtUserName.Location = new Point(110, 17);
            txtUserName.Size = new Size(180, 20);
            txtUserName.Name = "txtUserName";
            txtUserName.Required = true;
            txtPassword.Location = new Point(110, 49);
            txtPassword.Size = new Size(180, 20);
            txtPassword.Name = "txtPassword";
            txtPassword.PasswordChar = '*';
            btnOK.Location = new Point(134, 85);
            btnOK.Size = new Size(75, 23);
            btnOK.Text = TelreTia.Properties.Resources.OK;
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel.Location = new Point(215, 85);
            btnCancel.Size = new Size(75, 23);
            btnCancel.Text = TelreTia.Properties.Resources.Cancel;
            btnCancel.DialogResult = DialogResult.Cancel;

            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(310, 122);
            Controls.AddRange(new Control[] { lblUserName, lblPassword, txtUserName, txtPassword, btnOK, btnCancel });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "Login";
            StartPosition = FormStartPosition.CenterScreen;
            Text = TelreTia.Properties.Resources.Login;
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
