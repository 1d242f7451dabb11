using System;
using System.Drawing;
using System.Windows.Forms;

using TelreTia.Common.BusinessObjects;
using TelreTia.Common.UIControls;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// Shows the pictures of an order.
    /// </summary>
    public class OrderMediaViewer : Content
    {
        /// <summary>The order whose pictures are shown.</summary>
        public Order Order { get; set; }

        /// <summary>The template the pictures are printed with.</summary>
        public string MediaTicketTemplatePath { get; set; }

        /// <summary>A text to show instead of the pictures.</summary>
        public string TextToDisplay { get; set; }

        /// <summary>Prints the pictures.</summary>
        public void PrintMedia(object sender, EventArgs e)
        {
            throw new NotImplementedException();
        }
    }
}
