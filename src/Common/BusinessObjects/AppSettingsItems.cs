namespace TelreTia.Common.BusinessObjects
{
    /// <summary>
    /// The application settings read by item (SetLibrary.GetAppSetting maps each to its name, default and scope).
    /// </summary>
    public enum AppSettingsItems
    {
        PrintOrder,
        PrintMethod,
        NoReceiptCopies,
        DMTicketTemplate,
        DMTicketPrinterName,
        WeighingUnit,
        DatabaseUnit,
        UnitDecimals,
        CurrencySymbol,
        CurrencyDecimals,
        ReportsURL,
        NewOrderDepartmentFocus,
        NewOrderOrderFocus,
        UseErpPrices,
        LogType,
        ReportURL_Template,
        PrinterName,
        TicketCopies
    }
}
