// Stand-in of the Stimulsoft reporting library, which is not served here: only the members the program calls.
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Report.Viewer
{
    /// <summary>
    /// Shows a rendered report.
    /// </summary>
    public class StiViewerControl : UserControl
    {
        private readonly TextBox m_Text = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Font = new Font(FontFamily.GenericMonospace, 10F) };

        /// <summary>A viewer.</summary>
        public StiViewerControl()
        {
            Controls.Add(m_Text);
        }

        /// <summary>The report shown.</summary>
        public StiReport Report
        {
            set { m_Text.Text = value == null ? string.Empty : value.RenderedText; }
        }
    }
}
