using System;
using System.Drawing;
using System.Drawing.Printing;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// Prints the text of a ticket on a printer.
    /// </summary>
    internal static class TicketPrinter
    {
        /// <summary>Prints text in copies; a missing or unknown printer gives the printer settings message.</summary>
        internal static void Print(string text, string printerName, int copies)
        {
            if (!IsInstalled(printerName))
                throw new InvalidOperationException(TelreTia.Properties.Resources.PleaseCheckPrinterSettings);
            using (PrintDocument document = new PrintDocument())
            using (Font font = new Font(FontFamily.GenericMonospace, 10F))
            {
                document.PrinterSettings.PrinterName = printerName;
                document.PrinterSettings.Copies = (short)Math.Max(1, copies);
                document.DocumentName = "TelreTia ticket";
                document.PrintPage += delegate (object sender, PrintPageEventArgs e)
                {
                    e.Graphics.DrawString(text, font, Brushes.Black, e.MarginBounds);
                };
                document.Print();
            }
        }

        /// <summary>True when a printer of that name is installed.</summary>
        internal static bool IsInstalled(string printerName)
        {
            foreach (string installed in PrinterSettings.InstalledPrinters)
                if (installed == printerName)
                    return true;
            return false;
        }
    }
}
