/*
 * Builds a fixed-size dialog in code that shows a bold title and the version number of the
 * executing assembly, with one OK button to close it.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// The About box: the program's name and version.
    /// </summary>
    public class About : Form
    {
        private Label lblProduct;
        private Label lblVersion;
        private Button btnOK;

        /// <summary>The About box.</summary>
        public About()
        {
            AssemblyName name = Assembly.GetExecutingAssembly().GetName();
            lblProduct = new Label { Location = new Point(15, 15), Size = new Size(300, 25), Font = new Font(FontFamily.GenericSansSerif, 12F, FontStyle.Bold), Text = "TelreTia Weighing System" };
            lblVersion = new Label { Location = new Point(15, 45), Size = new Size(300, 20), Text = name.Version.ToString() };
            btnOK = new Button { Location = new Point(240, 80), Size = new Size(75, 23), Text = TelreTia.Properties.Resources.OK, DialogResult = DialogResult.OK };
            // With the same button as accept and cancel, both Enter and Escape close the dialog
            // with DialogResult.OK.
            AcceptButton = CancelButton = btnOK;
            ClientSize = new Size(330, 115);
            Controls.AddRange(new Control[] { lblProduct, lblVersion, btnOK });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            Name = "About";
            StartPosition = FormStartPosition.CenterParent;
            // TrimEnd drops trailing dots from the menu caption, so a caption such as "About..."
            // becomes "About".
            Text = TelreTia.Properties.Resources.MenuAbout.TrimEnd('.');
        }
    }
}
