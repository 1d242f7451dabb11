using System;

namespace TelreTia.Common.Payments
{
    /// <summary>
    /// A card payment terminal.
    /// </summary>
    public class CardPaymentDevice
    {
        /// <summary>The port (or IP address) of the terminal.</summary>
        public string COMPort { get; set; }

        /// <summary>The Bax number of the terminal.</summary>
        public string BaxNumber { get; set; }

        /// <summary>The address of the bank host.</summary>
        public string BankAddress { get; set; }

        /// <summary>Opens the communication with the terminal.</summary>
        public void StartCommunication(string id)
        {
            throw new NotImplementedException();
        }

        /// <summary>Closes the communication with the terminal.</summary>
        public void StopCommunication()
        {
            throw new NotImplementedException();
        }
    }
}
