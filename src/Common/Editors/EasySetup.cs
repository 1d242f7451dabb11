/*
 * A first-run dialog that chooses how the data is reached. The SQL-server choice opens the
 * connection-string editor. The web-service choice checks the URL, saves it with UseWS in the
 * settings, then opens Manage connections for it. The dialog closes with OK only when the chosen
 * follow-up dialog returns OK.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// The first-run setup: the data is reached through a SQL server (the connection editor) or through the
    /// TelreTia web services (Manage connections); the choice is saved in the program's settings.
    /// </summary>
    public class EasySetup : Form
    {
        #region - Controls -

        private PictureBox picSetup;
        private RadioButton rbSqlServer;
        private RadioButton rbWebService;
        private Label lblWebServiceURL;
        private TextBox txtWebServiceURL;
        private Button btnOK;
        private Button btnCancel;

        #endregion

        /// <summary>The first-run setup.</summary>
        public EasySetup()
        {
            InitializeComponent();
            // Prefills the URL box with the last saved web-service address.
            txtWebServiceURL.Text = TelreTia.Properties.Settings.Default.WSConnectivity;
        }

        private void rbWebService_CheckedChanged(object sender, EventArgs e)
        {
            // The URL label and box are editable only while the web-service option is checked.
            txtWebServiceURL.Enabled = lblWebServiceURL.Enabled = rbWebService.Checked;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            bool done;
            if (rbSqlServer.Checked)
            {
                // The editor starts from a blank connection named default for the SqlClient
                // provider.
                using (ConnectionStringEditor editor = new ConnectionStringEditor(new ConnectionStringSettings("default", string.Empty, "System.Data.SqlClient")))
                    done = editor.ShowDialog(this) == DialogResult.OK;
            }
            else
            {
                Uri url;
                // Only absolute URIs pass, so a bare host name without a scheme is refused. A
                // warning is shown and the dialog stays open.
                if (!Uri.TryCreate(txtWebServiceURL.Text.Trim(), UriKind.Absolute, out url))
                {
                    MessageBox.Show(this, TelreTia.Properties.Resources.InvalidWebServiceURL, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // The normalized URL and UseWS are saved before Manage connections opens, so they
                // stay saved even if that dialog is cancelled.
                TelreTia.Properties.Settings.Default.WSConnectivity = url.ToString();
                TelreTia.Properties.Settings.Default.UseWS = true;
                TelreTia.Properties.Settings.Default.Save();
                using (ManageConnections connections = new ManageConnections(url.ToString()))
                    done = connections.ShowDialog(this) == DialogResult.OK;
            }
            // When the follow-up dialog was cancelled, this dialog stays open so the user can
            // choose again.
            if (done)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void InitializeComponent()
        {
            picSetup = new PictureBox { Location = new Point(12, 12), Size = new Size(64, 64), SizeMode = PictureBoxSizeMode.Zoom, Image = TelreTia.Properties.Resources.W8_EasyConfig };
            rbSqlServer = new RadioButton { Location = new Point(90, 15), Size = new Size(250, 20), Text = TelreTia.Properties.Resources.SqlServerConnection, Checked = true, Name = "rbSqlServer" };
            rbWebService = new RadioButton { Location = new Point(90, 40), Size = new Size(250, 20), Text = TelreTia.Properties.Resources.WebServiceConnection, Name = "rbWebService" };
            rbWebService.CheckedChanged += new EventHandler(rbWebService_CheckedChanged);
            lblWebServiceURL = new Label { Location = new Point(107, 66), AutoSize = true, Text = TelreTia.Properties.Resources.WebServiceURL, Enabled = false };
            txtWebServiceURL = new TextBox { Location = new Point(107, 84), Size = new Size(260, 20), Enabled = false, Name = "txtWebServiceURL" };
            btnOK = new Button { Location = new Point(211, 120), Size = new Size(75, 23), Text = TelreTia.Properties.Resources.OK };
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel = new Button { Location = new Point(292, 120), Size = new Size(75, 23), Text = TelreTia.Properties.Resources.Cancel, DialogResult = DialogResult.Cancel };
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(380, 155);
            Controls.AddRange(new Control[] { picSetup, rbSqlServer, rbWebService, lblWebServiceURL, txtWebServiceURL, btnOK, btnCancel });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            Name = "EasySetup";
            StartPosition = FormStartPosition.CenterScreen;
            Text = TelreTia.Properties.Resources.Connection;
        }
    }
}
