/*
 * Describes how each Settings-window property is stored, parsed and shown. The space-separated
 * Table is parsed once into a static dictionary keyed Group.Property. Of returns that entry or,
 * for a property not listed, a plain text setting stored under the property's own name in General.
 * Type tells the grid which type to show, Parse turns a stored text into a boxed value of that
 * type, and Format turns such a value back into text. GlobalizedObject calls Parse when it loads a
 * value and Format when it stores one, so the two must agree for every Kind.
 */
using System;
using System.Collections.Generic;

using TelreTia.Common.BusinessObjects;

namespace TelreTia.Common.Settings
{
    /// <summary>
    /// A setting of the Settings window: the property its Resources entries name, the AppSetting it is stored in,
    /// how its value is written and its default.
    /// </summary>
    internal class SettingDefinition
    {
        /// <summary>
        /// The settings whose storage differs from a text AppSetting of the property's name in the General category:
        /// group, property, kind (b: yes/no stored 1/0, t: yes/no stored True/False, i: whole number, d: number,
        /// s: text, r: read-only text, x: a column of the department), default ("-": empty), category, AppSetting
        /// name when it differs, Resources key of the description when it differs.
        /// </summary>
        private const string Table = @"
Application AddWhenNotExist b 0 General
Application AllowNegativeNetWeights b 0 General
Application AquireZeroFromScale b 0 General
Application AutoChangeDepartment b 1 General
Application AutoUpdate b 0 Update
Application AutoUpdateURL s - Update
Application BalanceIncludesVAT b 0 General
Application CalculateNetUsingImpurities b 0 General
Application CalculateNetUsingMC b 0 General
Application CalculateNetWhenExceedStandard b 0 General
Application CalculatePriceUsingMC b 0 General
Application CanChangeDepartment b 0 General
Application CheckCreditOnTerminal b 0 General
Application ClearNotesOnChanges b 0 UserInterface
Application CreateOrdersOnPublication b 1 General
Application CreatePreordersOnPublication b 0 General
Application DMPrintStatus b 0 Printer
Application DatabaseUnit i - General
Application DeliveryDateWithTime b 0 General
Application DisplayCurrencyDecimals i 2 UserInterface CurrencyDecimals
Application DisplayUnit i - UserInterface WeighingUnit
Application DisplayUnitDecimals i 0 UserInterface UnitDecimals
Application ExchangePassword s - Mail
Application ExchangeServer s - Mail
Application ExchangeServerPort i 25 Mail
Application ExchangeUser s - Mail
Application MailFrom s - Mail
Application UseSSL t False Mail
Application ExportCashWeighings b 0 ExportDetails
Application ExportClientView s - ExportDetails
Application ExportEnabled b 0 ExportDetails
Application ExportOnlyExternal b 0 ExportDetails
Application ExportOnlySelected b 0 ExportDetails
Application ExportPath s - ExportDetails
Application ExportPathEx s - ExportDetails
Application ExportProductView s - ExportDetails
Application ExportSQL s - ExportDetails
Application ExternalOrdersUseOnly b 0 ExportDetails
Application ProcessInput b 1 ExportDetails ProcessInputOrders
Application IgnoreOnHoldWeighings b 1 General
Application InvoiceCopies i 1 Printer
Application InvoiceCurrentNumber i 0 Printer
Application InvoiceMaxNumber i 0 Printer
Application InvoicePrintStatus b 0 Printer
Application LabelCopies i 1 Printer
Application LabelPrintStatus b 0 Printer
Application LegalForTrade b 0 General
Application LoadDataOnShow b 1 UserInterface
Application MakeSamples b 0 General
Application ManualUnitPrice b 0 General
Application MaxTrayWeightDev d 0 General
Application MaxWeightAllowed d 0 General
Application MaxWeightWarning d 0 General
Application MediaPrintStatus b 0 Printer
Application MinTransportWeight d 0 Transport
Application MinWetNet d 0 General
Application NewOrderDepartmentFocus b 0 UserInterface
Application NewOrderOrderFocus b 0 UserInterface
Application NewOrderWeighingFocus b 0 UserInterface
Application OvenTime i 0 General
Application PDFTicketsPath s - Recipt
Application PrintPrices b 1 Printer
Application PrintStatus b 0 Printer PrintOrder
Application Printer s - Printer PrinterName
Application PublicWeighing b 0 General
Application ReadOnlyRefNo b 0 General
Application ReciptCopies i 1 Recipt TicketCopies
Application ReplicationRefNo b 0 General
Application ReplicationWeighingNo b 0 General
Application RestrictedPriceLists b 0 General
Application RestrictedProjects b 0 General
Application RestrictedTransportZones b 0 Transport
Application RetaraInterval i 0 General
Application ReuseClientOnlyFromLastWeighing b 0 General
Application ReuseDataFromPreviousWh b 1 General ReuseDataFromLastWeighing ApplicationSettings_ReuseDataFromLastWh_Description
Application RoundUpDecimals i 2 UserInterface
Application SMSModemPIN s - SMS
Application SMSModemPort s - SMS
Application SMSTemplate s - SMS
Application SendSMS t False SMS
Application SendSMSToProjects t False SMS
Application SendSMSToVehicles t False SMS
Application SWI b 1 UserInterface
Application SearchProjectFirst t False General SearchPrjFirst
Application SendMail t False Mail
Application SendMailOnlyToContacts t False Mail
Application SendMailScheduled t False Mail
Application SendMailToProjects t False Mail
Application SendMailToVehicles t False Mail
Application SendMediaByMail t False Mail
Application ShareClientsBetweenCompanies b 0 General
Application ShareDataBetweenCompanies b 0 General
Application ShareProductsBetweenCompanies b 0 General
Application ShareStoragesBetweenCompanies b 1 General
Application ShareVehiclesBetweenCompanies b 0 General
Application ShippingNotesCopies i 1 Printer
Application ShippingNotesCurrentNumber i 0 Printer
Application ShippingNotesMaxNumber i 0 Printer
Application ShippingNotesPrintStatus b 0 Printer
Application ShowCompanyName b 0 Recipt
Application ShowDeliveredField b 0 Recipt
Application ShowDepRunningNo b 1 UserInterface
Application ShowOrdersFilter b 0 UserInterface
Application ShowPrices b 0 UserInterface UseErpPrices
Application ShowSignatureField b 0 Recipt
Application ShowUpdateFeature t False Update
Application SiloExportFile s - ExportDetails
Application SingleWeightMode b 0 General
Application Skip2ndTare b 0 General
Application SkipWhenNotExist b 0 General
Application StaticExportFile s - StaticExportDetails StaticExportFile ApplicationSettings_StaticExportFileh_Description
Application StaticExportFormat s - StaticExportDetails StaticExportFormat ApplicationSettings_StaticExportFormath_Description
Application UseAdvancedPriceLists b 0 General
Application UseAdvancedTransport b 0 Transport
Application UseContainers b 0 General
Application UseCorrectionAsPiecesCount b 0 General
Application UseCorrectionAsSupplyWeight b 0 General
Application UseCorrectionAsTara b 0 General
Application UseCorrectionLines b 0 General
Application UseCostPrice b 1 General
Application UseCurrentDateWhenDeleteWeighings b 0 General
Application UseCurrentDepartmentOnReports b 0 General
Application UseDeliveryDateAsWeighingDate b 0 General
Application UseDeliveryDateLimits b 0 General
Application UseDeliveryDateLimitsMax i 0 General
Application UseDeliveryDateLimitsMin i 0 General
Application UseEnvironmentalDocs b 0 General
Application UseFastTara b 0 General
Application UseFastTaraByDefault b 0 General
Application UseFirstLineEndDate b 1 General
Application UseInventory b 0 General
Application UseNotes2ForDeleted b 0 General
Application UseProductDeliveryTrigger b 0 General
Application UseProductGroupDeliveryTrigger b 0 General
Application UseSplitLoads b 0 General
Application UseTransportPriceLists b 0 Transport
Application UseVehicleType b 0 General
Application UseVolume b 1 General
Application UseWeighingType b 0 General
Application VAT d 0 General
Application WSCheckCreditLocaly b 0 ExportDetails
Application WSCompany s - ExportDetails
Application WSDateFormat s - ExportDetails
Application WSDepartment s - ExportDetails
Application WSLogin s - ExportDetails
Application WSNoSaveDirectly b 0 ExportDetails
Application WSPassword s - ExportDetails
Application WSURL s - ExportDetails
Application WSUserType s - ExportDetails
Application WarnUnitPriceChanges b 0 General
Database DBVersion r - DBVersion
DeviceManager LogType i 2 Log
Company DeviceManager s - DeviceManager DeviceManagerIPs
Department AskForAddMoreLines b 0 BusinessDetails
Department AskForOnHold t False BusinessDetails
Department BusinessType x - BusinessDetails
Department CustomerOrSellerRequired b 0 BusinessDetails
Department CustomerRequired b 1 BusinessDetails
Department CustomerVATRegRequired b 0 BusinessDetails
Department DefaultTicketDirection b 0 BusinessDetails
Department DeviceManagerUseCamera t True BusinessDetails
Department DisableOrdersFilterForNonAdminUsers b 0 BusinessDetails
Department ExportType x - BusinessDetails
Department LabelPrinter s - Label LabelPrinterName
Department LabelTemplate s - Label
Department LockAllWeighings b 0 BusinessDetails
Department LockCashPayWeighings b 1 BusinessDetails
Department LockExportedWeighings b 1 BusinessDetails
Department MediaPrinter s - Printer MediaPrinterName
Department MediaTicketTemplate s - Printer
Department Printer s - Printer PrinterName
Department ProductRequired b 1 BusinessDetails
Department SecondTicketTemplate s - Printer
Department ShowLinesNotes b 0 BusinessDetails
Department ShowRestricted b 0 BusinessDetails
Department SpecialType x - BusinessDetails
Department TerminalTicketTemplate s - Printer DMTicketTemplate
Department TicketTemplate s - Printer ReportURL_Template
Department UpdatablePriceLists b 0 BusinessDetails
Department UseRemarksFromCards b 1 BusinessDetails
Department UseWeightFromPreviousLine b 1 BusinessDetails
Department VehicleRequired b 1 BusinessDetails
Department VehicleRequiredOnCards b 0 BusinessDetails
User Language s - Language
User PopupClientRemarks b 0 General
User SaveUI b 1 General
User SearchAnyhereInString b 0 General
User UseProjectRemarks b 0 General
Machine HWDeclarationCopies i 1 HazardousWaste
Machine HWDeclarationPrinter s - HazardousWaste
Machine HWDeclarationTemplate s - HazardousWaste
Machine HWDeclarationsCurrentNumber i 0 HazardousWaste
Machine HWDeclarationsMaxNumber i 0 HazardousWaste
Machine HWDefaultProducer s - HazardousWaste
Machine HWDefaultReceiver s - HazardousWaste
Machine HWLabelCopies i 1 HazardousWaste
Machine HWLabelPrinter s - HazardousWaste
Machine HWLabelTemplate s - HazardousWaste
Machine HWWebServiceAddress s - HazardousWaste
Machine HWWebServiceKey s - HazardousWaste
Machine HWWebServiceUserID s - HazardousWaste
Machine InvoicePrinter s - Invoice InvoicePrinterName
Machine InvoiceTemplate s - Invoice
Machine ShippingNotesPrinter s - ShippingNotes ShippingNotesPrinterName
Machine ShippingNotesTemplate s - ShippingNotes
";

