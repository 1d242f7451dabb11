using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using Stimulsoft.Report;
using Stimulsoft.Report.Viewer;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.UIControls;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// Renders the ticket of an order from a report template (.mrt) and prints, mails, exports or shows it.
    /// </summary>
    public class OrderTicketViewer : Content
    {
        private readonly StiViewerControl m_Viewer = new StiViewerControl { Dock = DockStyle.Fill };

        /// <summary>A viewer that shows the ticket.</summary>
        public OrderTicketViewer()
        {
            Controls.Add(m_Viewer);
            Name = "OrderTicketViewer";
        }

        /// <summary>A viewer that works without being shown (flag set).</summary>
        public OrderTicketViewer(bool flag) : this()
        {
        }

        /// <summary>Renders the ticket when the viewer is shown.</summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            ShowReport();
        }

        /// <summary>The order.</summary>
        public Order Order { get; set; }

        /// <summary>The printer.</summary>
        public string Printer { get; set; }

        /// <summary>True when Shift was held (the ticket is shown).</summary>
        public bool ShiftPressed { get; set; }

        /// <summary>True to mail the ticket.</summary>
        public bool MustSendEmails { get; set; }

        /// <summary>The address to mail to (empty: the client's).</summary>
        public string EmailAddress { get; set; }

        /// <summary>True to print the ticket.</summary>
        public bool MustPrint { get; set; }

        /// <summary>True for the pictures report (the pictures are mailed with it).</summary>
        public bool IsMediaReport { get; set; }

        /// <summary>The report template.</summary>
        public string TicketTemplatePath { get; set; }

        /// <summary>The number of copies.</summary>
        public short Copies { get; set; }

        /// <summary>True to export the ticket as PDF into the media folder.</summary>
        public bool ExportPDF { get; set; }

        /// <summary>Renders the ticket and prints, exports and mails it as asked; it shows in the viewer.</summary>
        public void ShowReport()
        {
            StiReport report = Render(Order, TicketTemplatePath);
            m_Viewer.Report = report;
            if (MustPrint && !ShiftPressed)
                TicketPrinter.Print(report.RenderedText, Printer, Copies);
            if (ExportPDF)
            {
                string folder = Path.Combine(BOLibrary.MediaPath ?? AppDomain.CurrentDomain.BaseDirectory, "iW8_images");
                Directory.CreateDirectory(folder);
                report.ExportDocument(StiExportFormat.Pdf, Path.Combine(folder, Order.ID + ".pdf"));
            }
            if (MustSendEmails)
            {
                string pdf = Path.Combine(Path.GetTempPath(), "Ticket " + Order.DepRunningNo + ".pdf");
                report.ExportDocument(StiExportFormat.Pdf, pdf);
                List<string> attachments = new List<string> { pdf };
                if (IsMediaReport)
                    attachments.AddRange(new OrderMediaViewer { Order = Order }.Files);
                EDLibrary.MailTicket(Order, EmailAddress, report.RenderedText, attachments.ToArray());
            }
        }

        /// <summary>The report of an order from a template; a missing template gives the receipt settings message.</summary>
        internal static StiReport Render(Order order, string template)
        {
            string path = OrderPrint.TemplatePath(template);
            if (path == null)
                throw new InvalidOperationException(TelreTia.Properties.Resources.PleaseCheckReceiptSettings);
            StiReport report = new StiReport();
            report.Load(path);
            foreach (KeyValuePair<string, object> field in OrderPrint.Fields(order))
                report[field.Key] = field.Value;
            report.Render();
            return report;
        }
    }
}
