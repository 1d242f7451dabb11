using System;

using TelreTia.Common.BusinessObjects;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// The ticket of an order from a text template: printed or previewed.
    /// </summary>
    public class OrderPrint
    {
        private readonly Order m_Order;

        /// <summary>The ticket of an order.</summary>
        public OrderPrint(Order order)
        {
            m_Order = order;
        }

        /// <summary>Prints the ticket from a template on a printer.</summary>
        public void PrintOrder(string templateFile, string printerName)
        {
            throw new NotImplementedException();
        }

        /// <summary>The text of the ticket from a template.</summary>
        public string PrintPreviewOrder(string templateFile, string printerName)
        {
            throw new NotImplementedException();
        }
    }
}