        /// <summary>
        /// Built on the first call to Of and kept for the life of the process; null until then.
        /// </summary>
        private static Dictionary<string, SettingDefinition> m_Definitions;

        /// <summary>The Resources group of the property (Application, Database, DeviceManager, Company ...).</summary>
        internal string Group;

        /// <summary>The property name of the Resources entries.</summary>
        internal string Property;

        /// <summary>How the value is stored (see Table).</summary>
        internal char Kind = 's';

        /// <summary>The value when no row is stored.</summary>
        internal string Default = string.Empty;

        /// <summary>The category of the property.</summary>
        internal string Category = "General";

        /// <summary>The AppSetting the value is stored in.</summary>
        internal string SettingName;

        /// <summary>The Resources key of the description.</summary>
        internal string DescriptionKey;

        /// <summary>
        /// The definition of a property of a Resources group (a text AppSetting of the same name unless Table says otherwise).
        /// </summary>
        internal static SettingDefinition Of(string group, string property)
        {
            if (m_Definitions == null)
            {
                Dictionary<string, SettingDefinition> definitions = new Dictionary<string, SettingDefinition>();
                // Splitting on both \n and \r with RemoveEmptyEntries drops the blank first and
                // last lines and the empty pieces a \r\n ending would leave.
                foreach (string line in Table.Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    // Words are split on single spaces, so no value in the Table may contain a
                    // space and words must be separated by exactly one.
                    string[] words = line.Split(' ');
                    // Example: "Application DisplayCurrencyDecimals i 2 UserInterface
                    // CurrencyDecimals" gives Kind 'i', Default "2", Category UserInterface and
                    // SettingName CurrencyDecimals; a line of five words uses the property name as
                    // SettingName, and a seventh word becomes DescriptionKey.
                    SettingDefinition definition = new SettingDefinition
                    {
                        Group = words[0],
                        Property = words[1],
                        Kind = words[2][0],
                        Default = words[3] == "-" ? string.Empty : words[3],
                        Category = words[4],
                        SettingName = words.Length > 5 ? words[5] : words[1],
                        DescriptionKey = words.Length > 6 ? words[6] : null
                    };
                    // Assigning through the indexer means a repeated Group.Property line replaces
                    // the earlier one instead of throwing.
                    definitions[definition.Group + "." + definition.Property] = definition;
                }
                // The field is set only after the whole Table is parsed, so it never points to a
                // half-filled dictionary.
                m_Definitions = definitions;
            }
            SettingDefinition result;
            // The key has the same Group.Property form as above, so Department.Printer and
            // Application.Printer are separate entries, even though both store under PrinterName.
            if (m_Definitions.TryGetValue(group + "." + property, out result))
                return result;
            // An unlisted property, say Application.Foo, gets Kind 's', an empty Default, Category
            // General and SettingName Foo; this object is built anew on each call and not cached.
            return new SettingDefinition { Group = group, Property = property, SettingName = property };
        }

