using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.IO;

using TelreTia.Common.AppManagement;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.DBEngine;
using TelreTia.Common.RemoteOrders;
using TelreTia.Common.UIControls;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// The state the editors and windows of the program share (the current user, the dock manager, the open order
    /// editors, the settings of the weighing) and the services they call (permissions, mail, SMS, receipts).
    /// </summary>
    public static class EDLibrary
    {
        #region - State and settings -

        private static System.Windows.Forms.Form m_InfoPopup;

        /// <summary>The program running.</summary>
        public static TelreTiaApplications CurrentApplication { get; set; }

        /// <summary>The user logged in.</summary>
        public static User CurrentUser { get; set; }

        /// <summary>The department the user works in by default (null: none).</summary>
        public static Department DefaultDepartment { get; set; }

        /// <summary>The dock manager of the main window.</summary>
        public static DockManager MainDockManager { get; set; }

        /// <summary>The splash screen of the start-up.</summary>
        public static SplashScreen SplashScreen { get; set; }

        /// <summary>The order editors open.</summary>
        public static MainOrderEditorCollection EditedOrdersCollections { get; set; }

        /// <summary>The source of the weights of the scales.</summary>
        public static ScaleWeightsManager ScaleWeightsManager { get; set; }

        /// <summary>The ERP exchange of the current department (null: none).</summary>
        public static RemoteOrderBase CurrentRemoteOrder { get; set; }

        /// <summary>The scales the Device Managers report, by reference.</summary>
        public static Hashtable Devices { get; set; }

        /// <summary>The mail server.</summary>
        public static string ExchangeServer { get; set; }

        /// <summary>The terminal printer of the department.</summary>
        public static string TerminalPrinterGUID { get; set; }

        /// <summary>Setting: default currency symbol.</summary>
        public static string DefaultCurrencySymbol { get; set; }

        /// <summary>Setting: custom date format.</summary>
        public static string CustomDateFormat { get; set; }

        /// <summary>Setting: correction scale.</summary>
        public static string CorrectionScale { get; set; }

        /// <summary>Setting: static export format.</summary>
        public static string StaticExportFormat { get; set; }

        /// <summary>Setting: static export file.</summary>
        public static string StaticExportFile { get; set; }

        /// <summary>Setting: ui controls text.</summary>
        public static string UIControlsText { get; set; }

        /// <summary>Setting: silo export file.</summary>
        public static string SiloExportFile { get; set; }

        /// <summary>Setting: export client view.</summary>
        public static string ExportClientView { get; set; }

        /// <summary>Setting: export product view.</summary>
        public static string ExportProductView { get; set; }

        /// <summary>Setting: companies details link.</summary>
        public static string CompaniesDetailsLink { get; set; }

        /// <summary>Setting: default country.</summary>
        public static string DefaultCountry { get; set; }

        /// <summary>Setting: default unit decimals.</summary>
        public static int DefaultUnitDecimals { get; set; }

        /// <summary>Setting: default currency decimals.</summary>
        public static int DefaultCurrencyDecimals { get; set; }

        /// <summary>Setting: default unit lab decimals.</summary>
        public static int DefaultUnitLabDecimals { get; set; }

        /// <summary>Setting: min transport weight.</summary>
        public static decimal MinTransportWeight { get; set; }

        /// <summary>Setting: max weight allowed.</summary>
        public static decimal MaxWeightAllowed { get; set; }

        /// <summary>Setting: telretia sync enabled.</summary>
        public static bool TelretiaSyncEnabled { get; set; }

        /// <summary>Setting: telretia file sync enabled.</summary>
        public static bool TelretiaFileSyncEnabled { get; set; }

        /// <summary>Setting: license on hold.</summary>
        public static bool LicenseOnHold { get; set; }

        /// <summary>Setting: license hazardous waste enabled.</summary>
        public static bool LicenseHazardousWasteEnabled { get; set; }

        /// <summary>Setting: single weighing interface.</summary>
        public static bool SingleWeighingInterface { get; set; }

        /// <summary>Setting: lock all weighings.</summary>
        public static bool LockAllWeighings { get; set; }

        /// <summary>Setting: invoice printer activated.</summary>
        public static bool InvoicePrinterActivated { get; set; }

        /// <summary>Setting: shipping notes printer activated.</summary>
        public static bool ShippingNotesPrinterActivated { get; set; }

        /// <summary>Setting: label printer activated.</summary>
        public static bool LabelPrinterActivated { get; set; }

        /// <summary>Setting: dm print activated.</summary>
        public static bool DMPrintActivated { get; set; }

        /// <summary>Setting: device manager use camera.</summary>
        public static bool DeviceManagerUseCamera { get; set; }

        /// <summary>Setting: public weighing.</summary>
        public static bool PublicWeighing { get; set; }

        /// <summary>Setting: use inventory.</summary>
        public static bool UseInventory { get; set; }

        /// <summary>Setting: send receipt by sms.</summary>
        public static bool SendReceiptBySMS { get; set; }

        /// <summary>Setting: send receipt by email.</summary>
        public static bool SendReceiptByEmail { get; set; }

        /// <summary>Setting: send media by email.</summary>
        public static bool SendMediaByEmail { get; set; }

        /// <summary>Setting: print media.</summary>
        public static bool PrintMedia { get; set; }

        /// <summary>Setting: load data on show.</summary>
        public static bool LoadDataOnShow { get; set; }

        /// <summary>Setting: aquire zero from scale.</summary>
        public static bool AquireZeroFromScale { get; set; }

        /// <summary>Setting: legal for trade.</summary>
        public static bool LegalForTrade { get; set; }

        /// <summary>Setting: share storages between companies.</summary>
        public static bool ShareStoragesBetweenCompanies { get; set; }

        /// <summary>Setting: current user new order department focus.</summary>
        public static bool CurrentUserNewOrderDepartmentFocus { get; set; }

        /// <summary>Setting: current user new order order focus.</summary>
        public static bool CurrentUserNewOrderOrderFocus { get; set; }

        /// <summary>Setting: current user new order weighing focus.</summary>
        public static bool CurrentUserNewOrderWeighingFocus { get; set; }

        /// <summary>Setting: show prices.</summary>
        public static bool ShowPrices { get; set; }

        /// <summary>Setting: show prices override.</summary>
        public static bool ShowPricesOverride { get; set; }

        /// <summary>Setting: print prices.</summary>
        public static bool PrintPrices { get; set; }

        /// <summary>Setting: print ticket on void.</summary>
        public static bool PrintTicketOnVoid { get; set; }

        /// <summary>Setting: show dep running no.</summary>
        public static bool ShowDepRunningNo { get; set; }

        /// <summary>Setting: can change department.</summary>
        public static bool CanChangeDepartment { get; set; }

        /// <summary>Setting: read only ref no.</summary>
        public static bool ReadOnlyRefNo { get; set; }

        /// <summary>Setting: add when not exist.</summary>
        public static bool AddWhenNotExist { get; set; }

        /// <summary>Setting: skip when not exist.</summary>
        public static bool SkipWhenNotExist { get; set; }

        /// <summary>Setting: reuse data from last weighing.</summary>
        public static bool ReuseDataFromLastWeighing { get; set; }

        /// <summary>Setting: reuse client only from last weighing.</summary>
        public static bool ReuseClientOnlyFromLastWeighing { get; set; }

        /// <summary>Setting: search anyhere in string.</summary>
        public static bool SearchAnyhereInString { get; set; }

        /// <summary>Setting: use correction as pieces count.</summary>
        public static bool UseCorrectionAsPiecesCount { get; set; }

        /// <summary>Setting: use correction as supply weight.</summary>
        public static bool UseCorrectionAsSupplyWeight { get; set; }

        /// <summary>Setting: use correction as tara.</summary>
        public static bool UseCorrectionAsTara { get; set; }

        /// <summary>Setting: use volume.</summary>
        public static bool UseVolume { get; set; }

        /// <summary>Setting: use correction lines.</summary>
        public static bool UseCorrectionLines { get; set; }

        /// <summary>Setting: calculate net using mc.</summary>
        public static bool CalculateNetUsingMC { get; set; }

        /// <summary>Setting: calculate net using impurities.</summary>
        public static bool CalculateNetUsingImpurities { get; set; }

        /// <summary>Setting: calculate net when exceed standard.</summary>
        public static bool CalculateNetWhenExceedStandard { get; set; }

        /// <summary>Setting: calculate price using mc.</summary>
        public static bool CalculatePriceUsingMC { get; set; }

        /// <summary>Setting: use networked scale.</summary>
        public static bool UseNetworkedScale { get; set; }

        /// <summary>Setting: make samples.</summary>
        public static bool MakeSamples { get; set; }

        /// <summary>Setting: share data between companies.</summary>
        public static bool ShareDataBetweenCompanies { get; set; }

        /// <summary>Setting: share clients between companies.</summary>
        public static bool ShareClientsBetweenCompanies { get; set; }

        /// <summary>Setting: share products between companies.</summary>
        public static bool ShareProductsBetweenCompanies { get; set; }

        /// <summary>Setting: share vehicles between companies.</summary>
        public static bool ShareVehiclesBetweenCompanies { get; set; }

        /// <summary>Setting: popup client remarks.</summary>
        public static bool PopupClientRemarks { get; set; }

        /// <summary>Setting: use project remarks.</summary>
        public static bool UseProjectRemarks { get; set; }

        /// <summary>Setting: use remarks from cards.</summary>
        public static bool UseRemarksFromCards { get; set; }

        /// <summary>Setting: delivery date with time.</summary>
        public static bool DeliveryDateWithTime { get; set; }

        /// <summary>Setting: use advanced transport.</summary>
        public static bool UseAdvancedTransport { get; set; }

        /// <summary>Setting: use cost price.</summary>
        public static bool UseCostPrice { get; set; }

        /// <summary>Setting: use weighing type.</summary>
        public static bool UseWeighingType { get; set; }

        /// <summary>Setting: show lines notes.</summary>
        public static bool ShowLinesNotes { get; set; }

        /// <summary>Setting: disable orders filter for non admin users.</summary>
        public static bool DisableOrdersFilterForNonAdminUsers { get; set; }

        /// <summary>Setting: attachments used.</summary>
        public static bool AttachmentsUsed { get; set; }

        /// <summary>Setting: price lists in use.</summary>
        public static bool PriceListsInUse { get; set; }

        /// <summary>Setting: scheduled products in use.</summary>
        public static bool ScheduledProductsInUse { get; set; }

        /// <summary>Setting: show restricted.</summary>
        public static bool ShowRestricted { get; set; }

        /// <summary>Setting: updatable price lists.</summary>
        public static bool UpdatablePriceLists { get; set; }

        /// <summary>Setting: single weight mode.</summary>
        public static bool SingleWeightMode { get; set; }

        /// <summary>Setting: ask for on hold.</summary>
        public static bool AskForOnHold { get; set; }

        /// <summary>Setting: ignore on hold weighings.</summary>
        public static bool IgnoreOnHoldWeighings { get; set; }

        /// <summary>Setting: use split loads.</summary>
        public static bool UseSplitLoads { get; set; }

        /// <summary>Setting: clear notes on changes.</summary>
        public static bool ClearNotesOnChanges { get; set; }

        /// <summary>Setting: manual unit price.</summary>
        public static bool ManualUnitPrice { get; set; }

        /// <summary>Setting: use current department on reports.</summary>
        public static bool UseCurrentDepartmentOnReports { get; set; }

        /// <summary>Setting: auto change department.</summary>
        public static bool AutoChangeDepartment { get; set; }

        /// <summary>Setting: warn unit price changes.</summary>
        public static bool WarnUnitPriceChanges { get; set; }

        /// <summary>Setting: restricted price lists.</summary>
        public static bool RestrictedPriceLists { get; set; }

        /// <summary>Setting: restricted projects.</summary>
        public static bool RestrictedProjects { get; set; }

        /// <summary>Setting: use containers.</summary>
        public static bool UseContainers { get; set; }

        /// <summary>Setting: use weight from previous line.</summary>
        public static bool UseWeightFromPreviousLine { get; set; }

        /// <summary>Setting: show orders filter.</summary>
        public static bool ShowOrdersFilter { get; set; }

        /// <summary>Setting: use environmental docs.</summary>
        public static bool UseEnvironmentalDocs { get; set; }

        #endregion

        #region - Permissions -

        /// <summary>
        /// What the current user may do with an editor in the current department.
        /// </summary>
        public static Permissions GetPermission(Editors editor)
        {
            return GetPermission(editor, BOLibrary.CurrentDepartment);
        }

        /// <summary>
        /// What the current user may do with an editor in a department: everything for the Administrators profile;
        /// else nothing without access to the department, and the permission the user's profile holds for the
        /// editor (ProfilePermissions), Nothing when none is granted.
        /// </summary>
        public static Permissions GetPermission(Editors editor, Department department)
        {
            User user = CurrentUser;
            if (user == null || user.IsNew)
                return Permissions.Nothing;
            if (user.Profile.Name == "Administrators")
                return Permissions.FullControl;
            if (department != null && !department.IsNew
                && !Engine.Exists("ProfilePermissions", "UserID = " + user.ID + " AND DepartmentID = " + department.ID + " AND RecordDeleted = 0"))
                return Permissions.Nothing;
            object permission = Engine.ExecuteScalar("SELECT MAX(Permission) FROM ProfilePermissions WHERE ProfileID = " + user.Profile.ID
                + " AND Editor = " + (int)Selector.PermissionEditor(editor) + " AND RecordDeleted = 0");
            return permission == null ? Permissions.Nothing : (Permissions)Convert.ToInt32(permission);
        }

        #endregion

        #region - Services -

        /// <summary>
        /// Mails an unhandled error to the support address (setting SupportEmail) when it and a mail server are set.
        /// </summary>
        public static void SendUnhandledExceptionByEmail(string subject, object exception)
        {
            string support = DBAccess.GetAppSetting("SupportEmail", string.Empty).Value;
            if (support.Length == 0 || string.IsNullOrEmpty(ExchangeServer))
                return;
            Mailer.Send(support, subject + " - " + Environment.MachineName, Convert.ToString(exception));
        }

        /// <summary>The weighing layout of the user (a layout image name of the Resources).</summary>
        internal static string OrdersLayout { get; set; }

        /// <summary>Reads the weighing layout the user chose (setting OrdersLayout) for new order editors.</summary>
        public static void LoadOrdersLayouts()
        {
            OrdersLayout = DBAccess.GetAppSetting("OrdersLayout", "General___Vehicle___Customer___Notes___Multiple_weighings", null, null, CurrentUser).Value;
        }

        /// <summary>Starts sending the client reports that were scheduled.</summary>
        public static void SetupAutoRunReport()
        {
            ScheduledMail.Start();
        }

        /// <summary>Schedules a report of a client's finished weighings of the day for the client's contacts.</summary>
        public static void SetupAutoRunReport(Partner client)
        {
            ScheduledMail.AddClientReport(client);
        }

        /// <summary>Schedules the e-mail of an order's ticket (sent by the mail schedule).</summary>
        public static void SetupSendEmailScheduled(Order order)
        {
            ScheduledMail.AddReceipt(order);
        }

        /// <summary>
        /// Mails the ticket of an order (a text template) as an attachment to an address, or to the client and its
        /// contacts when none is given.
        /// </summary>
        public static void SendEmailsWithAttchamentFile(Order order, AppSetting templateFile, string emailAddress)
        {
            string text = new OrderPrint(order).PrintPreviewOrder(templateFile.Value, null);
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "Ticket " + order.DepRunningNo + ".txt");
            File.WriteAllText(file, text);
            MailTicket(order, emailAddress, text, file);
        }

        /// <summary>
        /// Sends the receipt of an order by SMS (template: setting SMSTemplate) to a phone number, or to the client's.
        /// </summary>
        public static void SendSMS(Order order, string phoneNumber)
        {
            string phone = string.IsNullOrEmpty(phoneNumber) ? order.Client.Phone : phoneNumber;
            if (string.IsNullOrEmpty(phone))
                return;
            string text = OrderPrint.Fill(DBAccess.GetAppSetting("SMSTemplate", "{CompanyName} {OrderNo} {Vehicle} {Product} {Net} {Unit}", null, order.Department).Value, order);
            SmsModem.Send(DBAccess.GetAppSetting("SMSModemPort", string.Empty, null, order.Department).Value,
                DBAccess.GetAppSetting("SMSModemPIN", string.Empty, null, order.Department).Value, phone, text);
        }

        /// <summary>Saves the receipt of an order as PDF (template: PDFTicketsTemplate) into the PDFTicketsPath folder.</summary>
        public static void SavePDFReceipt(Order order)
        {
            Directory.CreateDirectory(BOLibrary.PDFTicketsPath);
            OrderTicketViewer.Render(order, BOLibrary.PDFTicketsTemplate).ExportDocument(Stimulsoft.Report.StiExportFormat.Pdf,
                Path.Combine(BOLibrary.PDFTicketsPath, order.DepRunningNo + ".pdf"));
        }

        /// <summary>
        /// Sends the cash transaction of a paid order to the cash register of this machine (once): its amount, priced as
        /// Recalculate prices does, its receipt not printed yet.
        /// </summary>
        public static void SendNewCashTransaction(Order order)
        {
            if (!BOLibrary.UseCashRegister || order == null || !order.Payment)
                return;
            CashRegisterTransaction transaction = order.CashRegisterTransaction(ManagerLibrary.ComputerNameInRealEnvironment);
            if (!transaction.IsNew)
                return;
            RecalcPricesEx.Recalculate("o.ID = " + order.ID);
            object amount = Engine.ExecuteScalar("SELECT SUM(Amount) FROM OrderLines WHERE RecordDeleted = 0 AND OrderID = " + order.ID);
            transaction["OrderID"] = order.ID;
            transaction["MachineID"] = ManagerLibrary.ComputerNameInRealEnvironment ?? string.Empty;
            transaction["Amount"] = amount == null || amount == DBNull.Value ? 0m : Convert.ToDecimal(amount);
            transaction["ReceiptPrinted"] = false;
            transaction.Write();
        }

        /// <summary>Shows an information popup over the main window (null closes it).</summary>
        public static void DisplayInfoPopup(string message)
        {
            if (m_InfoPopup != null && !m_InfoPopup.IsDisposed)
                m_InfoPopup.Close();
            m_InfoPopup = null;
            if (message == null)
                return;
            m_InfoPopup = new System.Windows.Forms.Form { Text = "TelreTia", Width = 360, Height = 120, TopMost = true, ShowInTaskbar = false, FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow };
            m_InfoPopup.Controls.Add(new System.Windows.Forms.Label { Text = message, Dock = System.Windows.Forms.DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter });
            m_InfoPopup.Show(MainDockManager == null ? null : MainDockManager.FindForm());
        }

        /// <summary>
        /// Mails a ticket to an address, or to the client and its contacts when none is given; nothing is sent
        /// without an address.
        /// </summary>
        internal static void MailTicket(Order order, string emailAddress, string body, params string[] attachments)
        {
            System.Collections.Generic.List<string> recipients = new System.Collections.Generic.List<string>();
            if (!string.IsNullOrEmpty(emailAddress))
                recipients.Add(emailAddress);
            else
            {
                if (!string.IsNullOrEmpty(order.Client.Email))
                    recipients.Add(order.Client.Email);
                foreach (string contact in order.Client.Contacts)
                    if (!recipients.Contains(contact))
                        recipients.Add(contact);
            }
            if (recipients.Count > 0)
                Mailer.Send(string.Join(";", recipients.ToArray()), TelreTia.Properties.Resources.Recipt + " " + order.DepRunningNo + " " + order.VehicleRegNo, body, attachments);
        }

        /// <summary>
        /// Updates the updater program beside the program (TelreTia.Common.Updater.exe) with the one at the updates
        /// address; when the address cannot be reached the present updater stays, and reports that itself.
        /// </summary>
        public static void UpdateUpdater(string url)
        {
            string updater = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TelreTia.Common.Updater.exe");
            try
            {
                using (System.Net.WebClient client = new System.Net.WebClient())
                    client.DownloadFile(url.TrimEnd('/') + "/TelreTia.Common.Updater.exe", updater + ".new");
            }
            catch (System.Net.WebException)
            {
                return;
            }
            File.Copy(updater + ".new", updater, true);
            File.Delete(updater + ".new");
        }

        #endregion
    }
}
