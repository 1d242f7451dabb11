/*
 * Shows the picture files recorded in Media for one order, or a read-only text in their place, and
 * prints those pictures. Setting Order reads the files through Files, which keeps only the rows
 * that are not deleted, in ID order, and whose file still exists. PrintMedia sends the same list
 * to the department's media printer, one picture a page.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;

using TelreTia.Common.BusinessObjects;
using TelreTia.Common.DBEngine;
using TelreTia.Common.UIControls;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// Shows the pictures stored with an order (Media), or a text; prints the pictures.
    /// </summary>
    public class OrderMediaViewer : Content
    {
        private readonly FlowLayoutPanel m_Pictures = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };
        /// <summary>
        /// Starts hidden; setting TextToDisplay shows it and hides the pictures.
        /// </summary>
        private readonly TextBox m_Text = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Font = new Font(FontFamily.GenericMonospace, 10F), Visible = false };
        private Order m_Order;

        /// <summary>An empty media viewer.</summary>
        public OrderMediaViewer()
        {
            Controls.Add(m_Pictures);
            Controls.Add(m_Text);
            Name = "OrderMediaViewer";
            Icon = TelreTia.Properties.Resources.note_view;
        }

        /// <summary>The order whose pictures are shown.</summary>
        public Order Order
        {
            set
            {
                m_Order = value;
                // The title follows the pattern "[running number] vehicle", as in the order
                // editor.
                Text = TabText = "[" + value.DepRunningNo + "] " + value.VehicleRegNo;
                m_Pictures.Controls.Clear();
                // Image.FromFile keeps each file open while its picture is shown.
                foreach (string file in Files)
                    m_Pictures.Controls.Add(new PictureBox { Image = Image.FromFile(file), SizeMode = PictureBoxSizeMode.Zoom, Size = new Size(320, 240) });
            }
        }

        /// <summary>The template the pictures are printed with.</summary>
        public string MediaTicketTemplatePath { get; set; }

        /// <summary>A text to show instead of the pictures.</summary>
        public string TextToDisplay
        {
            set
            {
                m_Text.Text = value;
                m_Text.Visible = true;
                m_Pictures.Visible = false;
            }
        }

        /// <summary>The picture files of the order.</summary>
        internal List<string> Files
        {
            get
            {
                List<string> files = new List<string>();
                // A new order or no order has no Media rows, so the list is empty.
                if (m_Order != null && !m_Order.IsNew)
                    foreach (DataRow row in Engine.GetDataTable("SELECT FileName FROM Media WHERE OrderID = " + m_Order.ID + " AND RecordDeleted = 0 ORDER BY ID").Rows)
                        if (File.Exists(Convert.ToString(row["FileName"])))
                            files.Add(Convert.ToString(row["FileName"]));
                return files;
            }
        }

        /// <summary>Prints the pictures on the media printer of the order's department, one a page.</summary>
        public void PrintMedia(object sender, EventArgs e)
        {
            Queue<string> files = new Queue<string>(Files);
            // With no pictures, nothing is printed and no printer is checked.
            if (files.Count == 0)
                return;
            using (PrintDocument document = new PrintDocument())
            {
                // The printer name comes from the MediaPrinterName setting of the order's
                // department; a printer that is not installed ends the call with an exception.
                string printer = DBAccess.GetAppSetting("MediaPrinterName", string.Empty, null, m_Order.Department).Value;
                if (!TicketPrinter.IsInstalled(printer))
                    throw new InvalidOperationException(TelreTia.Properties.Resources.PleaseCheckPrinterSettings);
                document.PrinterSettings.PrinterName = printer;
                document.PrintPage += delegate (object s, PrintPageEventArgs page)
                {
                    // Each page takes the next file from the queue and draws it scaled into the
                    // page margins.
                    using (Image image = Image.FromFile(files.Dequeue()))
                        page.Graphics.DrawImage(image, page.MarginBounds);
                    // More pages follow while files remain; three files give three pages.
                    page.HasMorePages = files.Count > 0;
                };
                document.Print();
            }
        }
    }
}
