namespace TelreTia.Common.Payments
{
    /// <summary>
    /// The card payment terminals (setting TerminalType).
    /// </summary>
    public enum CardPaymentDevices
    {
        /// <summary>No terminal.</summary>
        None,
        /// <summary>A Baxi terminal reached over the network.</summary>
        Baxi
    }
}
