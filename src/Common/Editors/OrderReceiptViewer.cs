using System.Drawing;
using System.Windows.Forms;

using TelreTia.Common.UIControls;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// Shows the text of a receipt (the print preview of a ticket).
    /// </summary>
    public class OrderReceiptViewer : Content
    {
        private readonly TextBox m_Text = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Font = new Font(FontFamily.GenericMonospace, 10F) };

        /// <summary>An empty receipt viewer.</summary>
        public OrderReceiptViewer()
        {
            Controls.Add(m_Text);
            Name = "OrderReceiptViewer";
        }

        /// <summary>The receipt text.</summary>
        public string TextToDisplay
        {
            get { return m_Text.Text; }
            set { m_Text.Text = value; }
        }
    }
}
