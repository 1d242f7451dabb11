using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using TelreTia.Common.UIControls;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// Shows a help topic of the program: the file Help\&lt;topic&gt;.rtf shipped beside it (Help.rtf, the contents,
    /// when no topic is given).
    /// </summary>
    public class Browser : Content
    {
        private RichTextBox rtbHelp = new RichTextBox { Dock = DockStyle.Fill, ReadOnly = true, Name = "rtbHelp" };

        /// <summary>A help window with an icon, a title (a Resources name) and a topic.</summary>
        public Browser(Icon icon, string title, string topic)
        {
            Controls.Add(rtbHelp);
            Icon = icon;
            Name = "Browser";
            Text = TabText = TelreTia.Properties.Resources.ResourceManager.GetString(title) ?? title;
            ClientSize = new Size(600, 450);
            string file = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Help"), (string.IsNullOrEmpty(topic) ? "Help" : topic) + ".rtf");
            if (File.Exists(file))
                rtbHelp.LoadFile(file, RichTextBoxStreamType.RichText);
            else
                rtbHelp.Text = file;
        }
    }
}
