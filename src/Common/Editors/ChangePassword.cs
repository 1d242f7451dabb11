/*
 * Lets the logged-in user replace their password. The OK handler checks the typed current password
 * against the stored value, then requires a new password that is non-empty and typed the same
 * twice. Only after both checks does it store a new hash and write the user record. A failed check
 * shows a warning, focuses the box to retype and leaves the dialog open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using TelreTia.Common.Cryptography;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// Changes the password of the current user: the current password must be right and the new one confirmed.
    /// </summary>
    public class ChangePassword : Form
    {
        #region - Controls -

        private Label lblCurrent;
        private Label lblNew;
        private Label lblConfirm;
        private TextBox txtCurrent;
        private TextBox txtNew;
        private TextBox txtConfirm;
        private Button btnOK;
        private Button btnCancel;

        #endregion

        /// <summary>The change password dialog.</summary>
        public ChangePassword()
        {
            InitializeComponent();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // CurrentUser is read without a null check, so a user must be logged in before this
            // dialog is shown.
            if (!new Encryptor().VerifyPassword(EDLibrary.CurrentUser.Password, txtCurrent.Text))
            {
                MessageBox.Show(this, TelreTia.Properties.Resources.msg_user_credentials_invalid, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtCurrent.Focus();
                return;
            }
            if (txtNew.Text.Length == 0 || txtNew.Text != txtConfirm.Text)
            {
                MessageBox.Show(this, TelreTia.Properties.Resources.InvalidInput, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtNew.Focus();
                return;
            }
            // If Write throws, DialogResult is never set and the dialog stays open.
            EDLibrary.CurrentUser.Password = new Encryptor().HashPassword(txtNew.Text);
            EDLibrary.CurrentUser.Write();
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Cancel closes the dialog through its DialogResult, but OK has none and closes only when
        /// btnOK_Click passes every check.
        /// </summary>
        private void InitializeComponent()
        {
            lblCurrent = new Label { Location = new Point(12, 15), AutoSize = true, Text = TelreTia.Properties.Resources.CurrentPassword };
            lblNew = new Label { Location = new Point(12, 45), AutoSize = true, Text = TelreTia.Properties.Resources.NewPassword };
            lblConfirm = new Label { Location = new Point(12, 75), AutoSize = true, Text = TelreTia.Properties.Resources.ConfirmPassword };
            txtCurrent = new TextBox { Location = new Point(140, 12), Size = new Size(160, 20), PasswordChar = '*', Name = "txtCurrent" };
            txtNew = new TextBox { Location = new Point(140, 42), Size = new Size(160, 20), PasswordChar = '*', Name = "txtNew" };
            txtConfirm = new TextBox { Location = new Point(140, 72), Size = new Size(160, 20), PasswordChar = '*', Name = "txtConfirm" };
            btnOK = new Button { Location = new Point(144, 105), Size = new Size(75, 23), Text = TelreTia.Properties.Resources.OK };
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel = new Button { Location = new Point(225, 105), Size = new Size(75, 23), Text = TelreTia.Properties.Resources.Cancel, DialogResult = DialogResult.Cancel };
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(315, 140);
            Controls.AddRange(new Control[] { lblCurrent, lblNew, lblConfirm, txtCurrent, txtNew, txtConfirm, btnOK, btnCancel });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            Name = "ChangePassword";
            StartPosition = FormStartPosition.CenterParent;
            Text = TelreTia.Properties.Resources.ChangePassword.TrimEnd('.');
        }
    }
}
