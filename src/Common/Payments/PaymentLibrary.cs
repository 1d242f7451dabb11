namespace TelreTia.Common.Payments
{
    /// <summary>
    /// The card payment terminal of this machine.
    /// </summary>
    public static class PaymentLibrary
    {
        /// <summary>The terminal (null: none).</summary>
        public static CardPaymentDevice CardPaymentDevice { get; set; }

        /// <summary>Sets up the terminal of a type (None: no terminal); the terminal set up before is stopped.</summary>
        public static void Initialize(CardPaymentDevices device)
        {
            if (CardPaymentDevice != null)
                CardPaymentDevice.StopCommunication();
            CardPaymentDevice = device == CardPaymentDevices.None ? null : new CardPaymentDevice();
        }
    }
}
