namespace TelreTia.Common.BusinessObjects
{
    /// <summary>
    /// Processing state of an external order.
    /// </summary>
    public enum ProcessStates
    {
        /// <summary>Received, not processed.</summary>
        New,
        /// <summary>Weighed and reported back.</summary>
        Done,
        /// <summary>Reporting back failed.</summary>
        Failed
    }
}
