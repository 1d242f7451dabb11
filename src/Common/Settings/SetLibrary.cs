/*
 * Maps each AppSettingsItems value to the AppSetting name, default and scope it is read from, and
 * sets the user-interface culture from the current user's Language setting. Both read the current
 * department and user at call time, so the results follow whoever is current then.
 */
using System.Globalization;
using System.Threading;

using TelreTia.Common.BusinessObjects;
using TelreTia.Common.Editors;
using TelreTia.Common.Localization;

namespace TelreTia.Common.Settings
{
    /// <summary>
    /// Typed access to the application settings and the culture of the user interface.
    /// </summary>
    public static class SetLibrary
    {
        /// <summary>
        /// The application setting of an item, in the item's scope and with its default (the Settings window
        /// writes the same AppSetting).
        /// </summary>
        public static AppSetting GetAppSetting(AppSettingsItems item)
        {
            // Read once before the switch; a null department or user is passed on as it is.
            Department department = BOLibrary.CurrentDepartment;
            User user = EDLibrary.CurrentUser;
            // The arguments after the default give the scope: the third is a company, the fourth a
            // department, the fifth a user; items that pass none of them are not scoped.
            switch (item)
            {
                case AppSettingsItems.PrintOrder: return DBAccess.GetAppSetting("PrintOrder", 0, null, department);
                case AppSettingsItems.PrintMethod: return DBAccess.GetAppSetting("PrintMethod", 0, null, department);
                case AppSettingsItems.NoReceiptCopies: return DBAccess.GetAppSetting("NoReceiptCopies", 1, null, department);
                case AppSettingsItems.DMTicketTemplate: return DBAccess.GetAppSetting("DMTicketTemplate", string.Empty, null, department);
                case AppSettingsItems.DMTicketPrinterName: return DBAccess.GetAppSetting("DMTicketPrinterName", string.Empty, null, department);
                case AppSettingsItems.WeighingUnit: return DBAccess.GetAppSetting("WeighingUnit", string.Empty);
                case AppSettingsItems.DatabaseUnit: return DBAccess.GetAppSetting("DatabaseUnit", string.Empty);
                case AppSettingsItems.UnitDecimals: return DBAccess.GetAppSetting("UnitDecimals", 0);
                case AppSettingsItems.CurrencySymbol: return DBAccess.GetAppSetting("CurrencySymbol", string.Empty);
                // When no CurrencyDecimals row is stored, the 2 passed here is the default the
                // setting carries.
                case AppSettingsItems.CurrencyDecimals: return DBAccess.GetAppSetting("CurrencyDecimals", 2);
                case AppSettingsItems.ReportsURL: return DBAccess.GetAppSetting("ReportsURL", string.Empty, BOLibrary.CurrentCompany);
                case AppSettingsItems.NewOrderDepartmentFocus: return DBAccess.GetAppSetting("NewOrderDepartmentFocus", 0, null, null, user);
                case AppSettingsItems.NewOrderOrderFocus: return DBAccess.GetAppSetting("NewOrderOrderFocus", 0, null, null, user);
                case AppSettingsItems.UseErpPrices: return DBAccess.GetAppSetting("UseErpPrices", 0, null, department);
                case AppSettingsItems.LogType: return DBAccess.GetAppSetting("LogType", 2);
                case AppSettingsItems.ReportURL_Template: return DBAccess.GetAppSetting("ReportURL_Template", string.Empty, null, department);
                case AppSettingsItems.PrinterName: return DBAccess.GetAppSetting("PrinterName", string.Empty, null, department, user);
                // Every item without its own case, TicketCopies included, reads TicketCopies in
                // the department with a default of 1.
                default: return DBAccess.GetAppSetting("TicketCopies", 1, null, department);
            }
        }

        /// <summary>
        /// Sets the culture of the user interface: the user's Language setting, else the machine's culture.
        /// </summary>
        public static void InitializeCultureInfo()
        {
            CultureInfo culture = CultureInfo.InstalledUICulture;
            // Language is read only in the user's scope and trimmed, so a blank value keeps the
            // installed culture.
            string language = DBAccess.GetAppSetting("Language", string.Empty, null, null, EDLibrary.CurrentUser).Value.Trim();
            if (language.Length > 0)
            {
                try
                {
                    // A name the platform does not know throws CultureNotFoundException, which is
                    // swallowed and leaves the installed culture in place.
                    culture = CultureInfo.GetCultureInfo(language);
                }
                catch (CultureNotFoundException)
                {
                }
            }
            // Both are set: LocLibrary for code that asks it for the culture, and the thread's
            // CurrentUICulture for resource lookups made on this thread; other threads keep their
            // own culture.
            LocLibrary.CultureInfo = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
        }
    }
}
