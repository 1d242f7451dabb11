namespace TelreTia.Common.BusinessObjects
{
    /// <summary>
    /// Status of a weighing order.
    /// </summary>
    public enum OrderStatuses
    {
        /// <summary>Not saved yet.</summary>
        New,
        /// <summary>Saved, weighing in progress.</summary>
        Active,
        /// <summary>Last weighing of a series.</summary>
        Last,
        /// <summary>Completed by the Device Manager, ticket ready.</summary>
        Ready,
        /// <summary>Invoiced.</summary>
        Invoiced,
        /// <summary>Finished.</summary>
        Closed,
        /// <summary>Cancelled.</summary>
        Cancelled,
        /// <summary>Every line has both weights; ready to be finished.</summary>
        Weighted,
        /// <summary>Incomplete weighing.</summary>
        Incomplete,
        /// <summary>Weighed from a terminal.</summary>
        WeightedFromTerminal
    }
}
