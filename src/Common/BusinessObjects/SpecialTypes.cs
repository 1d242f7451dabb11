namespace TelreTia.Common.BusinessObjects
{
    /// <summary>
    /// Special kinds of department.
    /// </summary>
    public enum SpecialTypes
    {
        /// <summary>A plain weighing department.</summary>
        None,
        /// <summary>Train weighing.</summary>
        TrainPlete,
        /// <summary>Receipts are printed for every saved weighing.</summary>
        PrintReceipt,
        /// <summary>Weighings of an external system.</summary>
        External
    }
}