        /// <summary>The .NET type the property shows as.</summary>
        internal Type Type
        {
            get
            {
                switch (Kind)
                {
                    // Both yes/no kinds show as bool; they differ only in how Format writes them.
                    case 'b':
                    case 't':
                        return typeof(bool);
                    // Numeric kinds show as int and decimal, so the grid converts typed text with
                    // the matching type converter.
                    case 'i':
                        return typeof(int);
                    case 'd':
                        return typeof(decimal);
                    // Department columns: ExportType and SpecialType show as their enums, and any
                    // other such column, BusinessType for one, shows as text.
                    case 'x':
                        return Property == "ExportType" ? typeof(ExportTypes) : Property == "SpecialType" ? typeof(SpecialTypes) : typeof(string);
                    // Covers 's', 'r' and any letter not listed.
                    default:
                        return typeof(string);
                }
            }
        }

        /// <summary>A stored text as the property's value.</summary>
        internal object Parse(string text)
        {
            // A null stored text is treated as empty, so no case below needs its own null check.
            text = text ?? string.Empty;
            // Each case returns a boxed value of the type that Type gives for the same Kind, which
            // is what Format later casts back.
            switch (Kind)
            {
                // Both yes/no kinds read either storage: "1" and "true" in any letter case give
                // true; "0", "False", empty or anything else gives false.
                case 'b':
                case 't':
                    bool flag;
                    return text == "1" || (bool.TryParse(text, out flag) && flag);
                case 'i':
                    int whole;
                    // Text that is not a whole number, empty included, reads as 0; for example
                    // "25" gives 25 and "2.5" gives 0.
                    return int.TryParse(text, out whole) ? whole : 0;
                case 'd':
                    decimal number;
                    // Invariant culture with NumberStyles.Float: "12.5" gives 12.5 whatever the
                    // user's culture, while "12,5" or a thousands separator fails and gives 0.
                    return decimal.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out number) ? number : 0m;
                default:
                    // Text kinds return the text itself; 'x' also lands here, though
                    // DepartmentSettings.Load reads its 'x' settings from the department and never
                    // calls Parse for them.
                    return text;
            }
        }

