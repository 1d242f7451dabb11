using System;
using System.Drawing;
using System.Windows.Forms;

using TelreTia.Common.BusinessObjects;
using TelreTia.Common.UIControls;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// Renders, prints, mails and exports the ticket of an order from a report template.
    /// </summary>
    public class OrderTicketViewer : Content
    {
        /// <summary>A viewer that shows the ticket.</summary>
        public OrderTicketViewer()
        {
            throw new NotImplementedException();
        }

        /// <summary>A viewer that works without showing (flag set).</summary>
        public OrderTicketViewer(bool flag) : this()
        {
        }

        /// <summary>The order.</summary>
        public Order Order { get; set; }

        /// <summary>The printer.</summary>
        public string Printer { get; set; }

        /// <summary>True when Shift was held (preview).</summary>
        public bool ShiftPressed { get; set; }

        /// <summary>True to mail the ticket.</summary>
        public bool MustSendEmails { get; set; }

        /// <summary>The address to mail to (empty: the client's).</summary>
        public string EmailAddress { get; set; }

        /// <summary>True to print the ticket.</summary>
        public bool MustPrint { get; set; }

        /// <summary>True for the pictures report.</summary>
        public bool IsMediaReport { get; set; }

        /// <summary>The report template.</summary>
        public string TicketTemplatePath { get; set; }

        /// <summary>The number of copies.</summary>
        public short Copies { get; set; }

        /// <summary>True to export the ticket as PDF.</summary>
        public bool ExportPDF { get; set; }

        /// <summary>Renders the ticket and prints, mails or exports it.</summary>
        public void ShowReport()
        {
            throw new NotImplementedException();
        }
    }
}
