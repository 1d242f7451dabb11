/*
 * A fixed-size modal dialog that shows a prompt above one text box, with OK and Cancel buttons; a
 * caller shows it, checks the DialogResult and then reads UserInput.
 */
using System.Drawing;
using System.Windows.Forms;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// Asks the user for a text.
    /// </summary>
    public class UserTextInput : Form
    {
        private Label lblPrompt;
        private TextBox txtInput;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>A dialog with a caption and a prompt.</summary>
        public UserTextInput(string caption, string prompt)
        {
            lblPrompt = new Label { Location = new Point(12, 12), Size = new Size(320, 20), Text = prompt };
            txtInput = new TextBox { Location = new Point(12, 36), Size = new Size(320, 20), Name = "txtInput" };
            btnOK = new Button { Location = new Point(176, 68), Size = new Size(75, 23), Text = TelreTia.Properties.Resources.OK, DialogResult = DialogResult.OK };
            btnCancel = new Button { Location = new Point(257, 68), Size = new Size(75, 23), Text = TelreTia.Properties.Resources.Cancel, DialogResult = DialogResult.Cancel };
            // AcceptButton and CancelButton make Enter and Escape click OK and Cancel, and the
            // DialogResult each button carries closes a modally shown form with that result.
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(344, 103);
            Controls.AddRange(new Control[] { lblPrompt, txtInput, btnOK, btnCancel });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            Name = "UserTextInput";
            StartPosition = FormStartPosition.CenterParent;
            Text = caption;
        }

        /// <summary>The text entered.</summary>
        public string UserInput
        {
            // Leading and trailing blanks are cut, so an entry of only spaces reads as an empty
            // string.
            get { return txtInput.Text.Trim(); }
            internal set { txtInput.Text = value; }
        }
    }
}