        /// <summary>A value of the property as it is stored.</summary>
        internal string Format(object value)
        {
            // The value must be the boxed type that Type gives for the Kind, as Parse returns it;
            // the casts below throw InvalidCastException otherwise.
            switch (Kind)
            {
                case 'b':
                    // Stored as "1" or "0", the form Parse checks first.
                    return (bool)value ? "1" : "0";
                case 't':
                    // bool.ToString gives "True" or "False", which bool.TryParse reads back.
                    return ((bool)value).ToString();
                case 'i':
                    // Zero is written as empty text only when the Default is empty: DatabaseUnit 0
                    // gives "", while ExchangeServerPort 0 (Default 25) gives "0"; Parse reads
                    // empty back as 0, so the round trip holds either way.
                    return (int)value == 0 && Default.Length == 0 ? string.Empty : ((int)value).ToString(System.Globalization.CultureInfo.InvariantCulture);
                case 'd':
                    // Invariant culture keeps the decimal point, so 12.5m is stored as "12.5" and
                    // Parse reads it back in any UI culture.
                    return ((decimal)value).ToString(System.Globalization.CultureInfo.InvariantCulture);
                default:
                    // Convert.ToString turns a null value into an empty string and an enum value
                    // into its member name.
                    return Convert.ToString(value);
            }
        }
    }
}
